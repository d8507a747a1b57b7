/// <summary>
/// BloodLimit: the boss's health cannot fall below the lowest DownLimit of its active events.
/// </summary>
public enum BossBloodType
{
    None,
    BloodLimit
}
