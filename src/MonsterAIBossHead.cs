/*
 * Runs a boss that chooses its posture from its target and path, then uses one of two skills on a
 * cooldown. Skill one is a three-stage mouth attack that launches a bug minion which flies at the
 * player and carries burn data. Skill two is a charge that spawns an effect at 70% of its clip and
 * hits the player when it ends. AIAchieve picks the skill and sets controlPosture.isSkill.
 * SkillPosture advances whichever skill flag is set, and AIAchieve clears both flags if the
 * posture leaves the skill early. OnEnable adds a walking effect and subscribes to
 * MonsterManager's events.
 */
using UnityEngine;
using System.Collections;


public class MonsterAIBossHead : MonsterMidBoss
{
	private float currentSkillTime;
	
	public string e_skill01_01 = "Z1_MidBoss01_skill001_01_fx";
	public string e_skill01_02 = "Z1_MidBoss01_skill001_02_fx";
	
	public string e_skill_bug;
	public Transform mouseTransform;
	public Transform bodyTranform;
	
	/// <summary>
	/// Skill one uses these as stage countdowns set from clip lengths. Skill two reuses
	/// cSkillStartTime as a timer that counts up from zero.
	/// </summary>
	private float cSkillStartTime;
	private float cSkillingTime;
	private float cSkillEndTime;
	
	private bool isSkillOne;
	private bool isSkillTwo;
	/// <summary>
	/// isCreate and isBug are one-shot guards: each lets its spawn happen once per skill use.
	/// </summary>
	private bool isCreate;
	private bool isBug;
	
	public string e_skill02 = "Z1_MidBoss001_action06 1 1";
	public string e_skill_walk = "Z1_MidBoss001_walk_fx";
	public string e_skill_xuli = string.Empty;
	
	private float currentTime;

    /// <summary>
    /// isXuli makes the charge effect spawn once; xuli holds it so it can be destroyed when skill
    /// two ends.
    /// </summary>
    private bool isXuli;
    private GameObject walkEffect;
    private GameObject xuli;

    private bool isInitTime;
    private float fixedSkillTime = 10f;

    public string a_bug = "Z1_bug_01";


    public override void Init()
    {
        base.Init();
    }
	
	public override void Init_Start ()
	{
		base.Init_Start ();	
		InitSpecialZombie();
	}
	
	
	
