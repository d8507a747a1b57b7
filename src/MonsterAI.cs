/*
 * Drives one monster's combat behaviour on top of ControlManager. Each Update runs FightStep,
 * which, while the game is running or won, checks health, refreshes status bonuses, runs the AI
 * hook, turns status and action flags into one chosen posture through StateLimit and PostureLimit,
 * and plays it in ExecutionInstruction. After that, ActiveSelf advances the activation sequence
 * and the drunk timer counts down. Hits arrive as Hashtables, either from the AOE handlers that
 * OnEnable registers with MonsterManager or from the once-a-second poison tick. HurtHandle turns
 * each hit into status effects, damage, activation and death handling. GetData and GetDataSkill
 * build the tables this monster's own attacks send out.
 */
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// Subclasses fill in the empty hooks AIAchieve, RefreshTarget and IntensiftPosture, and may
/// override the virtual posture, hit and path methods.
/// </summary>
public class MonsterAI : ControlManager
{
	/// <summary>
	/// Init turns on ownMove, ownIdle and ownAttack, and TranslateComplete turns ownAttack on
	/// again; nothing in this class assigns ownSkill or ownActive.
	/// </summary>
	public bool ownSkill; // own skill
	public bool ownAttack; // own attack
	public bool ownMove; // own move command
	public bool ownActive; // own active
	public bool ownIdle; // own idle

	public float warnRange;                         //warn range
	public float skillWarnRange;                    //skill warn range
	public float skillRange;                        //skill attact range
	public float skillEffectRange;                  //skill effect range
	public float attackWarnRange;                   //attack warn range
	public float attackRange;                       //attack range
	public float targetRadius;                      //target radius
	public float attackEffectRange;                 //attack effect range

	/// <summary>
	/// Must be set before the monster dies, because DieOnceOption calls GetEnergy on it.
	/// </summary>
	public PlayerAI player;
	/// <summary>
	/// Init fills this from the Monster component on the same GameObject; FightStep and HurtHandle
	/// read it every frame and on every hit, so Init has to run first.
	/// </summary>
	public Monster
	character;
	public Transform target;
	[HideInInspector]
	public Vector3 targetPos = Vector3.zero;
	protected Vector3 lookPos = Vector3.zero;
	/// <summary>
	/// If left empty in the inspector, Init takes the legacy animation component on this object, or
	/// failing that the first one found in its children.
	/// </summary>
	public Animation mAnim;
	/// <summary>
	/// Activation runs UnActive, then Active, then Translate, then Complete. ActiveSelf moves
	/// through the later steps, and the first step is left either by the shooting start or by
	/// HurtHandle, depending on activeMethod.
	/// </summary>
	public ActiveType activeState = ActiveType.UnActive;
	public ActiveMethod activeMethod;
	/// <summary>
	/// Bit mask compared with a hit's AttackType; activation by damage only counts hits whose type
	/// shares a bit with it.
	/// </summary>
	public int activeType;
	/// <summary>
	/// Countdown for the crazy animation while Active. Init sets it to the clip's play time when a
	/// crazy clip exists, otherwise to activeTime.
	/// </summary>
	protected float cActiveTime;
	public float activeTime;
	public bool isBeLocked = true;
	/// <summary>
	/// The SetPath overloads hand routes to it, and TranslateComplete sends the monster back onto
	/// path[cPath].
	/// </summary>
	public Path movePath;
	/// <summary>
	/// Share of full health taken by the last damaging hit, e.g. 40 damage against Health 200 gives
	/// 0.2.
	/// </summary>
	protected float reduceBloodPre;
	protected float effectRange;

	//for crazy
	protected float activeRate;
	/// <summary>
	/// With ShootRate 0.5, each matching hit adds 0.5 * 0.8 = 0.4, so three hits reach 1.2, which
	/// is capped to 1.
	/// </summary>
	protected float activeRateK = 0.8f;
	private bool isCarzy;
	protected float moveSpeedPro = 0.25f;

	//for record the time the monster lived
	protected float killTime;

	[HideInInspector]
	public MonsterBlood monsterBlood;

	/// <summary>
	/// Holds the AttackType of the hit that brought health to 0, when the table has one.
	/// </summary>
	protected int killWeaponType;
	protected bool isInitShootTime;
	/// <summary>
	/// While true, HurtHandle adds each hit's final damage into damageAddUp.
	/// </summary>
	protected bool isDamageAddUp;
	protected float damageAddUp;
	/// <summary>
	/// Poison: hurtTime is the number of once-a-second ticks left, hurtValue the damage of each
	/// tick.
	/// </summary>
	protected float hurtTime;
	protected float hurtValue;
	/// <summary>
	/// Drunk addition: while isAddition is true, HurtHandle starts damage from additionValue
	/// instead of 1, and Update counts additionTime down to end it.
	/// </summary>
	protected float additionTime;
	protected float additionValue;
	protected bool isAddition;
	public float drunkTime;
	protected bool getDrunkTime;

	/// <summary>
	/// All three overloads store the point to aim at and hand the route to movePath. They differ
	/// only in how the stop is given: a node index, a node, or a position plus an index.
	/// </summary>
	public virtual void SetPath(SinglePath _path, Vector3 _target, int _stopNode = -1)
	{
		targetPos = _target;
		movePath.SetPath(_path, _stopNode);
	}

	public virtual void SetPath(SinglePath _path, SinglePathNode _end, Vector3 _target)
	{
		targetPos = _target;
		movePath.SetPath(_path, _end);
	}

	public virtual void SetPath(SinglePath _path, Vector3 _end, Vector3 _target, int stopNode)
	{
		targetPos = _target;
		movePath.SetPath(_path, _end, stopNode);
	}

