/*
 * A mid-boss that walks and attacks toward its target and periodically casts one of two skills
 * chosen 50/50. AIAchieve picks the posture and counts down the cooldown, which is fixedSkillTime,
 * or character.z_skill_cd when that is non-zero. SkillPosture runs the chosen skill. Skill one
 * plays three clip phases and launches a bug at the player carrying freeze data. Skill two shows a
 * charge effect, spawns a blast late in its clip and hits the player when it ends. isSkillOne,
 * isSkillTwo and controlPosture.isSkill together mark a cast in progress, and ending a cast resets
 * the cooldown.
 */
using System;
using System.Collections;
using UnityEngine;

public class MonsterAIBossBuggers : MonsterMidBoss
{
	/// <summary>
	/// The default cooldown in seconds; the first AIAchieve call replaces it with z_skill_cd when
	/// that is non-zero.
	/// </summary>
	public float fixedSkillTime = 10f;

	/// <summary>
	/// Counts down only while positive, so it stays at or below zero for the whole cast until the
	/// cast resets it.
	/// </summary>
	private float currentSkillTime;

	/// <summary>
	/// Skill one's intro, loop and outro timers, used up in that order.
	/// </summary>
	private float cSkillStartTime;

	private float cSkillingTime;

	private float cSkillEndTime;

	/// <summary>
	/// Time elapsed in skill two, used to time the blast.
	/// </summary>
	private float skill02Time;

	private bool isSkillOne;

	private bool isSkillTwo;

	public Transform mouseTransform;

	/// <summary>
	/// The charge effect of skill two, destroyed when that skill ends.
	/// </summary>
	private GameObject xuli;

	private GameObject skill01Obj;

	/// <summary>
	/// One-shot flags, so the blast and the bug each spawn only once per cast.
	/// </summary>
	private bool isSkill02;

	private bool isSkill01;

	private bool isInitTime;

	[NonSerialized]
	public string e_skill_tu = "Z1_MidBoss007_skill001";

	[NonSerialized]
	public string e_skill_bug = "Z1_MidBoss007_bug";

	[NonSerialized]
	public string e_skill_xuli = "Z1_Boss003_skill02_Xuli";

	[NonSerialized]
	public string e_skill02 = "Z1_boss007_skill02_a";

	[NonSerialized]
	public string a_bug = "Z1_bug_01";

	public override void Init()
	{
		base.Init();
	}

	public override void Init_Start()
	{
		base.Init_Start();
		// Also registers this boss with ShowAddMoney through InitSpecialZombie.
		this.InitSpecialZombie();
	}

