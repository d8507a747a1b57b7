/*
 * Shield skill: Init sets its lifetime, the DestroyLater delay and the level's invincible time all
 * to shieldTime, and the first Update passes the shield values to player once.
 */
using UnityEngine;

public class TortoiseSkill : WeaponSkill {

	bool isSkill = false;

	public override void Init () {
		base.Init ();
		survivalTime = shieldTime;
		skill1Destroy.SetDelayTime(shieldTime);
		LevelClickEvent.Instance.InvicibleSkillTime(shieldTime);
	}
	
	public override void SimpleCal () {
		if(survivalTime > 0)
		{
			survivalTime -= Time.deltaTime;
			mTran.position += moveDir * moveSpeed * Time.deltaTime;
		}
		else{
			TriggerSkill();
		}

		// isSkill limits TortoiseSkillSet to one call; player must be assigned before the first
		// Update.
		if(!isSkill){
			isSkill = true;
			player.TortoiseSkillSet(shieldRebound, shieldTime, shieldValue);
		}
	}

	public override bool TriggerSkill () {
		if(a_TriggerName != string.Empty){
			AudioManager.PlaySoundName(a_TriggerName);
		}
		if(c_AnimName != string.Empty){
			CameraControl.Play(c_AnimName, true);
		}

		Destroy(gameObject);
		return false;
	}
	
}
