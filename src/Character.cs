using UnityEngine;

/// <summary>
/// What a player or a monster is made of: its attributes, the bonuses on it and the values it fights
/// with, and the state effects and sounds its controller shows.
/// </summary>
public class Character : MonoBehaviour
{
    public Attributes attributes = new Attributes();
    public AttributesBonusManager attributesBonus = new AttributesBonusManager();
    public float critPro;
    /// <summary>
    /// Where the dizzy effect sits (the head); the character itself if not set.
    /// </summary>
    public Transform upTransform;

    public string e_State_Dizzy = "e_State_Dizzy";
    public string e_State_Cold = "e_State_Cold";
    public string e_State_Slow = "e_State_Slow";
    public string e_State_Burn = "e_State_Burn";
    public string e_State_Lightning = "e_State_Lightning";
    public string e_State_Paralysis = "e_State_Paralysis";
    public string a_hurt = string.Empty;

    [System.NonSerialized]
    public GameObject dizzyEffect;
    [System.NonSerialized]
    public GameObject frozenEffect;
    [System.NonSerialized]
    public GameObject coldEffect;
    [System.NonSerialized]
    public GameObject calcinationEffect;
    [System.NonSerialized]
    public GameObject lightingEffect;
    [System.NonSerialized]
    public GameObject paralysisEffect;

    private AttributesImplementor implementor;
    public AttributesImplementor attributesImplementor
    {
        get
        {
            if (implementor == null)
            {
                implementor = new AttributesImplementor(this);
            }
            return implementor;
        }
    }

    protected virtual void Awake()
    {
        if (upTransform == null)
        {
            upTransform = transform;
        }
        if (attributes.currectHelth <= 0)
        {
            attributes.currectHelth = attributesImplementor.Health;
        }
    }
}
