/*
 * Runs a mid-boss that alternates an aimed bullet stream with a timed shield skill. AIAchieve
 * counts the skill cooldown down each frame. When it expires, AIAchieve sets isSkillOne and the
 * phase timers, and SkillPosture then spends them, ends the skill and restarts the cooldown.
 * AttackPosture repeats a firing cycle of character.shootTime seconds. HurtHandle checks whether
 * the attack clip is playing and whether isSkillOne is set to decide how a hit is handled, and it
 * records the kill data that DieOnceOption uses to pick death effects.
 */
using UnityEngine;
using System.Collections;

public class MonsterAIBossShooter : MonsterMidBoss
{
    public string e_dun = "Z1_MidBoss06_dun_zk";
    public string e_bullet = "Z1_MidBoss06_bullet";
    /// <summary>
    /// Seconds between bullets inside the firing window of the attack clip; AttackPosture reloads
    /// currentShot from it after each shot.
    /// </summary>
    public float shootRate = 0.15f;

    /// <summary>
    /// Skill cooldown in seconds. The first AIAchieve call replaces it with character.z_skill_cd
    /// when that value is nonzero.
    /// </summary>
    private float fixedSkillTime = 10.0f;
    private float currentSkillTime;
    /// <summary>
    /// Set while the shield skill runs; during that time HurtHandle lets only attack type 4 deal
    /// damage.
    /// </summary>
    public bool isSkillOne = false;
    bool isSkillTwo = false;
    /// <summary>
    /// Remaining seconds of the skill's three phases (intro clip, fixed hold, outro clip), which
    /// SkillPosture counts down in that order.
    /// </summary>
    float cSkillStartTime;
    float cSkillingTime;
    float cSkillEndTime;

    GameObject e_dun_obj;
    /// <summary>
    /// Countdown to the next bullet. Because it starts at zero, the first bullet of a window fires
    /// on the first frame inside it.
    /// </summary>
    float currentShot;
    public Transform gun;

    float currentAtackTime;

    public override void Init()
    {
        base.Init();
    }

    public override void Init_Start()
    {
        base.Init_Start();
        InitSpecialZombie();
    }

    bool isInitTime;
    public override void AIAchieve()
    {
        // Lazy setup on the first AI tick, because the character data such as z_skill_cd is read
        // here rather than in Init.
        if (!isInitTime)
        {
            isInitTime = true;
            if (character.z_skill_cd != 0)
            {
                fixedSkillTime = character.z_skill_cd;
            }
            currentSkillTime = fixedSkillTime;
        }
        base.AIAchieve();

        // The cooldown only runs while it is positive. Once it reaches zero, SkillPosture rearms
        // it when the skill ends.
        if (currentSkillTime > 0)
        {
            currentSkillTime -= Time.deltaTime;
            if (currentSkillTime <= 0 && StaticFunction.GetRandom(1.0f))
            {
                isSkillOne = true;
                ownSkill = true;
                controlPosture.isSkill = true;
                // Each phase length is a clip duration in seconds (length divided by playback
                // speed), with a fixed 3 s hold between them. For example, a 1.2 s intro and a 0.8
                // s outro give skillTime 1.2 + 3 + 0.8 = 5 s.
                cSkillStartTime = mAnim["skill01_01"].length / mAnim["skill01_01"].speed;
                cSkillingTime = 3;
                cSkillEndTime = mAnim["skill01_03"].length / mAnim["skill01_03"].speed;
                controlPosture.skillTime = cSkillStartTime + cSkillingTime + cSkillEndTime;
                // Zeroing the shot and attack timers makes the firing cycle start from its
                // beginning when attacking resumes after the skill.
                currentShot = 0;
                attackCurrectTime = 0;
            }
        }
        if (isSkillTwo && !controlPosture.isSkill)
        {
            isSkillTwo = false;
            controlPosture.skillTime = 0;
            currentSkillTime = fixedSkillTime;
        }
        // Status effects stick only while the attack clip plays. The rest of the time the boss is
        // marked immune, and any burn, cold, frozen or dizzy already on it is stripped every
        // frame.
        if (mAnim.IsPlaying("attack"))
        {
            character.attributesBonus.attributesSummary.isStateImmune = false;
        }
        else
        {
            character.attributesBonus.attributesSummary.isStateImmune = true;
            if (character.attributesBonus.attributesSummary.isBurn || character.attributesBonus.attributesSummary.isCold || character.attributesBonus.attributesSummary.isFrozen || character.attributesBonus.attributesSummary.isDizzy)
            {
                character.attributesBonus.RemoveAttributesBonusAll();
            }
        }
    }

