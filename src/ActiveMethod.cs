/// <summary>
/// What wakes a monster: the player's first shot, or hits of its activeType. None never wakes.
/// </summary>
public enum ActiveMethod
{
    None,
    BeginFire,
    Hurt,
    HurtImmediately
}
