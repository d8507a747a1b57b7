using UnityEngine;
using System.Collections;

/// <summary>
/// Something standing on the ground that takes hits without being a monster: barricades and cancers.
/// It dies once, when its health runs out.
/// </summary>
public class GroundLife : MonoBehaviour
{
    public float health = 100;
    public float radius = 0.5f;
    [HideInInspector]
    public bool isDie;

    public virtual void HurtHandle(Hashtable param)
    {
        if (isDie)
        {
            return;
        }
        health -= (float)param["Damage"] * (float)param["DamageFactor"] + (float)param["DamageAdd"];
        if (health <= 0)
        {
            health = 0;
            isDie = true;
            DiePosture();
        }
    }

    public virtual void DiePosture()
    {
    }

    /// <summary>
    /// An area hit reaches it when its position lies in the circle (angle 360) or the sector.
    /// </summary>
    public void AOE(Quaternion rotation, Vector3 point, float angle, float _radius, Hashtable data, GameObject _triggerObject, string effectName)
    {
        if (_triggerObject == gameObject)
        {
            return;
        }
        bool isHit = angle >= 360 ? CalculatorTrangle.GetPoint(point, transform.position, _radius, radius)
                                  : CalculatorTrangle.GetPoint(rotation, point, transform.position, _radius, angle, radius);
        if (isHit)
        {
            HurtHandle(data);
        }
    }
}