	public override void AIAchieve()
	{
		// The cooldown is set up lazily on the first frame, once character data is available.
		if (!this.isInitTime)
		{
			this.isInitTime = true;
			if (this.character.z_skill_cd != 0f)
			{
				this.fixedSkillTime = this.character.z_skill_cd;
			}
			this.currentSkillTime = this.fixedSkillTime;
		}
		this.effectRange = 0f;
		if (this.ownAttack)
		{
			this.effectRange = this.attackRange;
		}
		if (this.ownSkill)
		{
			this.effectRange = this.skillRange;
		}
		// Outside effectRange it walks whenever it can move; there is no separate attackRange
		// check.
		if (this.target == null)
		{
			if (this.movePath.path[this.movePath.cPath].isEnd)
			{
				if (this.ownAttack)
				{
					this.controlPosture.isAttack = true;
				}
				else
				{
					this.controlPosture.isIdle = true;
				}
			}
			else if (this.ownMove)
			{
				this.controlPosture.isWalk = true;
			}
			else
			{
				this.controlPosture.isIdle = true;
			}
		}
		else if (this.movePath.path[this.movePath.cPath].isEnd || (this.mTran.position - this.target.position).magnitude <= this.effectRange + this.targetRadius)
		{
			if (this.ownAttack)
			{
				this.controlPosture.isAttack = true;
			}
			else
			{
				this.controlPosture.isIdle = true;
			}
		}
		else if (this.ownMove)
		{
			this.controlPosture.isWalk = true;
		}
		else
		{
			this.controlPosture.isIdle = true;
		}
		// A skill is picked on the frame the countdown drops below zero. For example, with a
		// cooldown of 10, about 10 s of frames pass before the 50/50 roll.
		if (this.currentSkillTime > 0f)
		{
			this.currentSkillTime -= Time.deltaTime;
			if (this.currentSkillTime < 0f && !this.isSkillOne && !this.isSkillTwo)
			{
				if (StaticFunction.GetRandom(0.5f))
				{
					this.isSkillOne = true;
					this.controlPosture.isSkill = true;
					this.isSkill01 = false;
					// Skill one's length is intro + twice the loop clip + outro. For example, 0.5
					// + 2 × 0.8 + 0.6 = 2.7 s.
					this.cSkillStartTime = this.mAnim["skill01_01"].length / this.mAnim["skill01_01"].speed;
					this.cSkillingTime = this.mAnim["skill01_02"].length / this.mAnim["skill01_02"].speed * 2f;
					this.cSkillEndTime = this.mAnim["skill01_03"].length / this.mAnim["skill01_03"].speed;
					this.controlPosture.skillTime = this.cSkillStartTime + this.cSkillingTime + this.cSkillEndTime;
				}
				else
				{
					this.isSkillTwo = true;
					this.controlPosture.isSkill = true;
					this.isSkill02 = false;
					this.controlPosture.skillTime = this.mAnim["skill02"].length / this.mAnim["skill02"].speed;
					this.skill02Time = 0f;
				}
			}
		}
		// Handles isSkill being cleared while a skill flag is still set: it restores walking and
		// the cooldown and removes that skill's effect.
		if (this.isSkillOne && !this.controlPosture.isSkill)
		{
			this.isSkillOne = false;
			this.controlPosture.isWalk = true;
			this.controlPosture.skillTime = 0f;
			this.currentSkillTime = this.fixedSkillTime;
			if (this.skill01Obj)
			{
				UnityEngine.Object.Destroy(this.skill01Obj);
			}
		}
		if (this.isSkillTwo && !this.controlPosture.isSkill)
		{
			this.isSkillTwo = false;
			this.controlPosture.isWalk = true;
			this.controlPosture.skillTime = 0f;
			this.currentSkillTime = this.fixedSkillTime;
			if (this.xuli)
			{
				UnityEngine.Object.Destroy(this.xuli);
			}
		}
	}

	public override int HurtHandle(Hashtable param)
	{
		// FrozenPro is forced to 0 in the caller's table before base handling.
		if (param.ContainsKey("FrozenPro"))
		{
			param["FrozenPro"] = 0f;
		}
		return base.HurtHandle(param);
	}

