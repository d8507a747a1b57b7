using UnityEngine;

/// <summary>
/// Keeps a state effect on its character for f_Time seconds; it goes earlier when the character dies.
/// </summary>
public class EffectFollow : MonoBehaviour
{
    public Transform f_Tran;
    public float f_Time;
    public ControlManager target;

    void Update()
    {
        if (f_Tran != null)
        {
            transform.position = f_Tran.position;
        }
        f_Time -= Time.deltaTime;
        if (f_Time <= 0 || target == null || target.controlState == CharacterPosture.Die)
        {
            Destroy(gameObject);
        }
    }
}
