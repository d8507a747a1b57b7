/*
 * Player controller for mouse aiming and a slow-motion skill, built on PlayerAI's posture hooks.
 * Init caches components and creates a hidden selection marker. InputResponse runs each frame: a
 * fresh left press that is not on GUI and is allowed by the tutorial state either toggles a
 * turnable barrier or arms shooting. While armed and held, a ray each frame aims the weapon's yaw
 * and records rayHitPoint, and a monster it hits becomes the marked target. AttackPosture fires at
 * rayHitPoint, and SetSkill followed by SkillPosture drives a three-phase skill that slows
 * Time.timeScale.
 */
using UnityEngine;

public class PlayerAIA : PlayerAI
{
    public Animation spotlightAnim;  //狙击随身灯光的动画
    public Animation cameraAni;  //相机动画
    private MonsterAI target;  //丧尸对象
    private Transform selectTran;  //选择特效对象
    private float attackTime = 0.0f; //玩家攻击计时 （主要播放按照喷火的开始和结束特效）
    private Vector3 weaponPos = new Vector3(0.0f, 0.0f, 0.2f); //枪械的位置修正 （手枪始终指向正前方）

    private Ray ray; //射线的实体
    private RaycastHit hit;//射线的碰撞
    private Camera camera;//射线碰撞的相机
    private bool isClick;//单击的标志
    private Animation mAnim; //动画控制器
    private bool isStart;//使用技能的开始标志

    /// <summary>
    /// Last point the aiming ray hit; it is kept after release, so normal fire and the skill both
    /// use the most recent aim.
    /// </summary>
    private Vector3 rayHitPoint; //碰撞位置，此处的数据有可能被狙击既能使用
 
    /// <summary>
    /// 人物控制实体初始化
    /// </summary>
    public override void Init()
    {
        mTran = transform;//本体transform
        // Init expects a Player component on this object; later methods reach its weapon and
        // attributes through character.
        character = GetComponent<Player>();//人物的具体信息在Player中
        //初始化动画
        if (mAnim == null)
        {
            if (animation != null)
            {
                mAnim = animation;
            }
            else
            {
                // Falls back to a child Animation when this object has none.
                mAnim = GetComponentInChildren<Animation>();
            }
        }
        //初始化相机动画
        if (cameraAni == null)
        {
            cameraAni = Camera.main.GetComponent<Animation>();
        }
        //初始化灯光动画
        if (spotlightAnim == null)
        {
            //此处只有狙击有动画
            spotlightAnim = GameObject.FindGameObjectWithTag("Light").GetComponent<Animation>();
        }
        //产生一个选择特效作为选择对象的标志
        GameObject select = Instantiate(Resources.Load("Prefabs_Sources/Select")) as GameObject;
        selectTran = select.GetComponent<Transform>();
        // The marker starts hidden and is shown only while a target is selected.
        selectTran.gameObject.SetActive(false);//初始化失效该选择特效
    }

