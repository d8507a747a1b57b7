/*
 * After translation completes, enables attack and skill and marks the state Complete. Health is
 * scaled by intensifyBloodPercent when HealthCheck passes, except for ID 3000001.
 */
using UnityEngine;

public class MonsterAIDog : MonsterAIA
{
    public override void TranslateComplete()
    {
        ownAttack = true;
        ownSkill = true;

        if (!character.attributes.ID.Equals("3000001") && HealthCheck())
        {
            character.attributes.currectHelth *= character.intensifyBloodPercent;
        }

        activeState = ActiveType.Complete;
    }
}
