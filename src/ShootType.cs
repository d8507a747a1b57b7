/// <summary>
/// How a weapon uses its fire points: one point, the points in turn, all at once, or all in turn with a
/// delay each.
/// </summary>
public enum ShootType
{
    Single,
    Single_Turn,
    Total_Only,
    Total_Turn_Count
}
