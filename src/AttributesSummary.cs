/// <summary>
/// The states a character is in now, kept by its AttributesBonusManager.
/// </summary>
[System.Serializable]
public class AttributesSummary
{
    public bool isDizzy;
    public bool isFrozen;
    public bool isCold;
    public bool isBurn;
    public bool isLightning;
    public bool isParalysis;
    public bool isPoison;
    public bool isDrunk;
    public bool isStateImmune;
    public bool isDamageImmune;
}
