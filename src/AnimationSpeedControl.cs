using UnityEngine;

/// <summary>
/// On a weapon: speeds up its "attack" clip so one attack fits into the current shot interval,
/// which shrinks as the weapon's attack speed rises.
/// </summary>
public class AnimationSpeedControl : MonoBehaviour
{
    private Weapon weapon;

    void Start()
    {
        weapon = GetComponent<Weapon>();
    }

    void Update()
    {
        AnimationState attack = animation["attack"];
        if (attack == null || weapon.bulletInterval <= 0)
        {
            return;
        }
        attack.speed = attack.length > weapon.bulletInterval ? attack.length / weapon.bulletInterval : 1f;
    }
}
