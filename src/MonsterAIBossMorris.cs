/*
 * Runs a boss whose two random skills share the same timing (2.333 + 1.8 + 0.867 = 5 s) and the
 * same three clips. Its collider is off for as long as a skill lasts. Skill one sends a dianbo
 * effect toward the player and then moves other activatable monsters into the Translate state.
 * Skill two sends a shengbo effect and then wakes UnActive monsters, making them intensified. For
 * five seconds after it starts updating, the boss zeroes FrozenPro on hits, and it leaves a smoke
 * effect when it dies. AIAchieve handles posture choice and the cooldown, while SkillPosture runs
 * the stages.
 */
using UnityEngine;
using System.Collections;


public class MonsterAIBossMorris : MonsterMidBoss
{
	public string e_skill_shengbo = "Z1_MidBoss02_shengbo";
	public string e_skill_dianbo = "Z1_MidBoss02_dianbo";
	public string e_die_smoke = "Z1_MidBoss02_hanyanSmoke_zk";
	
	private float currentSkillTime;
	
	private float cSkillStartTime;
	private float cSkillingTime;
	private float cSkillEndTime;
	
	private bool isSkillOne;
	private bool isSkillTwo;
	private bool isSkillShengbo;
	private bool isSkillDianbo;
	
	public Vector3 mapCenter = new Vector3(0,0.5f,1f);
	
	
	/// <summary>
	/// Prefab name for the effect attached in OnEnable.
	/// </summary>
	public string skillImmuneName;
	
	/// <summary>
	/// LateUpdate counts immuneTime down from 5 s; while isImmune holds, HurtHandle zeroes
	/// FrozenPro.
	/// </summary>
	private float immuneTime = 5f;
	private bool isImmune = true;

    private bool isInitTime;
    private float fixedSkillTime = 10f;
    /// <summary>
    /// A scratch reference reused by both end-of-skill loops over MonsterManager.monsterList.
    /// </summary>
    private MonsterAI monster;
    public override void Init()
	{
		base.Init();

	}
	

	public override void Init_Start()
	{
		base.Init_Start();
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
		
		
		
		
		
		// Keeps the speed-boost effect level and aimed one frame's movement ahead along the path.
		if(isSpeedAdd && addspeedEffect != null)
		{
      		addspeedEffect.transform.LookAt( movePath.GetPathPoint(character.attributesImplementor.MoveSpeed*Time.deltaTime) );
			Vector3 effectAngle = addspeedEffect.transform.localEulerAngles;
			effectAngle.x = 0;
			addspeedEffect.transform.localEulerAngles = effectAngle;
		}
		
		// When the boss has both an attack and a skill, skill range wins because it is assigned
		// last.
		effectRange = 0.0f;
        if (ownAttack)
        {
            effectRange = attackRange;
        }

        if (ownSkill)
        {
            effectRange = skillRange;
        }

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
			
		// The collider follows the skill flag each frame, so the boss cannot be hit for the whole
		// skill.
		if(controlPosture.isSkill)
		{
			if(collider.enabled == true)
			{
				collider.enabled = false;
			}
		}else
		{
			if(collider.enabled == false)
			collider.enabled = true;
		}
		
		//技能触发
		
		if(currentSkillTime>0)
		{
			
			currentSkillTime-=Time.deltaTime;
			
			// A new skill starts only when neither is running; StaticFunction.GetRandom(0.5f)
			// chooses between them.
			if(currentSkillTime <= 0&&!isSkillOne&&!isSkillTwo)
			{
                
                if (StaticFunction.GetRandom(0.5f))
                {
                    //技能1
                    isSkillOne = true;
                    controlPosture.isSkill = true;
                    cSkillStartTime = 2.333f;
                    cSkillingTime = 1.8f;
                    cSkillEndTime = 0.867f;
                    // The total is 5 s, which is the point where SkillPosture runs the
                    // end-of-skill monster pass.
                    controlPosture.skillTime = cSkillStartTime + cSkillingTime + cSkillEndTime;
                    collider.enabled = false;
                    isSkillDianbo = false;
                }else
                {
                    //技能2 
                    isSkillTwo = true;
                    controlPosture.isSkill = true;
                    cSkillStartTime = 2.333f;
                    cSkillingTime = 1.8f;
                    cSkillEndTime = 0.867f;
                    controlPosture.skillTime = cSkillStartTime + cSkillingTime + cSkillEndTime;
                    collider.enabled = false;
                    isSkillShengbo = false;
                }
			}
			
       
		}
		// A skill cut short from outside (a hit or a state clears isSkill) restarts the cooldown.
		if((isSkillOne||isSkillTwo)&&!controlPosture.isSkill)
		{
			isSkillOne = false;
			isSkillTwo = false;
			currentSkillTime = fixedSkillTime;
		}
			
	}
	
	
	private void OnEnable()
    {
		//=========免疫技能
		GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/"+skillImmuneName), mTran.position+ new Vector3(0,1f,0), Quaternion.identity) as GameObject;
		effect.transform.parent = mTran;
        MonsterManager.monsterDelegate += AOE;
        MonsterManager.monsterSquareDele += SquareAOE;
        if (activeMethod == ActiveMethod.BeginFire)
        {
            MonsterManager.monsterActive += ActiveSelf;
        }
       
    }
	
