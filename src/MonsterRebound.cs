/*
 * A monster that never attacks or targets, and removes itself from MonsterManager and the pool
 * once its current path reports isEnd. Before leaving it releases any Survivors lock it holds.
 */
using UnityEngine;

public class MonsterRebound : MonsterAIA
{

    public override void Init()
    {
        base.Init();

        ownSkill = true;

        ownAttack = false;
    }

    public override void Init_Start()
    {
        base.Init_Start();

        InitSpecialZombie();
    }

    public override void AIAchieve()
    {
        base.AIAchieve();

        if(movePath.path[movePath.cPath].isEnd)
        {
            controlPosture.isDie = true;

            if(target != null)
            {
                if(target.CompareTag("Survivors"))
                {
                    target.GetComponent<MonsterSurvivors>().SetLockedState(this, false);
                }
            }
            MonsterManager.Remove(this);
            ManagerPool.Destroy(gameObject);
        }
    }

    public override void GetTarget()
    {
        // Always clears the target, so the lock release in AIAchieve only acts on a target set
        // elsewhere.
        target = null;

        return;
    }
}
