/// <summary>
/// Whether an event's UpLimit/DownLimit (health percent) apply; the EventType number in
/// XmlData/Enemy/Boss.
/// </summary>
public enum BossLimitType
{
    None = 0,
    BloodLimit = 1
}
