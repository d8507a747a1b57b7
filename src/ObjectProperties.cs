using UnityEngine;

/// <summary>
/// What a monster needs to know of a target it may pick: where it is and how wide it is.
/// </summary>
public class ObjectProperties : MonoBehaviour
{
    [HideInInspector]
    public Transform mTran;
    public float radius;

    void Awake()
    {
        mTran = transform;
    }
}
