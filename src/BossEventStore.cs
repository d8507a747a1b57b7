/// <summary>
/// The NextEvent and EndEvent index lists of one event while the boss file is read.
/// </summary>
public class BossEventStore
{
    public string nextEventIndex;
    public string endEventIndex;
}