    public override int HurtHandle(Hashtable param)
    {
        // While the attack clip plays, hits go through the base handling; otherwise the damage
        // rules below apply.
        if (mAnim.IsPlaying("attack"))
        {
            return base.HurtHandle(param);
        }
        else
        {
            // A hit whose EffectMask shares no bit with this monster's camp is ignored and returns
            // 0.
            if (((int)param["EffectMask"] & (int)character.attributes.camp) == 0)
            {
                return 0;
            }
            // result is a bit sum returned to the caller: 1 for a hit, plus 2, 4 and 8 for the
            // strike, splash and rebound rolls made at the end.
            int result = 1;
            float damageMultiple = 1;
            bool isCrit = false;
            // Outside the shield skill, the normal rules apply: crit, activation, attack-type
            // damage scaling and item hit counters.
            if (!isSkillOne)
            {
                if (!character.attributesBonus.attributesSummary.isDamageImmune)
                {
                    // A crit multiplies the final damage by 1.5 and flags the floating damage
                    // number.
                    if (param.ContainsKey("CritPro") && StaticFunction.GetRandom((float)param["CritPro"]))
                    {
                        damageMultiple *= 1.5f;
                        isCrit = true;
                    }
                    if (param.Contains("AttackType"))
                    {
                        // Activation happens only from UnActive. Types 16 and 32 activate at once.
                        // Other matching types raise activeRate by ShootRate times activeRateK,
                        // capped at 1, and activate on a roll against it. A type outside
                        // activeType resets activeRate to 0.
                        if (this.activeMethod == ActiveMethod.Hurt || this.activeMethod == ActiveMethod.HurtImmediately)
                        {
                            if (((int)param["AttackType"] & this.activeType) != 0)
                            {
                                if ((int)param["AttackType"] == 16 || (int)param["AttackType"] == 32)
                                {
                                    if (this.activeState == ActiveType.UnActive)
                                    {
                                        this.activeState = ActiveType.Active;
                                        Debug.Log("Here is begin active!!!");
                                        controlPosture.isIntensift = true;
                                        Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_Zombie_JH"), mTran.position, Quaternion.identity);
                                    }
                                }
                                else
                                {
                                    activeRate += (float)param["ShootRate"] * activeRateK;
                                    if (activeRate > 1.0f)
                                    {
                                        activeRate = 1.0f;
                                    }
                                    if (StaticFunction.GetRandom(activeRate) && this.activeState == ActiveType.UnActive)
                                    {
                                        this.activeState = ActiveType.Active;
                                        controlPosture.isIntensift = true;
                                        Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Other/Z1_Zombie_JH"), mTran.position, Quaternion.identity);
                                    }
                                }

                            }
                            else
                            {
                                this.activeRate = 0;
                            }
                        }
                        // These three types set the multiplier to 0, so they deal no damage to
                        // this boss.
                        if ((int)param["AttackType"] == 2 || (int)param["AttackType"] == 1 || (int)param["AttackType"] == 8)  //穿刺、爆炸和毒气
                        {
                            damageMultiple = 0;
                        }
                        else if ((int)param["AttackType"] == 4) //冰冻
                        {
                            // Type 4 scales damage by DamageMultiple only when the boss is already
                            // cold, and it sets the hurt posture when the hit carries a Hurt key.
                            if (character.attributesBonus.attributesSummary.isCold)
                            {
                                damageMultiple *= (float)param["DamageMultiple"];
                            }
                            if (param.Contains("Hurt"))
                            {
                                controlPosture.isHurt = true;
                            }
                        }
                        // Each item type bumps its own counter on LevelClickEvent and reports the
                        // new count with this monster's ID to the task interface.
                        if ((int)param["AttackType"] == 32)  //爆弹道具
                        {
                            LevelClickEvent.Instance.nBombHitNum += 1;
                            taskInterface.SkillHitZombieTask("4020100", character.attributes.ID, LevelClickEvent.Instance.nBombHitNum);
                        }
                        if ((int)param["AttackType"] == 16) //冰冻道具
                        {
                            LevelClickEvent.Instance.frostHitNum += 1;
                            taskInterface.SkillHitZombieTask("4010100", character.attributes.ID, LevelClickEvent.Instance.frostHitNum);
                        }
                        if ((int)param["AttackType"] == 64)  //闪电道具
                        {
                            LevelClickEvent.Instance.lightingHitNum += 1;
                            taskInterface.SkillHitZombieTask("4030100", character.attributes.ID, LevelClickEvent.Instance.lightingHitNum);
                        }
                    }

                    // Final damage is multiplier × (Damage × DamageFactor + DamageAdd). For
                    // example, Damage 10, DamageFactor 2 and DamageAdd 5 with a crit give 1.5 × 25
                    // = 37.5.
                    damageMultiple *= (float)param["Damage"] * (float)param["DamageFactor"] + (float)param["DamageAdd"];
                    // Share of max health removed by this hit; DieOnceOption compares it with 0.5
                    // to choose the death effects.
                    reduceBloodPre = damageMultiple / character.attributesImplementor.Health;

                    character.attributes.currectHelth -= damageMultiple;
                    if (character.attributes.currectHelth <= 0)
                    {
                        // The killing attack type is kept so that DieOnceOption can check it for
                        // 16, 32 and 64.
                        if (param["AttackType"] != null)
                        {
                            killWeaponType = (int)param["AttackType"];
                        }
                        character.attributes.currectHelth = 0;

                        if (param.ContainsKey("Position"))
                        {
                        }
                        else
                        {
                            // Without a hit position in the data, the boss turns toward targetPos
                            // as it dies.
                            mTran.LookAt(targetPos);
                        }

                    }
                    else if (param.ContainsKey("HurtEffect"))
                    {
                        // The hurt effect spawns only when damage was dealt. It appears at a fixed
                        // height of 1.3 under the boss's x and z and faces the player.
                        if (damageMultiple > 0)
                        {
                            GameObject hurtEffect = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + (string)param["HurtEffect"])
                                                    , new Vector3(mTran.position.x, 1.3f, mTran.position.z), Quaternion.identity);
                            hurtEffect.transform.LookAt(MonsterManager.PlayerPosition);
                        }
                    }

                }
            }
            else
            {
                // During the shield skill, only type 4 does damage, scaled by DamageMultiple if
                // the boss is cold; every other hit has its multiplier set to 0. Crits,
                // activation, item counters and killWeaponType are not touched on this path.
                if (param.Contains("AttackType") && (int)param["AttackType"] == 4) //冰冻
                {
                    if (character.attributesBonus.attributesSummary.isCold)
                    {
                        damageMultiple *= (float)param["DamageMultiple"];
                    }
                }
                else
                {
                    damageMultiple = 0;
                }
                damageMultiple *= (float)param["Damage"] * (float)param["DamageFactor"] + (float)param["DamageAdd"];
                reduceBloodPre = damageMultiple / character.attributesImplementor.Health;

                character.attributes.currectHelth -= damageMultiple;
                if (character.attributes.currectHelth <= 0)
                {
                    character.attributes.currectHelth = 0;

                    if (param.ContainsKey("Position"))
                    {
                    }
                    else
                    {
                        mTran.LookAt(targetPos);
                    }
                }
                else if (param.ContainsKey("HurtEffect"))
                {
                    if (damageMultiple > 0)
                    {
                        GameObject hurtEffect = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + (string)param["HurtEffect"])
                                                , new Vector3(mTran.position.x, 1.3f, mTran.position.z), Quaternion.identity);
                        hurtEffect.transform.LookAt(MonsterManager.PlayerPosition);
                    }
                }
            }
            // HealthCheck runs after either branch, once health has been reduced and clamped.
            HealthCheck();

			// Each follow-up roll adds its bit independently. For example, splash plus rebound
			// returns 1 + 4 + 8 = 13.
			if (param.ContainsKey("SplashPro") && StaticFunction.GetRandom((float)param["SplashPro"]))
			{
				result += 4;
			}
            if (StaticFunction.GetRandom(character.reBoundRate))
            {
                result += 8;
            }
            if (param.ContainsKey("StrikePro") && StaticFunction.GetRandom((float)param["StrikePro"]))
            {
                result += 2;
            }
            
            // The hurt sound, the floating damage number (truncated to int) and the health bar
            // appear only for hits that dealt damage.
            if (damageMultiple > 0)
            {
				if(character.a_hurt != string.Empty)
				{
					AudioManager.PlaySoundName(character.a_hurt);
				}
                ShowAddMoney.Instance.HitEnemyShow(this.transform.position, (int)damageMultiple, isCrit);
                if (monsterBlood)
                {
                    monsterBlood.ShowBlood();
                }
            }

            return result;
        }
    }

    public override void DieOnceOption()
    {
        // Guards against running death handling twice; isDie is set at the end of this method.
        if (controlPosture.isDie)
        {
            return;
        }
        base.DieOnceOption();
        // Removing the boss from the monster list and disabling its collider stops the corpse from
        // receiving further hits.
        MonsterManager.Remove(this);
        collider.enabled = false;
        // Kills by item types get special effects. If the last hit took under half of max health,
        // the common death effect and the die clip play, and deadTime comes from the die clip's
        // length. Otherwise, a 50/50 roll picks between two gore effect sets.
        if (killWeaponType == 32 || killWeaponType == 16 || killWeaponType == 64)
        {
            if (reduceBloodPre < 0.5f)
            {
                Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_CommonDeath), mTran.position + new Vector3(0, 1, 0), Quaternion.identity);
                mAnim.Play("die");
                controlPosture.deadTime = mAnim["die"].length / mAnim["die"].speed;
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so roll is 0 to 99 and each
                // branch gets 50 values.
                int roll = Random.Range(0, 100);
                if (roll < 50)
                {
                    Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_CorpseBoom), mTran.position, Quaternion.identity);
                    Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_SeriousDeath), mTran.position, Quaternion.identity);
                }
                else if (roll >= 50)
                {
                    Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + character.e_CorpseBoom), mTran.position, Quaternion.identity);
                    GameObject Z1_BS = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/Z1_SD_BS"), mTran.position, Quaternion.identity);
                    Z1_BS.transform.LookAt(MonsterManager.PlayerPosition);
                }
            }

        }
        controlPosture.isDie = true;
    }

    public override void AttackPosture()
    {
        // isInitShootTime is inherited; the first call fixes the firing cycle at 8 s.
        if (!isInitShootTime)
        {
            isInitShootTime = true;
            character.shootTime = 8f;
        }
        if (mAnim["attack"] != null)
        {
            mTran.LookAt(MonsterManager.PlayerPosition);
            // attackCurrectTime runs through the 8 s cycle. The attack clip plays for its own
            // duration, then idle plays until the cycle ends and both timers reset.
            attackCurrectTime += Time.deltaTime;

            if (attackCurrectTime < character.shootTime)
            {
                if (attackCurrectTime < mAnim["attack"].length / mAnim["attack"].speed)
                {
                    mAnim.Play("attack");

                    // Bullets fire only between 15% and 60% of the clip. For example, a 2 s clip
                    // gives a 0.3 to 1.2 s window, and with shootRate 0.15 about 7 bullets fire:
                    // the first at once, then one every 0.15 s.
                    if (attackCurrectTime >= mAnim["attack"].length / mAnim["attack"].speed * 0.15f && attackCurrectTime <= mAnim["attack"].length / mAnim["attack"].speed * 0.6f)
                    {
                        currentShot -= Time.deltaTime;
                        if (currentShot <= 0)
                        {
                            currentShot = shootRate;
                            // Each bullet spawns at the gun and travels along the boss's forward
                            // direction at speed 20 for 2 s, carrying this monster's hit data for
                            // the player.
                            GameObject g = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_bullet), gun.position, mTran.rotation);
                            BossBullet b = g.GetComponent<BossBullet>();
                            b.moveDir = mTran.forward;
                            b.survivalTime = 2;
                            b.moveSpeed = 20f;
                            b.player = player;
                            b.hashData = GetData();
                        }
                    }
                }
                else if (mAnim["idle"] != null)
                {
                    mAnim.Play("idle");
                }
            }
            else
            {
                attackCurrectTime = 0;
                currentShot = 0;
            }
        }
    }

    public override void SkillPosture()
    {
        // Facing the player every skill frame also sets the direction used to place the shield
        // below.
        mTran.LookAt(MonsterManager.PlayerPosition);
        if (isSkillOne)
        {
            if (controlPosture.skillTime > 0)
            {
                controlPosture.skillTime -= Time.deltaTime;

                // The phases run in order, because each one starts only after the previous counter
                // has reached zero; a single frame can still cross from one phase into the next.
                if (cSkillStartTime > 0)
                {
                    mAnim.Play("skill01_01");
                    cSkillStartTime -= Time.deltaTime;
                }

                if (cSkillStartTime <= 0 && cSkillingTime > 0)
                {
                    cSkillingTime -= Time.deltaTime;
                    mAnim.CrossFade("skill01_02");
                    // The shield is spawned only while e_dun_obj is null. It is placed 1.5 units
                    // from the boss toward the player, faces the player and uses double scale.
                    if (e_dun_obj == null)
                    {
                        e_dun_obj = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_dun), mTran.position, Quaternion.identity);
                        Vector3 shieldPos = e_dun_obj.transform.position;
                        shieldPos += (MonsterManager.PlayerPosition - mTran.position).normalized * 1.5f;
                        e_dun_obj.transform.position = shieldPos;
                        e_dun_obj.transform.LookAt(MonsterManager.PlayerPosition);
                        e_dun_obj.transform.localScale = new Vector3(2f, 2f, 2f);
                    }
                }

                if (cSkillingTime <= 0 && cSkillEndTime > 0)
                {
                    cSkillEndTime -= Time.deltaTime;
                    // Checking IsPlaying avoids restarting the outro crossfade on every frame.
                    if (!mAnim.IsPlaying("skill01_03"))
                    {
                        mAnim.CrossFade("skill01_03");
                    }
                }
            }
            else
            {
                // Once the total skill time is spent, the skill flag clears, the cooldown restarts
                // and HurtHandle returns to its normal rules.
                controlPosture.isSkill = false;
                currentSkillTime = fixedSkillTime;
                isSkillOne = false;
            }
        }
    }
}
