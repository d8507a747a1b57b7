/*
 * Runs a boss monster on top of MonsterAI. Init reads a per-level chain of boss events from an XML
 * resource. While the game runs, Update calls HealthCheck each frame: it either advances the
 * active events through RefreshEvent or RefreshCaller, or handles death once. HurtHandle applies
 * status effects, crits and damage, clamps health to a floor set by minBlood, calls HealthCheck,
 * and returns a bit set describing what the bullet does next. minBlood is the state the event
 * logic and the damage code share: RefreshEvent lowers it, and HurtHandle keeps health from
 * dropping below that percentage of maximum health.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

public class MonsterBoss : MonsterAI
{
	/// <summary>
	/// Chooses the per-frame logic in HealthCheck: Self runs RefreshEvent, Caller runs
	/// RefreshCaller. After the death animation, a Self boss also sets the health of every monster
	/// left in MonsterManager.monsterList to zero.
	/// </summary>
	public BossType bossType = BossType.Self;
	public CallerState callState = CallerState.Attack;
	/// <summary>
	/// Filled by ReadBossEvent in XML order. NextEvent and EndEvent indices in the XML refer to
	/// positions in this list.
	/// </summary>
	public List< BossEvent > bossEvent = new List< BossEvent >();
	[HideInInspector]
	public BossPath bossPath;
	/// <summary>
	/// With BloodLimit, RefreshEvent lowers minBlood to the active event's DownLimit. With any
	/// other value, minBlood is set to 0 while an event is active.
	/// </summary>
	public BossBloodType limitType;
	/// <summary>
	/// Health floor as a percent of maximum health, applied in HurtHandle. For example, Health 5000
	/// and minBlood 40 keep health at or above 2000. At the default of 100 every hit is clamped
	/// back to full health until RefreshEvent lowers it.
	/// </summary>
	public int minBlood = 100;

	
	public string a_OpeningAudio = string.Empty;
	/// <summary>
	/// Played once when health reaches zero; a_HurtAudio plays on each hit that deals more than 1
	/// damage, when it is not empty.
	/// </summary>
	public string a_DeathAudio = string.Empty;
	public string a_HurtAudio = string.Empty;
	public string a_CrazyAudio = string.Empty;
	public string a_WeakAudio = string.Empty;
	
	public string a_AttackAudio = string.Empty;
	public string a_Skill01Audio = string.Empty;
	public string a_Skill02Audio = string.Empty;
	
	public float maxAngry = 100f;
	public float addAngry = 20f;
	public float reduceAngry = 15;

	/// <summary>
	/// Disabled in HealthCheck on death so bullets stop colliding with the corpse.
	/// </summary>
	protected Collider monsterCollider;

    protected Vector3 moveTargetPos;
	protected Vector3 moveDir;
	protected float currentAngry;
	protected bool isBreakSkill;

    public float skillDelayTime;
    protected float t_skillTime;


	/// <summary>
	/// Needs a GameObject tagged Player that carries PlayerAI and ObjectProperties, otherwise these
	/// lookups throw. The player's radius becomes targetRadius.
	/// </summary>
	void Awake()
	{
		monsterCollider = GetComponent<Collider>();
		player = GameObject.FindGameObjectWithTag( "Player" ).GetComponent<PlayerAI>();
		this.targetRadius = player.GetComponent<ObjectProperties>().radius;
	}
	
	/// <summary>
	/// Builds the hit table for the boss's own attacks, using the keys HurtHandle reads. Dizzy,
	/// cold and lightning chances are fixed at 0, frozen and burn come from the character, and
	/// DamageFactor 1, DamageAdd 0 and DamageMultiple 1 leave skillDamage unchanged.
	/// </summary>
	public override Hashtable GetDataSkill()
	{
		Hashtable ht = new Hashtable();
		ht.Add( "Damage", character.attributesImplementor.skillDamage );
		ht.Add( "DamageFactor", 1f );
		ht.Add( "DamageAdd", 0f );
		ht.Add( "DamageMultiple", 1f );
		ht.Add( "CritValue", 1.0f );
		ht.Add( "EffectMask", character.attributes.effectMask );
        ht.Add("CritPro", character.attributesImplementor.CritPro);
		ht.Add( "StrikePro", character.attributesImplementor.StrikePro );
		ht.Add( "SplashPro", character.attributesImplementor.SplashPro );
		
		ht.Add( "DizzyPro", 0f );
		ht.Add( "DizzyTime", 0f );
		
		ht.Add( "FrozenPro", character.frozenRate );
		ht.Add( "FrozenTime", character.frozenTime );
		
		ht.Add( "ColdPro", 0f );
		ht.Add( "ColdTime", 0f );
		ht.Add( "ColdValue", 0f );
		
		ht.Add( "CalcinationPro", character.burnRate );
		ht.Add( "CalcinationTime", character.burnTime );
		ht.Add( "CalcinationValue", character.burnValue );
		
		ht.Add( "LightningPro", 0f );
		ht.Add( "LightningTime", 0f );

        //记录当前的boss实体
        ht.Add("attackMonster", this);
		
		return ht;
	}
	
	public override void Init_Start()
	{
		// Makes the same SetPathOpenAll(false, true) call that HealthCheck makes on death.
		MonsterManager.INSTANTIATE.SetPathOpenAll( false , true );

	}
	
	public override void OnEnable()
	{
		base.OnEnable();
        MonsterManager.Add(this);
    }
	
	public override void OnDisable() 
	{
		base.OnDisable();
		// Removes from the list directly, while OnEnable registers through MonsterManager.Add.
		MonsterManager.monsterList.Remove( this );
	}
	
	/// <summary>
	/// Only ticks while GameState.RUN holds, so killTime, which is reported with the kill task,
	/// measures running time only. Once the posture is Die, DiePosture replaces HealthCheck every
	/// frame.
	/// </summary>
	void Update()
	{
		if ( GameManager.GAMESTATE == GameState.RUN )
		{
            killTime += Time.deltaTime;
			if ( controlState == CharacterPosture.Die )
			{
				DiePosture();
				return;
			}
			
			HealthCheck();
			
		}
	}
	
	/// <summary>
	/// Returns false on every path. It is called both from Update and at the end of each
	/// HurtHandle, so event refresh can run more than once in a frame when the boss is hit.
	/// </summary>
	public override bool HealthCheck() 
	{
		if( character.attributes.currectHelth <= 0 )
		{
            // The kill is reported once, in the frame health reaches zero. The collider is then
            // disabled so no further bullets arrive during the death animation; an area hit still
            // can, and finds the boss already dead.
            if (controlPosture.isDie)
                return false;
            taskInterface.KillZombieTask(character.attributes.ID, activeState == ActiveType.Complete,  killTime);
			controlPosture.isDie = true;
			controlState = CharacterPosture.Die;
			monsterCollider.enabled = false;
			MonsterManager.INSTANTIATE.SetPathOpenAll( false , true );
			AudioManager.PlaySoundName(a_DeathAudio);
		}
		else
		{
            // Alive branch: the per-frame boss logic lives here, so events advance only while
            // health is above zero.
            switch (bossType)
            {
                case BossType.Self:
                    RefreshEvent();
                    break;
                case BossType.Caller:
                    RefreshCaller();
                    break;
            }
		}
		return false;
	}
	
	/// <summary>
	/// Seconds spent in the death posture, accumulated by DiePosture and compared with the die
	/// clip's duration.
	/// </summary>
	private float t_DieTime;
	
	public override void DiePosture() 
	{
		if( shadow && shadow.activeSelf )
		{
			shadow.SetActive( false );
		}
		
		if(monsterBlood)
		{
			Destroy(monsterBlood);
		}
		
		t_DieTime += Time.deltaTime;

        // Clip duration is length divided by speed; a 2 s die clip at speed 0.5 finishes after 4
        // s. Until then the clip keeps being played.
        if (t_DieTime >= mAnim["die"].length / mAnim["die"].speed)
        {
			MonsterManager.Remove(this);

            if (bossType == BossType.Self)
            {
                // Setting health to zero lets each remaining monster die through its own health
                // check, which ends the fight when a Self boss dies.
                for (int i = 0; i < MonsterManager.monsterList.Count; i++)
                {
                    MonsterManager.monsterList[i].character.attributes.currectHelth = 0f;
                }
            }
			
		}
		else
		{
			mAnim.Play("die");
		}
	}

    /// <summary>
    /// Caches the transform, Monster, MonsterBlood and an Animation on this object or else its
    /// first child, then loads the event chain. A Self boss needs this before Update reaches
    /// RefreshEvent, which reads bossEvent.
    /// </summary>
    public override void Init()
    {
        mTran = transform;
        character = GetComponent<Monster>();
        monsterBlood = GetComponent<MonsterBlood>();
        if (mAnim == null)
        {
            if (GetComponent<Animation>() != null)
            {
                mAnim = GetComponent<Animation>();
            }
            else
            {
                mAnim = GetComponentInChildren<Animation>();
            }
        }



        ReadBossEvent();
    }

    /// <summary>
    /// Same caching as Init but without ReadBossEvent, for bosses that do not use the XML event
    /// chain.
    /// </summary>
    public void CallerInit()
    {
        mTran = transform;
        character = GetComponent<Monster>();
        monsterBlood = GetComponent<MonsterBlood>();
        if (mAnim == null)
        {
            if (GetComponent<Animation>() != null)
            {
                mAnim = GetComponent<Animation>();
            }
            else
            {
                mAnim = GetComponentInChildren<Animation>();
            }
        }
    }
	public override int HurtHandle(Hashtable param)
	{
		// A hit whose EffectMask shares no bit with this boss's camp is ignored, and 0 is returned
		// as the bullet state.
		if (((int)param["EffectMask"] & (int)character.attributes.camp) == 0)
		{
			return 0;
		}
		
		// Returned bit set: 1 is always present, 4 is added for splash, 8 for rebound, 2 for
		// strike. For example, splash and strike both succeeding give 7.
		int bulletState = 1;
		float damageScale = 1;
		bool isCrit = false;
		
		
		// Any hit that passes the camp check cancels a skill in progress by clearing the skill
		// flag and its timers.
		controlPosture.isSkill = false;
		controlPosture.skillTime = 0;
		controlPosture.skilleffectTime = 0;
		controlPosture.skillBackTime = 0;
		
		//异常
		if (!character.attributesBonus.attributesSummary.isStateImmune && param.ContainsKey("DizzyPro"))
		{
			// Picks at most one status from six weights, each being the sender's chance minus this
			// boss's resistance. Once DizzyPro is present, all six probability keys are cast to
			// float, so the sender must supply every one. Indices outside 0–5 match no case.
			int state = StaticFunction.GetRandom(new float[]{
				(float)param["DizzyPro"] - character.attributesImplementor.rDizzyPro,
				(float)param["FrozenPro"] - character.attributesImplementor.rFrozenPro,
				(float)param["ColdPro"] - character.attributesImplementor.rColdPro,
				(float)param["CalcinationPro"] - character.attributesImplementor.rCalcinationPro,
				(float)param["LightningPro"] - character.attributesImplementor.rLightningPro,
				(float)param["Paralysis_Pro"] - character.attributesImplementor.rParalysisPro});
			
			
			switch (state)
			{
			case 0:// Dizzy
				// Each status follows one pattern. With no effect of that kind alive, it adds an
				// AttributesBonus and spawns a following particle for effectTime. Otherwise it
				// adds the new duration to the existing effect's f_Time instead of spawning a
				// second one.
				if (character.dizzyEffect == null)
				{
					AttributesBonus attributesBonus = new AttributesBonus();
					attributesBonus.bonusKey = "Dizzy";
					attributesBonus.effectTime = (float)param["DizzyTime"];

					// Dizzy is anchored to upTransform, while the other statuses follow mTran.
					GameObject go = Instantiate(Resources.Load("Prefabs_Skill/" +character.e_State_Dizzy), character.upTransform.position, Quaternion.identity) as GameObject;
					EffectFollow ef = go.GetComponent<EffectFollow>();
					go.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
					ef.f_Tran = character.upTransform;
					ef.target = this;
					ef.f_Time = attributesBonus.effectTime;
					attributesBonus.effect = go;
					
					character.attributesBonus.AddAttributesBonus(attributesBonus, true);
					character.dizzyEffect = go;
					
				}
				else
				{
					character.dizzyEffect.GetComponent<EffectFollow>().f_Time += (float)param["DizzyTime"];
				}
				break;
				
			case 1:// Frozen
				if (character.frozenEffect == null)
				{
					AttributesBonus attributesBonus = new AttributesBonus();
					attributesBonus.bonusKey = "Frozen";
					attributesBonus.effectTime = (float)param["FrozenTime"];
					
					// Effect
					GameObject go = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Cold), mTran.position, Quaternion.identity) as GameObject;
					EffectFollow ef = go.GetComponent<EffectFollow>();
					go.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
					// Frozen uses the e_State_Cold prefab, and its particle lifetime is matched to
					// the status duration.
					go.GetComponent<ParticleSetTime>().SetTime(attributesBonus.effectTime);
					ef.f_Tran = mTran;
					ef.target = this;
					ef.f_Time = attributesBonus.effectTime;
					attributesBonus.effect = go;
					
					character.attributesBonus.AddAttributesBonus(attributesBonus, true);
					character.frozenEffect = go;
				}
				else
				{
					character.frozenEffect.GetComponent<EffectFollow>().f_Time += (float)param["FrozenTime"];
				}
				break;
				
			case 2:// Cold
				if (character.coldEffect == null)
				{
					AttributesBonus attributesBonus = new AttributesBonus();
					attributesBonus.bonusKey = "Cold";
					attributesBonus.effectTime = (float)param["ColdTime"];
					// A negative moveSpeedAdd slows the boss by ColdValue for the status duration.
					attributesBonus.moveSpeedAdd = -(float)param["ColdValue"];
					
					// Effect
					GameObject go = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Slow), mTran.position, Quaternion.identity) as GameObject;
					EffectFollow ef = go.GetComponent<EffectFollow>();
					go.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
					ef.f_Tran = mTran;
					ef.target = this;
					ef.f_Time = attributesBonus.effectTime;
					attributesBonus.effect = go;
					
					character.attributesBonus.AddAttributesBonus(attributesBonus, true);
					character.coldEffect = go;
				}
				else
				{
					character.coldEffect.GetComponent<EffectFollow>().f_Time += (float)param["ColdTime"];
				}
				break;
				
			case 3:// Calcination
				if (character.calcinationEffect == null)
				{
					AttributesBonus attributesBonus = new AttributesBonus();
					attributesBonus.bonusKey = "Calcination";
					attributesBonus.effectTime = (float)param["CalcinationTime"];
					
					// Effect
					GameObject go = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Burn), mTran.position, Quaternion.identity) as GameObject;
					EffectFollow ef = go.GetComponent<EffectFollow>();
					ef.f_Tran = mTran;
					ef.target = this;
					ef.f_Time = attributesBonus.effectTime;
					attributesBonus.effect = go;
					
					character.attributesBonus.AddAttributesBonus(attributesBonus, true);
					character.calcinationEffect = go;
					
					// Burn
					HurtFollow hurt = go.AddComponent<HurtFollow>();
					// The burn damage per tick comes from CalcinationValue through a HurtFollow
					// attached to the effect object. Its particles are not resized like the other
					// statuses.
					hurt.target = character;
					hurt.targetCM = this;
					hurt.damage = (float)param["CalcinationValue"];
					if (character is Monster)
					{
						hurt.targetBlood = monsterBlood;
					}
				}
				else
				{
					character.calcinationEffect.GetComponent<EffectFollow>().f_Time += (float)param["CalcinationTime"];
				}
				break;
				
			case 4:// Lighting
				if (character.lightingEffect == null)
				{
					AttributesBonus attributesBonus = new AttributesBonus();
					attributesBonus.bonusKey = "Lightning";
					attributesBonus.effectTime = (float)param["LightningTime"];
					
					// Effect
					GameObject go = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Lightning), mTran.position, Quaternion.identity) as GameObject;
					EffectFollow ef = go.GetComponent<EffectFollow>();
					go.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
					ef.f_Tran = mTran;
					ef.target = this;
					ef.f_Time = attributesBonus.effectTime;
					attributesBonus.effect = go;
					
					character.attributesBonus.AddAttributesBonus(attributesBonus, true);
					character.lightingEffect = go;
				}
				else
				{
					character.lightingEffect.GetComponent<EffectFollow>().f_Time += (float)param["LightningTime"];
				}
				break;
			case 5:// Paralysis
				if (character.paralysisEffect == null)
				{
					AttributesBonus attributesBonus = new AttributesBonus();
					attributesBonus.bonusKey = "Paralysis";
					// Duration comes from "Paralysis_time", while the chance key is
					// "Paralysis_Pro".
					attributesBonus.effectTime = (float)param["Paralysis_time"];
					
					// Effect
					GameObject go = Instantiate(Resources.Load("Prefabs_Skill/" + character.e_State_Paralysis), mTran.position, Quaternion.identity) as GameObject;
					EffectFollow ef = go.GetComponent<EffectFollow>();
					go.GetComponent<ParticleFitch>().ReSize(character.attributes.size);
					ef.f_Tran = mTran;
					ef.target = this;
					ef.f_Time = attributesBonus.effectTime;
					attributesBonus.effect = go;
					
					character.attributesBonus.AddAttributesBonus(attributesBonus, true);//瘫痪
					character.paralysisEffect = go;
				}
				else
				{
					character.paralysisEffect.GetComponent<EffectFollow>().f_Time += (float)param["Paralysis_time"];
				}
				break;
			}
		}
		
		
		// 暴击
		if (param.ContainsKey("CritPro") && StaticFunction.GetRandom((float)param["CritPro"]))
		{
			// Crit is a factor on damageScale, which starts at 1, and applies before base damage
			// is multiplied in.
			damageScale *= 1.5f;
			isCrit = true;
		}
		
		// For attack types 6, 3, 1 and 0, DamageMultiple applies only if the boss already has the
		// matching status. Types 5, 4 and 7 only raise LevelClickEvent hit counters and report
		// them to skill tasks.
		if (param.Contains("AttackType"))
		{
			// 有状态
			if ((int)param["AttackType"] == (int)SkillNature.PJTYPE6 && character.attributesBonus.attributesSummary.isDizzy)// Dizzy
			{
				damageScale *= (float)param["DamageMultiple"];
			}
			if ((int)param["AttackType"] == (int)SkillNature.PJTYPE3 && character.attributesBonus.attributesSummary.isCold)// Cold
			{
				damageScale *= (float)param["DamageMultiple"];
			}
			if ((int)param["AttackType"] == (int)SkillNature.PJTYPE1 && character.attributesBonus.attributesSummary.isFrozen)// Frozen
			{
				damageScale *= (float)param["DamageMultiple"];
			}
			if ((int)param["AttackType"] == (int)SkillNature.PJTYPE0 && character.attributesBonus.attributesSummary.isBurn)// Burn
			{
				damageScale *= (float)param["DamageMultiple"];
			}
			
			if ((int)param["AttackType"] == (int)SkillNature.PJTYPE5)// 爆炸
			{
				LevelClickEvent.Instance.nBombHitNum += 1;
				taskInterface.SkillHitZombieTask("4020100", character.attributes.ID, LevelClickEvent.Instance.nBombHitNum);
			}
			if ((int)param["AttackType"] == (int)SkillNature.PJTYPE4) //冷冻 
			{
				LevelClickEvent.Instance.frostHitNum += 1;
				taskInterface.SkillHitZombieTask("4010100", character.attributes.ID, LevelClickEvent.Instance.frostHitNum);
			}
			if ((int)param["AttackType"] == (int)SkillNature.PJTYPE7) //雷电 
			{
				LevelClickEvent.Instance.lightingHitNum += 1;
				taskInterface.SkillHitZombieTask("4030100", character.attributes.ID, LevelClickEvent.Instance.lightingHitNum);
			}
		}
		
		
		// 中毒
		if (param.ContainsKey("poisoningValue"))
		{
			// Starts the once-per-second ContinueHurt only if it is not already repeating, so a
			// repeated poison hit refreshes the values without stacking ticks.
			if ((float)param["poisoningValue"] > 0)
			{
				hurtTime = (float)param["poisoningTime"];
				hurtValue = (float)param["poisoningValue"];
				
				// Poison and drunk share hurtTime and hurtValue. When both are present, the later
				// one overwrites the values; the one repeating ContinueHurt goes on with them.
				if (!IsInvoking("ContinueHurt"))
					InvokeRepeating( "ContinueHurt", 0f, 1f);
			}
		}
		
		// 醉酒
		if (param.ContainsKey("drunkValue"))
		{
			if ((float)param["drunkValue"] > 0)
			{
				hurtTime = (float)param["drunkTime"];
				hurtValue = (float)param["drunkValue"];

                if (!IsInvoking("ContinueHurt"))
                    InvokeRepeating("ContinueHurt", 0f, 1f);
			}
		}
		
		// 瘫痪
		if (character.attributesBonus.attributesSummary.isParalysis)
			if (param.ContainsKey("Paralysis_Addition"))
				damageScale *= (float)param["Paralysis_Addition"];
			
			
			// 计算攻击力
			damageScale *= (float)param["Damage"] * (float)param["DamageFactor"] + (float)param["DamageAdd"];
		// damageScale now equals scale × (Damage × DamageFactor + DamageAdd), and the
		// Paralysis_Addition factor applies only when paralysed. For example, crit 1.5, Damage
		// 100, factor 1.2 and add 10 give 195. Any result of 1 or less becomes 0, so it shows no
		// number and plays no audio below.
		if (damageScale <= 1) damageScale = 0;
		
		
		// 漏伤
		if (isDamageAddUp)
		{
			damageAddUp += damageScale;
		}
		
		// Fraction of maximum health this hit removes, e.g. 195 / 5000 = 0.039. It is computed
		// before the immunity check, so it is set even when the boss takes no damage.
		reduceBloodPre = damageScale / character.attributesImplementor.Health;

		
		// 免疫
		if (!character.attributesBonus.attributesSummary.isDamageImmune)
		{
			character.attributes.currectHelth -= damageScale;
			// Clamps to the minBlood floor. Health 5000, minBlood 40 and a 3000-damage hit at 4000
			// health leave 2000, not 1000. Health can reach 0 only once minBlood is 0.
			if (character.attributes.currectHelth < minBlood * character.attributesImplementor.Health * 0.01f)
				character.attributes.currectHelth = minBlood * character.attributesImplementor.Health * 0.01f;

            
			
			if (character.attributes.currectHelth <= 0)
			{
				character.attributes.currectHelth = 0;
			}
			else
			{
				// The hit effect is spawned only while the boss survives, the hit dealt damage and
				// an effect name is given.
				if (param.ContainsKey("HurtEffect"))
				{
					if (damageScale > 0)
					{
						if ((string)param["HurtEffect"] != string.Empty)
						{
							// Hurt
							GameObject go = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + (string)param["HurtEffect"]), new Vector3(mTran.position.x, 1.3f, mTran.position.z), Quaternion.identity) as GameObject;
							// Spawned at a fixed height of 1.3 and turned to face the player.
							go.transform.LookAt( MonsterManager.PlayerPosition );
						}
					}
				}
			}
		}
		else
		{
			damageScale = 0;
		}
		
		// Checked right after damage so a lethal hit registers death in the same call rather than
		// on the next Update.
		HealthCheck();
		
		// 子弹状态
		if (param.ContainsKey("SplashPro"))
		{
			// Each bullet-state bit is rolled independently, so any combination can occur.
			if (StaticFunction.GetRandom((float)param["SplashPro"]))// 穿刺
			{
				bulletState += 4;
			}
		}
		
		// 新增装弹状态
		if (StaticFunction.GetRandom(character.reBoundRate))
		{
			bulletState += 8;
		}

        
        if (param.ContainsKey("StrikePro"))
        {
            if (StaticFunction.GetRandom((float)param["StrikePro"]))// 引爆
            {
                bulletState += 2;
            }
        }
		
		// The floating number truncates the damage to int.
		if (damageScale > 1)
		{
			ShowAddMoney.Instance.HitEnemyShow(transform.position , (int)damageScale , isCrit);

		    if(a_HurtAudio != string.Empty)
		    {
				AudioManager.PlaySoundName(a_HurtAudio);
		    }

			//怪物血条
			if(monsterBlood)
			{
				monsterBlood.ShowBlood();
			}
		}

        return bulletState;
	}
	
	public override void HurtPosture()
	{
	}

    /// <summary>
    /// Loads the Boss XML resource and selects the element named "Level{BigLevel}-{SmallLevel}",
    /// for example "Level2-3". Each child element becomes one BossEvent in document order. The
    /// level node must exist and every numeric attribute must parse, or this throws.
    /// </summary>
    public void ReadBossEvent()
    {
        XmlDocument doc = new XmlDocument();
        TextAsset xmlfile = Resources.Load("XmlData/Enemy/Boss") as TextAsset;
        doc.LoadXml(xmlfile.text);
        XmlNode node = doc.SelectSingleNode("XmlInfo");
        int bigLevel = GameData.GetInt("BigLevel");
        int smallLevel = GameData.GetInt("SmallLevel");
        XmlNode levelNode = node.SelectSingleNode("Level" + bigLevel + "-" + smallLevel);
        List<BossEventStore> storeArray = new List<BossEventStore>();
        foreach (XmlElement e in levelNode.ChildNodes)
        {
            BossEvent bossE = new BossEvent();
            bossE.eventName = e.GetAttribute("EventName");
            bossE.phase = int.Parse(e.GetAttribute("Phase"));
            if (e.GetAttribute("AnimName") != null)
            {
                bossE.animName = e.GetAttribute("AnimName").Split(',');
            }
            bossE.UpLimit = int.Parse(e.GetAttribute("UpLimit"));
            bossE.DownLimit = int.Parse(e.GetAttribute("DownLimit"));
            bossE.eventType = (BossLimitType)(int.Parse(e.GetAttribute("EventType")));
            bossE.completeEvent = (BossEventCompleteType)(int.Parse(e.GetAttribute("EndType")));
            // Parsing with the invariant culture makes '.' the decimal separator on every device
            // locale.
            bossE.endTime = float.Parse(e.GetAttribute("EndTime"), CultureInfo.InvariantCulture);
            BossEventStore store = new BossEventStore();
            store.nextEventIndex = e.GetAttribute("NextEvent");
            store.endEventIndex = e.GetAttribute("EndEvent");
            storeArray.Add(store);
            bossEvent.Add(bossE);
        }
        // A second pass is needed because an event may name a later event, and every BossEvent
        // must exist before indices resolve to references.
        for (int i = 0; i < storeArray.Count; i++)
        {

            // The literal text "null" marks an event with no follow-up events.
            if (storeArray[i].nextEventIndex != "null")
            {
                string[] nextIndices;
                nextIndices = storeArray[i].nextEventIndex.Split(',');

                if (nextIndices.Length > 0)
                {
                    bossEvent[i].nextEvent = new BossEvent[nextIndices.Length];
                    for (int j = 0; j < nextIndices.Length; j++)
                    {
                        // Indices are zero-based positions in bossEvent; NextEvent "2,3" gives
                        // nextEvent = [bossEvent[2], bossEvent[3]].
                        bossEvent[i].nextEvent[j] = bossEvent[int.Parse(nextIndices[j])];

                    }
                }
            }
            if (storeArray[i].endEventIndex != "null")
            {
                string[] endIndices;
                endIndices = storeArray[i].endEventIndex.Split(',');
                if (endIndices.Length > 0)
                {
                    bossEvent[i].endEvent = new BossEvent[endIndices.Length];
                    for (int j = 0; j < endIndices.Length; j++)
                    {
                        bossEvent[i].endEvent[j] = bossEvent[int.Parse(endIndices[j])];
                    }
                }
            }
        }
        // Only the first event starts active, in EventStart.
        bossEvent[0].isActive = true;
        bossEvent[0].eventState = BossEventState.EventStart;

    }

    /// <summary>
    /// Each active event is refreshed, executed and checked for its end in that order.
    /// </summary>
    public virtual void RefreshEvent()
    {
        for (int i = 0; i < bossEvent.Count; i++)
        {
            if (bossEvent[i].isActive)
            {
                bossEvent[i].Refresh();
                bossEvent[i].ExecutionFunction();
                EventIsEnd(bossEvent[i]);
                // Under BloodLimit, minBlood only ever decreases: starting at 100, an active event
                // with DownLimit 70 sets it to 70, and a later one with 40 sets it to 40.
                if (limitType == BossBloodType.BloodLimit)
                {
                    if (minBlood > bossEvent[i].DownLimit)
                    {
                        minBlood = bossEvent[i].DownLimit;
                    }
                }
                else
                {
                    minBlood = 0;
                }

            }
        }
    }

    /// <summary>
    /// Moves a LoopRunning event to LoopComplete when its end condition holds, and returns false in
    /// every case. ArrivePosition and EndEventEnd change nothing here.
    /// </summary>
    public virtual bool EventIsEnd(BossEvent _event)
    {
        switch (_event.completeEvent)
        {
            // The event's clips play in sequence. When the current clip's length/speed has
            // elapsed, SetAnimationState is called if clips remain; otherwise the event completes.
            // A clip named "null" completes it at once.
            case BossEventCompleteType.AnimationEnd:
                if (_event.eventState == BossEventState.LoopRunning)
                {
                    if (_event.animName[_event.currectAnimIndex] != "null")
                    {
                        _event.animTime += Time.deltaTime;
                        if (_event.animTime >= mAnim[_event.animName[_event.currectAnimIndex]].length / mAnim[_event.animName[_event.currectAnimIndex]].speed)
                        {
                            if (_event.currectAnimIndex < _event.animName.Length - 1)
                            {
                                _event.SetAnimationState();
                            }
                            else
                            {
                                _event.eventState = BossEventState.LoopComplete;
                            }
                        }
                    }
                    else
                    {
                        _event.eventState = BossEventState.LoopComplete;
                    }

                }
                break;
            case BossEventCompleteType.ArrivePosition:

                break;
            // Compares the integer health percentage with DownLimit. For example, 1900 of 5000
            // gives 38, which ends an event with DownLimit 40.
            case BossEventCompleteType.BloodLimit:
                if (GetBlood() <= _event.DownLimit)
                {
                    if (_event.eventState == BossEventState.LoopRunning)
                    {
                        _event.eventState = BossEventState.LoopComplete;
                    }
                }
                break;
            // Time accumulates only while the event is LoopRunning, so time spent in other states
            // does not count toward endTime.
            case BossEventCompleteType.TimeLimit:
                if (_event.eventState == BossEventState.LoopRunning)
                {
                    _event.currentEventTime += Time.deltaTime;
                    if (_event.currentEventTime >= _event.endTime)
                    {
                        _event.eventState = BossEventState.LoopComplete;
                    }
                }
                break;
            case BossEventCompleteType.EndEventEnd:

                break;

        }
        return false;

    }

    /// <summary>
    /// Truncates the health percentage and caps it at 100. For example, 1999 / 5000 = 39.98 gives
    /// 39, and health above maximum gives 100.
    /// </summary>
    public int GetBlood()
    {
        float percentBlood = character.attributes.currectHelth / character.attributesImplementor.Health;

        return percentBlood * 100 < 100 ? (int)(percentBlood * 100) : 100;
    }

    public int CurrectBlood()
    {
        // Integer division of current by maximum health: this is 0 until health reaches maximum,
        // e.g. 4999 / 5000 gives 0.
        return (int)(character.attributes.currectHelth / character.attributesImplementor.Health);
    }

    /// <summary>
    /// Has no body here; for Caller bosses, HealthCheck calls it each alive frame in place of
    /// RefreshEvent.
    /// </summary>
    public virtual void RefreshCaller()
    {
    }


    /// <summary>
    /// 动画播放
    /// </summary>
    public IEnumerator PlayCameraAnimation(string animationName, float delayTime, bool isForce = true)
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 holds the camera animation back.
        // The method does nothing unless run through StartCoroutine.
        yield return new WaitForSeconds(delayTime);
        CameraControl.Play(animationName, isForce);
    }



}
