using UnityEngine;

/// <summary>
/// One piece of a barricade group. Standing, it is a target for monsters (in otherTargetList); when it
/// falls it leaves the list and tells its group; a repair brings it back.
/// </summary>
public class BarricadesSingle : BarricadesBase
{
    [HideInInspector]
    public float maxHealth;

    private ObjectProperties properties;
    private Barricades barricades;

    void Awake()
    {
        maxHealth = health;
        properties = GetComponent<ObjectProperties>();
        barricades = transform.parent.parent.GetComponent<Barricades>();
    }

    void OnEnable()
    {
        if (!isDie)
        {
            AddTarget();
        }
    }

    void OnDisable()
    {
        MonsterManager.otherTargetList.Remove(properties);
    }

    public override void DiePosture()
    {
        MonsterManager.otherTargetList.Remove(properties);
        barricades.RefreshState();
    }

    /// <summary>
    /// Adds health up to the maximum, standing the piece up again; true once it is whole.
    /// </summary>
    public bool Repair(float _value)
    {
        health = Mathf.Min(health + _value, maxHealth);
        if (isDie && health > 0)
        {
            isDie = false;
            AddTarget();
        }
        return health >= maxHealth;
    }

    private void AddTarget()
    {
        if (!MonsterManager.otherTargetList.Contains(properties))
        {
            MonsterManager.otherTargetList.Add(properties);
        }
    }
}
