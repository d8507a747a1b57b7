/*
 * A splitting monster. When its translation completes, it targets the player and plays the fenlie
 * clip on two Animation components. When that finishes, it replaces itself with two
 * Z1_zombie_Fission monsters at leftTran and rightTran, each with one skin part hidden. mAnim2
 * mirrors walk, idle, hurt and attack clips for the second body. The halves start in Complete
 * state, so their AttackPosture marks them to die at once. DiePosture then damages the player or a
 * barricade and spawns corpse effects.
 */
using UnityEngine;

/// <summary>
/// 劈裂怪
/// </summary>
public class MonsterAITeleport : MonsterAIA
{
    /// <summary>
    /// The left tran.
    /// </summary>
    public Transform leftTran;

    /// <summary>
    /// The right tran.
    /// </summary>
    public Transform rightTran;

    /// <summary>
    /// The up skin.
    /// </summary>
    public GameObject upSkin;

    /// <summary>
    /// The down skin.
    /// </summary>
    public GameObject downSkin;

    /// <summary>
    /// The skill current time.
    /// </summary>
    private float skillCurrentTime;

    /// <summary>
    /// The m anim2.
    /// </summary>
    public Animation mAnim2;

    /// <summary>
    /// 是否劈裂.
    /// </summary>
    private bool isFission = false;

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 初始化出生时做的事情.
    /// </summary>
    public override void Init_Start()
    {
        base.Init_Start();
        InitSpecialZombie();
    }

    /// <summary>
    /// 帧刷新函数 LateUpdate会在update函数执行完毕后才执行.
    /// </summary>
    private void LateUpdate()
    {
        // TranslateComplete sets isFission. Here skillTime counts down while both split clips
        // play, each falling back to idle once its own clip ends, and when skillTime runs out
        // ReSetPath performs the split.
        if (isFission)
        {
            if (controlPosture.skillTime > 0)
            {
                controlPosture.skillTime -= Time.deltaTime;
                skillCurrentTime += Time.deltaTime;

                if (skillCurrentTime < mAnim["fenlie"].length / mAnim["fenlie"].speed)
                {
                    mAnim.Play("fenlie");
                }
                else
                {
                    mAnim.CrossFade("idle");
                }

                if (skillCurrentTime < mAnim2["fenlie"].length / mAnim2["fenlie"].speed)
                {
                    mAnim2.Play("fenlie");
                }
                else
                {
                    mAnim2.CrossFade("idle");
                }
            }
            else
            {
                isFission = false;
                // isFission is cleared before ReSetPath destroys this object, so the split block
                // runs only once.
                ReSetPath();
            }
        }
    }

    /// <summary>
    /// 劈裂追逐狀態.
    /// </summary>
    public override void TranslateComplete()
    {
        ownAttack = true;
        ownSkill = true;
        ChangeTarget(player.mTran, player.GetComponent<ObjectProperties>().radius);

        activeState = ActiveType.Complete;

        if (HealthCheck())
        {
            character.attributes.currectHelth *= character.intensifyBloodPercent;
        }

        isFission = true;

        // 赋值执行动画劈裂的时间.
        if (mAnim["fenlie"].length / mAnim["fenlie"].speed >= mAnim2["fenlie"].length / mAnim2["fenlie"].speed)
        {
            // skillTime takes the longer of the two split clip durations so neither is cut short:
            // 1.2 s and 1.5 s gives 1.5 s.
            controlPosture.skillTime = mAnim["fenlie"].length / mAnim["fenlie"].speed;
        }
        else
        {
            controlPosture.skillTime = mAnim2["fenlie"].length / mAnim2["fenlie"].speed;
        }

        if (character.a_fission != string.Empty)
        {
            AudioManager.PlaySoundName(character.a_fission);
        }
    }

