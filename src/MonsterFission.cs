/*
 * A monster that, when TranslateComplete is called, vanishes for teleportTime seconds and then
 * reappears retargeted at the player on a path changed by FissionPath. TranslateComplete hides the
 * body parts, collider and special UI, spawns the teleport effect, marks the monster complete and
 * may scale its health. LateUpdate reuses controlPosture.skillTime as the vanish countdown and
 * restores everything when it ends.
 */
using UnityEngine;

public class MonsterFission : MonsterAIA
{
    public GameObject[] bodyPart;

    bool isTeleport;

    public string e_teleport = "Z1_Teleport_ Effects";

    /// <summary>
    /// Seconds the monster stays hidden, loaded into controlPosture.skillTime.
    /// </summary>
    float teleportTime = 1f;

    public override void Init()
    {
        base.Init();
    }

    public override void Init_Start()
    {
        base.Init_Start();

        InitSpecialZombie();
    }

    public override void TranslateComplete()
    {
        ownAttack = true;
        // Arms the LateUpdate countdown.
        isTeleport = true;
        controlPosture.skillTime = teleportTime;

        collider.enabled = false;

        for (int i = 0; i < bodyPart.Length; i++)
        {
            bodyPart[i].SetActive(false);
        }

        if (monsterBlood.uiSpecial)
        {
            monsterBlood.uiSpecial.SetActive(false);
        }

        Instantiate(UnityEngine.Resources.Load("Prefabs_Skill/" + e_teleport), mTran.position, mTran.rotation);

        activeState = ActiveType.Complete;

        // Health is multiplied by intensifyBloodPercent only when HealthCheck returns true.
        if (HealthCheck())
        {
            character.attributes.currectHelth *= character.intensifyBloodPercent;
        }

        if (character.a_teleport != string.Empty)
        {
            AudioManager.PlaySoundName(character.a_teleport);
        }
    }

    void LateUpdate()
    {
        if (isTeleport)
        {
            if (controlPosture.skillTime > 0)
            {
                controlPosture.skillTime -= Time.deltaTime;
            }
            else
            {
                isTeleport = false;

                collider.enabled = true;

                for (int i = 0; i < bodyPart.Length; i++)
                {
                    bodyPart[i].SetActive(true);
                }

                // FissionPath runs on the current path before the arrival point is read from path
                // 0.
                movePath.path[movePath.cPath].FissionPath();
                ChangeTarget(player.mTran, player.GetComponent<ObjectProperties>().radius);

                // 0.99 along path 0 is just short of its end, where the arrival effect is placed.
                Vector3 arrivalPoint = iTween.PointOnPath(movePath.path[0].path, 0.99f);

                Instantiate(UnityEngine.Resources.Load("Prefabs_Skill/" + e_teleport), arrivalPoint, mTran.rotation);
            }
        }
    }

    /// <summary>
    /// Left empty so the base skill posture does not act on skillTime while it serves as the
    /// teleport timer.
    /// </summary>
    public override void SkillPosture()
    {
    }
}