	public override void AIAchieve()
	{

        if (!isInitTime)
        {
            isInitTime = true;
            if (character.z_skill_cd != 0)
            {
                fixedSkillTime = character.z_skill_cd;
            }
            currentSkillTime = fixedSkillTime;
        }
		
		
		
		
		
		
		// Points the speed-boost effect at the path point one frame's movement ahead, with its
		// pitch cleared so it stays level.
		if(isSpeedAdd && addspeedEffect != null)
		{
      		addspeedEffect.transform.LookAt( movePath.GetPathPoint(character.attributesImplementor.MoveSpeed*Time.deltaTime) );
			Vector3 effectAngle = addspeedEffect.transform.localEulerAngles;
			effectAngle.x = 0;
			addspeedEffect.transform.localEulerAngles = effectAngle;
		}
		
		// When the boss has both an attack and a skill, the skill range wins because it is
		// assigned last.
		effectRange = 0.0f;
        if (ownAttack)
        {
            effectRange = attackRange;
        }

        if (ownSkill)
        {
            effectRange = skillRange;
        }

		// With no target, reaching the path end means attack (or idle); otherwise walk (or idle).
		if (target == null)
        {
            if (movePath.path[movePath.cPath].isEnd)
            {
                if (ownAttack)
                {
                    controlPosture.isAttack = true;   
                }else
                {
                    controlPosture.isIdle = true;
                }
            }else
            {
                if (ownMove)
                {
                    controlPosture.isWalk = true;
                }else
                {
                    controlPosture.isIdle = true;
                }
            }
        }else
        {
            // Reaching the path end or the target range ends the speed boost and its effect.
            if(movePath.path[movePath.cPath].isEnd||(mTran.position-target.position).magnitude <= effectRange+targetRadius)
            {
                if (isSpeedAdd && addspeedEffect != null)
                {
                    Destroy(addspeedEffect);
                    isSpeedAdd = false;
                }
                if(ownAttack)
                {
                    controlPosture.isAttack = true;
                }else
                {
                    controlPosture.isIdle = true;
                }
             
            }else
            {
                if(ownMove)
                {
                    controlPosture.isWalk = true;
                }else
                {
                    controlPosture.isIdle = true;
                } 
            }
        }
			
		
		
		
		//技能触发
		
		if(currentSkillTime>0)
		{
			
			currentSkillTime-=Time.deltaTime;
			
			// A new skill starts only when neither skill is running;
			// StaticFunction.GetRandom(0.5f) chooses between the two.
			if(currentSkillTime <= 0&&!isSkillOne&&!isSkillTwo)
			{
                if (StaticFunction.GetRandom(0.5f))
                {
                    //技能1
                    isSkillOne = true;
                    controlPosture.isSkill = true;
                    isBug = false;
                    // Each stage lasts its clip length divided by its speed; for example, a 1.2 s
                    // clip at speed 2 lasts 0.6 s. skillTime is the sum of the three stages.
                    cSkillStartTime = mAnim["skill01_01"].length / mAnim["skill01_01"].speed;
                    cSkillingTime = mAnim["skill01_02"].length / mAnim["skill01_02"].speed;
                    cSkillEndTime = mAnim["skill01_03"].length / mAnim["skill01_03"].speed;
                    controlPosture.skillTime = cSkillStartTime + cSkillingTime + cSkillEndTime;
                }else
                {
                    //技能2
                    isCreate = false;
                    isXuli = false;
                    isSkillTwo = true;
                    controlPosture.isSkill = true;
                    // cSkillStartTime is set to zero because skill two counts it upward against
                    // the clip length.
                    controlPosture.skillTime = mAnim["skill02"].length / mAnim["skill02"].speed;
                    cSkillStartTime = 0.0f;
                }
			}
       
		}
		
		// Resets the cooldown and posture when skill one's posture ends by any route, including
		// outside interruption.
		if(isSkillOne&&!controlPosture.isSkill)
		{
            isSkillOne = false;
            controlPosture.isWalk = true;
            controlPosture.skillTime = 0.0f;
            currentSkillTime = fixedSkillTime;
		}
		
		// Skill two also owns the charge effect, so that effect is removed here too.
		if(isSkillTwo&&!controlPosture.isSkill)
		{
			isSkillTwo = false;
            isCreate = false;
            controlPosture.isWalk = true;
            controlPosture.skillTime = 0.0f;
            currentSkillTime = fixedSkillTime;

            if(xuli)
            {
                Destroy(xuli);
            }
		}
		
		
		
		
		
			
	}
	
	/// <summary>
	/// The walk effect is created only if none exists and is parented to the boss. The event
	/// handlers are added on every enable; ActiveSelf is added only for the BeginFire activation
	/// method.
	/// </summary>
	private void OnEnable()
    {
		
		if(!walkEffect)
		{
			walkEffect = Instantiate(Resources.Load("Prefabs_Skill/" + e_skill_walk)) as GameObject;
        	walkEffect.transform.position = mTran.position;
        	walkEffect.transform.parent = mTran;
		}
        MonsterManager.monsterDelegate += AOE;
        MonsterManager.monsterSquareDele += SquareAOE;
        if (activeMethod == ActiveMethod.BeginFire)
        {
            MonsterManager.monsterActive += ActiveSelf;
        }
       
    }
	
	
	public override int HurtHandle (Hashtable param)
	{
		// The CalcinationPro entry is set to zero before the base class handles the hit.
		if(param.ContainsKey("CalcinationPro"))
        {
            param["CalcinationPro"] = 0f;
        }
		return base.HurtHandle (param);
	}
	
