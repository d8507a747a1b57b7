/*
 * Marks the weapon base and shadow objects static in Awake; both fields must be assigned, since
 * Awake uses them unchecked.
 */
using UnityEngine;

/// <summary>
/// 武器底座静态设置
/// </summary>
public class WeaponBaseStatic : MonoBehaviour
{
    public GameObject weaponBase;
    public GameObject weaponShadow;

    void Awake()
    {
        weaponBase.isStatic = true;
        weaponShadow.isStatic = true;
    }
}
