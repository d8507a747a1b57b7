/*
 * A bloated monster that heads straight for the player once translation completes and begins dying
 * as soon as it attacks. AttackPosture plays the attack clip and sets deadTime to that clip's
 * duration. DiePosture then pulses the scale while the clip runs and counts deadTime down. At zero
 * it damages the target by tag if still alive and in range, spawns corpse effects, and removes
 * itself.
 */
using UnityEngine;

public class MonsterAIFat : MonsterAIA
{
    public override void TranslateComplete()
    {
        ownAttack = true;

        // The current path segment is sent directly to the player's position, and the target
        // becomes the player, with the player's radius as reach.
        movePath.path[movePath.cPath].DirectlyToEnd(MonsterManager.PlayerPosition);
        ChangeTarget(player.mTran, player.GetComponent<ObjectProperties>().radius);

        activeState = ActiveType.Complete;

        if (HealthCheck())
        {
            character.attributes.currectHelth *= character.intensifyBloodPercent;
        }
    }

    /// <summary>
    /// 攻击濒临死亡.
    /// </summary>
    public override void AttackPosture()
    {
        mAnim.Play("attack");
        mTran.LookAt(targetPos);

        // 将攻击动画时间作为死亡前的等待时间赋值给deadTime
        controlPosture.deadTime = mAnim["attack"].length / mAnim["attack"].speed;

        // Flagging death right after setting deadTime lets DiePosture use the attack clip's
        // duration as its delay before the burst.
        controlPosture.isDie = true;

        if (target.CompareTag("Survivors"))
        {
            target.GetComponent<MonsterSurvivors>().SetLockedState(this, false);
        }
    }

    /// <summary>
    /// 死亡清理..
    /// </summary>
    public override void DiePosture()
    {
        // 播放攻击动画到17帧（0.45）时放大 0.65时缩小 到85帧时放大就是死亡...
        if (mAnim["attack"].time >= mAnim["attack"].length * 0.45f &&
            mAnim["attack"].time < mAnim["attack"].length * 0.65f)
        {
            // Scale grows from 45% to 65% of the clip, shrinks from 65% to 85%, then grows faster
            // until the end. Rates are per second, so with a 2 s clip the first phase lasts 0.4 s
            // and adds 0.2 to each axis.
            transform.localScale += new Vector3(0.5f, 0.5f, 0.5f) * Time.deltaTime;
        }
        else if (mAnim["attack"].time >= mAnim["attack"].length * 0.65f &&
            mAnim["attack"].time < mAnim["attack"].length * 0.85f)
        {
            transform.localScale -= new Vector3(0.4f, 0.4f, 0.4f) * Time.deltaTime;
        }
        else if (mAnim["attack"].time >= mAnim["attack"].length * 0.85f &&
            mAnim["attack"].time < mAnim["attack"].length)
        {
            transform.localScale += new Vector3(0.8f, 0.8f, 0.8f) * Time.deltaTime;
        }

        if (controlPosture.deadTime > 0)
        {
            controlPosture.deadTime -= Time.deltaTime;
            // Returning here holds back the burst and removal until the whole attack clip has
            // played.
            return;
        }
        else
        {
            if (target != null)
            {
                if (character.attributes.currectHelth > 0 && 
                    Vector3.Distance(transform.position, target.position) <= attackRange + target.GetComponent<ObjectProperties>().radius)
                {
                    if (target.CompareTag("Player"))
                    {
                        target.GetComponent<PlayerAI>().HurtHandle(GetData());
                    }
                    else if (target.CompareTag("Barriacades"))
                    {
                        target.GetComponent<BarricadesSingle>().HurtHandle(GetData());
                    }
                    else if (target.CompareTag("Survivors"))
                    {
                        target.GetComponent<MonsterAI>().HurtHandle(GetData());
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

            ManagerPool.Destroy(gameObject);
            MonsterManager.Remove(this);
        }
    }
}
