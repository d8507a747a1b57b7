/*
 * Controls a survivor that monsters can pin in place and that is rescued when it reaches the end
 * of its path or reaches the player. While enabled, it lists its ObjectProperties in
 * MonsterManager.otherTargetList, the list that target scans such as GetTarget search for
 * survivors and barricades. Monsters lock it through SetLockedState, and it stays still and plays
 * a fear clip while any lock remains. Whenever GetTarget changes its target, it picks the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSurvivors : MonsterAIA
{
    /// <summary>
    /// Monsters currently holding this survivor; ownMove is true only once the list has been
    /// emptied.
    /// </summary>
    public List<MonsterAI> lockList = new List<MonsterAI>();

    private float minMoveSpeed = 4f;

    public override void Init()
    {
        base.Init();
    }

    private void OnEnable()
    {
        if (GetComponent<ObjectProperties>() != null)
        {
            MonsterManager.otherTargetList.Add(GetComponent<ObjectProperties>());
        }
    }

    /// <summary>
    /// Removing the entry on disable keeps disabled survivors out of other units' target scans.
    /// </summary>
    private void OnDisable()
    {
        if (GetComponent<ObjectProperties>() != null)
        {
            MonsterManager.otherTargetList.Remove(GetComponent<ObjectProperties>());
        }
    }

    /// <summary>
    /// Adding a locker already in the list, or removing one that is not in it, changes nothing;
    /// removing the last locker restores ownMove.
    /// </summary>
    public void SetLockedState(MonsterAI _locker, bool _lockState = true)
    {
        if (_lockState)
        {
            if (!lockList.Contains(_locker))
            {
                lockList.Add(_locker);
                ownMove = false;
            }
        }
        else if (lockList.Contains(_locker))
        {
            lockList.Remove(_locker);
            if (lockList.Count > 0)
            {
                ownMove = false;
            }
            else
            {
                ownMove = true;
            }
        }
    }

    public override void GetTarget()
    {
        surviveTran = null;
        barTran = null;
        // The large starting distances mean "nothing found yet"; only candidates within
        // attackRange plus their own radius are kept, and the nearest one wins.
        float minBarDistance = 1000000f;
        float minSurviveDistance = 1000000f;
        for (int i = 0; i < MonsterManager.otherTargetList.Count; i++)
        {
            if (!(MonsterManager.otherTargetList[i].mTran != mTran))
            {
                continue;
            }
            if (MonsterManager.otherTargetList[i].mTran.CompareTag("Barriacades"))
            {
                float barDistance = (mTran.position - MonsterManager.otherTargetList[i].mTran.position).magnitude;
                if (barDistance <= attackRange + MonsterManager.otherTargetList[i].radius && barDistance < minBarDistance)
                {
                    minBarDistance = barDistance;
                    barTran = MonsterManager.otherTargetList[i].mTran;
                    barRadius = MonsterManager.otherTargetList[i].radius;
                }
            }
            else if (MonsterManager.otherTargetList[i].mTran.CompareTag("Survivors"))
            {
                float surviveDistance = (mTran.position - MonsterManager.otherTargetList[i].mTran.position).magnitude;
                if (surviveDistance <= attackRange + MonsterManager.otherTargetList[i].radius && surviveDistance < minSurviveDistance)
                {
                    minSurviveDistance = surviveDistance;
                    surviveTran = MonsterManager.otherTargetList[i].mTran;
                    surviveRadius = MonsterManager.otherTargetList[i].radius;
                }
            }
        }
        // Every branch here re-targets the player; a barricade in range only decides whether a
        // player target or an inactive target is set again.
        if (target == null)
        {
            if (barTran != null)
            {
                ChangeTarget(player.mTran, player.GetComponent<ObjectProperties>().radius);
            }
            else
            {
                ChangeTarget(player.mTran, player.GetComponent<ObjectProperties>().radius);
            }
        }
        else if (target.CompareTag("Player"))
        {
            if (barTran != null)
            {
                ChangeTarget(player.mTran, player.GetComponent<ObjectProperties>().radius);
            }
        }
        else if (!target.gameObject.activeSelf && barTran != null)
        {
            ChangeTarget(player.mTran, player.GetComponent<ObjectProperties>().radius);
        }
        // A survivor that cannot move plays its fear clip, if one exists.
        if (!ownMove && mAnim["fear"])
        {
            mAnim.Play("fear");
        }
    }

    public override void AttackPosture()
    {
        // The survivor is rescued on reaching the last path node, or on getting within attackRange
        // + targetRadius of the player. It is then counted in the statistics, returned to the
        // pool, removed from the manager and reported to the rescue task.
        if (movePath.path[movePath.cPath].isEnd || ((mTran.position - target.position).magnitude <= attackRange + targetRadius && target.CompareTag("Player")))
        {
            GameManager.INSTANCE.AddStatistics(StatisticsType.Survivors, 1);
            ManagerPool.Destroy(gameObject);
            MonsterManager.Remove(this);
            taskInterface.SurvivorsRescueTask();
        }
        else
        {
            mAnim.Play("idle");
        }
    }
}
