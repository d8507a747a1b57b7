/*
 * Makes a monster shed body parts as its health falls. Each AI tick compares current health with
 * fractions of the implementor's maximum health. It then hides the next still-active part (right
 * arm, left arm, then body), spawns a matching effect prefab at that part and raises
 * disintegrateDegree. WalkPosture moves the monster along its path and picks a walk clip.
 * AttackPosture times the attack cycle, picks the attack clip variant from disintegrateDegree, and
 * applies damage to the target by tag once the clip has played.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 瓦解怪物.
/// </summary>
public class MonsterAIDisintegrate : MonsterAIA
{
    /// <summary>
    /// The right arm.
    /// </summary>
    public GameObject rightArm;

    /// <summary>
    /// The left arm.
    /// </summary>
    public GameObject leftArm;

    /// <summary>
    /// The body.
    /// </summary>
    public GameObject body;
    
    /// <summary>
    /// 瓦解的阶段.
    /// </summary>
    private int disintegrateDegree = 0;

    /// <summary>
    /// 右爪脱落效果.
    /// </summary>
    public string e_rightArm = "Z1_Disintegrate_arm_R";

    /// <summary>
    /// 左爪脱落效果.
    /// </summary>
    public string e_leftArm = "Z1_Disintegrate_arm_L";

    /// <summary>
    /// 减速效果.
    /// </summary>
    public string e_body = "Z1_Disintegrate_body";

    /// <summary>
    /// AI运算.
    /// </summary>
    public override void AIAchieve()
    {
        base.AIAchieve();

        // The thresholds form an else-if chain and each also tests activeSelf, so at most one part
        // drops per call. With Health 100 and a hit down to 55, the first call drops the right arm
        // (55 ≤ 80). The next call drops the left arm (55 ≤ 60). The body waits until health is 30
        // or less.
        if (character.attributes.currectHelth <= character.attributesImplementor.Health * 0.8f && rightArm.activeSelf)
        {
            disintegrateDegree = 1;
            rightArm.SetActive(false);

            // The effect takes the arm's own position and rotation; deactivating the arm does not
            // move its transform, so the effect appears where the part was.
            Instantiate(Resources.Load("Prefabs_Skill/" + e_rightArm), rightArm.transform.position, rightArm.transform.rotation);
        }
        else if (character.attributes.currectHelth <= character.attributesImplementor.Health * 0.6f && leftArm.activeSelf)
        {
            disintegrateDegree = 2;
            leftArm.SetActive(false);

            Instantiate(Resources.Load("Prefabs_Skill/" + e_leftArm), leftArm.transform.position, leftArm.transform.rotation);
        }
        else if (character.attributes.currectHelth <= character.attributesImplementor.Health * 0.3f && body.activeSelf)
        {
            disintegrateDegree = 3;
            body.SetActive(false);

            Instantiate(Resources.Load("Prefabs_Skill/" + e_body), body.transform.position, body.transform.rotation);
        }
    }

    /// <summary>
    /// Hurts the handle.
    /// </summary>
    /// <returns>The handle.</returns>
    /// <param name="param">Parameter.</param>
    public override int HurtHandle(Hashtable param)
    {
        return base.HurtHandle(param);
    }

    /// <summary>
    /// 行走狀態函式 播放动画、传送伤害数据等.
    /// </summary>
    public override void WalkPosture()
    {
        //让怪物一直沿着寻路路线行走.
        lookPos = movePath.GetPathPoint(character.attributesImplementor.MoveSpeed * Time.deltaTime);

        // 让怪物总是面向路径点.
        mTran.LookAt(lookPos);

        // 让怪物不断接近路径点本身.
        mTran.position = lookPos;

        // 初始点到终点位移播放特殊动作.
        if (activeState == ActiveType.Complete)
        {
            if (mAnim["walkTranslate"])
            {
                mAnim.Play("walkTranslate");
            }
            else
            {
                mAnim.Play("walk");
                // Without a walkTranslate clip, the post-translation walk is shown by running the
                // ordinary walk clip at 1.5x speed.
                mAnim["walk"].speed = 1.5f;
            }
        } 
        else if (disintegrateDegree == 3)
        {
            // Once the body has dropped (degree 3), the plain walk clip is used even if
            // walkTranslate exists; this branch is reached only when activeState is not Complete.
            mAnim.Play("walk");
        }
        else
        {
            // 非初始点到终点循环播放正常移动动作.
            if (mAnim["walkTranslate"])
            {
                mAnim.Play("walkTranslate");
            }
            else
            {
                mAnim.Play("walk");
            }
        }
    }

    /// <summary>
    /// 攻击狀態函式 播放动画、传送伤害数据等.
    /// </summary>
    public override void AttackPosture()
    {
        // 将动画时间赋值给 shootTime 变量
        if (!isInitShootTime)
        {
            isInitShootTime = true;

            // This runs once per instance and makes the attack cycle at least one playback of the
            // attack clip: a 1.2 s clip at speed 1 with shootTime 1.0 gives shootTime 1.22.
            if (mAnim["attack"] && character.shootTime <= (mAnim["attack"].length / mAnim["attack"].speed))
            {
                character.shootTime = (mAnim["attack"].length / mAnim["attack"].speed) + 0.02f;
            }
        }

        // 播放动画
        if (mAnim["attack"] != null)
        {
            // 怪物朝向攻击目标
            mTran.LookAt(new Vector3(targetPos.x, mTran.position.y, targetPos.z));

            // 知道攻击动画播放完毕
            attackCurrectTime += Time.deltaTime;
            // attackCurrectTime accumulates across frames; once it passes shootTime with isAttack
            // already false, the else branch resets it and re-arms isAttack, starting the next
            // cycle.
            if (attackCurrectTime < character.shootTime || isAttack)
            {
                // While the clip is still running it keeps playing; after it ends, damage is
                // applied once (also in a frame that steps past shootTime first) and the monster
                // blends to idle until shootTime runs out.
                if (attackCurrectTime < mAnim["attack"].length / mAnim["attack"].speed)
                {
                    // The clip follows how far the monster has come apart: degrees 0 and 1 share
                    // the standard attack, and degrees 2 and 3 use attack02 and attack03.
                    switch (disintegrateDegree)
                    {
                        case 0:
                        case 1:
                            mAnim.Play("attack");
                            break;

                        case 2:
                            mAnim.Play("attack02");
                            break;

                        case 3:
                            mAnim.Play("attack03");
                            break;
                    }
                }
                else
                {
                    // 攻击命中目标進行處理
                    if (isAttack)
                    {
                        // 若进行攻击并进入射线范围里
                        if (target.CompareTag("Player"))
                        {
                            if (player != null)
                            {
                                // 把伤害传给攻击的目标
                                player.HurtHandle(GetData());
                            }
                        }
                        else if (target.CompareTag("Survivors"))
                        {
                            target.GetComponent<MonsterAI>().HurtHandle(GetData());
                        }
                        else if (target.CompareTag("Barriacades"))
                        {
                            target.GetComponent<GroundLife>().HurtHandle(GetData());
                        }

                        // Clearing isAttack makes the damage land once per cycle, however many
                        // frames remain before shootTime.
                        isAttack = false;
                    }

                    mAnim.CrossFade("idle");
                }
            }
            else
            {
                attackCurrectTime = 0;
                isAttack = true;
            }
        }
    }
}
