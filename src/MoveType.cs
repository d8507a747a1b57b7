/// <summary>
/// Ways a path's walker can move; every PathNode path starts as Move_Path.
/// </summary>
public enum MoveType
{
    None,
    Stop,
    Stop_Random,
    Move_Path,
    Move_StopRandom,
    StopRandom_Move,
    WalkEndDirectly,
    FollowTarget,
    WalkToEnd
}
