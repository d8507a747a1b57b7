/*
 * Area skill that stays in place and, delayTime seconds after Init, hits monsters in a sector set
 * by its transform, angle and range.
 */
using UnityEngine;
using System.Collections;

public class ShotSkill : WeaponSkill {

	public float delayTime;		//发射延迟

	/// <summary>
	/// Skips base.Init, so mTran stays unset; TriggerSkill reads transform directly.
	/// </summary>
	public override void Init () {
		StartCoroutine( DetectionDamage() );
	}

	public override void SimpleCal () {
	
	}

	IEnumerator DetectionDamage(){
		yield return new WaitForSeconds(delayTime);
		
		TriggerSkill();
	}

	public override bool TriggerSkill () {
		if(a_TriggerName != string.Empty){
			AudioManager.PlaySoundName(a_TriggerName);
		}
		if(c_AnimName != string.Empty){
			CameraControl.Play(c_AnimName, true);
		}

		//生成攻击区域
		MonsterManager.MonsterAOETrigger(transform.rotation, transform.position, angle, range, GetData() , null, string.Empty);

		return false;
	}
}