	/// <summary>
	/// Gathers components and primes the activation countdown; FightStep and ActiveSelf depend on
	/// what it sets.
	/// </summary>
	public override void Init()
	{
		mTran = transform;
		character = GetComponent<Monster>();
		monsterBlood = GetComponent<MonsterBlood>();

		// Only searched when nothing was assigned in the inspector, so an inspector reference
		// takes precedence.
		if (mAnim == null)
		{
			if (animation != null)
			{
				mAnim = animation;
			}
			else
			{
				mAnim = GetComponentInChildren<Animation>();
			}
		}
		ownMove = true;
		ownIdle = true;
		ownAttack = true;
		// activeTime is the fallback when there is no crazy clip.
		cActiveTime = activeTime;
		// An Animation must have been found by now. A clip of 2 seconds at speed 0.5 plays for 4
		// seconds, so cActiveTime becomes 4.
		if (mAnim["crazy"])
		{
			cActiveTime = mAnim["crazy"].length / mAnim["crazy"].speed;
		}
	}


	/// <summary>
	/// Removing a delegate built from the same method on this same object takes off the one added
	/// in OnEnable. activeMethod therefore must not change while enabled, or the ActiveSelf
	/// subscription is left behind or never removed.
	/// </summary>
	public virtual void OnDisable()
	{
		MonsterManager.monsterDelegate -= new MonsterManager.AOE(AOE);
		MonsterManager.monsterSquareDele -= new MonsterManager.SquareAOE(SquareAOE);

		if (activeMethod == ActiveMethod.BeginFire)
		{
			MonsterManager.monsterActive -= new MonsterManager.ActiveObject(ActiveSelf);
		}
	}

	/// <summary>
	/// Once enabled, the monster receives every area attack MonsterManager broadcasts. Monsters
	/// that wake on the shooting start also get ActiveSelf called through monsterActive.
	/// </summary>
	public virtual void OnEnable()
	{

		MonsterManager.monsterDelegate += new MonsterManager.AOE(AOE);
		MonsterManager.monsterSquareDele += new MonsterManager.SquareAOE(SquareAOE);

		if (activeMethod == ActiveMethod.BeginFire)
		{
			MonsterManager.monsterActive += new MonsterManager.ActiveObject(ActiveSelf);
		}
	}



	void Update()
	{
		// Posture choice and playback come before the activation step, so a flag set by ActiveSelf
		// this frame is acted on next frame.
		FightStep();
		ActiveSelf();
		// Ends the drunk addition once additionTime drops below 0, after which HurtHandle starts
		// damage from 1 again.
		if (isAddition)
		{
			additionTime -= Time.deltaTime;
			if (additionTime < 0)
			{
				isAddition = false;
			}

		}
	}

	/// <summary>
	/// Runs AIAchieve, which is empty here, so a plain MonsterAI picks no action of its own.
	/// </summary>
	public override void Control()
	{
		AIAchieve();
	}

	[HideInInspector]
	public bool isSpeedAdd;

	[HideInInspector]
	public GameObject addspeedEffect;

	/// <summary>
	/// Does nothing outside RUN and WIN, so health, bonuses, postures and killTime all freeze in
	/// any other game state.
	/// </summary>
	public override void FightStep()
	{
		if ((GameManager.GAMESTATE == GameState.RUN || GameManager.GAMESTATE == GameState.WIN))
		{
			//record time
			killTime += Time.deltaTime;

			//check health
			if (HealthCheck())
			{
				//check own attributes  bonus
				character.attributesBonus.Refresh(Time.deltaTime);

				//refresh target
				GetTarget();

				//refresh control character role
				Control();

				//limit manage
				LimitManager();
			}
			else if (controlPosture.isRebirth)
			{
				// Dead with a rebirth pending: the posture is set directly, skipping LimitManager,
				// and ExecutionInstruction below plays Rebirth.
				controlState = CharacterPosture.Rebirth;
			}
			else
			{
				controlPosture.isDie = true;
				controlState = CharacterPosture.Die;
			}
			// Runs for living and dead monsters alike, so the Die or Rebirth posture is replayed
			// each frame it stays chosen.
			ExecutionInstruction();
		}
	}

