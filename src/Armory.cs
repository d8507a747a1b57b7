/*
 * Plain data records for purchasable items, with no behaviour of their own. Armory carries
 * identity, type, level cap and discount. WeaponData adds attack, rate, skill, purchase,
 * upgrade-cost and unlock fields. FenceData adds MHP, resistance, dodge, purchase and upgrade-cost
 * fields.
 */
using UnityEngine;

public class Armory {
	public string ID;
	public string Name;
	public int type;
	public int maxLevel;
	public float discount;
}
	
public class WeaponData : Armory
{
	public int attack;
	public float attackFrequency;
	public float penetranceRate;
	public float critRate;
	public float splashRate;
	public int unLockLevel;
	public int purchase_type;
	public int purchase_cost;
	public int upgradeType1;
	public int goldUpgradeCost;
	public int diamondUpgradeCost;
	public string[] skill = new string[4];
	/// <summary>
	/// Initializers give each new WeaponData a four-slot skill array and the unLock list {5,10,15};
	/// assigning either field replaces these defaults.
	/// </summary>
	public int[] unLock = new int[] {5,10,15};
	public float wHurtJc;
	public float powerAdd;
	public float otherAddRate;
	public float otherAdd;
	public float MPower;
	public float shootCost;
	public int unlockType;
	public string unlockSkillName;
	public int unlockSkillLevel;
	public int achievePercent;
}

public class FenceData : Armory
{
	public int MHP;
	public float penetranceDef;
	public float critDef;
	public float splashDef;
	public float slowDef;
	public float frozenDef;
	public float burnDef;
	public float dizzyDef;
	public int unLockLevel;
	public int purchase_type;
	public int purchase_cost;
	public int upgradeType;
	public int coinUpgradeCost;
	public int diamondUpgradeCost;
	public float dodgeRate;
	public string skillDes;
}
