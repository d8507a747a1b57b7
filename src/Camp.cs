/// <summary>
/// Bit flags: a hit lands when its EffectMask shares a bit with the target's camp.
/// </summary>
public enum Camp
{
    EnemyCamp = 1,
    PlayerCamp = 2
}