	/// <summary>
	/// Returns false once health reaches 0. At 0 health it uses up one rebirth, which the Rebirth
	/// posture then brings the monster back with, or runs the death handling (DieOnceOption runs
	/// its effects once). Calls before that rebirth takes place spend no other.
	/// </summary>
	public override bool HealthCheck()
	{
		if (character.attributes.currectHelth <= 0)
		{
			if (controlPosture.isRebirth)
			{
				return false;
			}
			// With reBirthCount 1, the first time health reaches 0 it raises the rebirth flag and
			// the count drops to 0. If health reaches 0 again after that rebirth, DieOnceOption
			// runs instead.
			if (character.attributes.reBirthCount > 0)
			{
				controlPosture.isRebirth = true;
				character.attributes.reBirthCount--;
			}
			else
			{
				//die handle
				DieOnceOption();
			}
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// StateLimit must come first, because it raises the status flags that PostureLimit reads to
	/// choose the posture.
	/// </summary>
	public override void LimitManager()
	{
		StateLimit();

		PostureLimit();
	}

	/// <summary>
	/// Only ever raises flags from the bonus summary. Flags are lowered by controlPosture.Reset at
	/// the end of PostureLimit, so a status is raised again every frame for as long as its bonus
	/// lasts.
	/// </summary>
	public override void StateLimit()
	{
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
		if (character.attributesBonus.attributesSummary.isDrunk)
		{
			controlPosture.isDrunk = true;
		}
		if (character.attributesBonus.attributesSummary.isPoison)
		{
			controlPosture.isPoisioning = true;
		}
		if (character.attributesBonus.attributesSummary.isParalysis)
		{
			controlPosture.isParalysis = true;
		}
	}

	/// <summary>
	/// Each later check overwrites the earlier one, so priority rises down the list: Idle, Walk,
	/// Hurt, Intensift, Attack, Skill, then the statuses from Dizzy to Drunk, and finally Die and
	/// Rebirth.
	/// </summary>
	public override void PostureLimit()
	{
		controlState = CharacterPosture.None;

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
		if (controlPosture.isIntensift)
		{
			controlState = CharacterPosture.Intensift;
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
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}
		if (controlPosture.isFrozen)
		{
			controlState = CharacterPosture.Frozen;
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}
		if (controlPosture.isCold)
		{
			controlState = CharacterPosture.Cold;
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}
		// Burn only cancels skill and hurt here: a burning monster walks and attacks on while
		// its HurtFollow deals the damage, so Burn is the state only through the "already
		// playing" branch below.
		if (controlPosture.isBurn)
		{
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}

		if (controlPosture.isLightning)
		{
			controlState = CharacterPosture.Lightning;
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}
		if (controlPosture.isParalysis)
		{
			controlState = CharacterPosture.Paralysis;
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}
		if (controlPosture.isPoisioning)
		{
			controlState = CharacterPosture.Poisoning;
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}
		if (controlPosture.isDrunk)
		{
			controlState = CharacterPosture.Drunk;
			controlPosture.isSkill = false;
			controlPosture.isHurt = false;
		}
		// Keeps a status that is already playing. If Frozen is playing and Drunk is newly raised,
		// the chain above picks Drunk, but this branch sees Frozen still flagged and keeps Frozen.
		if (currectPosture == CharacterPosture.Poisoning && controlPosture.isPoisioning)
		{
			controlState = CharacterPosture.Poisoning;
		}
		else if (currectPosture == CharacterPosture.Drunk && controlPosture.isDrunk)
		{
			controlState = CharacterPosture.Drunk;
		}
		else if (currectPosture == CharacterPosture.Dizzy && controlPosture.isDizzy)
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
			controlState = CharacterPosture.Burn;
		}
		else if (currectPosture == CharacterPosture.Lightning && controlPosture.isLightning)
		{
			controlState = CharacterPosture.Lightning;
		}
		else if (currectPosture == CharacterPosture.Paralysis && controlPosture.isParalysis)
		{
			controlState = CharacterPosture.Paralysis;
		}

		// Die and Rebirth override every other choice; Rebirth is checked last, so it wins when
		// both are set.
		if (controlPosture.isDie)
		{
			controlState = CharacterPosture.Die;
		}
		if (controlPosture.isRebirth)
		{
			controlState = CharacterPosture.Rebirth;
		}

		// controlState is already fixed at this point, so whatever Reset changes only affects the
		// next frame's choice.
		controlPosture.Reset();
	}

	public override void ExecutionInstruction()
	{
		// currectPosture is what PostureLimit compares against next frame to keep a running
		// status. A state of None matches no case and plays nothing.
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
			case CharacterPosture.Intensift:
				IntensiftPosture();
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
			case CharacterPosture.Drunk:
				Drunkposture();
				break;
			case CharacterPosture.Paralysis:
				ParalysisPosture();
				break;
		}
	}

