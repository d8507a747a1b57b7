/// <summary>
/// Bit flags of what a hit is made with (its "AttackType"), tested against a monster's activeType mask.
/// The four weapon kinds are 1 explosion, 2 pierce, 4 ice and 8 spray (MonsterAIBossShooter); FROST, BOMB and
/// LIGHTNING are the HUD props.
/// </summary>
public enum AttackType
{
    BURN = 1,
    CRIT = 2,
    SHAKE = 4,
    Stutterer = 8,
    FROST = 16,
    BOMB = 32,
    LIGHTNING = 64,
    FREEZE = 128
}
