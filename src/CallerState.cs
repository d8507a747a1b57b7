/// <summary>
/// An enum with the single value Attack, numbered zero.
/// </summary>
public enum CallerState
{
    Attack
}
