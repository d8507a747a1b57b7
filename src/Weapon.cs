/*
 * Holds one weapon's stats and resource names and turns fire requests into Bullet prefabs spawned
 * at the fire points in bPosArray. Init must run first, because it caches the legacy Animation in
 * mAnim and sets the cooldown from shootRate. WeaponAttack checks gold against shootCost, waits
 * out the cooldown, plays sound and animation, and fires according to shootType. WeaponAttackAuto
 * fires the same way without the gold and feedback steps. Update drives the shared timers: the
 * Player.isStartShoot flag, the one-point-at-a-time Total_Turn_Count sequence, a delayed skill
 * activation and auto fire. SkillOption spawns skill prefabs and copies the skill template's
 * values into them.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour
{
    public string ID;
    /// <summary>
    /// 名字
    /// </summary>
    public string mName;
    /// <summary>
    /// 攻击类型
    /// </summary>
    public AttackType attackType;
    /// <summary>
    /// 伤害
    /// </summary>
    public int damage;
    /// <summary>
    /// 射击所需要子弹分子
    /// </summary>
    public int needBulletCount = 1;
    public int costEnergy = 90;

    /// <summary>
    /// 子弹出生次数
    /// </summary>
    public int bOnceCount = 1;

    /// <summary>
    /// 射击时机
    /// </summary>
    public float shootRate;

    #region 武器属性
    /// <summary>
    /// 伤害倍数
    /// </summary>
    public float damageFactor;
    /// <summary>
    /// 暴击
    /// </summary>
    public float strikePro;
    /// <summary>
    /// 暴击倍数
    /// </summary>
    public float critPro;
    /// <summary>
    /// 范围攻击
    /// </summary>
    public float splashPro;
    /// <summary>
    /// 眩晕几率
    /// </summary>
    public float dizzyRate;
    /// <summary>
    /// 眩晕时间
    /// </summary>
    public float dizzyTime;
    /// <summary>
    /// 冰封几率
    /// </summary>
    public float frozenRate;
    /// <summary>
    /// 冰封时间
    /// </summary>
    public float frozenTime;
    /// <summary>
    /// 减速几率
    /// </summary>
    public float slowPro;
    /// <summary>
    /// 减速时间
    /// </summary>
    public float slowTime;
    /// <summary>
    /// 减速值
    /// </summary>
    public float slowValue;
    /// <summary>
    /// 燃烧几率
    /// </summary>
    public float burnPro;
    /// <summary>
    /// 燃烧时间
    /// </summary>
    public float burnTime;
    /// <summary>
    /// 燃烧值
    /// </summary>
    public float burnValue;
    /// <summary>
    /// 伤害倍增
    /// </summary>
    public float damageMultiple;
    /// <summary>
    /// 怒气值
    /// </summary>
    public int energy;
    /// <summary>
    /// 最大怒气值
    /// </summary>
    public int maxEnergy;
    /// <summary>
    /// 基础怒气恢复
    /// </summary>
    public int energyReply;
    /// <summary>
    /// 额外怒气恢复
    /// </summary>
    public int energyExtraReply;
    /// <summary>
    /// 额外怒气恢复
    /// </summary>
    public float energyExtraReplyPro;
    /// <summary>
    /// 射击消耗
    /// </summary>
    public int shootCost;
    /// <summary>
    /// 缠绕几率(以前是激怒几率,参数名字没改)
    /// </summary>
    public float enrageRate;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// 击退几率
    /// </summary>
    public float repelRate;
    /// <summary>
    /// 吸血几率
    /// </summary>
    public float suckBloodPro;
    /// <summary>
    /// 吸血值
    /// </summary>
    public float suckBloodValue;

    #endregion
    /// <summary>
    /// 射击类型
    /// </summary>
    public ShootType shootType = ShootType.Single;

    #region 技能属性
    /// <summary>
    /// Template whose values SkillOption copies field by field into each spawned WeaponSkill
    /// component.
    /// </summary>
    public WeaponSkill skill = new WeaponSkill();
    #endregion

    #region 子弹属性
    /// <summary>
    /// 子弹间隔
    /// </summary>
    [HideInInspector]
    public float bulletInterval;
    /// <summary>
    /// 当前子弹间隔
    /// </summary>
    [HideInInspector]
    public float currectBulletInterval;
    /// <summary>
    /// 当前子弹数量
    /// </summary>
    [HideInInspector]
    public int currectBulletCount;
    #endregion

    /// <summary>
    /// Legacy Animation of this object, cached by Init; every attack and skill method reads it, so
    /// Init has to run before them.
    /// </summary>
    private Animation mAnim;
    #region 音效属性
    /// <summary>
    /// Fire sound name under Resources/Audio/Sound/; an empty name means no sound is played.
    /// </summary>
    public string a_Name = string.Empty;
    public string a_SKillStartName = string.Empty;
    public string a_SkillBornName = string.Empty;
    public string a_SkillEndName = string.Empty;
    public string a_SkillTriggerName = string.Empty;
    /// <summary>
    /// Hit sound names handed to every Bullet this weapon spawns.
    /// </summary>
    public string a_BulletHitZombie = string.Empty;
    public string a_BulletHitGround = string.Empty;
    #endregion

    #region 子弹特效属性
    /// <summary>
    /// 开火特效
    /// </summary>
    public string[] e_BulletBornName;

    /// <summary>
    /// Bullet prefab name under Resources/Prefabs_Bullet/; when empty no bullet is spawned, but the
    /// muzzle effects in e_BulletBornName still are.
    /// </summary>
    public string e_BulletName = string.Empty;
    public string e_BulletBloodName = string.Empty;
    public string e_BulletGroundName = string.Empty;
    public string e_BulletSplashName = string.Empty;
    /// <summary>
    /// Trigger effect name passed on to the spawned WeaponSkill by SkillOption.
    /// </summary>
    public string e_SkillTriggerName = string.Empty;
    #endregion
    /// <summary>
    /// 子弹
    /// </summary>
    private int bCount;
    /// <summary>
    /// 开火点
    /// </summary>
    public Transform[] bPosArray;

    #region 技能特效属性
    /// <summary>
    /// 技能启动效果
    /// </summary>
    public bool isStart = true;
    /// <summary>
    /// 技能方向是否使用本地
    /// </summary>
    public bool isSkillLocalRotation;
    /// <summary>
    /// 技能名字
    /// </summary>
    public string sName;
    /// <summary>
    /// 再稍后生成
    /// </summary>
    public string sName2 = string.Empty;
    /// <summary>
    /// Seconds that Update counts down while sTimeGo is set; once it drops below zero the stored
    /// skillObject is activated.
    /// </summary>
    public float sTime;
    /// <summary>
    /// 技能特效名字
    /// </summary>
    public string sEffectName;
    /// <summary>
    /// Optional extra prefab from Resources/Prefabs_Skill/ that SkillOption spawns at sPos when the
    /// name is not empty.
    /// </summary>
    public string sBornEffectName = string.Empty;
    /// <summary>
    /// 技能位置
    /// </summary>
    public Transform sPos;
    #endregion

    /// <summary>
    /// Looked up by the Player tag in Awake only in scenes whose names start with Scene; bullets
    /// and skills receive it, and its GetData fills each bullet's addEffect.
    /// </summary>
    public PlayerAIA playerAiA;

    /// <summary>
    /// 攻击动画
    /// </summary>
    public string c_AnimName = string.Empty;
    /// <summary>
    /// 技能动画
    /// </summary>
    public string c_AnimSkillName = "skill";

    /// <summary>
    /// Set when attack01 and attack02 are queued for a Stutterer weapon; StopStuAni clears it.
    /// </summary>
    [HideInInspector]
    public bool isAttackNow;
    [HideInInspector]
    public float offset = 0.5f;
    /// <summary>
    /// Copies totalTurnTime into the working countdowns, so the inspector values stay intact and
    /// serve as reset values.
    /// </summary>
    void Awake()
    {
        if (Application.loadedLevelName.StartsWith("Scene"))
        {
            playerAiA = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAIA>();
        }
        _totalTurnTime = new float[totalTurnTime.Length];
        for (int i = 0; i < totalTurnTime.Length; i++)
        {
            _totalTurnTime[i] = totalTurnTime[i];
        }
    }

    public void Init()
    {
        // Starts one below needBulletCount so the first shot wraps the counter. For example,
        // needBulletCount 1 gives 0 here and 0 again after a shot. needBulletCount must not be
        // 0, or the modulo in WeaponAttack divides by zero.
        currectBulletCount = needBulletCount - 1;
        bulletInterval = shootRate;
        currectBulletInterval = 0;

        mAnim = animation;
        // When a skill clip exists it plays at double speed.
        if (mAnim["skill"] != null)
        {
            mAnim["skill"].speed = 2;
        }
    }

    /// <summary>
    /// 在攻击区域子弹受影响标示
    /// </summary>
    private float shootFlagTime = 0.1f;
    /// <summary>
    /// Delay per fire point for Total_Turn_Count, indexed like bPosArray; it needs an entry for
    /// every fire point the sequence reaches.
    /// </summary>
    public float[] totalTurnTime;
    /// <summary>
    /// Working countdowns, one per fire point; Update decrements only the entry of the current
    /// point.
    /// </summary>
    private float[] _totalTurnTime;
    void Update()
    {
        // Player.isStartShoot stays true for 0.1 s after the latest Single shot; WeaponAttack re-arms
        // this timer.
        if (shootFlagTime > 0)
        {
            shootFlagTime -= Time.deltaTime;
            if (shootFlagTime <= 0)
            {
                Player.isStartShoot = false;
            }
        }

        // With totalTurnTime {0.1, 0.2} and two fire points, point 0 fires 0.1 s after the
        // sequence starts and point 1 another 0.2 s later. bCount then wraps to 0 and the sequence
        // stops. Each countdown is reset to its full value when its point fires.
        if (isTotalTurnFire)
        {
            _totalTurnTime[bCount] -= Time.deltaTime;
            if (_totalTurnTime[bCount] < 0)
            {
                _totalTurnTime[bCount] = totalTurnTime[bCount];
                TotalTurnFire();
            }

        }

        // Delayed activation: once sTime runs out, sTimeGo is cleared so the skill object is
        // switched on only once.
        if (sTimeGo)
        {
            sTime -= Time.deltaTime;
            if (sTime < 0)
            {
                sTimeGo = false;
                skillObject.SetActive(true);
            }
        }

        // Auto fire runs every frame; WeaponAttackAuto itself counts its cooldown down by frame
        // time.
        if (isAutoFire)
        {
            WeaponAttackAuto();
        }

    }

    /// <summary>
    /// True while a Total_Turn_Count sequence is firing; either attack method sets it and
    /// TotalTurnFire clears it after the last fire point.
    /// </summary>
    private bool isTotalTurnFire;

    /// <summary>
    /// Target stored when a sequence starts and given to every bullet that sequence fires.
    /// </summary>
    private Vector3 attackPos;
    /// <summary>
    /// 攻击方式
    /// </summary>
    /// <param name="pos"></param>
    public void WeaponAttack(Vector3 pos)
    {
        // Whenever shootCost exceeds the gold value in GameData, firing is refused with the
        // money-empty prompt, and the cooldown is not advanced on that call.
        if (shootCost > GameData.GetInt("gold"))
        {
            LevelClickEvent.Instance.MoneyEmptyShow();
            return;
        }
        // The cooldown only counts down on calls that do not fire. With shootRate 0.5 and
        // deltaTime 0.25 per call, the first call fires and sets 0.5. The next two calls bring it
        // to 0.25 and then 0, and the fourth call fires, so shots are three calls apart.
        if (currectBulletInterval <= 0)
        {

            if (a_Name != string.Empty)
            {
                // Stutterer weapons play their fire sound at volume 0.6, all others at the default
                // volume.
                if (attackType == AttackType.Stutterer)
                {
                    AudioManager.PlaySoundName(a_Name, 0.6f);
                }
                else
                {
                    AudioManager.PlaySoundName(a_Name);
                }
            }

            if (c_AnimName != string.Empty)
            {
                CameraControl.Play(c_AnimName, true);
            }

            // A Stutterer weapon uses its attack clip when one exists. Otherwise attack01 and
            // attack02 are queued and isAttackNow stays set until StopStuAni plays attack03.
            if (attackType == AttackType.Stutterer)
            {
                if (mAnim["attack"] != null)
                {
                    mAnim.Play("attack");
                }
                else
                {
                    if (!isAttackNow)
                    {
                        isAttackNow = true;
                    }
                    mAnim.PlayQueued("attack01");
                    mAnim.PlayQueued("attack02");
                }
            }
            else
            {
                if (mAnim["attack"] != null)
                {
                    mAnim.Play("attack");
                }
            }

            #region 发射子弹
            BarricadesManager.ResetBars();
            // Single fires from the current fire point and leaves bCount unchanged, so every shot
            // leaves from the same point.
            if (shootType == ShootType.Single)
            {
                if (e_BulletName != string.Empty)
                {
                    // Marks shooting as started; Update clears the flag 0.1 s after the latest
                    // shot.
                    Player.isStartShoot = true;
                    shootFlagTime = 0.1f;

                    // Each bullet copies the weapon's effect names, hit sounds, speed and the
                    // caller's target, and moves along the fire point's negative forward axis.
                    GameObject bullet = Instantiate(Resources.Load("Prefabs_Bullet/" + e_BulletName), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    Bullet b = bullet.GetComponent<Bullet>();
                    b.e_BloodName = e_BulletBloodName;
                    b.e_GroundName = e_BulletGroundName;
                    b.e_SplashEffectName = e_BulletSplashName;
                    b.a_HitGround = a_BulletHitGround;
                    b.a_HitZombie = a_BulletHitZombie;
                    b.playerAiA = playerAiA;
                    b.moveSpeed = moveSpeed;
                    b.targetPos = pos;
                    if (b)
                    {
                        b.addEffect = playerAiA.GetData();
                        b.moveDir = -bPosArray[bCount].forward;
                    }
                }

                // One muzzle effect is spawned per name; only Stutterer weapons parent these
                // effects to the fire point so they follow it.
                for (int i = 0; i < e_BulletBornName.Length; i++)
                {
                    GameObject effectBullet = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + e_BulletBornName[i]), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    if (attackType == AttackType.Stutterer)
                    {
                        effectBullet.transform.parent = bPosArray[bCount];
                    }
                }
            }
            else if (shootType == ShootType.Single_Turn)
            {
                if (e_BulletName != string.Empty)
                {
                    GameObject bullet = Instantiate(Resources.Load("Prefabs_Bullet/" + e_BulletName), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    Bullet b = bullet.GetComponent<Bullet>();
                    b.e_BloodName = e_BulletBloodName;
                    b.e_GroundName = e_BulletGroundName;
                    b.e_SplashEffectName = e_BulletSplashName;
                    b.a_HitGround = a_BulletHitGround;
                    b.a_HitZombie = a_BulletHitZombie;
                    b.playerAiA = playerAiA;
                    b.moveSpeed = moveSpeed;
                    b.targetPos = pos;

                    if (b)
                    {
                        b.addEffect = playerAiA.GetData();
                        b.moveDir = -bPosArray[bCount].forward;
                    }

                }

                for (int i = 0; i < e_BulletBornName.Length; i++)
                {
                    GameObject effectBullet = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + e_BulletBornName[i]), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    effectBullet.transform.parent = bPosArray[bCount];
                }
                // Single_Turn steps to the next fire point after each shot and wraps around; with
                // three points, shots leave from 0, 1, 2, 0 and so on.
                bCount++;
                bCount %= bPosArray.Length;
            }
            else if (shootType == ShootType.Total_Only)
            {
                // Total_Only spawns one bullet per fire point in a single call. bCount is stepped
                // once per point, so after the loop it is back where it started.
                for (int j = 0; j < bPosArray.Length; j++)
                {
                    if (e_BulletName != string.Empty)
                    {
                        GameObject bullet = Instantiate(Resources.Load("Prefabs_Bullet/" + e_BulletName), bPosArray[j].position, bPosArray[j].rotation) as GameObject;
                        Bullet b = bullet.GetComponent<Bullet>();
                        b.e_BloodName = e_BulletBloodName;
                        b.e_GroundName = e_BulletGroundName;
                        b.e_SplashEffectName = e_BulletSplashName;
                        b.a_HitGround = a_BulletHitGround;
                        b.a_HitZombie = a_BulletHitZombie;
                        b.playerAiA = playerAiA;
                        b.moveSpeed = moveSpeed;
                        b.targetPos = pos;

                        if (b)
                        {
                            b.addEffect = playerAiA.GetData();
                            b.moveDir = -bPosArray[bCount].forward;
                        }

                    }

                    for (int i = 0; i < e_BulletBornName.Length; i++)
                    {
                        GameObject effectBullet = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + e_BulletBornName[i]), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                        effectBullet.transform.parent = bPosArray[bCount];
                    }
                    bCount++;
                    bCount %= bPosArray.Length;
                }
            }
            else if (shootType == ShootType.Total_Turn_Count)
            {
                // No bullet is spawned now; Update fires the sequence one point at a time through
                // TotalTurnFire.
                isTotalTurnFire = true;
                attackPos = pos;
            }
            #endregion
            // Cycles through 0 to needBulletCount - 1; with needBulletCount 3, starting from
            // Init's 2, the values run 0, 1, 2, 0.
            currectBulletCount++;
            currectBulletCount %= needBulletCount;
            // The money reduction is reported only when bCount is 0 after the shot and shootCost
            // is nonzero. Single starting at point 0 reports every shot. Single_Turn with three
            // points reports every third shot, when bCount wraps back to 0.
            if (bCount == 0 && shootCost != 0)
            {
                ShowAddMoney.Instance.ReduceMoneyShow(shootCost);
            }
            // Re-arms the cooldown from bulletInterval, which Init copies from shootRate.
            currectBulletInterval = bulletInterval;
        }
        else
        {
            currectBulletInterval -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Fires one bullet from the current fire point toward attackPos, then moves on to the next
    /// point; Update calls it each time that point's countdown runs out.
    /// </summary>
    private void TotalTurnFire()
    {
        if (e_BulletName != string.Empty)
        {
            GameObject bullet = Instantiate(Resources.Load("Prefabs_Bullet/" + e_BulletName), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
            Bullet b = bullet.GetComponent<Bullet>();
            b.e_BloodName = e_BulletBloodName;
            b.e_GroundName = e_BulletGroundName;
            b.e_SplashEffectName = e_BulletSplashName;
            b.a_HitGround = a_BulletHitGround;
            b.a_HitZombie = a_BulletHitZombie;
            b.playerAiA = playerAiA;
            b.moveSpeed = moveSpeed;
            b.targetPos = attackPos;

            if (b)
            {
                b.addEffect = playerAiA.GetData();
                b.moveDir = -bPosArray[bCount].forward;
            }

        }

        for (int i = 0; i < e_BulletBornName.Length; i++)
        {
            GameObject effectBullet = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + e_BulletBornName[i]), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
            effectBullet.transform.parent = bPosArray[bCount];
        }
        bCount++;
        bCount %= bPosArray.Length;

        // Wrapping back to point 0 ends the sequence; with two fire points that happens after the
        // second shot.
        if (bCount == 0)
        {
            isTotalTurnFire = false;
        }
    }

    /// <summary>
    /// 武器技能
    /// </summary>
    public void WeaponSkill()
    {
        // Starts the skill clip and then moves its time forward by GameManager.custonDeltaTime.
        if (mAnim["skill"] != null)
        {
            mAnim.Play("skill");
            mAnim["skill"].time += GameManager.custonDeltaTime;
        }

        if (playerAiA.character.diZuo.animation != null)
        {
            // The AnimationState indexer gives null when there is no dizuoSkill clip, and the
            // implicit bool check then skips playing it.
            if (playerAiA.character.diZuo.animation["dizuoSkill"])
            {
                playerAiA.character.diZuo.animation.Play("dizuoSkill");
            }
        }
    }

    /// <summary>
    /// Object most recently spawned by SkillOption; Update activates it after sTime whenever
    /// sTimeGo is set.
    /// </summary>
    private GameObject skillObject;
    private bool sTimeGo;
    /// <summary>
    /// DestroyLater of the first prefab when SkillOption spawns a second one; the field keeps its
    /// value between calls.
    /// </summary>
    private DestroyLater skill1Destroy;
    /// <summary>
    /// 技能选项
    /// </summary>
    /// <param name="hashtable"></param>
    /// <param name="pos"></param>
    public void SkillOption(Hashtable hashtable, Vector3 pos)
    {
        // With isSkillLocalRotation set, the prefab takes sPos's rotation relative to its parent
        // instead of its world rotation.
        if (isSkillLocalRotation)
        {
            skillObject = Instantiate(Resources.Load("Prefabs_Skill/" + sName), sPos.position, sPos.localRotation) as GameObject;
        }
        else
        {
            skillObject = Instantiate(Resources.Load("Prefabs_Skill/" + sName), sPos.position, sPos.rotation) as GameObject;
        }
        // When sName2 is set, the first object stays in the scene with its DestroyLater
        // remembered. The second object becomes skillObject and is the one configured below.
        if (sName2 != string.Empty)
        {
            skill1Destroy = skillObject.GetComponent<DestroyLater>();
            skillObject = Instantiate(Resources.Load("Prefabs_Skill/" + sName2), sPos.position, sPos.rotation) as GameObject;
        }
        // The configured skill object has to carry a WeaponSkill component.
        WeaponSkill wSkill = skillObject.GetComponent<WeaponSkill>();
        wSkill.player = playerAiA;
        wSkill.skill1Destroy = skill1Destroy;
        if (a_SkillBornName != string.Empty)
        {
            AudioManager.PlaySoundName(a_SkillBornName);
        }

        if (sBornEffectName != string.Empty)
        {
            Instantiate(Resources.Load("Prefabs_Skill/" + sBornEffectName), sPos.position, sPos.rotation);
        }

        // Applies to Stutterer weapons whose names begin with neither nine-character prefix. Every
        // child of the skill object has to carry a Bullet, which receives the player, and an extra
        // effect is attached at sPos's origin.
        if (attackType == AttackType.Stutterer)
        {
            if (!base.name.Substring(0, 9).Equals("Z1_JQ_LV7") && !base.name.Substring(0, 9).Equals("Z1_JQ_LV6"))
            {
                for (int i = 0; i < skillObject.transform.childCount; i++)
                {
                    skillObject.transform.GetChild(i).GetComponent<Bullet>().playerAiA = playerAiA;
                }
                GameObject special = Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_PT_YW"), sPos.position, Quaternion.identity) as GameObject;
                special.transform.parent = sPos;
                special.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

        // Copies the template stats into the spawned skill. CDTime is forced to 0, and moveDir
        // uses sPos's positive forward, unlike the negative forward given to bullets.
        wSkill.ID = skill.ID;
        wSkill.mName = skill.mName;
        wSkill.damage = skill.damage;
        wSkill.damageFactor = skill.damageFactor;
        wSkill.CDTime = 0;
        wSkill.range = skill.range;

        wSkill.dizzyPro = skill.dizzyPro;
        wSkill.dizzyTime = skill.dizzyTime;
        wSkill.frozenPro = skill.frozenPro;
        wSkill.frozenTime = skill.frozenTime;
        wSkill.coldPro = skill.coldPro;
        wSkill.coldTime = skill.coldTime;
        wSkill.coldValue = skill.coldValue;
        wSkill.burnPro = skill.burnPro;
        wSkill.burnTime = skill.burnTime;
        wSkill.burnValue = skill.burnValue;
        wSkill.lightningPro = skill.lightningPro;
        wSkill.lightningTime = skill.lightningTime;
        wSkill.slowPro = skill.slowPro;
        wSkill.slowTime = skill.slowTime;
        wSkill.slowValue = skill.slowValue;
        wSkill.powerCost = skill.powerCost;
        wSkill.extraPro = skill.extraPro;
        wSkill.extraDamage = skill.extraDamage;
        wSkill.peaNum = skill.peaNum;
        wSkill.peaTime = skill.peaTime;
        wSkill.poisoningValue = skill.poisoningValue;
        wSkill.poisoningTime = skill.poisoningTime;
        wSkill.drunkTime = skill.drunkTime;
        wSkill.drunkValue = skill.drunkValue;
        wSkill.shieldValue = skill.shieldValue;
        wSkill.shieldTime = skill.shieldTime;
        wSkill.shieldRebound = skill.shieldRebound;
        wSkill.Paralysis_time = skill.Paralysis_time;
        wSkill.Paralysis_Probability = skill.Paralysis_Probability;
        wSkill.Paralysis_Addition = skill.Paralysis_Addition;
        wSkill.moveDir = sPos.forward;
        wSkill.a_TriggerName = a_SkillTriggerName;
        wSkill.e_TriggerName = e_SkillTriggerName;
        // The caller's damage hashtable and target position are passed through unchanged.
        wSkill.damageData = hashtable;
        wSkill.targetPos = pos;
    }

    /// <summary>
    /// 技能一次
    /// </summary>
    public void SkillOnceOption()
    {
        // Spawned at the prefab's own stored position and rotation, not at sPos.
        Instantiate(Resources.Load("Prefabs_Skill/" + sEffectName));


        if (a_SKillStartName != string.Empty)
        {
            AudioManager.PlaySoundName(a_SKillStartName);
        }
    }

    /// <summary>
    /// 停止攻击动画
    /// </summary>
    public void StopStuAni()
    {
        // Only weapons that have an attack03 clip end the queued attack here; for the rest,
        // isAttackNow stays set.
        if (mAnim["attack03"] != null)
        {
            isAttackNow = false;
            mAnim.Play("attack03");
        }
    }

    #region 自动
    /// <summary>
    /// 自动开火
    /// </summary>
    public bool isAutoFire;
    /// <summary>
    /// Fires like WeaponAttack, with the same cooldown and shootType branches. It skips the gold
    /// check, fire sound, camera animation, barricade reset, isStartShoot flag and money report.
    /// Update calls it every frame while isAutoFire is set.
    /// </summary>
    public void WeaponAttackAuto()
    {
        if (currectBulletInterval <= 0)
        {
            if (attackType == AttackType.Stutterer)
            {
                if (mAnim["attack"] != null)
                {
                    mAnim.Play("attack");
                }
                else
                {
                    if (!isAttackNow)
                    {
                        isAttackNow = true;
                    }
                    mAnim.PlayQueued("attack01");
                    mAnim.PlayQueued("attack02");
                }
            }
            else
            {
                if (mAnim["attack"] != null)
                {
                    mAnim.Play("attack");
                }
            }

            #region 发射子弹
            if (shootType == ShootType.Single)
            {
                if (e_BulletName != string.Empty)
                {
                    GameObject bullet = Instantiate(Resources.Load("Prefabs_Bullet/" + e_BulletName), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    Bullet b = bullet.GetComponent<Bullet>();
                    b.e_BloodName = e_BulletBloodName;
                    b.e_GroundName = e_BulletGroundName;
                    b.e_SplashEffectName = e_BulletSplashName;
                    b.a_HitGround = a_BulletHitGround;
                    b.a_HitZombie = a_BulletHitZombie;
                    b.playerAiA = playerAiA;
                    b.moveSpeed = moveSpeed;
                    // With no caller target, each bullet's targetPos is the current fire point's
                    // negative forward axis scaled by 3.
                    b.targetPos = -bPosArray[bCount].forward * 3;

                    if (b)
                    {
                        b.addEffect = playerAiA.GetData();
                        b.moveDir = -bPosArray[bCount].forward;
                    }

                }

                for (int i = 0; i < e_BulletBornName.Length; i++)
                {
                    GameObject effectBullet = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + e_BulletBornName[i]), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    if (attackType == AttackType.Stutterer)
                    {
                        effectBullet.transform.parent = bPosArray[bCount];
                    }
                }
            }
            else if (shootType == ShootType.Single_Turn)
            {
                if (e_BulletName != string.Empty)
                {
                    GameObject bullet = Instantiate(Resources.Load("Prefabs_Bullet/" + e_BulletName), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    Bullet b = bullet.GetComponent<Bullet>();
                    b.e_BloodName = e_BulletBloodName;
                    b.e_GroundName = e_BulletGroundName;
                    b.e_SplashEffectName = e_BulletSplashName;
                    b.a_HitGround = a_BulletHitGround;
                    b.a_HitZombie = a_BulletHitZombie;
                    b.playerAiA = playerAiA;
                    b.moveSpeed = moveSpeed;
                    b.targetPos = -bPosArray[bCount].forward * 3;
                    if (b)
                    {
                        b.addEffect = playerAiA.GetData();
                        b.moveDir = -bPosArray[bCount].forward;
                    }

                }

                for (int i = 0; i < e_BulletBornName.Length; i++)
                {
                    GameObject effectBullet = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + e_BulletBornName[i]), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                    effectBullet.transform.parent = bPosArray[bCount];
                }
                // Same cyclic advance over the fire points as Single_Turn in WeaponAttack.
                bCount++;
                bCount %= bPosArray.Length;
            }
            else if (shootType == ShootType.Total_Only)
            {
                // One bullet per fire point per call; bCount ends where it began, as in
                // WeaponAttack.
                for (int j = 0; j < bPosArray.Length; j++)
                {
                    if (e_BulletName != string.Empty)
                    {
                        GameObject bullet = Instantiate(Resources.Load("Prefabs_Bullet/" + e_BulletName), bPosArray[j].position, bPosArray[j].rotation) as GameObject;
                        Bullet b = bullet.GetComponent<Bullet>();
                        b.e_BloodName = e_BulletBloodName;
                        b.e_GroundName = e_BulletGroundName;
                        b.e_SplashEffectName = e_BulletSplashName;
                        b.a_HitGround = a_BulletHitGround;
                        b.a_HitZombie = a_BulletHitZombie;
                        b.playerAiA = playerAiA;
                        b.moveSpeed = moveSpeed;
                        b.targetPos = -bPosArray[bCount].forward * 3;

                        if (b)
                        {
                            b.addEffect = playerAiA.GetData();
                            b.moveDir = -bPosArray[bCount].forward;
                        }

                    }

                    for (int i = 0; i < e_BulletBornName.Length; i++)
                    {
                        GameObject effectBullet = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + e_BulletBornName[i]), bPosArray[bCount].position, bPosArray[bCount].rotation) as GameObject;
                        effectBullet.transform.parent = bPosArray[bCount];
                    }
                    bCount++;
                    bCount %= bPosArray.Length;
                }
            }
            else if (shootType == ShootType.Total_Turn_Count)
            {
                isTotalTurnFire = true;
                // attackPos is taken from the fire point that is current at trigger time and is
                // used for the whole sequence.
                attackPos = -bPosArray[bCount].forward * 3;
            }
            #endregion
            currectBulletCount++;
            currectBulletCount %= needBulletCount;
            // Because this method runs every frame, the cooldown here falls by one frame's time
            // per non-firing frame.
            currectBulletInterval = bulletInterval;
        }
        else
        {
            currectBulletInterval -= Time.deltaTime;
        }
    }
    #endregion
}
