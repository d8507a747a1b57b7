/// <summary>
/// The posture a ControlManager plays this frame (controlState) and played last frame (currectPosture).
/// </summary>
public enum CharacterPosture
{
    None,
    Idle,
    Walk,
    Attack,
    Skill,
    Hurt,
    Intensift,
    Dizzy,
    Frozen,
    Cold,
    Burn,
    Lightning,
    Paralysis,
    Poisoning,
    Drunk,
    Die,
    Rebirth
}
