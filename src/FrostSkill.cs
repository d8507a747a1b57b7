using UnityEngine;
using System.Collections;

/// <summary>
/// 冰冻技能: one circle hit of radius range around the object when it starts; a frost hit
/// (AttackType.FROST) with the freeze and other state chances FrostbiteSkill copies from data.
/// The object is removed when the freeze ends.
/// </summary>
public class FrostSkill : CharacterSkill {

	public override void Init () {
		base.Init();
		SkillBehaviour();
	}

	public override void SkillBehaviour(){
		base.SkillBehaviour();
		MonsterManager.MonsterAOETrigger(transform.rotation, transform.position, 360, range, GetData(), null, string.Empty);
		Destroy(gameObject, frozenTime);
	}

	public override Hashtable GetData(){
		damageData["Damage"] = player.character.attributesImplementor.Damage;
		damageData["DamageFactor"] = damageFactor;
		damageData["DamageAdd"] = damage;
		damageData["DamageMultiple"] = 1f;
		damageData["ID"] = ID;
		damageData["AttackType"] = (int)AttackType.FROST;
		damageData["EffectMask"] = player.character.attributes.effectMask;
		damageData["DizzyPro"] = dizzyPro;
		damageData["DizzyTime"] = dizzyTime;
		damageData["FrozenPro"] = frozenPro;
		damageData["FrozenTime"] = frozenTime;
		damageData["ColdPro"] = coldPro;
		damageData["ColdTime"] = coldTime;
		damageData["ColdValue"] = coldValue;
		damageData["CalcinationPro"] = burnPro;
		damageData["CalcinationTime"] = burnTime;
		damageData["CalcinationValue"] = burnValue;
		damageData["LightningPro"] = lightningPro;
		damageData["LightningTime"] = lightningTime;
		damageData["Paralysis_Pro"] = 0f;
		damageData["Paralysis_time"] = 0f;
		return damageData;
	}
}
