/// <summary>
/// Shapes a path can take; Single is the default for unset fields.
/// </summary>
public enum PathType
{
    Single,
    Circle,
    PingPong,
    PingPong_Circle
}
