/// <summary>
/// A monster's enrage state: UnActive until woken, Active while raging, Translate for the one frame of
/// the change, Complete afterwards.
/// </summary>
public enum ActiveType
{
    None,
    UnActive,
    Active,
    Translate,
    Complete,
    DepthPenetrating
}
