/// <summary>
/// Postures of a neutral monster; None is the default for unset fields.
/// </summary>
public enum NeutralMonsterPosture
{
    None,
    idle,
    eat,
    walk,
    fly
}
