/*
 * Drives a monster with no attack that holds the skill posture for 2 s and then activates monsters
 * in MonsterManager.monsterList. Two channels start this 2 s skill. One is a 100 s cooldown. The
 * other is a rage value that rises by 10 per hit and falls by 1 each second, triggering at 100,
 * for example after ten hits in quick succession. Both channels share controlPosture.isSkill, so
 * when one finishes or the flag is cleared elsewhere, a skill in progress on the other channel
 * resets without activating anything.
 */
using UnityEngine;
using System.Collections;

public class MonsterAIBrain : MonsterAIA 
{
	private const float _skillCDTime = 100.0f;
	private const float _singTime = 2.0f;

	private const float _rageValueMinus = 1.0f;
	private const float _rageValueAdd = 10.0f;

	private bool isSingingLeft = false;
	private bool isSingingRight = false;

	private float skillCDTime = _skillCDTime;
	private float singTimeLeft = _singTime;
	private float singTimeRight = _singTime;

	private float rageValue = 0.0f;
	private float curTime = 0.0f;
	
	public override void Init () {
		
		base.Init();
		ownSkill = true;
		ownAttack = false;

	}
	
	void LateUpdate () 
	{
		skillCDTime -= Time.deltaTime;
		if (skillCDTime <= 0.0f && !isSingingLeft)
		{
			isSingingLeft = true;
			this.controlPosture.isSkill = true;
		}
		// The skill time counts down only while this channel is active. Once it drops below zero,
		// the else branch activates the monsters and resets the cooldown.
		if (isSingingLeft && singTimeLeft >= 0.0f)
		{
			singTimeLeft -= Time.deltaTime;
		}
		else if(singTimeLeft <= 0.0f)
		{
            ActiveAllZombie();
			this.controlPosture.isSkill = false;	

			skillCDTime = _skillCDTime;
			singTimeLeft = _singTime;
			isSingingLeft = false;
		}
		if (isSingingLeft && !this.controlPosture.isSkill)
		{
			skillCDTime = _skillCDTime;
			singTimeLeft = _singTime;
			isSingingLeft = false;
		}

		// Rage decays once per second of game time and is floored at 0.
		if (Time.time - curTime > 1.0f)
		{
			curTime = Time.time;
			if (rageValue > 0)
			{
				rageValue -= _rageValueMinus;
				if (rageValue < 0)
				{
					rageValue = 0;
				}
			}
		}
		if (rageValue >= _skillCDTime && !isSingingRight)
		{
			isSingingRight = true;
			this.controlPosture.isSkill = true;
		}
		if (isSingingRight && singTimeRight >= 0.0f)
		{
			singTimeRight -= Time.deltaTime;
		}
		else if(singTimeRight <= 0.0f)
		{
            ActiveAllZombie();
			this.controlPosture.isSkill = false;	

			rageValue = 0.0f;
			singTimeRight = _singTime;
			isSingingRight = false;
		}
		if (isSingingRight && !this.controlPosture.isSkill)
		{
			rageValue = 0.0f;
			singTimeRight = _singTime;
			isSingingRight = false;
		}
	}
	
	public override int HurtHandle(Hashtable param)
	{
		// Every hit adds 10 rage before the normal damage handling runs.
		rageValue += _rageValueAdd;
		
		return base.HurtHandle (param);
	}

	/// <summary>
	/// BeginFire monsters become Active and are intensified, while Hurt and HurtImmediately
	/// monsters move to Translate. Monsters already Complete, or with any other method, are left as
	/// they are.
	/// </summary>
	private void ActiveAllZombie()
	{
		for(int i = 0; i < MonsterManager.monsterList.Count; ++i)
		{
			switch(MonsterManager.monsterList[i].activeMethod)
			{
			case ActiveMethod.BeginFire:
				if (MonsterManager.monsterList[i].activeState != ActiveType.Complete)
				{
					MonsterManager.monsterList[i].activeState = ActiveType.Active;
					MonsterManager.monsterList[i].controlPosture.isIntensift =	true;	
					
				}
				break;
			case ActiveMethod.Hurt:
				if (MonsterManager.monsterList[i].activeState != ActiveType.Complete)
				{
					MonsterManager.monsterList[i].activeState = ActiveType.Translate;
				}
				break;
			case ActiveMethod.HurtImmediately:
				if (MonsterManager.monsterList[i].activeState != ActiveType.Complete)
				{
					MonsterManager.monsterList[i].activeState = ActiveType.Translate;
				}
				break;
			default:
				break;
			}
		}
	}
}
