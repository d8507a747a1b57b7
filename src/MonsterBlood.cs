using UnityEngine;

/// <summary>
/// A monster's blood bar: shown with the health left for showTime seconds after each hit. uiSpecial is
/// the mark over a special zombie (ShowAddMoney.InitSpecialZombie).
/// </summary>
public class MonsterBlood : MonoBehaviour
{
    public GameObject bloodObj;
    public UISprite bloodValue;
    public float showTime = 2f;
    [HideInInspector]
    public GameObject uiSpecial;

    private Character character;
    private float currentTime;

    void Awake()
    {
        character = GetComponent<Character>();
        if (bloodObj)
        {
            bloodObj.SetActive(false);
        }
    }

    void Update()
    {
        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
            if (currentTime <= 0 && bloodObj)
            {
                bloodObj.SetActive(false);
            }
        }
    }

    public void ShowBlood()
    {
        currentTime = showTime;
        if (bloodObj)
        {
            bloodObj.SetActive(true);
        }
        if (bloodValue)
        {
            bloodValue.fillAmount = character.attributes.currectHelth / character.attributesImplementor.Health;
        }
    }
}
