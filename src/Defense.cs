/// <summary>
/// The fence the player has equipped (equip bar 5).
/// </summary>
[System.Serializable]
public class Defense
{
    public string ID = string.Empty;
    public float health;
    public float maxHealth;
}
