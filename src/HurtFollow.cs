/*
 * Deals damage to a target once per second while the target's ControlManager exists and is neither
 * dying nor reviving. Health is clamped at zero. For monsters with a MonsterBlood, it also shows
 * the blood effect.
 */
using UnityEngine;

public class HurtFollow : MonoBehaviour
{
    public Character target;
    public ControlManager targetCM;
    public float damage;
    public MonsterBlood targetBlood;
    float hurtTime = 1.0f;


    void Start()
    {
    }

    void Update()
    {
        // While the target is dead, reviving or without a ControlManager, the timer is frozen, so
        // ticking resumes from the time left.
        if (targetCM == null || targetCM.controlState == CharacterPosture.Die || targetCM.controlState == CharacterPosture.Rebirth)
        {
        }
        else
        {
            if (hurtTime > 0)
            {
                hurtTime -= Time.deltaTime;
            }
            else
            {
                hurtTime = 1.0f;
                // The timer is reset before this check, so an immune target still uses up the
                // tick.
                if (target.attributesBonus.attributesSummary.isDamageImmune) return;

                target.attributes.currectHelth -= damage;
                if (target.attributes.currectHelth < 0)
                {
                    target.attributes.currectHelth = 0;
                }

                if ((target is Monster) && targetBlood != null)
                {
                    targetBlood.ShowBlood();
                }
            }

        }
    }

}
