/*
 * A courier monster for which reaching the attack state counts as a delivery. It records one
 * Transport statistic and removes itself without dealing damage. mAnim2 mirrors walk, hurt and a
 * one-time die clip on a second body.
 */
using UnityEngine;

public class MonsterAITransport : MonsterAIA
{
    /// <summary>
    /// The m anim2.
    /// </summary>
    public Animation mAnim2;

    /// <summary>
    /// 穿梭人死亡边界.
    /// </summary>
    private bool isHaveDie = false;

    public override void Init()
    {
        base.Init();

        ownAttack = true;
    }

    /// <summary>
    /// 攻击狀態函式 播放动画、传送伤害数据等.
    /// </summary>
    public override void AttackPosture()
    {
        // 记录通关数.
        GameManager.INSTANCE.AddStatistics(StatisticsType.Transport, 1);
          
        MonsterManager.Remove(this);
        ManagerPool.Destroy(gameObject);
    }

    /// <summary>
    /// 重写所有怪的移动狀態函式 .
    /// </summary>
    public override void WalkPosture()
    {
        base.WalkPosture();

        if (activeState == ActiveType.Complete)
        {
            if (mAnim2["walkTranslate"])
            {
                mAnim2.Play("walkTranslate");
            }
        }
        else
        {
            mAnim2.Play("walk");
        }
    }

    /// <summary>
    /// 減少一半血量爆炸.
    /// </summary>
    public override void DieOnceOption()
    {
        base.DieOnceOption();

        if (!isHaveDie)
        {
            // isHaveDie limits the die clip to the first DieOnceOption call, and it plays only
            // when reduceBloodPre is below 0.5.
            isHaveDie = true;
            // 爆炸动画
            if (reduceBloodPre < 0.5f && mAnim2["die"])
            {
                mAnim2.Play("die");
            }
        }
    }

    /// <summary>
    /// 受伤状态.
    /// </summary>
    public override void HurtPosture()
    {
        base.HurtPosture();

        if (controlPosture.hurtTime < mAnim["hurt"].length)
        {
            mAnim2.Play("hurt");
        }
    }
}
