/*
 * Runs a boss that walks its path and, on a cooldown, performs a single timed skill. The cooldown
 * comes from character.z_skill_cd, or 10 seconds when that is zero. AIAchieve counts the cooldown
 * down and then arms the skill by setting controlPosture.isSkill, the total skill time and three
 * effect delays. SkillPosture then advances those timers each frame, spawning effects and finally
 * damaging the player. The skill ends early if damage taken in its first two seconds reaches
 * bloodControl. When controlPosture.isSkill drops, AIAchieve resets the cooldown, re-enables the
 * collider and destroys the charge effect.
 */
using UnityEngine;
using System.Collections;


public class MonsterAIBossFat : MonsterMidBoss
{
	public string e_SkillStart = string.Empty;
    public string e_Skilling = string.Empty;
    public string e_SkillEnd = string.Empty;
    /// <summary>
    /// Total skill length; it is copied into controlPosture.skillTime, and SkillPosture counts it
    /// down to end the skill.
    /// </summary>
    public float skillTime = 5.867f;
	
	private float currentSkillTime;
	
	public string c_walkName = "shook_003";
    public string c_skillName = "shook_001";
    /// <summary>
    /// Delays for the start, looping and end effects, all measured from the moment the skill
    /// begins. They count down side by side, not one after another, so with start 1 and skilling 2
    /// the second effect appears at 2 s, not at 3 s.
    /// </summary>
    public float skillStartTime;
    public float skillingTime;
    public float skillEndTime;
    public Transform skillFollowTran;
	
	private float cSkillStartTime;
    private float cSkillingTime;
    private float cSkillEndTime;
	

    private bool isSkill;
    private bool isSkillStart;
    /// <summary>
    /// Limit for damageAddUp; reaching it during the first two seconds of the skill cancels the
    /// skill.
    /// </summary>
    private int bloodControl = 1000;
    /// <summary>
    /// Seconds elapsed in the current skill; it sets the collider windows in SkillPosture.
    /// </summary>
    private float _skillTimeFat;
    private GameObject e_xuli;

    /// <summary>
    /// Makes sure the cooldown is seeded from z_skill_cd only on the first AIAchieve call.
    /// </summary>
    private bool isInitTime;
    private float fixedSkillTime = 10f;
	
	public override void Init()
	{
		base.Init();
		ownAttack = true;
	}

    public override void Init_Start()
	{
		base.Init_Start();
		InitSpecialZombie();
	
	}
	
	public override void AIAchieve()
	{
         if(!isInitTime)
        {
            isInitTime = true;
            if(character.z_skill_cd != 0)
            {
                fixedSkillTime = character.z_skill_cd;
            }
            currentSkillTime = fixedSkillTime;
        }
		
		base.AIAchieve();
        // This is re-read every frame but only used at the next reset, so a change to z_skill_cd
        // does not shorten a countdown already running.
        if(character.z_skill_cd != 0)
        {
            fixedSkillTime = character.z_skill_cd;
        }
        // While the boss is at the path end or within range of its target, the cooldown pauses; it
        // is not reset.
        if(movePath.path[movePath.cPath].isEnd||(mTran.position-target.position).magnitude <= effectRange+targetRadius)
        {
            
        }
        else
        {
            if(currentSkillTime>0)
            {
                currentSkillTime-=Time.deltaTime;
                if(currentSkillTime <= 0 && !isSkill)
                {
                    isSkill = true;
                    _skillTimeFat = 0f;

                    // Starts summing incoming damage from zero so SkillPosture can test it against
                    // bloodControl.
                    isDamageAddUp = true;
                    damageAddUp = 0f;
                    controlPosture.isSkill = true;
                    controlPosture.skillTime = skillTime;
                    cSkillStartTime = skillStartTime;
			        cSkillingTime = skillingTime;
			        cSkillEndTime = skillEndTime;
                }
               
            }
        }
        
        // SkillPosture plays "skill" every frame, so the clip has to be stopped here once the
        // posture leaves the skill.
        if(!controlPosture.isSkill)
        {
            if(mAnim.IsPlaying("skill"))
            {
                mAnim.Stop("skill");
            }
        }
        // The local isSkill still being set while the posture flag is clear marks the first frame
        // after the skill ended, whether by timeout or by cancel.
        if(isSkill&&!controlPosture.isSkill)
        {
            isSkill = false;
            isDamageAddUp = false;
            damageAddUp = 0f;
            currentSkillTime = fixedSkillTime;
            collider.enabled = true;

            if(e_xuli)
            {
                Destroy (e_xuli);
            }
        }
       
	}
    public override void WalkPosture ()
    {
        base.WalkPosture ();
        if(c_walkName!= string.Empty )
        {
            CameraControl.mAnin[c_walkName].speed = 2f;
            CameraControl.Play(c_walkName,false);
        }
    }
	