    /// <summary>
    /// 初始化怪物寻路.
    /// </summary>
    public void ReSetPath()
    {
        string prefabName = "Z1_zombie_Fission";

        GameObject monsterL = MonsterManager.INSTANTIATE.InstantiateZombie(prefabName, -1, leftTran.position);
        monsterL.transform.position = leftTran.position;
        MonsterAI MonsterAIL = monsterL.GetComponent<MonsterAI>();
        // Each half starts with moveSpeed scaled by TranslateSpeedFactor and health set to full
        // health times intensifyBloodPercent: health 200 at 0.5 gives 100.
        MonsterAIL.character.attributes.moveSpeed *= MonsterAIL.character.TranslateSpeedFactor;
        MonsterAIL.character.attributes.currectHelth = MonsterAIL.character.attributes.health * MonsterAIL.character.intensifyBloodPercent; 
        // A new path segment is added. The segment at cPath then starts at the spawn point and is
        // sent straight to the player's position.
        MonsterAIL.movePath.path.Add(new SinglePath());
        MonsterAIL.movePath.path[MonsterAIL.movePath.cPath].StartPosition = leftTran.position;
        // With activeState Complete, this class's AttackPosture kills the half outright instead of
        // running a normal attack.
        MonsterAIL.activeState = ActiveType.Complete;
        MonsterAIL.target = player.mTran;
        MonsterAIL.targetRadius = targetRadius;
        MonsterAIL.targetPos = MonsterManager.PlayerPosition;
        MonsterAIL.movePath.path [MonsterAIL.movePath.cPath].DirectlyToEnd (MonsterManager.PlayerPosition);
        MonsterAIL.ownAttack = true;
        MonsterAIL.ownSkill = true;

        MonsterAITeleport AITeleportL = monsterL.GetComponent<MonsterAITeleport>();
        // The left half hides upSkin and the right half hides downSkin, so each shows a different
        // part of the body.
        AITeleportL.upSkin.SetActive(false);

        GameObject monsterR = MonsterManager.INSTANTIATE.InstantiateZombie(prefabName, -1, rightTran.position);
        monsterR.transform.position = rightTran.position;
        MonsterAI MonsterAIR = monsterR.GetComponent<MonsterAI>();
        MonsterAIR.character.attributes.moveSpeed *= MonsterAIR.character.TranslateSpeedFactor;
        MonsterAIR.character.attributes.currectHelth = MonsterAIR.character.attributes.health * MonsterAIR.character.intensifyBloodPercent; 
        MonsterAIR.movePath.path.Add(new SinglePath());
        MonsterAIR.movePath.path[MonsterAIR.movePath.cPath].StartPosition = rightTran.position;
        MonsterAIR.activeState = ActiveType.Complete;
        MonsterAIR.target = player.mTran;
        MonsterAIR.targetRadius = targetRadius;
        MonsterAIR.targetPos = MonsterManager.PlayerPosition;
        MonsterAIR.movePath.path [MonsterAIR.movePath.cPath].DirectlyToEnd (MonsterManager.PlayerPosition);
        MonsterAIR.ownAttack = true;
        MonsterAIR.ownSkill = true;

        MonsterAITeleport AITeleportR = monsterR.GetComponent<MonsterAITeleport>();
        AITeleportR.downSkin.SetActive(false);

        // Before being destroyed, the parent releases any survivor lock on its target and leaves
        // MonsterManager.
        if (target.CompareTag("Survivors"))
        {
            target.GetComponent<MonsterSurvivors>().SetLockedState(this, false);
        }

        MonsterManager.Remove(this);
        ManagerPool.Destroy(gameObject);
    }

    /// <summary>
    /// 奔跑狀態.
    /// </summary>
    public override void WalkPosture()
    {
        base.WalkPosture();

        // mAnim2 follows the base walk: walkTranslate after translation, otherwise walk, each only
        // if that clip exists.
        if (activeState == ActiveType.Complete)
        {
            if (mAnim2["walkTranslate"])
            {
                mAnim2.Play("walkTranslate");
            }
        }
        else
        {
            if (mAnim2["walk"])
            {
                mAnim2.Play("walk");
            }
        }
    }

    /// <summary>
    /// 受伤状态.
    /// </summary>
    public override void HurtPosture()
    {
        base.HurtPosture();

        // The second body plays hurt while hurtTime is below the length of the primary hurt clip.
        if (controlPosture.hurtTime < mAnim["hurt"].length)
        {
            mAnim2.Play("hurt");
        }
    }

    /// <summary>
    /// 待机.
    /// </summary>
    public override void IdlePosture()
    {
        base.IdlePosture();

        if (mAnim2["idle"])
        {
            mAnim2.Play("idle");
        }
    }

    /// <summary>
    /// 攻击狀態.
    /// </summary>
    public override void AttackPosture()
    {
        // 若剛刻劈开.
        if (activeState == ActiveType.Complete)
        {
            if (target.CompareTag("Survivors"))
            {
                target.GetComponent<MonsterSurvivors>().SetLockedState(this, false);
            }

            // A monster already in Complete state does not attack; deadTime 0 makes DiePosture
            // burst on its next call.
            controlPosture.isDie = true;
            controlPosture.deadTime = 0;
        }
        else
        {
            base.AttackPosture();
            // The second body plays attack only while attackCurrectTime is within its own attack
            // clip's duration.
            if (mAnim2["attack"] && attackCurrectTime < mAnim2["attack"].length / mAnim2["attack"].speed)
            {
                mAnim2.Play("attack");
            }
        }
    }

    /// <summary>
    /// 死亡狀態函式 播放动画、传送伤害数据等.
    /// </summary>
    public override void DiePosture()
    {
        // 判断等待时间是否播放完毕.
        if (controlPosture.deadTime > 0)
        {
            controlPosture.deadTime -= Time.deltaTime;
            return;
        }
        else
        {
            if (target != null)
            {
                // Damage needs positive health. A Player target must also be within attackRange
                // plus its radius, while a barricade is hit without a range check; the effects
                // spawn either way.
                if (character.attributes.currectHelth > 0)
                {
                    if (target.CompareTag("Player") && Vector3.Distance(transform.position, target.position) <= attackRange + target.GetComponent<ObjectProperties>().radius)
                    {
                        target.GetComponent<PlayerAI>().HurtHandle(GetData());
                    }
                    else if (target.CompareTag("Barriacades"))
                    {
                        target.GetComponent<BarricadesSingle>().HurtHandle(GetData());
                    }
                }

                Instantiate(
                    Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_CorpseBoom),
                    mTran.position,
                    Quaternion.identity);

                GameObject e = Instantiate(
                    Resources.Load("Prefabs_Effect/Effect_Bullet/Z1_SD_BS"),
                    mTran.position,
                    Quaternion.identity) as GameObject;
            }

            // Cleanup also runs when target is null, so the monster leaves the pool and the
            // manager in every case.
            ManagerPool.Destroy(gameObject);
            MonsterManager.Remove(this);
        }
    }

    /// <summary>
    /// 技能释放状态.
    /// </summary>
    public override void SkillPosture()
    {
    }
}
