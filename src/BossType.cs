/// <summary>
/// An enum of two values, Self and Caller, numbered zero and one in order.
/// </summary>
public enum BossType
{
    Self,
    Caller
}
