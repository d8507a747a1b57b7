/// <summary>
/// The boss's names for the attack types; each member has the value of the AttackType it stands for.
/// </summary>
public enum SkillNature
{
    PJTYPE0 = (int)AttackType.BURN,
    PJTYPE1 = (int)AttackType.FREEZE,
    PJTYPE3 = (int)AttackType.SHAKE,
    PJTYPE4 = (int)AttackType.FROST,
    PJTYPE5 = (int)AttackType.BOMB,
    PJTYPE6 = (int)AttackType.CRIT,
    PJTYPE7 = (int)AttackType.LIGHTNING
}