    /// <summary>
    /// 攻击输入响应
    /// </summary>
    public override void InputResponse()
    {
        if (character != null)
        {
            // Refreshed every frame, so attack speed changes apply to the next shot.
            character.weapon.bulletInterval = character.attributesImplementor.AttackSpeed;
            //左键射击
            if (Input.GetMouseButton(0))
            {
                if (camera == null)
                {
                    //获取摄像机	
                    camera = Camera.main;
                }
                //限制在某些特殊的情况下射线碰撞可点击的GUI按钮之上
                if (Input.GetMouseButtonDown(0) && !ClickGUI.IsTriggerGUI())
                {

                    // Outside the tutorial any press counts; inside it only progress steps 6, 10
                    // and 78 accept clicks.
                    if (GameManager.GAMESTATE != GameState.GUIDE || (GameManager.GAMESTATE == GameState.GUIDE && newBieGuide.curProgress == 6)
                        || (GameManager.GAMESTATE == GameState.GUIDE && newBieGuide.curProgress == 10) || (GameManager.GAMESTATE == GameState.GUIDE && newBieGuide.curProgress == 78))
                    {
                        //射出射线
                        ray = camera.ScreenPointToRay(Input.mousePosition);
                        // The ray reaches 20 units and sees only inputLayer colliders.
                        if (Physics.Raycast(ray, out hit, 20.0f, character.inputLayer.value))
                        {
                            if (hit.collider.CompareTag("Barriacades"))
                            {//碰撞结果显示已经碰击到Barriacades的tag，即攻击目标是可转动屏障
                                // A barrier press toggles the barrier and clears the target but
                                // does not arm shooting, so holding afterwards fires nothing until
                                // the next press.
                                hit.collider.GetComponent<BarricadesBase>().SetBarCompair();
                                SelectTarget(null);
                                //新手引导
                                if (newBieGuide.guideIsOpen)
                                {
                                    if (newBieGuide.curProgress == 78)
                                    {
                                        newBieGuide.INSTANCE.CurrentGuideComplete();//新手引导结束
                                    }
                                }
                            }
                            else
                            {
                                        
                                // Only the press frame can set isClick; it stays true until the
                                // button is released.
                                isClick = true;//客户端显示可以射击
                            }
                        }
                    }
                }

                if (isClick)
                {
                    if (camera != null)
                    {

                        ray = camera.ScreenPointToRay(Input.mousePosition);
                        // While the button is held the ray is recast each frame, so aim follows
                        // the cursor.
                        if (Physics.Raycast(ray, out hit, 20.0f, character.inputLayer.value))
                        {
                            if (hit.collider.CompareTag("Zombie"))
                            {
                                character.weapon.transform.LookAt(hit.point);
                                Vector3 euler = character.weapon.transform.eulerAngles;
                                // Keeping only the yaw stops the weapon tilting toward points
                                // above or below it.
                                euler.x = 0.0f;
                                euler.z = 0.0f;
                                character.weapon.transform.localEulerAngles = euler;
                                controlPosture.isAttack = true;
                                SelectTarget(hit.collider.GetComponent<MonsterAI>());//选择对象即射线击中目标
                                // Hitting a monster completes tutorial step 6.
                                if (newBieGuide.curProgress == 6)
                                {
                                    newBieGuide.INSTANCE.CurrentGuideComplete();//新手引导结束

                                }

                            }
                            else if (hit.collider.CompareTag("Ground"))
                            {

                                character.weapon.transform.LookAt(hit.point);
                                Vector3 euler = character.weapon.transform.eulerAngles;
                                euler.x = 0.0f;
                                euler.z = 0.0f;
                                character.weapon.transform.localEulerAngles = euler;
                                // At tutorial step 10, ground clicks turn the weapon without
                                // attacking.
                                if (newBieGuide.curProgress != 10)
                                {
                                    controlPosture.isAttack = true;
                                    SelectTarget(null);
                                }
                            }
                            else if (hit.collider.CompareTag("Barriacades"))
                            {//碰撞结果显示已经碰击到Barriacades的tag，即攻击目标是可转动屏障
                                character.weapon.transform.LookAt(hit.point);
                                Vector3 euler = character.weapon.transform.eulerAngles;
                                euler.x = 0.0f;
                                euler.z = 0.0f;
                                character.weapon.transform.localEulerAngles = euler;
                                controlPosture.isAttack = true;
								SelectTarget(null);
                            }
                            else
                            {
                                controlPosture.isAttack = true;
                                character.weapon.transform.LookAt(hit.point);
                                Vector3 euler = character.weapon.transform.eulerAngles;
                                euler.x = 0.0f;
                                euler.z = 0.0f;
                                character.weapon.transform.localEulerAngles = euler;
                                SelectTarget(null);
                            }
                            // Left unchanged when the ray misses, so AttackPosture keeps using the
                            // previous point.
                            rayHitPoint = hit.point;

                        }
                    }
                }
            }
            else//当左键没有按下时
            {
                // Release disarms, so the next hold needs a new press.
                isClick = false;
                if (target != null)//有射线碰撞到了人物
                {
                    // After release, a target keeps being attacked only while it is locked and
                    // neither dead nor reviving.
                    if (target.isBeLocked && !target.controlPosture.isDie && !target.controlPosture.isRebirth)
                    {//射线碰撞到的人物没有发生死亡
                        character.weapon.transform.LookAt(target.mTran.position);
                        Vector3 euler = character.weapon.transform.eulerAngles;
                        euler.x = 0.0f;
                        euler.z = 0.0f;
                        character.weapon.transform.localEulerAngles = euler;
                        controlPosture.isAttack = true;
                    }
                    else
                    {
                        SelectTarget(null);
                        //控制武器的间隔时间
                        character.weapon.currectBulletInterval -= Time.deltaTime;
                        if (character.weapon.currectBulletInterval < 0.0f)
                        {
                            character.weapon.currectBulletInterval = 0.0f;
                        }
                    }
                }
                else
                {
                    if (character.weapon.attackType == AttackType.Stutterer)
                    {//喷火的特效控制特殊区域
                        if (character.weapon.isAttackNow)
                        {
                            character.weapon.StopStuAni();
                        }
                    }
                    // Finishes a started burst: with needBulletCount 3, counts 0 and 1 keep
                    // attacking, and at 2 the interval counts down instead.
                    if (character.weapon.currectBulletCount < character.weapon.needBulletCount - 1)
                    {
                        controlPosture.isAttack = true;
                    }//武器有攻击力小于武器的射速时
                    else
                    {
                        //控制武器的间隔时间
                        character.weapon.currectBulletInterval -= Time.deltaTime;
                        if (character.weapon.currectBulletInterval < 0.0f)
                        {
                            character.weapon.currectBulletInterval = 0.0f;
                        }
                    }
                }
            }
            //射击结束之后的处理
            if (Input.GetMouseButtonUp(0))
            {
                if (character.weapon.attackType == AttackType.Stutterer)
                {
                    character.weapon.StopStuAni();//关闭喷火的攻击特效
                }
                // Holding the flame weapon longer than two seconds spawns an end effect attached
                // at local zero on the weapon's sPos point.
                if (attackTime > 2.0f && character.weapon.attackType == AttackType.Stutterer)
                {//攻击间隔时间大于2s时，结束喷火特效
                    GameObject endSpit = Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_PT_YW"), character.weapon.sPos.position, Quaternion.identity) as GameObject;
                    endSpit.transform.parent = character.weapon.sPos;//父对象设置为喷火是手部
                    endSpit.transform.localPosition = new Vector3(0, 0, 0);//父对象设置人物位置的偏移
                }
                //射击停止时攻击时间值归0
                attackTime = 0.0f;
            }
            //选择对象失效之后取消该选择
            if (target != null)
            {
                // A target whose object has been deactivated is dropped; otherwise the marker
                // follows it.
                if (target.gameObject.activeSelf)
                {
                    selectTran.position = target.mTran.position;
                }
                else
                {
                    SelectTarget(null);
                }
            }
        }
    }

