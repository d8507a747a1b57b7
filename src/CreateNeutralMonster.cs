/*
 * Spawns neutral creatures once, when the scene wakes, and only while SmallLevel is odd. Each
 * configured entry names a creature kind, a count and a target point. Every spawned copy gets its
 * MonsterAINeutral target set to that point. Rats and ravens differ only in prefab and in how far
 * from the point they appear.
 */
using UnityEngine;

public class CreateNeutralMonster : MonoBehaviour
{
    public CreateNeutralInfo[] neutralMonster;
    void Awake()
    {
        // SmallLevel 3 gives 3 % 2 = 1 and spawns; 4 spawns nothing; a negative odd value gives -1
        // and also spawns.
        if (GameData.GetInt("SmallLevel") % 2 != 0)
        {
            for (int i = 0; i < neutralMonster.Length; i++)
            {
                // Entries of any other kind are skipped without spawning.
                if (neutralMonster[i].neutralMonster == NeutralMonster.rat)
                {
                    for (int j = 0; j < neutralMonster[i].createNum; j++)
                    {
                        // The same random scalar scales both x and z, so each rat lies on the
                        // diagonal from the target to target + (1,0,1).
                        GameObject monster = Instantiate(Resources.Load("Prefabs_Monster/Z1_Rat"), neutralMonster[i].target + new Vector3(1, 0, 1) * Random.Range(0f, 1f), Quaternion.identity) as GameObject;
                        MonsterAINeutral creature = monster.GetComponent<MonsterAINeutral>();
                        // The creature keeps the entry's point as its target, not its own spawn
                        // position.
                        creature.target = neutralMonster[i].target;

                    }
                }
                else if (neutralMonster[i].neutralMonster == NeutralMonster.raven)
                {
                    for (int j = 0; j < neutralMonster[i].createNum; j++)
                    {
                        // Ravens start 0.5 to 1.2 along the same diagonal, so none lands on the
                        // point itself.
                        GameObject monster = Instantiate(Resources.Load("Prefabs_Monster/Z1_Raven"), neutralMonster[i].target + new Vector3(1, 0, 1) * Random.Range(0.5f, 1.2f), Quaternion.identity) as GameObject;
                        MonsterAINeutral creature = monster.GetComponent<MonsterAINeutral>();
                        creature.target = neutralMonster[i].target;
                    }
                }
            }
        }
    }

}
