/*
 * On an NGUI click, switches the Player to weapon index; Awake looks that Player up on the
 * Player-tagged object when the field is unassigned.
 */
using UnityEngine;

public class ChangeWeapon : MonoBehaviour
{
    public Player change;
    public int index;

    void Awake()
    {
        if (change == null)
        {
            change = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }
    }

    void OnClick()
    {
        change.ChangeWeapon(index);
    }
}