	public override void DieOnceOption()
	{
		if (this.controlPosture.isDie)
		{
			return;
		}
		base.DieOnceOption();
		// It leaves the manager's list and disables its collider before any effects are chosen.
		MonsterManager.Remove(this);
		base.GetComponent<Collider>().enabled = false;
		// Only these three kill types spawn effects; any other kill type just marks it dead with
		// deadTime unchanged.
		if (this.killWeaponType == 32 || this.killWeaponType == 16 || this.killWeaponType == 64)
		{
			// Below 0.5 it uses the common effect and the die clip. Otherwise one of two 50%
			// effect sets spawns, and no die clip or deadTime is set.
			if (this.reduceBloodPre < 0.5f)
			{
				UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_CommonDeath), this.mTran.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
				this.mAnim.Play("die");
				this.controlPosture.deadTime = this.mAnim["die"].length / this.mAnim["die"].speed;
			}
			else
			{
				int roll = UnityEngine.Random.Range(0, 100);
				if (roll < 50)
				{
					UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_CorpseBoom), this.mTran.position, Quaternion.identity);
					UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_SeriousDeath), this.mTran.position, Quaternion.identity);
				}
				else if (roll >= 50)
				{
					UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_CorpseBoom), this.mTran.position, Quaternion.identity);
					UnityEngine.GameObject effect = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/Z1_SD_BS"), this.mTran.position, Quaternion.identity) as UnityEngine.GameObject;
					effect.transform.LookAt(MonsterManager.PlayerPosition);
				}
			}
		}
		this.controlPosture.isDie = true;
	}

	public override void SkillPosture()
	{
		// It faces the player for the whole length of either skill.
		this.mTran.LookAt(MonsterManager.PlayerPosition);
		if (this.isSkillOne)
		{
			if (this.controlPosture.skillTime > 0f)
			{
				this.controlPosture.skillTime -= Time.deltaTime;
				// Each frame's deltaTime is taken from only one phase, so the phases run one after
				// another.
				if (this.cSkillStartTime > 0f)
				{
					this.cSkillStartTime -= Time.deltaTime;
				}
				else if (this.cSkillingTime > 0f)
				{
					this.cSkillingTime -= Time.deltaTime;
				}
				else
				{
					this.cSkillEndTime -= Time.deltaTime;
				}
				if (this.cSkillStartTime > 0f)
				{
					this.mAnim.CrossFade("skill01_01");
				}
				// On the first frame of the loop phase, it spawns an effect 1.2 units along world
				// z and a bug at mouseTransform. The bug is set to go straight to the player with
				// its attack enabled.
				if (this.cSkillStartTime <= 0f && this.cSkillingTime > 0f)
				{
					this.mAnim.CrossFade("skill01_02");
					if (!this.isSkill01)
					{
						this.isSkill01 = true;
						this.skill01Obj = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Skill/" + this.e_skill_tu), this.mTran.position + new Vector3(0f, 0f, 1.2f), Quaternion.identity) as GameObject);
						if (this.a_bug != string.Empty)
						{
							AudioManager.PlaySoundName(this.a_bug);
						}
						GameObject bug = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Skill/" + this.e_skill_bug), this.mouseTransform.position + new Vector3(0f, 0f, 0.4f), Quaternion.identity) as UnityEngine.GameObject;
						MonsterAIBug bugAI = bug.GetComponent<MonsterAIBug>();
						bugAI.movePath.path.Add(new SinglePath());
						bugAI.movePath.path[bugAI.movePath.cPath].StartPosition = this.mouseTransform.position;
						bugAI.activeState = ActiveType.Complete;
						bugAI.target = this.player.mTran;
						bugAI.targetRadius = this.targetRadius;
						bugAI.targetPos = MonsterManager.PlayerPosition;
						bugAI.movePath.path[bugAI.movePath.cPath].DirectlyToEnd(MonsterManager.PlayerPosition);
						bugAI.ownAttack = true;
						

						// The bug's hit data comes from GetData, with FrozenPro set to 1 and
						// FrozenTime taken from the character. Each key is overwritten or added,
						// whichever applies.
						Hashtable data = this.GetData();
						if (data.ContainsKey("FrozenPro"))
						{
							data["FrozenPro"] = 1f;
						}
						else
						{
							data.Add("FrozenPro", 1f);
						}
						if (data.ContainsKey("FrozenTime"))
						{
							data["FrozenTime"] = this.character.frozenTime;
						}
						else
						{
							data.Add("FrozenTime", this.character.frozenTime);
						}

						bugAI.hashData = data;
						bugAI.myPlayer = this.player;
					}
				}
				if (this.cSkillingTime <= 0f && this.cSkillEndTime > 0f)
				{
					this.mAnim.CrossFade("skill01_03");
				}
			}
			else
			{
				// When skillTime runs out, skill one ends: its flags clear, the cooldown restarts
				// and the effect is destroyed.
				this.controlPosture.isSkill = false;
				this.isSkillOne = false;
				this.currentSkillTime = this.fixedSkillTime;
				if (this.skill01Obj)
				{
					UnityEngine.Object.Destroy(this.skill01Obj);
				}
			}
		}
		if (this.isSkillTwo)
		{
			if (this.controlPosture.skillTime > 0f)
			{
				this.controlPosture.skillTime -= Time.deltaTime;
				this.skill02Time += Time.deltaTime;
				// Whenever skill02 is not playing, the clip is crossfaded in and a charge effect
				// is spawned.
				if (!this.mAnim.IsPlaying("skill02"))
				{
					this.mAnim.CrossFade("skill02");
					this.xuli = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Skill/" + this.e_skill_xuli), this.mTran.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity) as GameObject);
				}
				// The blast spawns at 72.2% of the clip and lasts the remaining 27.8%. For a 2 s
				// clip, it appears at 1.444 s and lives for 0.556 s.
				if (this.skill02Time >= this.mAnim["skill02"].length / this.mAnim["skill02"].speed * 0.722f && !this.isSkill02)
				{
					GameObject blast = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Skill/" + this.e_skill02), this.mTran.position, Quaternion.identity) as UnityEngine.GameObject;
					UnityEngine.Object.Destroy(blast, this.mAnim["skill02"].length / this.mAnim["skill02"].speed * 0.278f);
					this.isSkill02 = true;
				}
			}
			else
			{
				// The player is hit when skill two ends, whatever the distance.
				this.player.HurtHandle(this.GetData());
				this.controlPosture.isSkill = false;
				this.isSkillTwo = false;
				this.currentSkillTime = this.fixedSkillTime;
				if (this.xuli)
				{
					UnityEngine.Object.Destroy(this.xuli);
				}
			}
		}
	}

	public override void WalkPosture()
	{
		base.WalkPosture();
	}
}