    /// <summary>
    /// 选择攻击目标
    /// </summary>
    /// <param name="_AI">MonsterAI 对象</param>
    private void SelectTarget(MonsterAI _AI = null)
    {
        // Passing null both clears the target and hides the marker, keeping the two in step.
        if (_AI == null)
        {
            target = null;
            selectTran.gameObject.SetActive(false);
        }
        else
        {
            target = _AI;
            selectTran.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 攻击姿态
    /// </summary>
    public override void AttackPosture()
    {

        // Counts weapon changes by comparing against the last recorded ID, so repeated attacks
        // with one weapon add nothing.
        if (!LevelClickEvent.Instance.useWeaponID.Equals(character.weapon.ID))//判断武器是否换了
        {
            //使用的武器修正
            LevelClickEvent.Instance.useWeaponID = character.weapon.ID;
            //武器的切换次数+1
            LevelClickEvent.Instance.useWeaponNum++;
        }
        character.weapon.WeaponAttack(rayHitPoint);//实在武器类里面实现的
        // Accumulated while attacking and reset on release, feeding the two-second check in
        // InputResponse.
        attackTime += Time.deltaTime;//攻击时间添加
    }

    /// <summary>
    /// 设置人物技能
    /// </summary>
    public override void SetSkill()
    {
        // Ignores the request while a skill is running or energy is short; the cost is paid when
        // the skill starts.
        if (controlPosture.isSkill == false && character.weapon.energy >= character.weapon.costEnergy)
        {
            controlPosture.isSkill = true;//技能设置为可使用
            // The phases run in order: 0.4 opening, 1.4 active, then 0.6 recovery.
            controlPosture.skilleffectTime = 0.4f;//技能开启持续时间
            controlPosture.skillTime = 1.4f;//技能持续时间
            controlPosture.skillBackTime = 0.6f;//技能缓冲时间
            character.weapon.energy -= character.weapon.costEnergy;
        }
    }

    /// <summary>
    /// 技能姿态
    /// </summary>
    public override void SkillPosture()
    {
        if (controlPosture.skilleffectTime > 0.0f)//技能开启效果
        {
            //减慢游戏速度
            Time.timeScale = 0.2f;
            // During the opening Time.timeScale is 0.2, and the spotlight animation time is pushed
            // forward by custonDeltaTime each frame.
            spotlightAnim.Play("skill");//技能灯光动画
            spotlightAnim["skill"].time += GameManager.custonDeltaTime;//手电筒慢动作
            // isStart makes SkillOnceOption run once per skill rather than once per frame.
            if (isStart == false)
            {
                isStart = true;
                character.weapon.SkillOnceOption();
            }
            controlPosture.skilleffectTime -= GameManager.custonDeltaTime;
        }
        else if (controlPosture.skillTime > 0.0f)//技能持续效果
        {
            controlPosture.skillTime -= GameManager.custonDeltaTime;//技能作用时间递减
            character.weapon.WeaponSkill();
            // SkillOption fires only on the frame the active phase runs out, using the current aim
            // point.
            if (controlPosture.skillTime <= 0.0f)
            {
                character.weapon.SkillOption(GetDataSkill(), rayHitPoint);
            }
            // The weapon's skill animation is advanced only when a name is set.
            if (character.weapon.c_AnimSkillName != string.Empty)
            {
                spotlightAnim[character.weapon.c_AnimSkillName].time += GameManager.custonDeltaTime;//手电筒慢动作
            }
        }
        else//技能结束
        {
            if (controlPosture.skillBackTime > 0.0f)//缓冲时间控制
            {
                // Recovery counts scaled time; timeScale is set back to 1 on each recovery frame,
                // so from the second one it runs at normal speed.
                controlPosture.skillBackTime -= Time.deltaTime;
            }
            else
            {
                // Resetting isStart here lets the next skill's opening call SkillOnceOption again.
                controlPosture.isSkill = false;
                isStart = false;
            }
            //使用完技能恢复原来的速度
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// This controller does nothing on death.
    /// </summary>
    public override void DiePosture()
    {
    }
}
