using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The timed bonuses on a character; attributesSummary says which states are on. A bonus ends when its
/// time is up, or, if it shows an effect, when the effect is gone (its EffectFollow time, which a repeated
/// hit extends). "UnMatch" makes the character immune to states and damage while it lasts.
/// </summary>
[System.Serializable]
public class AttributesBonusManager
{
    public AttributesSummary attributesSummary = new AttributesSummary();
    private List<AttributesBonus> bonusList = new List<AttributesBonus>();

    public float MoveSpeedAdd
    {
        get
        {
            float add = 0;
            for (int i = 0; i < bonusList.Count; i++)
            {
                add += bonusList[i].moveSpeedAdd;
            }
            return add;
        }
    }

    public void Refresh(float deltaTime)
    {
        for (int i = bonusList.Count - 1; i >= 0; i--)
        {
            bonusList[i].effectTime -= deltaTime;
            if (ReferenceEquals(bonusList[i].effect, null) ? bonusList[i].effectTime <= 0 : !bonusList[i].effect)
            {
                RemoveAt(i);
            }
        }
        Summary();
    }

    /// <summary>
    /// With isReplace a bonus of the same key is taken off first, so the new one starts a fresh time.
    /// </summary>
    public void AddAttributesBonus(AttributesBonus bonus, bool isReplace)
    {
        if (isReplace)
        {
            RemoveAttributesBonus(bonus.bonusKey);
        }
        bonusList.Add(bonus);
        if (bonus.bonusKey == "UnMatch")
        {
            attributesSummary.isStateImmune = true;
            attributesSummary.isDamageImmune = true;
        }
        Summary();
    }

    public void RemoveAttributesBonus(string key)
    {
        for (int i = bonusList.Count - 1; i >= 0; i--)
        {
            if (bonusList[i].bonusKey == key)
            {
                RemoveAt(i);
            }
        }
        Summary();
    }

    public void RemoveAttributesBonusAll()
    {
        for (int i = bonusList.Count - 1; i >= 0; i--)
        {
            RemoveAt(i);
        }
        Summary();
    }

    public bool isExist(string key)
    {
        for (int i = 0; i < bonusList.Count; i++)
        {
            if (bonusList[i].bonusKey == key)
            {
                return true;
            }
        }
        return false;
    }

    void RemoveAt(int index)
    {
        AttributesBonus bonus = bonusList[index];
        bonusList.RemoveAt(index);
        if (bonus.effect)
        {
            Object.Destroy(bonus.effect);
        }
        if (bonus.bonusKey == "UnMatch")
        {
            attributesSummary.isStateImmune = false;
            attributesSummary.isDamageImmune = false;
        }
    }

    void Summary()
    {
        attributesSummary.isDizzy = isExist("Dizzy");
        attributesSummary.isFrozen = isExist("Frozen");
        attributesSummary.isCold = isExist("Cold");
        attributesSummary.isBurn = isExist("Calcination");
        attributesSummary.isLightning = isExist("Lightning");
        attributesSummary.isParalysis = isExist("Paralysis");
        attributesSummary.isPoison = isExist("Poison");
        attributesSummary.isDrunk = isExist("Drunk");
    }
}
