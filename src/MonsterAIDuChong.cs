/*
 * A bug monster that re-targets the player's transform on every AI tick and dies on contact.
 * Entering the attack state only flags death and releases any survivor lock. DiePosture then
 * either bursts on the player or, when out of reach, spawns corpse effects. In both cases it ends
 * by returning itself to ManagerPool and leaving MonsterManager.
 */
using UnityEngine;

/// <summary>
/// 毒虫
/// </summary>
public class MonsterAIDuChong : MonsterAIA
{
    public string e_skill = "Z1_Duchong_jianpin";
    public string e_die = "Z1_DL_BZ";

    public override void AIAchieve()
    {
        base.AIAchieve();
        target = player.mTran;
    }

    /// <summary>
    /// 攻击濒临死亡.
    /// </summary>
    public override void AttackPosture()
    {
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
        if (target != null)
        {
            // The burst counts as a hit if the current path segment is an end segment or the
            // monster is within attackRange plus the target's radius. Damage also needs positive
            // health and a Player tag, but the effects spawn either way.
            if (movePath.path[movePath.cPath].isEnd || Vector3.Distance(transform.position, target.position) <= attackRange + target.GetComponent<ObjectProperties>().radius)
            {
                if (character.attributes.currectHelth > 0 && target.CompareTag("Player"))
                {
                    target.GetComponent<PlayerAI>().HurtHandle(GetData());
                }

                Instantiate(
                    Resources.Load("Prefabs_Effect/Effect_Other/" + e_die),
                    mTran.position,
                    Quaternion.identity);


                // The skill prefab is placed 4 units behind the player's position on z, not at the
                // monster.
                GameObject obj = Instantiate(
                            Resources.Load("Prefabs_Skill/" + e_skill),
                            MonsterManager.PlayerPosition + new Vector3(0, 0, -4),
                            Quaternion.identity) as GameObject;
            }
            else
            {
                Instantiate(
                    Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_CorpseBoom),
                    mTran.position,
                    Quaternion.identity);

                GameObject e = Instantiate(
                    Resources.Load("Prefabs_Effect/Effect_Bullet/Z1_SD_BS"),
                    mTran.position,
                    Quaternion.identity) as GameObject;
            }
        }

        ManagerPool.Destroy(gameObject);
        MonsterManager.Remove(this);
    }
}
