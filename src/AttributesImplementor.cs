/*
 * Gives read-only access to a Character's fighting values. Each property reads the character's
 * current data on every access, so later changes show at once. MoveSpeed is the only one that adds
 * a bonus (MoveSpeedAdd), and it is clamped at zero. CritPro is read from the character itself,
 * not from its attributes.
 */
using UnityEngine;

/// <summary>
/// The values a character fights with: its attributes with the bonuses on it applied.
/// </summary>
public class AttributesImplementor
{
    Character character;

    public AttributesImplementor(Character _character)
    {
        // Must not be null, because every property dereferences it on each read.
        character = _character;
    }

    public float Health { get { return character.attributes.health; } }
    public float Damage { get { return character.attributes.damage; } }
    public float skillDamage { get { return character.attributes.skillDamage; } }
    /// <summary>
    /// Example: moveSpeed 3 with MoveSpeedAdd -5 gives Max(0, -2) = 0, so a strong slow stops the
    /// character rather than making its speed negative.
    /// </summary>
    public float MoveSpeed { get { return Mathf.Max(0f, character.attributes.moveSpeed + character.attributesBonus.MoveSpeedAdd); } }
    public float AttackSpeed { get { return character.attributes.attackSpeed; } }
    public float CritPro { get { return character.critPro; } }
    public float StrikePro { get { return character.attributes.strikePro; } }
    public float SplashPro { get { return character.attributes.splashPro; } }
    public int MaxEnergy { get { return character.attributes.maxEnergy; } }
    public float ReEnergy { get { return character.attributes.reEnergy; } }
    public float rDizzyPro { get { return character.attributes.rDizzyPro; } }
    public float rFrozenPro { get { return character.attributes.rFrozenPro; } }
    public float rColdPro { get { return character.attributes.rColdPro; } }
    public float rCalcinationPro { get { return character.attributes.rCalcinationPro; } }
    public float rLightningPro { get { return character.attributes.rLightningPro; } }
    public float rParalysisPro { get { return character.attributes.rParalysisPro; } }
}