	public override void DieOnceOption ()
	{
		if(controlPosture.isDie)
			return;
		base.DieOnceOption ();
		MonsterManager.Remove (this);
        collider.enabled = false;
		// These kill weapon types choose between a plain death below 0.5 reduceBloodPre and one of
		// two burst effects picked by an even 0–99 roll; other types get only the base handling.
		if (killWeaponType == 32|| killWeaponType == 16||killWeaponType == 64) {
			
			if(reduceBloodPre < 0.5f )
			{
				Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_CommonDeath), mTran.position+ new Vector3(0,1f,0), Quaternion.identity);
				mAnim.Play("die");
				controlPosture.deadTime = mAnim["die"].length / mAnim["die"].speed;
			}else{
			
				int roll = UnityEngine.Random.Range(0,100);
				if( roll < 50 ){
					Instantiate(Resources.Load ("Prefabs_Effect/Effect_Bullet/" + character.e_CorpseBoom), mTran.position, Quaternion.identity);
					Instantiate (Resources.Load ("Prefabs_Effect/Effect_Bullet/" + character.e_SeriousDeath), mTran.position, Quaternion.identity);
				}else if( roll >= 50 ){
					Instantiate(Resources.Load ("Prefabs_Effect/Effect_Bullet/" + character.e_CorpseBoom), mTran.position, Quaternion.identity);
					GameObject effct = Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/Z1_SD_BS"), mTran.position, Quaternion.identity) as GameObject;
					effct.transform.LookAt(MonsterManager.PlayerPosition);
				}
			}
			
			
		}
		controlPosture.isDie = true;
	}	
	
	
	public override void SkillPosture ()
	{
		// The boss turns to face the player on every skill frame.
		mTran.LookAt(MonsterManager.PlayerPosition);
		if(isSkillOne)
		{
			if(controlPosture.skillTime>0)
			{
                controlPosture.skillTime -= Time.deltaTime;
				if(cSkillStartTime>0)
				{
					cSkillStartTime-=Time.deltaTime;
                    // The start clip and its mouth effect begin while the clip is not playing; the
                    // effect is destroyed after one clip length.
                    if (!mAnim.IsPlaying("skill01_01"))
                    {
						mAnim.CrossFade("skill01_01");
						
						GameObject effect = Instantiate(Resources.Load ("Prefabs_Skill/" + e_skill01_01),mouseTransform.position,Quaternion.identity) as GameObject;
						effect.transform.parent = mouseTransform.transform;
						effect.transform.localScale = new Vector3(1f,1f,1f);
						effect.transform.localPosition = new Vector3(0,0,0);
						effect.transform.localEulerAngles = new Vector3(-81f,173f,-87f);
						
						Destroy(effect,mAnim["skill01_01"].length/mAnim["skill01_01"].speed);
                    }
				}
				
				// Skill one's stages run in sequence: each countdown begins only once the previous
				// one has reached zero.
				if(cSkillingTime>0 && cSkillStartTime <= 0)
				{
					cSkillingTime-=Time.deltaTime;
					mAnim.CrossFade ("skill01_02");
					if(!isBug)
                    {
                        isBug = true;
						GameObject effect = Instantiate(Resources.Load ("Prefabs_Skill/" + e_skill01_02),mouseTransform.position,Quaternion.identity) as GameObject;
						
						
						effect.transform.parent = mouseTransform.transform;
						effect.transform.localScale = new Vector3(1f,1f,1f);
						effect.transform.localPosition = new Vector3(0,0,0);
						effect.transform.localEulerAngles = new Vector3(-81f,173f,-87f);
						
						Destroy(effect,mAnim["skill01_02"].length/mAnim["skill01_02"].speed);

                        // An empty a_bug skips the sound.
                        if (a_bug != string.Empty)
                        {
                            AudioManager.PlaySoundName(a_bug);
                        }
						// Configures the spawned bug with a single straight path from the mouth to
						// where the player stands now, marks it Complete, lets it attack, and
						// gives it the player as target.
						GameObject go = Instantiate(Resources.Load ("Prefabs_Skill/"+e_skill_bug),mouseTransform.position,Quaternion.identity) as GameObject;
						MonsterAIBug ai = go.GetComponent<MonsterAIBug>();
						ai.movePath.path.Add(new SinglePath());
						ai.movePath.path[ai.movePath.cPath].StartPosition = mouseTransform.position;
						ai.activeState = ActiveType.Complete;
						ai.target = player.mTran;
						ai.targetRadius = targetRadius;
						ai.targetPos = MonsterManager.PlayerPosition;
						ai.movePath.path[ai.movePath.cPath].DirectlyToEnd(MonsterManager.PlayerPosition);
						ai.ownAttack = true;
						// The GetData table gets CalcinationPro set to 1 and CalcinationTime set
						// to burnTime, adding either key if it is missing, before the table goes
						// to the bug.
						Hashtable tempData = GetData();
						if(tempData.ContainsKey("CalcinationPro"))
						{
							tempData["CalcinationPro"] = 1f;
						}else
						{
							tempData.Add("CalcinationPro",1f);
						}
						
						if(tempData.ContainsKey("CalcinationTime"))
						{
							tempData["CalcinationTime"] = character.burnTime;
						}else
						{
							tempData.Add("CalcinationTime",character.burnTime);
						}
						ai.hashData = tempData;
						ai.myPlayer = player;
					}
				}
				
				if(cSkillEndTime>0&& cSkillingTime <=0)
				{
					cSkillEndTime-=Time.deltaTime;
					if(!mAnim.IsPlaying ("skill01_03"))
                    {
						mAnim.CrossFade ("skill01_03");
                    }
					// Once the last stage ends, the skill finishes and the cooldown restarts.
					if(cSkillEndTime<=0)
					{
						controlPosture.isSkill = false;
						controlPosture.isWalk = true;
						isSkillOne = false;
						currentSkillTime = fixedSkillTime;
					}
				}
				
				
			}else{
				// The total skillTime ran out before the stages finished, so the skill ends here
				// without the walk posture.
				controlPosture.isSkill = false;
				isSkillOne = false;
				
				currentSkillTime = fixedSkillTime;
			}
		}
		
		
		if(isSkillTwo&&controlPosture.skillTime>0)
		{
            controlPosture.skillTime-=Time.deltaTime;
			// Counts up the time spent in skill two.
			cSkillStartTime+=Time.deltaTime;
			mAnim.CrossFade ("skill02");
			if(!isXuli)
			{
				isXuli = true;
				xuli = Instantiate(Resources.Load ("Prefabs_Skill/"+e_skill_xuli),mTran.position+ new Vector3(0f,0.5f,0),Quaternion.identity) as GameObject; 
			}
			
			
			// The skill effect spawns once, at 70% of the clip; a 2 s clip at speed 1 spawns it at
			// 1.4 s.
			if(cSkillStartTime>=mAnim["skill02"].length/mAnim["skill02"].speed*0.7f&&!isCreate)
			{
                Instantiate(Resources.Load("Prefabs_Skill/" + e_skill02), mTran.position, Quaternion.identity);
                isCreate = true;
			
			}
			
			
			if(controlPosture.skillTime<=0)
			{
				
				cSkillStartTime = 0;
				controlPosture.isSkill = false;
				isSkillTwo = false;
				currentSkillTime = fixedSkillTime;
                if(xuli)
                {
                    Destroy(xuli);
                }
                // Skill two hits the player directly at its end, with no range check.
                player.HurtHandle(GetData());
			}
		}
		
		
	}
	
	
	
	
}
