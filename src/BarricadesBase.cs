using UnityEngine;

/// <summary>
/// A barricade the player can tap: the tap starts repairing the barricade group it belongs to
/// (Barricades on the parent's parent).
/// </summary>
public class BarricadesBase : GroundLife
{
    public void SetBarCompair()
    {
        transform.parent.parent.GetComponent<Barricades>().StartRepair();
    }
}
