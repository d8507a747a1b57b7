/// <summary>
/// Bits of the value HurtHandle returns to a bullet (1 = the hit landed): RETURN (a strike, the weapon's
/// penetrance) lets the bullet fly on, CRIT (a splash) bursts over the zombies around, BOMB (the monster's
/// rebound) hits the shooter back.
/// </summary>
public enum HurtType
{
    RETURN = 2,
    CRIT = 4,
    BOMB = 8
}
