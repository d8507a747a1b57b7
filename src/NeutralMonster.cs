/// <summary>
/// The two kinds of neutral monster: the rat and the raven.
/// </summary>
public enum NeutralMonster
{
    rat,
    raven
}
