/// <summary>
/// Bits of the value HurtHandle returns to a bullet (1 = the hit landed): CRIT bursts into a splash,
/// RETURN lets the bullet fly on, BOMB hits the shooter back.
/// </summary>
public enum HurtType
{
    CRIT = 2,
    RETURN = 4,
    BOMB = 8
}
