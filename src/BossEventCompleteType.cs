/// <summary>
/// How a boss event ends; the EndType number in XmlData/Enemy/Boss.
/// </summary>
public enum BossEventCompleteType
{
    AnimationEnd = 0,
    ArrivePosition = 1,
    BloodLimit = 2,
    TimeLimit = 3,
    EndEventEnd = 4
}
