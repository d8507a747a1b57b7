/// <summary>
/// A character's own values, as set on its prefab (the player's come from its weapon and fence).
/// </summary>
[System.Serializable]
public class Attributes
{
    public string ID = string.Empty;
    public Camp camp = Camp.EnemyCamp;
    /// <summary>
    /// The camps this character's hits land on.
    /// </summary>
    public int effectMask = (int)Camp.PlayerCamp;
    public float health = 100;
    public float currectHelth;
    public float damage;
    public float skillDamage;
    public float moveSpeed = 1;
    /// <summary>
    /// Seconds between two shots.
    /// </summary>
    public float attackSpeed;
    public float strikePro;
    public float splashPro;
    public float rDizzyPro;
    public float rFrozenPro;
    public float rColdPro;
    public float rCalcinationPro;
    public float rLightningPro;
    public float rParalysisPro;
    public int maxEnergy;
    public float reEnergy = 1;
    public float radius;
    public float size = 1;
    public int reBirthCount;
    /// <summary>
    /// Chance to dodge a hit, in percent.
    /// </summary>
    public float missPro;
}
