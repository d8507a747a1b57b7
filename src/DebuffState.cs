/// <summary>
/// Three debuff kinds, None, Burn and Frost, numbered zero to two in order.
/// </summary>
public enum DebuffState
{
    None,
    Burn,
    Frost
}
