using UnityEngine;

/// <summary>
/// One timed bonus or state on a character, named by bonusKey ("Dizzy", "Frozen", "Cold", "Calcination",
/// "Lightning", "Paralysis", "Poison", "Drunk", "UnMatch").
/// </summary>
public class AttributesBonus
{
    public string bonusKey = string.Empty;
    public float effectTime;
    /// <summary>
    /// The effect shown while the bonus lasts; it goes with the bonus.
    /// </summary>
    public GameObject effect;
    public float moveSpeedAdd;
}