	/// <summary>
	/// Applies one hit table and returns bit flags: 1 for any hit past the camp check, plus 2 for
	/// strike, 4 for splash and 8 for rebound. A hit that splashes and rebounds returns 1 + 4 + 8 =
	/// 13, and a hit on the wrong camp returns 0. Every value read with a float cast must be a
	/// boxed float, or unboxing throws.
	/// </summary>
	public override int HurtHandle(Hashtable param)
	{
		// EffectMask is ANDed with this monster's camp as a number; no shared bit means the hit
		// ignores this monster entirely.
		if ((((int)param["EffectMask"] & (int)character.attributes.camp) == 0))
		{
			UnityEngine.Debug.Log("NOT EFFECT!!!");
			return 0;
		}

		int buffType = 1;
		float damage = 1;
		bool isCrit = false;
		ActiveType oldActive = activeState;
		// Any hit that passes the mask cancels a skill in progress together with its timers.
		controlPosture.isSkill = false;
		controlPosture.skillTime = 0;
		controlPosture.skilleffectTime = 0;
		controlPosture.skillBackTime = 0;
		// State immunity skips only the status roll and the hurt flag; the damage below still
		// applies.
		if (!character.attributesBonus.attributesSummary.isStateImmune)
		{
			// Only DizzyPro is checked. When it is present, all six chance keys and the duration
			// keys of whichever state is picked must be present too.
			if (param.ContainsKey("DizzyPro"))
			{
				// Each chance is reduced by this monster's resistance to that state, and the
				// switch below handles indices 0 to 5 in array order.
				int stateIndex = StaticFunction.GetRandom(new float[]{(float)param["DizzyPro"] - character.attributesImplementor.rDizzyPro,
                                                                (float)param["FrozenPro"] - character.attributesImplementor.rFrozenPro,
                                                                (float)param["ColdPro"] - character.attributesImplementor.rColdPro,
                                                                (float)param["CalcinationPro"] - character.attributesImplementor.rCalcinationPro,
                                                                (float)param["LightningPro"] - character.attributesImplementor.rLightningPro, (float)param["Paralysis_Pro"] - character.attributesImplementor.rParalysisPro
															  });
				switch (stateIndex)
				{
					case 0:
						// If the effect already exists, the hit only adds its duration to that
						// effect's f_Time, e.g. 3 + DizzyTime 2 = 5, and no second bonus is added.
						if (!character.dizzyEffect)
						{
							AttributesBonus attributesBonus = new AttributesBonus();
							attributesBonus.bonusKey = "Dizzy";
							attributesBonus.effectTime = (float)param["DizzyTime"];
							GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Dizzy), character.upTransform.position, Quaternion.identity) as GameObject;
							EffectFollow effectFollow = effect.GetComponent<EffectFollow>();
							effect.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
							effectFollow.f_Tran = character.upTransform;
							effectFollow.target = this;
							effectFollow.f_Time = attributesBonus.effectTime;
							attributesBonus.effect = effect;
							character.attributesBonus.AddAttributesBonus(attributesBonus, true);
							character.dizzyEffect = effect;
						}
						else
						{
							character.dizzyEffect.GetComponent<EffectFollow>().f_Time += (float)param["DizzyTime"];
						}
						break;
					case 1:
						if (!character.frozenEffect)
						{
							AttributesBonus attributesBonus = new AttributesBonus();
							attributesBonus.bonusKey = "Frozen";
							attributesBonus.effectTime = (float)param["FrozenTime"];
							GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Cold), mTran.position, Quaternion.identity) as GameObject;
							EffectFollow effectFollow = effect.GetComponent<EffectFollow>();
							effect.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
							effect.GetComponent<ParticleSetTime>().SetTime(attributesBonus.effectTime);
							effectFollow.f_Tran = mTran;
							effectFollow.target = this;
							effectFollow.f_Time = attributesBonus.effectTime;
							attributesBonus.effect = effect;
							character.attributesBonus.AddAttributesBonus(attributesBonus, true);
							character.frozenEffect = effect;
						}
						else
						{
							character.frozenEffect.GetComponent<EffectFollow>().f_Time += (float)param["FrozenTime"];
						}
						break;
					case 2:
						if (!character.coldEffect)
						{
							AttributesBonus attributesBonus = new AttributesBonus();
							attributesBonus.bonusKey = "Cold";
							attributesBonus.effectTime = (float)param["ColdTime"];
							// Cold slows the monster by lowering move speed through the bonus by
							// ColdValue.
							attributesBonus.moveSpeedAdd = -(float)param["ColdValue"];
							GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Slow), mTran.position, Quaternion.identity) as GameObject;
							EffectFollow effectFollow = effect.GetComponent<EffectFollow>();
							effect.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
							effectFollow.f_Tran = mTran;
							effectFollow.target = this;
							effectFollow.f_Time = attributesBonus.effectTime;
							attributesBonus.effect = effect;
							character.attributesBonus.AddAttributesBonus(attributesBonus, true);
							character.coldEffect = effect;

						}
						else
						{
							character.coldEffect.GetComponent<EffectFollow>().f_Time += (float)param["ColdTime"];
						}
						break;
					case 3:
						if (!character.calcinationEffect)
						{
							AttributesBonus attributesBonus = new AttributesBonus();
							attributesBonus.bonusKey = "Calcination";
							attributesBonus.effectTime = (float)param["CalcinationTime"];
							GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Burn), mTran.position, Quaternion.identity) as GameObject;
							EffectFollow effectFollow = effect.GetComponent<EffectFollow>();
							effectFollow.f_Tran = mTran;
							effectFollow.target = this;
							effectFollow.f_Time = attributesBonus.effectTime;
							attributesBonus.effect = effect;
							character.attributesBonus.AddAttributesBonus(attributesBonus, true);
							character.calcinationEffect = effect;
							// Burn damage is dealt over time by the HurtFollow on the effect
							// object, using CalcinationValue, not here.
							HurtFollow hurtFollow = effect.AddComponent<HurtFollow>();
							hurtFollow.target = character;
							hurtFollow.targetCM = this;
							hurtFollow.damage = (float)param["CalcinationValue"];
							if (character is Monster)
							{
								hurtFollow.targetBlood = monsterBlood;
							}
						}
						else
						{
							character.calcinationEffect.GetComponent<EffectFollow>().f_Time += (float)param["CalcinationTime"];
						}
						break;
					case 4:
						if (!character.lightingEffect)
						{
							AttributesBonus attributesBonus = new AttributesBonus();
							attributesBonus.bonusKey = "Lightning";
							attributesBonus.effectTime = (float)param["LightningTime"];
							GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Lightning), mTran.position, Quaternion.identity) as GameObject;
							EffectFollow effectFollow = effect.GetComponent<EffectFollow>();
							effect.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
							effectFollow.f_Tran = mTran;
							effectFollow.target = this;
							effectFollow.f_Time = attributesBonus.effectTime;
							attributesBonus.effect = effect;
							character.attributesBonus.AddAttributesBonus(attributesBonus, true);
							character.lightingEffect = effect;
						}
						else
						{
							character.lightingEffect.GetComponent<EffectFollow>().f_Time += (float)param["LightningTime"];
						}
						break;
					case 5:
						if (!character.paralysisEffect)
						{
							AttributesBonus attributesBonus = new AttributesBonus();
							attributesBonus.bonusKey = "Paralysis";
							attributesBonus.effectTime = (float)param["Paralysis_time"];
							GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Paralysis), mTran.position, Quaternion.identity) as GameObject;
							EffectFollow effectFollow = effect.GetComponent<EffectFollow>();
							effect.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
							effectFollow.f_Tran = mTran;
							effectFollow.target = this;
							effectFollow.f_Time = attributesBonus.effectTime;
							attributesBonus.effect = effect;
							character.attributesBonus.AddAttributesBonus(attributesBonus, true);
							character.paralysisEffect = effect;
						}
						else
						{
							character.paralysisEffect.GetComponent<EffectFollow>().f_Time += (float)param["Paralysis_time"];
						}
						break;
				}
			}

			// Hashtable.Contains is the same key lookup as ContainsKey; the flag asks for the Hurt
			// posture next frame.
			if (param.Contains("Hurt"))
			{
				controlPosture.isHurt = true;
			}
		}

		if (isAddition)
		{
			// Only when a drunk addition is running does the base become additionValue.
			// Otherwise it stays 1, and the crit and type multipliers below scale that 1 until the
			// line that multiplies by Damage.
			damage = additionValue;
		}
		if (!character.attributesBonus.attributesSummary.isDamageImmune)
		{
			//for crit
			if (param.ContainsKey("CritPro") && StaticFunction.GetRandom((float)param["CritPro"]))
			{
				damage *= 1.5f;
				isCrit = true;
			}



			if (param.Contains("AttackType"))
			{

				// Only monsters activated by damage react here, and only to typed hits.
				if (activeMethod == ActiveMethod.Hurt || activeMethod == ActiveMethod.HurtImmediately)
				{
					if (((int)param["AttackType"] & activeType) != 0)
					{
						// An exact FROST or BOMB type activates at once; any other matching type
						// only builds activeRate and then rolls against it.
						if (((int)param["AttackType"] == (int)AttackType.FROST) ||
							((int)param["AttackType"] == (int)AttackType.BOMB))
						{
							if (activeState == ActiveType.UnActive)
							{
								activeState = ActiveType.Active;
								// The collider stays off while activating; the Translate step of
								// ActiveSelf turns it back on.
								collider.enabled = false;
								controlPosture.isIntensift = true;
								Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_Zombie_JH"), mTran.position, Quaternion.identity);
							}
						}
						else
						{
							activeRate += (float)param["ShootRate"] * activeRateK;
							if (activeRate > 1)
							{
								activeRate = 1;
							}
							if (StaticFunction.GetRandom(activeRate) && activeState == ActiveType.UnActive)
							{
								activeState = ActiveType.Active;
								collider.enabled = false;
								controlPosture.isIntensift = true;
								Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_Zombie_JH"), mTran.position, Quaternion.identity);
							}

						}


					}
					else
					{
						// A typed hit that shares no bit with activeType throws away the build-up.
						activeRate = 0;
					}
				}

				//calculator bonus
				if ((int)param["AttackType"] == (int)AttackType.CRIT)
				{
					if (character.attributesBonus.attributesSummary.isDizzy)
					{
						damage *= (float)param["DamageMultiple"];
					}
				}
				if ((int)param["AttackType"] == (int)AttackType.SHAKE)
				{
					if (character.attributesBonus.attributesSummary.isCold)
					{
						damage *= (float)param["DamageMultiple"];
					}
				}
				if ((int)param["AttackType"] == (int)AttackType.FREEZE)
				{
					if (character.attributesBonus.attributesSummary.isFrozen)
					{
						damage *= (float)param["DamageMultiple"];
					}
				}
				if ((int)param["AttackType"] == (int)AttackType.BURN)
				{
					if (character.attributesBonus.attributesSummary.isBurn)
					{
						damage *= (float)param["DamageMultiple"];
					}
				}

				// Each skill hit on a monster raises that skill's counter on LevelClickEvent and
				// reports it to the task interface.
				if ((int)param["AttackType"] == (int)AttackType.BOMB)
				{
					LevelClickEvent.Instance.nBombHitNum++;
					taskInterface.SkillHitZombieTask("4020100", character.attributes.ID, LevelClickEvent.Instance.nBombHitNum);
				}
				if ((int)param["AttackType"] == (int)AttackType.FROST)
				{
					LevelClickEvent.Instance.frostHitNum++;
					taskInterface.SkillHitZombieTask("4010100", character.attributes.ID, LevelClickEvent.Instance.frostHitNum);
				}
				if ((int)param["AttackType"] == (int)AttackType.LIGHTNING)
				{
					LevelClickEvent.Instance.lightingHitNum++;
					taskInterface.SkillHitZombieTask("4030100", character.attributes.ID, LevelClickEvent.Instance.lightingHitNum);
				}
			}
			// Under lightning, a monster that is not a boss may drop to 0 health outright; the
			// subtraction below still runs, and the death branch clamps health to 0.
			if (character.attributesBonus.attributesSummary.isLightning)
			{
				//here exlucde boss,but should not exclude it at this root.
				if (!(this is MonsterBoss))
				{
					if (StaticFunction.GetRandom(SkillEventManage.baseLighting.current_value))
					{
						character.attributes.currectHelth = 0;
					}
				}
			}


			if (character.attributesBonus.attributesSummary.isParalysis && param.ContainsKey("Paralysis_Addition"))
			{
				damage *= (float)param["Paralysis_Addition"];
			}
			// Scales whatever damage has built up so far, then adds the flat bonus. With no drunk
			// addition damage starts at 1, so 1 * (Damage 40 * Factor 1) + Add 0 = 40. With a
			// drunk addition of value 2 it becomes 2 * (40 * 1) + 0 = 80.
			damage *= (float)param["Damage"] * (float)param["DamageFactor"] + (float)param["DamageAdd"];
			// On the hit that has just activated it, a monster with this ID takes no damage.
			if ((oldActive == ActiveType.UnActive) && (activeState == ActiveType.Active))
			{
				if (character.attributes.ID.Equals("3000007"))
				{
					damage = 0;
				}
			}

			// A Health of 0 gives infinity or NaN here, since float division does not throw.
			reduceBloodPre = damage / character.attributesImplementor.Health;
			if (isDamageAddUp)
			{
				damageAddUp += damage;
			}
			if (param.ContainsKey("poisoningTime"))
			{
				if ((float)param["poisoningTime"] > 0)
				{
					hurtTime = (float)param["poisoningTime"];
					hurtValue = (float)param["poisoningValue"];
					// Poison runs once per second through ContinueHurt until hurtTime whole
					// seconds have passed. A second poison hit renews the time and value of the
					// one that runs.
					if (!IsInvoking("ContinueHurt"))
						InvokeRepeating("ContinueHurt", 0, 1);
					// Records the poison status for as long as the poison ticks run.
					AttributesBonus poisonBonus = new AttributesBonus();
					poisonBonus.bonusKey = "Poison";
					poisonBonus.effectTime = hurtTime;
					character.attributesBonus.AddAttributesBonus(poisonBonus, true);
				}
			}
			if (param.ContainsKey("drunkTime"))
			{
				if ((float)param["drunkTime"] > 0)
				{
					// A new drunk hit replaces both the time and the value of a running one.
					additionTime = (float)param["drunkTime"];
					additionValue = (float)param["drunkValue"];
					isAddition = true;
					AttributesBonus drunkBonus = new AttributesBonus();
					drunkBonus.bonusKey = "Drunk";
					drunkBonus.effectTime = additionTime;
					character.attributesBonus.AddAttributesBonus(drunkBonus, true);
				}
			}

			character.attributes.currectHelth -= damage;
			if (character.attributes.currectHelth <= 0)
			{
				// A Hashtable gives null for a missing key, so a table without AttackType leaves
				// killWeaponType as it was.
				if (param["AttackType"] != null)
				{
					killWeaponType = (int)param["AttackType"];
				}
				if (monsterBlood.uiSpecial)
				{
					Destroy(monsterBlood.uiSpecial);
				}
				character.attributes.currectHelth = 0;
				if (!param.ContainsKey("Position"))
				{
					// With no "Position" key, the dying monster turns to face targetPos.
					mTran.LookAt(targetPos);
				}
			}
			else if (param.ContainsKey("HurtEffect") && damage > 0 && (string)param["HurtEffect"] != "")
			{
				GameObject hurtEffect = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + (string)param["HurtEffect"]), new Vector3(mTran.position.x, 1.3f, mTran.position.z), Quaternion.identity) as GameObject;
				hurtEffect.transform.LookAt(MonsterManager.PlayerPosition);
			}
		}

		// Runs even for immune or zero-damage hits, so a lethal hit uses up a rebirth or runs the
		// death handling straight away instead of waiting for the next FightStep.
		HealthCheck();
		if (param.ContainsKey("SplashPro") && StaticFunction.GetRandom((float)param["SplashPro"]))
		{
			buffType += 4;
		}
		// Rebound rolls on this monster's own reBoundRate, not on anything in the table.
		if (StaticFunction.GetRandom(character.reBoundRate))
		{
			buffType += 8;
		}
		if (param.ContainsKey("StrikePro") && StaticFunction.GetRandom((float)param["StrikePro"]))
		{
			buffType += 2;
		}


		//message with value
		if (damage > 0)
		{
			//create add blood number ！！
			ShowAddMoney.Instance.HitEnemyShow(transform.position, (int)damage, isCrit);

			if (param["AttackType"] != null)
			{
				// Sound and health bar are shown only for typed hits that are not BOMB, FROST or
				// LIGHTNING.
				if ((int)param["AttackType"] != (int)AttackType.BOMB && (int)param["AttackType"] != (int)AttackType.FROST && (int)param["AttackType"] != (int)AttackType.LIGHTNING)
				{
					if (character.a_hurt != string.Empty)
					{
						AudioManager.PlaySoundName(character.a_hurt);
					}

					if (monsterBlood)
					{
						monsterBlood.ShowBlood();
					}
				}
			}
		}

		return buffType;
	}

	/// <summary>
	/// One poison tick, driven by InvokeRepeating. Its table has no DizzyPro, Hurt or poisoningTime
	/// key, so it rolls no status, asks for no hurt posture and does not renew itself. Its
	/// AttackType of 0 matches no bonus, and on a monster activated by damage it resets activeRate.
	/// It only lands when the camp shares bit 1 of its EffectMask.
	/// </summary>
	public override void ContinueHurt()
	{
		Hashtable ht = new Hashtable();
		ht.Add("Damage", hurtValue);
		ht.Add("DamageFactor", 1f);
		ht.Add("DamageAdd", 0f);
		ht.Add("DamageMultiple", 1f);
		ht.Add("CritValue", 1f);
		ht.Add("ShootRate", 0f);
		ht.Add("ID", "0");
		ht.Add("AttackType", 0);
		ht.Add("EffectMask", 1);
		ht.Add("CritPro", 0f);
		ht.Add("StrikePro", 0f);
		ht.Add("SplashPro", 0f);

		HurtHandle(ht);
		// poisoningTime 3 gives ticks at 0, 1 and 2 seconds, then stops. 2.5 also gives three
		// ticks, because hurtTime goes 2.5, 1.5, 0.5, then -0.5.
		hurtTime--;
		if (hurtTime <= 0)
		{
			CancelInvoke("ContinueHurt");
		}
		Debug.Log("continue hurt");
	}

	public override void IdlePosture()
	{
		// Skipped when the model has no idle clip.
		if (mAnim["idle"])
		{
			mAnim.Play("idle");
		}
	}

	public override void DizzyPosture()
	{
		// Dizzy, poison and frozen stop every animation, so the model holds still.
		mAnim.Stop();
	}

	public override void Poisioningposture()
	{
		mAnim.Stop();
	}

	public override void FrozenPosture()
	{
		mAnim.Stop();
	}

	/// <summary>
	/// Falls back to idle when there is no drunk clip. A clip is started only when it is not
	/// already playing, so repeated calls each frame do not restart it.
	/// </summary>
	public override void Drunkposture()
	{
		if (mAnim["drunk"] != null)
		{
			if (!mAnim.IsPlaying("drunk"))
			{
				mAnim.Play("drunk");
			}
		}
		else if (mAnim["idle"] != null)
		{
			if (!mAnim.IsPlaying("idle"))
			{
				mAnim.Play("idle");
			}
		}
	}

	public override void ParalysisPosture()
	{
		base.ParalysisPosture();
	}

	//actions
	public override void IntensiftPosture()
	{

	}

	/// <summary>
	/// Called by MonsterManager for every area attack while enabled. It never hurts the object that
	/// cast the attack, and it uses a circle test for 360 and a sector test otherwise, both widened
	/// by this monster's radius.
	/// </summary>
	public virtual void AOE(Quaternion rotation, Vector3 point, float angle, float radius, Hashtable data, GameObject _triggerObject, string effectName = "")
	{
		//skill aoe can't effect self
		if (_triggerObject != gameObject)
		{
			// The float is compared as text, so only a value that prints exactly as 360 takes the
			// circle test, and 359.99 goes to the sector test.
			if (angle.ToString() == "360")
			{
				if (CalculatorTrangle.GetPoint(point, mTran.position, radius, character.attributes.radius))
				{
					// The named effect appears at this monster before the hit is applied.
					if (effectName != string.Empty)
					{
						Instantiate(Resources.Load("Prefabs_Skill/" + effectName), mTran.position, Quaternion.identity);
					}
					HurtHandle(data);
				}
			}
			else
			{
				if (CalculatorTrangle.GetPoint(rotation, point, mTran.position, radius, angle, character.attributes.radius))
				{
					if (effectName != string.Empty)
					{
						Instantiate(Resources.Load("Prefabs_Skill/" + effectName), mTran.position, Quaternion.identity);
					}
					HurtHandle(data);
				}
			}
		}
	}


	/// <summary>
	/// Hits when this monster's position, widened by its radius, falls inside the four corners.
	/// Unlike AOE, it has no check that excludes the caster.
	/// </summary>
	public virtual void SquareAOE(Vector3 leftUp, Vector3 leftDown, Vector3 rightDown, Vector3 rightUp, Hashtable data)
	{
		if (CalculatorTrangle.InPolygon(leftUp, leftDown, rightDown, rightUp, character.attributes.radius, mTran.position))
		{
			Debug.Log("Here is Square AOE!!!!!!");
			HurtHandle(data);
		}
	}

	/// <summary>
	/// Hidden when the monster dies.
	/// </summary>
	public GameObject shadow;
	/// <summary>
	/// Runs the death side effects: kill statistics, the energy drop, the combo count, removal from
	/// MonsterManager, the collider and activation flags, the survivors loss check, the death
	/// sound, the gold popup and UI cleanup.
	/// </summary>
	public override void DieOnceOption()
	{
		if (shadow && shadow.activeSelf)
		{
			shadow.SetActive(false);
		}

		//statistic for task interface
		taskInterface.KillZombieTask(character.attributes.ID, activeState == ActiveType.Complete, killTime);

		//add energy to player for random pickup
		player.GetEnergy(character.dropEnergy);

		LevelClickEvent.Instance.doubleHitNum++;
		// The combo display shows only from the second counted kill onward.
		if (LevelClickEvent.Instance.doubleHitNum >= 2)
		{
			LevelClickEvent.Instance.DoubleHitShow(LevelClickEvent.Instance.doubleHitNum);
		}

		MonsterManager.Remove(this);
		collider.enabled = false;
		controlPosture.isIntensift = false;

		// In survivors mode, each kill of this ID lowers the count allowed. Once it reaches 0, the
		// level is lost if the survivor count is below its target.
		if (GameManager.GAMEMODE == GameMode.Survivors)
		{
			if (character.attributes.ID.Equals("3000029"))
			{
				LevelClickEvent.Instance.canKillSurvive--;
				if (LevelClickEvent.Instance.canKillSurvive <= 0)
				{
					LevelClickEvent.Instance.canKillSurvive = 0;
					if (GameManager.INSTANCE.SurvivorsStatistics < LevelClickEvent.Instance.targetSurvive)
					{
						GameManager.SetState(GameState.LOSE);
					}
				}
			}
		}

		// An empty name plays no sound. Any of the generic names is replaced by one of the five
		// generic die sounds chosen at random.
		if (character.a_die != string.Empty)
		{
			if (character.a_die.Equals(string.Empty) ||
			   character.a_die.Equals("Z1_common1_die") ||
			   character.a_die.Equals("Z1_common2_die") ||
			   character.a_die.Equals("Z1_common3_die") ||
			   character.a_die.Equals("Z1_common4_die") ||
			   character.a_die.Equals("Z1_common5_die"))
			{
				// Random.Range with int arguments excludes the upper bound, so this yields 1 to 5.
				int random = UnityEngine.Random.Range(1, 6);
				if (random == 6)
				{
					random = 5;
				}
				AudioManager.PlaySoundName("Z1_common" + random + "_die");
			}
			else
			{
				AudioManager.PlaySoundName(character.a_die);
			}
		}

		if (character.dropGold != 0 && character.attributes.camp == Camp.EnemyCamp)//make sure just monster casts die effect
		{
			ShowAddMoney.Instance.AddMoneyShow(transform.position, character.dropGold);
		}

		if (monsterBlood.uiSpecial)
		{
			Destroy(monsterBlood.uiSpecial);
		}

		// Advances the guide after a delay when a kill happens at that guide stage.
		if (newBieGuide.curProgress == 7 && newBieGuide.guideIsOpen)
		{
			newBieGuide.INSTANCE.WaitReset(1.3f);
		}
	}

	/// <summary>
	/// Builds the hit table for a normal attack. The keys must cover everything HurtHandle reads
	/// without checking first.
	/// </summary>
	public override Hashtable GetData()
	{
		Hashtable data = new Hashtable();

		data.Add("Damage", character.attributesImplementor.Damage);
		data.Add("DamageFactor", 1f);
		data.Add("DamageAdd", 0f);
		data.Add("DamageMultiple", 1f);

		//crts bonus
		data.Add("CritValue", 1f);

		data.Add("EffectMask", character.attributes.effectMask);

		//attack style
		data.Add("AttackType", 0);

		data.Add("CritPro", character.attributesImplementor.CritPro);
		data.Add("StrikePro", character.attributesImplementor.StrikePro);
		data.Add("SplashPro", character.attributesImplementor.SplashPro);

		// DizzyPro is present, so every hit from this table rolls a status; only frozen and burn
		// carry chances from the monster's own rates.
		data.Add("DizzyPro", 0f);
		data.Add("DizzyTime", 0f);

		data.Add("FrozenPro", character.frozenRate);
		data.Add("FrozenTime", character.frozenTime);

		data.Add("ColdPro", 0f);
		data.Add("ColdTime", 0f);
		data.Add("ColdValue", 0f);

		data.Add("CalcinationPro", character.burnRate);
		data.Add("CalcinationTime", character.burnTime);
		data.Add("CalcinationValue", character.burnValue);

		data.Add("LightningPro", 0f);
		data.Add("LightningTime", 0f);
		data.Add("Paralysis_Pro", 0f);

		data.Add("attackMonster", this);

		return data;
	}

	/// <summary>
	/// Builds the same table as GetData except for AttackType and Paralysis_Pro. Without
	/// AttackType, HurtHandle skips the activation and bonus block, and a kill leaves
	/// killWeaponType unchanged.
	/// </summary>
	public override Hashtable GetDataSkill()
	{
		Hashtable data = new Hashtable();

		data.Add("Damage", character.attributesImplementor.Damage);
		data.Add("DamageFactor", 1f);
		data.Add("DamageAdd", 0f);
		data.Add("DamageMultiple", 1f);
		//crts bonus
		data.Add("CritValue", 1f);
		data.Add("EffectMask", character.attributes.effectMask);
		data.Add("CritPro", character.attributesImplementor.CritPro);
		data.Add("StrikePro", character.attributesImplementor.StrikePro);
		data.Add("SplashPro", character.attributesImplementor.SplashPro);
		data.Add("DizzyPro", 0f);
		data.Add("DizzyTime", 0f);
		data.Add("FrozenPro", character.frozenRate);
		data.Add("FrozenTime", character.frozenTime);
		data.Add("ColdPro", 0f);
		data.Add("ColdTime", 0f);
		data.Add("ColdValue", 0f);
		data.Add("CalcinationPro", character.burnRate);
		data.Add("CalcinationTime", character.burnTime);
		data.Add("CalcinationValue", character.burnValue);
		data.Add("LightningPro", 0f);
		data.Add("LightningTime", 0f);
		data.Add("attackMonster", this);

		return data;
	}

	#region AI

	public override void AIAchieve()
	{

	}

	public virtual void RefreshTarget()
	{
	}

	/// <summary>
	/// Advances activation by one frame. Each method waits in UnActive for its own trigger, then
	/// shares the same steps: Active plays the crazy clip once while cActiveTime runs down,
	/// Translate restores the collider and calls TranslateComplete, and Complete keeps the
	/// Intensift flag down.
	/// </summary>
	public virtual void ActiveSelf()
	{
		switch (activeMethod)
		{
			case ActiveMethod.BeginFire:
				switch (activeState)
				{
					case ActiveType.UnActive:
						// Shooting starting anywhere wakes BeginFire monsters, which spawn the
						// effect and drop their collider.
						if (Player.isStartShoot)
						{
							activeState = ActiveType.Active;
							controlPosture.isIntensift = true;

							Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_Zombie_JH"), mTran.position, Quaternion.identity);
							collider.enabled = false;
							// During the early guide stages the collider stays on, so the monster
							// can still be hit while activating.
							if (newBieGuide.curProgress <= newBieGuide.baseGuideNum && newBieGuide.guideIsOpen)
							{
								collider.enabled = true;
							}
						}
						break;

					case ActiveType.Active:
						// With cActiveTime 4 at 60 frames per second, this step lasts about 240
						// frames; without a crazy clip it moves on the same frame.
						if (mAnim["crazy"] != null)
						{
							mAnim.wrapMode = WrapMode.Once;
							mAnim.Play("crazy");
							cActiveTime -= Time.deltaTime;
							if (cActiveTime <= 0)
							{
								cActiveTime = 0;
								controlPosture.isIntensift = false;
								activeState = ActiveType.Translate;
							}
						}
						else
						{
							controlPosture.isIntensift = false;
							activeState = ActiveType.Translate;
						}
						break;

					case ActiveType.Translate:
						collider.enabled = true;
						TranslateComplete();
						// TranslateComplete has just set Complete, so the speed factor applies
						// once, e.g. speed 2 with factor 1.5 becomes 3.
						character.attributes.moveSpeed *= character.TranslateSpeedFactor;
						break;

					case ActiveType.Complete:
						controlPosture.isIntensift = false;
						break;
				}
				break;

			case ActiveMethod.Hurt:
				switch (activeState)
				{
					// Stays here until HurtHandle switches the state on a matching hit.
					case ActiveType.UnActive:
						break;

					case ActiveType.Active:
						if (mAnim["crazy"] != null)
						{
							mAnim.wrapMode = WrapMode.Once;
							mAnim.Play("crazy");
							cActiveTime -= Time.deltaTime;
							if (cActiveTime <= 0)
							{
								cActiveTime = 0;
								controlPosture.isIntensift = false;
								activeState = ActiveType.Translate;
							}
						}
						else
						{
							controlPosture.isIntensift = false;
							activeState = ActiveType.Translate;
						}
						break;

					case ActiveType.Translate:
						TranslateComplete();
						collider.enabled = true;
						character.attributes.moveSpeed *= character.TranslateSpeedFactor;
						break;

					case ActiveType.Complete:
						controlPosture.isIntensift = false;
						break;
				}
				break;

			case ActiveMethod.HurtImmediately:
				switch (activeState)
				{
					case ActiveType.UnActive:
						break;

					case ActiveType.Active:
						if (mAnim["crazy"] != null)
						{
							mAnim.wrapMode = WrapMode.Once;
							mAnim.Play("crazy");
							cActiveTime -= Time.deltaTime;
							if (cActiveTime <= 0)
							{
								cActiveTime = 0;
								controlPosture.isIntensift = false;
								activeState = ActiveType.Translate;
							}
						}
						else
						{
							controlPosture.isIntensift = false;
							activeState = ActiveType.Translate;
						}
						break;

					case ActiveType.Translate:
						TranslateComplete();
						collider.enabled = true;
						character.attributes.moveSpeed *= character.TranslateSpeedFactor;
						break;

					case ActiveType.Complete:
						controlPosture.isIntensift = false;
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Ends activation: attack is allowed again and the monster returns to its current path. Except
	/// for one ID, a living monster's health is then scaled, e.g. 120 * 1.5 = 180 with
	/// intensifyBloodPercent 1.5. Setting Complete keeps the Translate step from running again.
	/// </summary>
	public virtual void TranslateComplete()
	{
		ownAttack = true;
		movePath.path[movePath.cPath].ReturnToPath();

		if (!character.attributes.ID.Equals("3000001"))
		{
			if (HealthCheck())
			{
				character.attributes.currectHelth *= character.intensifyBloodPercent;
			}
		}


		activeState = ActiveType.Complete;
	}
	#endregion
}
