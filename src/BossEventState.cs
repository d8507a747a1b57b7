/// <summary>
/// Marks where a boss event is in its life cycle; BossEvent.Refresh moves it from one stage to the
/// next.
/// </summary>
public enum BossEventState
{
    EventStart,
    LoopRunning,
    LoopComplete
}
