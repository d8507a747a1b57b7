/*
 * Runs the player character's combat loop and turns incoming hits into damage, status effects and
 * counter-damage. Each frame Update calls FightStep. FightStep refreshes timed bonuses and handles
 * input, then turns the status flags into one posture and dispatches it. The posture is stored in
 * controlState and copied into currectPosture, which the next frame's PostureLimit reads back to
 * keep an ongoing control state. HurtHandle is called by attackers with a Hashtable built in the
 * same shape as GetData and GetDataSkill. It changes health, posture flags and effects, may damage
 * the attacking monster back, and returns a result code.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Player version of ControlManager; Control only forwards to InputResponse, so input handling
/// comes from an override of that hook.
/// </summary>
public class PlayerAI : ControlManager
{
	#region 

	//玩家当前状态
	[HideInInspector]
	public Player character;
	/// <summary>
	/// Last damage worked out by HurtHandle, after crit and bullet-type factors and before it is
	/// taken from health.
	/// </summary>
	[HideInInspector]
	public float playerDamage;
	/// <summary>
	/// Chance passed to StaticFunction.GetRandom on each hit; when it passes, the attacker is sent
	/// the incoming Damage plus tempReboundValue.
	/// </summary>
	[HideInInspector]
	public float tempReboundRate;
	[HideInInspector]
	public float tempReboundValue;
	[HideInInspector]
	public float tempLightingRate;
	/// <summary>
	/// Reflect window set by TortoiseSkillSet, counted down in Update; while it is on, every hit
	/// reflects tortoiseReboundValue to the attacker.
	/// </summary>
	bool isTortoiseSkill = false;
	float tortoiseReboundValue;
	float tortoiseReboundTime;

	
	#endregion
	
	#region 
	
	/// <summary>
	/// Runs every frame: the combat step first, then the weapon collider check and the reflect
	/// timer.
	/// </summary>
	void Update()
	{
		// Does nothing unless the game state is RUN or GUIDE.
		FightStep();
		//激光枪模式 重新使能伤害碰撞体
		if(LevelClickEvent.Instance && !controlPosture.isSkill && !LevelClickEvent.Instance.weapon[0].collider.enabled)
			LevelClickEvent.Instance.WeaponEnable(true);
		//龟甲挡伤害
		if(isTortoiseSkill)
		{
			// Counts down in real frame time; with a 3s window the flag is cleared on the first
			// frame that takes the total below zero.
			tortoiseReboundTime -= Time.deltaTime;
			if(tortoiseReboundTime < 0)
			{
				isTortoiseSkill = false;
			}
		}
	}
	
	#endregion
	
	public override void Control()
	{
		// InputResponse has an empty body here, so input only reaches the posture flags through an
		// override.
		InputResponse();
	}

	//所有与战斗相关的数值的刷新方式都可以写在这里
	public override void FightStep()
	{
		// In any other game state no posture is chosen or played, so the character holds its last
		// posture.
		if (GameManager.GAMESTATE == GameState.RUN || GameManager.GAMESTATE == GameState.GUIDE)
		{
			// The order matters: bonuses tick before target and input, and LimitManager must run
			// after Control so it sees the flags Control just set.
			if (HealthCheck())
			{
				//随时间流逝处理的数值
				character.attributesBonus.Refresh(Time.deltaTime);
				//目标选择
				GetTarget();
				//操作响应
				Control();
				//操作限制
				LimitManager();
			}
			else
			{
				// Reached when dead, being reborn, or just dropped to zero health; a rebirth
				// already under way keeps the Rebirth posture instead of Die.
				controlPosture.isDie = true;
				// ExecutionInstruction below runs in both branches, so the Die or Rebirth posture
				// still plays while the step loop is stopped.
				controlState = controlPosture.isRebirth ? CharacterPosture.Rebirth : CharacterPosture.Die;
			}
			//执行
			ExecutionInstruction();

		}
	}
	
	//生命值检查
	public override bool HealthCheck()
	{
		// Returns true only for a living posture with health above zero; every other path returns
		// false.
		if (controlState != CharacterPosture.Die && controlState != CharacterPosture.Rebirth)
		{
			// Health is checked only outside Die and Rebirth, so a second call while dying cannot
			// spend another rebirth.
			if (character.attributes.currectHelth <= 0)
			{
				// Health at zero with rebirths left spends one and takes the Rebirth posture,
				// which brings the player back.
				if (character.attributes.reBirthCount > 0)
				{
					controlPosture.isRebirth = true;
					character.attributes.reBirthCount -= 1;
					controlState = CharacterPosture.Rebirth;
				}
				else
				{
					// No rebirths left: the death goes to the game state through DieOnceOption.
					DieOnceOption();
				}
			}
			else
			{
				return true;
			}
		}
		else
		{
			return false;
		}
		return false;
	}
	
	//操作限制
	public override void LimitManager()
	{
		// Status flags are copied in first so that PostureLimit can weigh them in the same frame.
		StateLimit();
		PostureLimit();
	}

	//状态限制 当这些状态存在时限制所有（或部分）姿态的执行
	public override void StateLimit()
	{
		// Each flag is only set here, never cleared; while the summary keeps a state on, the flag
		// is set again on every frame.
		if (character.attributesBonus.attributesSummary.isDizzy)
		{
			controlPosture.isDizzy = true;
		}
		
		if (character.attributesBonus.attributesSummary.isFrozen)
		{
			controlPosture.isFrozen = true;
		}

		if (character.attributesBonus.attributesSummary.isCold)
		{
			controlPosture.isCold = true;
		}
		
		if (character.attributesBonus.attributesSummary.isBurn)
		{
			controlPosture.isBurn = true;
		}
		
		if (character.attributesBonus.attributesSummary.isLightning)
		{
			controlPosture.isLightning = true;
		}
	}

	//动作限制 最终决定操作人物的动作
	public override void PostureLimit()
	{
		// Later checks override earlier ones, so priority runs low to high: idle, walk, hurt,
		// attack, skill, then the control states, and finally die and rebirth above all.
		controlState = CharacterPosture.None;

		// With hurt and walk both flagged, Hurt wins because it is checked later; with only
		// isWalk, controlState becomes Walk.
		if (controlPosture.isIdle)
		{
			controlState = CharacterPosture.Idle;
		}
		if (controlPosture.isWalk)
		{
			controlState = CharacterPosture.Walk;
		}
		if (controlPosture.isHurt)
		{
			controlState = CharacterPosture.Hurt;
		}
		if (controlPosture.isAttack)
		{
			controlState = CharacterPosture.Attack;
		}
		if (controlPosture.isSkill)
		{
			controlState = CharacterPosture.Skill;
		}
		if (controlPosture.isDizzy)
		{
			controlState = CharacterPosture.Dizzy;
			// Dizzy, frozen and cold also clear the hurt flag; a skill under way (its slow motion
			// included) waits until they pass.
			controlPosture.isHurt = false;
		}
		if (controlPosture.isFrozen)
		{
			controlState = CharacterPosture.Frozen;
			controlPosture.isHurt = false;
		}
		if (controlPosture.isCold)
		{
			controlState = CharacterPosture.Cold;
			controlPosture.isHurt = false;
		}

		// An ongoing control posture outranks a new one: if the player is already Dizzy and is now
		// both dizzy and frozen, Dizzy stays instead of switching to Frozen.
		if (currectPosture == CharacterPosture.Dizzy && controlPosture.isDizzy)
		{
			controlState = CharacterPosture.Dizzy;
		}
		else if (currectPosture == CharacterPosture.Frozen && controlPosture.isFrozen)
		{
			controlState = CharacterPosture.Frozen;
		}
		else if (currectPosture == CharacterPosture.Cold && controlPosture.isCold)
		{
			controlState = CharacterPosture.Cold;
		}
		else if (currectPosture == CharacterPosture.Burn && controlPosture.isBurn)
		{
			// Burn and Lightning are never picked by the checks above, so they are chosen here
			// only when they are already the current posture.
			controlState = CharacterPosture.Burn;
		}
		else if (currectPosture == CharacterPosture.Lightning && controlPosture.isLightning)
		{
			controlState = CharacterPosture.Lightning;
		}
		
		if (controlPosture.isDie)
		{
			controlState = CharacterPosture.Die;
		}
		
		if (controlPosture.isRebirth)
		{
			controlState = CharacterPosture.Rebirth;
		}

		// Reset runs only after the choice is stored in controlState, so the cleared flags cannot
		// change this frame's result.
		controlPosture.Reset();
	}

	//人物被击败一次的处理
	public override void DieOnceOption()
	{
		// Also sets the game-wide PLAYERDIE state, not only the posture.
		controlState = CharacterPosture.Die;
		GameManager.SetState(GameState.PLAYERDIE);
	}

	//操作响应的执行
	public override void ExecutionInstruction()
	{
		// Storing the choice first lets the next PostureLimit compare against it;
		// CharacterPosture.None has no case, so that frame plays nothing.
		currectPosture = controlState;
		switch (currectPosture)
		{
		    case CharacterPosture.Idle:
			    IdlePosture();
			    break;
		    case CharacterPosture.Attack:
			    AttackPosture();
			    break;
		    case CharacterPosture.Walk:
			    WalkPosture();
			    break;
		    case CharacterPosture.Skill:
			    SkillPosture();
			    break;
		    case CharacterPosture.Die:
			    DiePosture();
			    break;
		    case CharacterPosture.Rebirth:
			    RebirthPosture();
			    break;
		    case CharacterPosture.Hurt:
			    HurtPosture();
			    break;
		    case CharacterPosture.Dizzy:
			    DizzyPosture();
			    break;
		    case CharacterPosture.Frozen:
			    FrozenPosture();
			    break;
		    case CharacterPosture.Cold:
			    ColdPosture();
			    break;
		    case CharacterPosture.Burn:
			    BurnPosture();
			    break;
		    case CharacterPosture.Lightning:
			    LightningPosture();
			    break;
			case CharacterPosture.Poisoning:
			  Poisioningposture();
			 break;
		}
	}

	//玩家遭受攻击
	public override int HurtHandle(Hashtable param)
	{
		#region Effect
		
		// A hit whose EffectMask shares no bit with the player's camp has no effect at all and
		// returns 0.
		if (((int)param["EffectMask"] & (int)character.attributes.camp) == 0)
		{
			return 0;
		}

		// Range with int arguments gives 0 to 99, so a missPro of 15 dodges about 15 in 100 hits;
		// a dodge also returns 0 and skips reflection and healing.
		if (UnityEngine.Random.Range(0, 100) < character.attributes.missPro)
		{
			return 0;
		}
		
		// Bit flags: 1 means hit, 4 is added for splash and 2 for strike, so a hit that gets both
		// returns 7.
		int resultCode = 1;
		float factor = 1;
		
		#endregion

		//异常状态
		if (!character.attributesBonus.attributesSummary.isStateImmune)
		{
			// Once DizzyPro is present, all five chance keys must be present as boxed floats, or
			// the unboxing casts throw.
			if (param.ContainsKey("DizzyPro") )
			{
				// Each chance is reduced by the player's matching resistance; the returned index
				// picks the state in array order: 0 dizzy, 1 frozen, 2 cold, 3 calcination, 4
				// lightning.
				int state = StaticFunction.GetRandom(new float[]{(float)param["DizzyPro"] - character.attributesImplementor.rDizzyPro,(float)param["FrozenPro"] - character.attributesImplementor.rFrozenPro,(float)param["ColdPro"] - character.attributesImplementor.rColdPro,(float)param["CalcinationPro"] - character.attributesImplementor.rCalcinationPro,(float)param["LightningPro"] - character.attributesImplementor.rLightningPro});
				switch (state)
				{
				    case 0:
					    // Only one effect object per state: a new hit on an active state adds its
					    // time to the running effect, e.g. 2s left plus a 3s hit gives 5s.
					    if (!character.dizzyEffect)
					    {
						    AttributesBonus bonusScript = new AttributesBonus();
						    bonusScript.bonusKey = "Dizzy";
						    bonusScript.effectTime = (float)param["DizzyTime"];
						    GameObject effectObj = Instantiate (Resources.Load ("Prefabs_Skill/"+character.e_State_Dizzy), character.upTransform.position, Quaternion.identity ) as GameObject;
						    EffectFollow dizzyScript = effectObj.GetComponent <EffectFollow>( );
						    effectObj.GetComponent <ParticleFitch>( ).ReSize ( character.attributes.size);
						    dizzyScript.f_Tran = character.upTransform;
						    dizzyScript.target = this;
						    dizzyScript.f_Time = bonusScript.effectTime;
						    bonusScript.effect = effectObj;
						    character.attributesBonus.AddAttributesBonus (bonusScript,true); 
						    character.dizzyEffect = effectObj;
					    }
					    else
					    {
						    character.dizzyEffect.GetComponent <EffectFollow>( ).f_Time += (float)param["DizzyTime"];
					    }
					    break;
				    case 1:
					    if (!character.frozenEffect)
					    {
						    AttributesBonus bonusScript = new AttributesBonus();
						    bonusScript.bonusKey = "Frozen";
						    bonusScript.effectTime = (float)param["FrozenTime"];
						    GameObject effectObj = Instantiate (Resources.Load ("Prefabs_Skill/"+character.e_State_Cold), mTran.position + new Vector3(0,1,-1), Quaternion.identity ) as GameObject;
						    EffectFollow frozenScript = effectObj.GetComponent <EffectFollow>( );
						    effectObj.GetComponent <ParticleFitch>( ).ReSize (character.attributes.size);
						    effectObj.GetComponent <ParticleSetTime>().SetTime(bonusScript.effectTime);
						    frozenScript.f_Tran = mTran;
						    frozenScript.target = this;
						    frozenScript.f_Time = bonusScript.effectTime;
						    bonusScript.effect = effectObj;
						    character.attributesBonus.AddAttributesBonus (bonusScript,true); 
						    character.frozenEffect = effectObj;
					    }
					    else
					    {
						    character.frozenEffect.GetComponent <EffectFollow>( ).f_Time += (float)param["FrozenTime"];
					    }
						// The debuff display gets the effect's total remaining time, whether it
						// was just created or extended.
						DeBuffShow.Instance.SetState(DebuffState.Frost,character.frozenEffect.GetComponent<EffectFollow>().f_Time);
					    break;
				    case 2:
					    if (!character.coldEffect)
					    {
						    AttributesBonus bonusScript = new AttributesBonus();
						    bonusScript.bonusKey = "Cold";
						    bonusScript.effectTime = (float)param["ColdTime"];
						    // Cold lowers move speed by ColdValue through the bonus; GetData sends
						    // 0 for it.
						    bonusScript.moveSpeedAdd = - (float)param["ColdValue"];
						    GameObject effectObj = Instantiate (Resources.Load ("Prefabs_Skill/"+character.e_State_Slow), mTran.position, Quaternion.identity ) as GameObject;
						    EffectFollow coldScript = effectObj.GetComponent <EffectFollow>( );
						    effectObj.GetComponent <ParticleFitch>( ).ReSize (character.attributes.size);
						    coldScript.f_Tran = mTran;
						    coldScript.target = this;
						    coldScript.f_Time = bonusScript.effectTime;
						    bonusScript.effect = effectObj;
						    character.attributesBonus.AddAttributesBonus (bonusScript,true); 
						    character.coldEffect = effectObj;
					    }
					    else
					    {
						    character.coldEffect.GetComponent <EffectFollow>( ).f_Time += (float)param["ColdTime"];
					    }
					    break;
				    case 3:
					    if (!character.calcinationEffect)
					    {
						    AttributesBonus bonusScript = new AttributesBonus();
						    bonusScript.bonusKey = "Calcination";
						    bonusScript.effectTime = (float)param["CalcinationTime"];
						    GameObject effectObj = Instantiate (Resources.Load ("Prefabs_Skill/"+character.e_State_Burn), mTran.position + new Vector3(0,1,-1), Quaternion.identity ) as GameObject;
						    EffectFollow calcinationScript = effectObj.GetComponent <EffectFollow>( );
						    calcinationScript.f_Tran = mTran;
						    calcinationScript.target = this;
						    calcinationScript.f_Time = bonusScript.effectTime;
						    bonusScript.effect = effectObj;
						    character.attributesBonus.AddAttributesBonus (bonusScript,true); 
						    character.calcinationEffect = effectObj;
						    // Burn damage over time comes from this HurtFollow, given the
						    // CalcinationValue per the hit that created it; extending the time
						    // later keeps the first value.
						    HurtFollow burnHurt = effectObj.AddComponent <HurtFollow>( );
						    burnHurt.target = character;
						    burnHurt.targetCM = this;
						    burnHurt.damage =(float)param["CalcinationValue"];
					    }
					    else
					    {
						    character.calcinationEffect.GetComponent <EffectFollow>( ).f_Time += (float)param["CalcinationTime"];
					    }
					    DeBuffShow.Instance.SetState(DebuffState.Burn,character.calcinationEffect.GetComponent <EffectFollow>( ).f_Time);
					    break;
				    case 4:
					    if (!character.lightingEffect)
					    {
						    AttributesBonus bonusScript = new AttributesBonus();
						    bonusScript.bonusKey = "Lightning";
						    bonusScript.effectTime = (float)param["LightningTime"];
						    GameObject effectObj = Instantiate (Resources.Load ("Prefabs_Skill/"+character.e_State_Lightning), mTran.position, Quaternion.identity ) as GameObject;
						    EffectFollow lightingScript = effectObj.GetComponent <EffectFollow>( );
						    effectObj.GetComponent <ParticleFitch>( ).ReSize (character.attributes.size);
						    lightingScript.f_Tran = mTran;
						    lightingScript.target = this;
						    lightingScript.f_Time = bonusScript.effectTime;
						    bonusScript.effect = effectObj;
						    character.attributesBonus.AddAttributesBonus (bonusScript,true); 
						    character.lightingEffect = effectObj;
					    }
					    else
					    {
						    character.lightingEffect.GetComponent <EffectFollow>( ).f_Time += (float)param["LightningTime"];
					    }
					    break;
				    case 5:
					    break;
				}
			}
			// The hurt flag is set only when the player is not state-immune and the table has a
			// Hurt entry; GetData adds one, GetDataSkill does not.
			if (param.Contains("Hurt"))
			{
				controlPosture.isHurt = true;
			}
		}

		//伤害
		if (!character.attributesBonus.attributesSummary.isDamageImmune)
		{
			// Without a CritPro key there is never a crit roll.
			if (param.ContainsKey("CritPro") && StaticFunction.GetRandom((float)param["CritPro"]))
			{
				factor *= 1.5f;
			}
			if (param.Contains("BulletType"))
			{
				// A bullet type gets DamageMultiple only while its matching state is on: type 4
				// with dizzy, 3 with cold, 2 with frozen, 1 with burn.
				if (character.attributesBonus.attributesSummary.isDizzy && (int)param["BulletType"] == 4)
				{
					factor *= (float)param["DamageMultiple"];
				}
				if (character.attributesBonus.attributesSummary.isCold && (int)param["BulletType"] == 3)
				{
					factor *= (float)param["DamageMultiple"];
				}
				if (character.attributesBonus.attributesSummary.isFrozen && (int)param["BulletType"] == 2)
				{
					factor *= (float)param["DamageMultiple"];
				}
				if (character.attributesBonus.attributesSummary.isBurn && (int)param["BulletType"] == 1)
				{
					factor *= (float)param["DamageMultiple"];
				}
			}

			// The multipliers scale the whole base: with a crit, Damage 20, DamageFactor 1.2 and
			// DamageAdd 5, factor is 1.5 × (24 + 5) = 43.5.
			factor *= (float)param["Damage"] * (float)param["DamageFactor"] + (float)param["DamageAdd"];
			playerDamage = factor;
			if (factor > 0)
			{
				// Only positive damage triggers the hurt display; zero or negative damage still
				// goes through the subtraction below.
				LevelClickEvent.Instance.PlayerHurtShow();
			}
				
			character.attributes.currectHelth -= factor;
			if (character.attributes.currectHelth <= 0)
			{
				// Health is clamped at zero so that display and the low-health check never see a
				// negative value.
				character.attributes.currectHelth = 0;
				controlPosture.isDie = true;
				
			}
		}
		// Run now so death or a rebirth is settled at the moment of the hit rather than on the
		// next FightStep; its result is not used here.
		HealthCheck();
		//特殊伤害
		if (param.ContainsKey("SplashPro") && StaticFunction.GetRandom((float)param["SplashPro"]))
		{
			resultCode += 4;
		}
		if (param.ContainsKey("StrikePro") && StaticFunction.GetRandom((float)param["StrikePro"]))
		{
			resultCode += 2;
		}
		
		//血量低的音效处理
		if (character.attributes.currectHelth < character.attributesImplementor.Health * 0.1f)
		{
			if (character.a_heart != string.Empty)
			{
				AudioManager.PlaySoundName(character.a_heart);
			}
		}
		else
		{
			if (character.a_hurt != string.Empty)
			{
				AudioManager.PlaySoundName(character.a_hurt);
			}
		}
		//反弹伤害
		if (StaticFunction.GetRandom(tempReboundRate))
		{
			Hashtable dataTemp = new Hashtable();
			// The reflected hit is based on the raw incoming Damage plus tempReboundValue;
			// DamageFactor, DamageAdd and crit are left out.
			dataTemp.Add("Damage",(float)param["Damage"] + tempReboundValue);
			dataTemp.Add("DamageFactor",1f);
			dataTemp.Add("DamageAdd",0f);
			dataTemp.Add("DamageMultiple",1f);
			dataTemp.Add("CritValue",1f);
			dataTemp.Add("ShootRate",0f);
			dataTemp.Add("ID",string.Empty);
			dataTemp.Add("AttackType",0);
			// EffectMask set to the enemy camp so the monster's own mask check lets the reflected
			// hit through.
			dataTemp.Add("EffectMask",(int)Camp.EnemyCamp);
			dataTemp.Add("CritPro",0f);
			dataTemp.Add("StrikePro",0f);
			dataTemp.Add("SplashPro",0f);

			if (param.ContainsKey("attackMonster"))
			{
				MonsterAI monsterai = (MonsterAI)param["attackMonster"];
				// For a boss the call goes through its MonsterBoss component, so the boss version
				// of HurtHandle handles the hit.
				if (monsterai is MonsterBoss)
				{
					monsterai.GetComponent<MonsterBoss>().HurtHandle(dataTemp);
				}
				else
				{
					monsterai.HurtHandle(dataTemp);
				}
			}
		}
		// Defense items whose ID starts with 7002 send a flat 200 damage back on every hit that is
		// not dodged, even when the player is damage-immune.
		if (character.defense.ID.Substring(0,4).Equals("7002"))
		{
			Hashtable dataTemp = new Hashtable();
			dataTemp.Add("Damage",200f);
			dataTemp.Add("DamageFactor",1f);
			dataTemp.Add("DamageAdd",0f);
			dataTemp.Add("DamageMultiple",1f);
			dataTemp.Add("CritValue",1f);
			dataTemp.Add("ShootRate",0f);
			dataTemp.Add("ID","0");
			dataTemp.Add("AttackType",0);
			dataTemp.Add("EffectMask",(int)Camp.EnemyCamp);
			dataTemp.Add("CritPro",0f);
			dataTemp.Add("StrikePro",0f);
			dataTemp.Add("SplashPro",0f);

			if (param.ContainsKey("attackMonster"))
			{
				MonsterAI monsterai = (MonsterAI)param["attackMonster"];
				if (monsterai is MonsterBoss)
				{
					monsterai.GetComponent<MonsterBoss>().HurtHandle(dataTemp);
				}
				else
				{
					monsterai.HurtHandle(dataTemp);
				}
			}
		}
		//生命回复
		if (character.defense.ID.Substring(0,4).Equals("7003"))
		{
			character.BloodAdd(10);
		}
		//龟甲反弹
		if (isTortoiseSkill)
		{
			Hashtable dataTemp = new Hashtable();
			dataTemp.Add("Damage",tortoiseReboundValue);
			dataTemp.Add("DamageFactor",1f);
			dataTemp.Add("DamageAdd",0f);
			dataTemp.Add("DamageMultiple",1f);
			dataTemp.Add("CritValue",1f);
			dataTemp.Add("ShootRate",0f);
			dataTemp.Add("ID","0");
			dataTemp.Add("AttackType",0);
			dataTemp.Add("EffectMask",(int)Camp.EnemyCamp);
			dataTemp.Add("CritPro",0f);
			dataTemp.Add("StrikePro",0f);
			dataTemp.Add("SplashPro",0f);

			if (param.ContainsKey("attackMonster"))
			{
				MonsterAI monsterai = (MonsterAI)param["attackMonster"];
				if (monsterai is MonsterBoss)
				{
					monsterai.GetComponent<MonsterBoss>().HurtHandle(dataTemp);
				}
				else
				{
					monsterai.HurtHandle(dataTemp);
				}
			}
		}

		return resultCode;
	}
	
	//读取武器数据
	public override Hashtable GetData()
	{
		// Weapon hit table for HurtHandle calls on targets; the keys must match the names the
		// receiver reads.
		Hashtable temp = new Hashtable();
		temp.Add("Damage",character.attributesImplementor.Damage);
		temp.Add("DamageFactor",1f);
		temp.Add("DamageAdd",0f);
		temp.Add("DamageMultiple",character.weapon.damageMultiple);
		temp.Add("CritValue",1f);
		temp.Add("ShootRate",character.weapon.shootRate);
		temp.Add("ID",character.weapon.ID);
		temp.Add("AttackType",(int)character.weapon.attackType);
		temp.Add("EffectMask",character.attributes.effectMask);
		temp.Add("CritPro",character.attributesImplementor.CritPro);
		temp.Add("StrikePro",character.attributesImplementor.StrikePro);
		temp.Add("SplashPro",character.attributesImplementor.SplashPro);
		// The Hurt key is what makes the receiver set its hurt flag.
		temp.Add("Hurt",true);
		temp.Add("DizzyPro",character.weapon.dizzyRate);
		temp.Add("DizzyTime",character.weapon.dizzyTime);
		temp.Add("FrozenPro",character.weapon.frozenRate);
		temp.Add("FrozenTime",character.weapon.frozenTime);
		// Cold and lightning chances are fixed at 0, so a plain shot can only roll dizzy, frozen
		// or calcination.
		temp.Add("ColdPro",0f);
		temp.Add("ColdTime",0f);
		temp.Add("ColdValue",0f);
		temp.Add("CalcinationPro",character.weapon.burnPro);
		temp.Add("CalcinationTime",character.weapon.burnTime);
		temp.Add("CalcinationValue",character.weapon.burnValue);
		temp.Add("LightningPro",0f);
		temp.Add("LightningTime",0f);
		temp.Add("SlowPro",character.weapon.slowPro);
		temp.Add("SlowTime",character.weapon.slowTime);
		temp.Add("SlowValue",character.weapon.slowValue);
		temp.Add("Paralysis_time",0f);
		temp.Add("Paralysis_Pro",0f);
		temp.Add("Paralysis_Addition",1f);
		
		return temp;
	}
	
	//读取技能数据
	public override Hashtable GetDataSkill()
	{
		// Skill hit table: damage is the player's Damage × the skill's damageFactor plus the
		// skill's flat damage, and DamageMultiple is 1.
		Hashtable temp = new Hashtable();
		// Unlike GetData, there are no CritPro, StrikePro, SplashPro or Hurt entries, so a
		// HurtHandle that reads the table like this one gives no crit, splash, strike or hurt
		// flag.
		temp.Add("Damage",character.attributesImplementor.Damage);
		temp.Add("DamageFactor",character.weapon.skill.damageFactor);
		temp.Add("DamageAdd",character.weapon.skill.damage);
		temp.Add("DamageMultiple",1f);
		temp.Add("CritValue",1f);
		temp.Add("ShootRate",character.weapon.shootRate);
		temp.Add("AttackType",character.weapon.skill.activeType);
		temp.Add("ID",character.weapon.ID);
		temp.Add("EffectMask",character.attributes.effectMask);
		temp.Add("DizzyPro",character.weapon.skill.dizzyPro);
		temp.Add("DizzyTime",character.weapon.skill.dizzyTime);
		temp.Add("FrozenPro",character.weapon.skill.frozenPro);
		temp.Add("FrozenTime",character.weapon.skill.frozenTime);
		temp.Add("ColdPro",character.weapon.skill.coldPro);
		temp.Add("ColdTime",character.weapon.skill.coldTime);
		temp.Add("ColdValue",character.weapon.skill.coldValue);
		temp.Add("CalcinationPro",character.weapon.skill.burnPro);
		temp.Add("CalcinationTime",character.weapon.skill.burnTime);
		temp.Add("CalcinationValue",character.weapon.skill.burnValue);
		temp.Add("LightningPro",character.weapon.skill.lightningPro);
		temp.Add("LightningTime",character.weapon.skill.lightningTime);
		temp.Add("SlowPro",character.weapon.skill.slowPro);
		temp.Add("SlowTime",character.weapon.skill.slowTime);
		temp.Add("SlowValue",character.weapon.skill.slowValue);	
		temp.Add("PowerCost",character.weapon.skill.powerCost);
		temp.Add("ExtraPro",character.weapon.skill.extraPro);
		temp.Add("ExtraDamage",character.weapon.skill.extraDamage);
		temp.Add("peaNum",character.weapon.skill.peaNum);
		temp.Add("peaTime",character.weapon.skill.peaTime);
		//新增铺助技能数据
		temp.Add("poisoningValue",character.weapon.skill.poisoningValue);
		temp.Add("poisoningTime",character.weapon.skill.poisoningTime);
		temp.Add("drunkValue",character.weapon.skill.drunkValue);
		temp.Add("drunkTime",character.weapon.skill.drunkTime);
		temp.Add("Paralysis_time",character.weapon.skill.Paralysis_time);
		temp.Add("Paralysis_Pro",character.weapon.skill.Paralysis_Probability);
		temp.Add("Paralysis_Addition",character.weapon.skill.Paralysis_Addition);
		
		return temp;
	}
	
	#region 
	
	public override void AIAchieve()
	{
	
	}
	public virtual void InputResponse()
	{
	
	}
	public virtual void SetSkill() { }
	
	#endregion
	
	//吸取能量的方法
	public void GetEnergy(int _energy)
	{
		// The cast truncates: 10 energy with ReEnergy 1.25 gives 12, not 12.5.
		_energy = (int)(_energy * character.attributesImplementor.ReEnergy);
		// The bonus is added after the scaling, so energyExtraReply itself is never scaled.
		if (StaticFunction.GetRandom(character.weapon.energyExtraReplyPro))
		{
			_energy += character.weapon.energyExtraReply;
		}
		character.weapon.energy += _energy;
		// Clamped to the attribute MaxEnergy, not to weapon.maxEnergy, which GetEnergyPrecent
		// divides by.
		if (character.weapon.energy > character.attributesImplementor.MaxEnergy)
		{
			character.weapon.energy = character.attributesImplementor.MaxEnergy;
		}
	}
	//返回能量值的百分比，用来在游戏界面的能量条显示
	public int GetEnergyPrecent()
	{
		// The float cast makes the division fractional; 45 of 60 gives 75. The result is capped at
		// 100 but not floored.
		int percent = (int)((float)character.weapon.energy / character.weapon.maxEnergy * 100);
		return percent > 100 ? 100 : percent;
	}
	
	public void ReLife()
	{
		// Refills both the defense item's health and the character's health to their maximums
		// before play resumes.
		character.defense.health = character.defense.maxHealth;
		character.attributes.currectHelth = character.attributesImplementor.Health;
		controlState = CharacterPosture.Idle;
		controlPosture.isDie = false;
		// Sets the game state back to RUN, so FightStep starts moving the character again.
		GameManager.SetState(GameState.RUN);
	}
	
	//碰撞技能
	public void DefenceSkill()
	{
		string fenceName = GameData.GetString("equipBar5Name");
		switch (fenceName)
		{
		    case "Z1_Fence1":
			    break;
		    case "Z1_Fence2":
			    break;
		    case "Z1_Fence3":
			    break;
		    case "Z1_Fence4":
			    break;
		    case "Z1_Fence5":
			    break;
		}
	}
	
	//相对位置改变动作
	private void SetHurtPostion(Vector3 monsterPos,Vector3 playerPos)
	{
		
	}
	
	//龟甲技能反弹方法
	public void TortoiseSkillSet(float reboundValue,float reboundTime,float absorbEnegy)
	{
		// A new call restarts the window and replaces the value; it does not stack on a running
		// one.
		isTortoiseSkill = true;
		tortoiseReboundValue = reboundValue;
		tortoiseReboundTime = reboundTime;
	}
}