	/// <summary>
	/// LateUpdate counts the immunity down; after the first frame that reaches zero, isImmune stays
	/// false.
	/// </summary>
	private void LateUpdate()
	{
		if(isImmune)
		{
			immuneTime -= Time.deltaTime;
			if(immuneTime <= 0f)
			{
				isImmune = false;
			}
		}
	}
	
	public override int HurtHandle (Hashtable param)
	{
		if(isImmune)
		{
			if(param.ContainsKey("FrozenPro"))
        	{
            	param["FrozenPro"] = 0f;
        	}	
		}
		return base.HurtHandle (param);
	}
	
	public override void DieOnceOption ()
	{

        if (controlPosture.isDie)
            return;

		base.DieOnceOption ();
		MonsterManager.Remove (this);
        collider.enabled = false;
		// The die clip plays and sets deadTime only if the animation has a "die" state; the smoke
		// spawns in either case.
		if(mAnim["die"])
		{
			mAnim.Play("die");
			controlPosture.deadTime = mAnim["die"].length/mAnim["die"].speed;
		}
		Instantiate(Resources.Load("Prefabs_Skill/"+e_die_smoke), mTran.position + new Vector3(0,0f,0), Quaternion.identity);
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
				// The stages run in sequence; each stage's countdown starts once the previous one
				// has reached zero.
				if(cSkillStartTime>0)
				{
					cSkillStartTime-=Time.deltaTime;
					mAnim.Play ("skill01_01");
				}
				
				if(cSkillStartTime <= 0&&cSkillingTime>0)
				{
					cSkillingTime-=Time.deltaTime;
					mAnim.CrossFade ("skill01_02");
					// isSkillDianbo makes the effect spawn once, aimed at the player, at the start
					// of the middle stage.
					if(!isSkillDianbo)
					{
						isSkillDianbo = true;
						GameObject go = Instantiate(Resources.Load("Prefabs_Skill/"+e_skill_dianbo),mTran.position+ new Vector3(0,1f,0), Quaternion.identity) as GameObject;
						go.transform.LookAt(MonsterManager.PlayerPosition);
					}
				} 
				
				if(cSkillingTime <= 0 && cSkillEndTime>0)
				{
					cSkillEndTime-=Time.deltaTime;
					mAnim.CrossFade ("skill01_03");
				}
				
				// At the end, every other monster whose activeMethod is not the default and whose
				// state is neither Translate nor Complete is set to Translate.
				if(controlPosture.skillTime <= 0f)
				{
					
                    for (int i = 0; i < MonsterManager.monsterList.Count; i++)
                    {
                        monster = MonsterManager.monsterList[i].GetComponent<MonsterAI>();
                        if (monster.gameObject != gameObject) {
                            if(monster.activeMethod != default(ActiveMethod) && monster.activeState != ActiveType.Translate && monster.activeState != ActiveType.Complete)
                            {
                                monster.activeState = ActiveType.Translate;
                            }
                        }
                    }
                    isSkillOne = false;
                    controlPosture.isSkill = false;
                    currentSkillTime = fixedSkillTime;
                    collider.enabled = true;
				}
			}
		}
			
		// Skill two runs the same staged clips as skill one; only its effect and end action
		// differ.
		if(isSkillTwo&&controlPosture.skillTime>0)
		{
			
			controlPosture.skillTime-=Time.deltaTime;
			if(cSkillStartTime>0)
			{
				cSkillStartTime-=Time.deltaTime;
				
				mAnim.Play ("skill01_01");
			}
			
			if(cSkillStartTime <= 0)
			{
				if(cSkillingTime>0)
				{
					cSkillingTime-=Time.deltaTime;
					
					mAnim.CrossFade ("skill01_02");
					if(!isSkillShengbo)
					{
						isSkillShengbo = true;
						GameObject go = Instantiate(Resources.Load("Prefabs_Skill/"+e_skill_shengbo),mTran.position+ new Vector3(0,1f,0), Quaternion.identity) as GameObject;
						go.transform.LookAt(MonsterManager.PlayerPosition);
					}
				}
				
				if(cSkillingTime <= 0&& cSkillEndTime>0)
				{
					cSkillEndTime-=Time.deltaTime;
					mAnim.CrossFade ("skill01_03");
				}
			}
			
		// At the end, every other monster with a non-default activeMethod that is still UnActive
		// becomes Active, has its collider disabled and is marked isIntensift, with an effect
		// spawned at its position.
		if(controlPosture.skillTime <= 0)
		{
			
            for (int i = 0; i < MonsterManager.monsterList.Count; i++)
            {
                monster = MonsterManager.monsterList[i].GetComponent<MonsterAI>();
                if (monster.gameObject != gameObject) {
                   if(monster.activeMethod != default(ActiveMethod) && monster.activeState==ActiveType.UnActive)
                   {
                       monster.activeState = ActiveType.Active;
                       monster.collider.enabled = false;
                       monster.controlPosture.isIntensift = true;
                       Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_Zombie_JH"), monster.mTran.position, Quaternion.identity);
                   }
                }
            }

            // Ends the skill, restarts the cooldown and re-enables this boss's collider.
            isSkillTwo = false;
            controlPosture.isSkill = false;
            currentSkillTime = fixedSkillTime;
            collider.enabled = true;
		}		

		}
		
		
	}
	
	
	
	
}