	public override int HurtHandle (Hashtable param)
	{
		// The DizzyPro entry is set to zero before the base class handles the hit.
		if(param.ContainsKey("DizzyPro"))
        {
            param["DizzyPro"] = 0f;
        }
		return base.HurtHandle (param);
	}
 	
	public override void DieOnceOption ()
	{
		if(controlPosture.isDie)
			return;
        if(e_xuli)
        {
            Destroy (e_xuli);
        }
		base.DieOnceOption ();
		MonsterManager.Remove (this);
        collider.enabled = false;
		// Only these kill weapon types get the special death effects; any other type gets just the
		// base death handling.
		if (killWeaponType == 32|| killWeaponType == 16||killWeaponType == 64) {
			
			// Below 0.5 the die clip plays and deadTime is set to its length. Otherwise a roll
			// from 0 to 99 picks one of two burst effects, each branch taken for half the values.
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
        if(controlPosture.skillTime>0f)
        {
            _skillTimeFat+=Time.deltaTime;
            
            // Collider windows by elapsed time: on from 0 to 2 s, where the cancel check applies;
            // off from 2 to 3 s; on again after that. At 2.5 s, for example, the boss cannot be
            // hit.
            if(_skillTimeFat>=0f&&_skillTimeFat<=2f)
            {
                collider.enabled = true;
                // Clearing every skill timer ends the skill on this frame; AIAchieve then does the
                // reset work.
                if(damageAddUp>=bloodControl)
                {
                    controlPosture.isSkill = false;
                    controlPosture.skillTime = 0f;
					controlPosture.skilleffectTime = 0;
					controlPosture.skillBackTime = 0;
                    if(mAnim.IsPlaying("skill"))
                    {
                        mAnim.Stop("skill");
                    }
                }
            }else if(_skillTimeFat>2f&&_skillTimeFat<=3f)
            {
                collider.enabled = false;
            }else
            {
                collider.enabled = true;
            }

            

            // Each delay is decremented only while it is positive, so its effect fires once, on
            // the frame it crosses zero.
            if(cSkillStartTime>0)
            {
                cSkillStartTime-=Time.deltaTime;
                if(cSkillStartTime <= 0f)
                {
                    e_xuli = Instantiate(Resources.Load("Prefabs_Skill/"+e_SkillStart),mTran.position+ new Vector3(0f,0.5f,0),Quaternion.identity) as GameObject;
                }
            }
            
            if(cSkillingTime>0) 
            {
                cSkillingTime-=Time.deltaTime;
                if(cSkillingTime <= 0f)
                {
                GameObject effect = Instantiate(Resources.Load("Prefabs_Skill/"+e_Skilling),mTran.position, Quaternion.identity) as GameObject;
                    // Parenting to skillFollowTran makes the looping effect follow that transform,
                    // turned -90° around the local Y axis.
                    effect.transform.parent = skillFollowTran;
                    effect.transform.localEulerAngles = new Vector3(0,-90f,0);
                }
            }
            if(cSkillEndTime > 0)
            {
                cSkillEndTime -= Time.deltaTime;
                if(cSkillEndTime <= 0f)
                {
                    Instantiate(Resources.Load ("Prefabs_Skill/" +e_SkillEnd),mTran.position,Quaternion.identity);
                    if (c_skillName != string.Empty)
                    {
                        CameraControl.Play(c_skillName, false);

                    }
                    // The player takes the hit when the end delay expires, whatever the distance.
                    player.HurtHandle(GetData());
                }
            }

            
            
            controlPosture.skillTime-=Time.deltaTime;
        }else
        {
            // The skill timed out, so walking resumes and the cooldown restarts here and again in
            // AIAchieve.
            controlPosture.isSkill = false;
            controlPosture.isWalk = true;
            collider.enabled = true;
            currentSkillTime = fixedSkillTime;
            
        }
        mAnim.Play("skill");
		
	}
}
