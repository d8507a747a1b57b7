/*
 * Init gives each baronSkillItem a random delay within survivalTime, plus range, the shared damage
 * table and the effect names; the skill destroys itself when survivalTime ends.
 */
using UnityEngine;

public class baronSkill : WeaponSkill {

	public baronSkillItem[] effect;

	public override void Init () {
		mTran = transform;
		for(int i = 0; i < effect.Length; i++){
			float time = Random.Range(0, survivalTime);
			effect[i].AttributeSet(
				range,
				GetData(),
				time,
				e_TriggerName,
				a_TriggerName,
				c_AnimName
			);
		}
	}
	
	public override void SimpleCal () {
		if(survivalTime > 0)
		{
			survivalTime -= Time.deltaTime;
		}
		else{
			Destroy(gameObject);
		}
	}
	
	public override bool TriggerSkill () {
		return false;
	}
}
