/*
 * Drives one monster's per-frame behaviour. GetTarget scans MonsterManager.otherTargetList for the
 * nearest barricade that is not Complete and the nearest survivor, each within warnRange plus its
 * radius. It then uses ChangeTarget to choose between that survivor, that barricade and the
 * player. A survivor is chosen only when the monster has an attack or a skill. AIAchieve sets one
 * controlPosture flag (walk, attack or idle) from the path state and the distance to the target,
 * and the posture overrides act on that target. ChangeTarget locks a survivor when it becomes the
 * target and unlocks the previous one; DieOnceOption and DiePosture also release that lock.
 */
using System;
using UnityEngine;

public class MonsterAIA : MonsterAI
{
	public string[] monsterAnim;

	protected float attackCurrectTime;

	protected Transform surviveTran;

	protected Transform barTran;

	protected float surviveRadius;

	protected float barRadius;

	protected bool isAttack = true;

	public override void GetTarget()
	{
		this.surviveTran = null;
		this.barTran = null;
		// Survivor and barricade candidates are tracked separately, and each starts with a huge
		// distance so the first candidate in range always wins.
		float minBarDistance = 1000000f;
		float minSurviveDistance = 1000000f;
		for (int i = 0; i < MonsterManager.otherTargetList.Count; i++)
		{
			// The shared list can contain this monster itself, so it is skipped.
			if (MonsterManager.otherTargetList[i].mTran != this.mTran)
			{
				if (MonsterManager.otherTargetList[i].mTran.CompareTag("Barriacades"))
				{
					// The Barricades component sits two levels up the hierarchy, and barricades in
					// the Complete state are never candidates.
					if (MonsterManager.otherTargetList[i].mTran.parent.parent.GetComponent<Barricades>().barState != BarState.Complete)
					{
						float barDistance = (this.mTran.position - MonsterManager.otherTargetList[i].mTran.position).magnitude;
						// A candidate counts when its centre is within warnRange plus its own
						// radius. For example, with warnRange 10 and radius 1.5 it is accepted up
						// to 11.5 units away.
						if (barDistance <= this.warnRange + MonsterManager.otherTargetList[i].radius && barDistance < minBarDistance)
						{
							minBarDistance = barDistance;
							this.barTran = MonsterManager.otherTargetList[i].mTran;
							this.barRadius = MonsterManager.otherTargetList[i].radius;
						}
					}
				}
				else if (MonsterManager.otherTargetList[i].mTran.CompareTag("Survivors"))
				{
					float surviveDistance = (this.mTran.position - MonsterManager.otherTargetList[i].mTran.position).magnitude;
					if (surviveDistance <= this.warnRange + MonsterManager.otherTargetList[i].radius && surviveDistance < minSurviveDistance)
					{
						minSurviveDistance = surviveDistance;
						this.surviveTran = MonsterManager.otherTargetList[i].mTran;
						this.surviveRadius = MonsterManager.otherTargetList[i].radius;
					}
				}
			}
		}
		// With no target, a monster that can attack or cast prefers survivor, then barricade, then
		// player. Any other monster ignores survivors.
		if (this.target == null)
		{
			if (this.ownAttack || this.ownSkill)
			{
				if (this.surviveTran != null)
				{
					this.ChangeTarget(this.surviveTran, this.surviveRadius);
				}
				else if (this.barTran != null)
				{
					this.ChangeTarget(this.barTran, this.barRadius);
				}
				else
				{
					this.ChangeTarget(this.player.mTran, this.player.GetComponent<ObjectProperties>().radius);
				}
			}
			else if (this.barTran != null)
			{
				this.ChangeTarget(this.barTran, this.barRadius);
			}
			else
			{
				this.ChangeTarget(this.player.mTran, this.player.GetComponent<ObjectProperties>().radius);
			}
		}
		else if (this.target.CompareTag("Player"))
		{
			if (this.surviveTran != null)
			{
				if (this.ownAttack || this.ownSkill)
				{
					this.ChangeTarget(this.surviveTran, this.surviveRadius);
					return;
				}
			}
			if (this.barTran != null)
			{
				this.ChangeTarget(this.barTran, this.barRadius);
			}
		}
		else if (this.target.CompareTag("Barriacades"))
		{
			if (this.surviveTran != null)
			{
				if (this.ownAttack || this.ownSkill)
				{
					this.ChangeTarget(this.surviveTran, this.surviveRadius);
					return;
				}
			}
			if (this.barTran != null)
			{
				this.ChangeTarget(this.barTran, this.barRadius);
			}
			else
			{
				this.ChangeTarget(this.player.mTran, this.player.GetComponent<ObjectProperties>().radius);
			}
		}
		else if (!this.target.gameObject.activeSelf)
		{
			if (this.surviveTran != null)
			{
				if (this.ownAttack || this.ownSkill)
				{
					this.ChangeTarget(this.surviveTran, this.surviveRadius);
					return;
				}
			}
			if (this.barTran != null)
			{
				this.ChangeTarget(this.barTran, this.barRadius);
			}
			else
			{
				this.ChangeTarget(this.player.mTran, this.player.GetComponent<ObjectProperties>().radius);
			}
		}
	}

	/// <summary>
	/// Returns true only when the target really changes to a non-null transform; the same transform
	/// or null leaves all state alone.
	/// </summary>
	public bool ChangeTarget(Transform _target, float _radius)
	{
		if (this.target != _target && _target != null)
		{
			// The old survivor's lock is released before switching. The path is sent straight to
			// the player only when the new target is the player.
			if (this.target != null && this.target.CompareTag("Survivors"))
			{
				this.target.GetComponent<MonsterSurvivors>().SetLockedState(this, false);
				if (_target.CompareTag("Player"))
				{
					this.movePath.path[this.movePath.cPath].DirectlyToEnd(MonsterManager.PlayerPosition);
				}
			}
			else if (this.movePath.path[this.movePath.cPath].moveType == MoveType.FollowTarget)
			{
				// The survivor it followed is gone (rescued or dead): it heads for the player.
				this.movePath.path[this.movePath.cPath].DirectlyToEnd(MonsterManager.PlayerPosition);
			}
			this.target = _target;
			this.targetRadius = _radius;
			// targetPos is a snapshot taken when the target changes; AttackPosture aims at this
			// stored point.
			this.targetPos = _target.position;
			// A survivor target is locked to this monster, and the current path segment follows
			// it.
			if (this.target.CompareTag("Survivors"))
			{
				this.target.GetComponent<MonsterSurvivors>().SetLockedState(this, true);
				this.movePath.path[this.movePath.cPath].FollowWithTarget(this.target);
			}
			return true;
		}
		return false;
	}

	public override void AIAchieve()
	{
		// The skill range overrides the attack range when the monster has both. With neither,
		// effectRange is 0, so reaching the target means touching its radius.
		this.effectRange = 0f;
		if (this.ownAttack)
		{
			this.effectRange = this.attackRange;
		}
		if (this.ownSkill)
		{
			this.effectRange = this.skillRange;
		}
		// The speed-up effect turns toward the next path point with its pitch cleared, so it stays
		// level.
		if (this.isSpeedAdd && this.addspeedEffect != null)
		{
			this.addspeedEffect.transform.LookAt(this.movePath.GetPathPoint(this.character.attributesImplementor.MoveSpeed * Time.deltaTime));
			Vector3 localEulerAngles = this.addspeedEffect.transform.localEulerAngles;
			localEulerAngles.x = 0f;
			this.addspeedEffect.transform.localEulerAngles = localEulerAngles;
		}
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
			return;
		}
		// Reaching the path end or entering effectRange removes the speed effect and switches to
		// attacking, or to idling when it has no attack.
		if (this.movePath.path[this.movePath.cPath].isEnd || (this.mTran.position - this.target.position).magnitude <= this.effectRange + this.targetRadius)
		{
			if (this.isSpeedAdd && this.addspeedEffect != null)
			{
				UnityEngine.Object.Destroy(this.addspeedEffect);
				this.isSpeedAdd = false;
			}
			if (this.ownAttack)
			{
				this.controlPosture.isAttack = true;
			}
			else
			{
				this.controlPosture.isIdle = true;
			}
			return;
		}
		// This test uses attackRange, not effectRange. With attackRange 3, skillRange 2,
		// targetRadius 1 and distance 3.5, it does not walk but attacks.
		if (!this.movePath.path[this.movePath.cPath].isEnd && (this.mTran.position - this.target.position).magnitude > this.attackRange + this.targetRadius)
		{
			if (this.ownMove)
			{
				this.controlPosture.isWalk = true;
			}
			else
			{
				this.controlPosture.isIdle = true;
			}
		}
		else if (this.ownAttack)
		{
			this.controlPosture.isAttack = true;
		}
		else
		{
			this.controlPosture.isIdle = true;
		}
	}

	public override void WalkPosture()
	{
		// It advances along the path by MoveSpeed times deltaTime, faces that point and moves onto
		// it.
		this.lookPos = this.movePath.GetPathPoint(this.character.attributesImplementor.MoveSpeed * Time.deltaTime);
		this.mTran.LookAt(this.lookPos);
		this.mTran.position = this.lookPos;
		if (this.activeState == ActiveType.Complete)
		{
			// A walkTranslate clip, when present, replaces walk, but only once activeState is
			// Complete.
			if (this.mAnim["walkTranslate"])
			{
				this.mAnim.Play("walkTranslate");
				return;
			}
			// Except for the listed types, the walk clip's speed scales with moveSpeedPro times
			// the base moveSpeed; the listed types keep their clip's own speed.
			if (!(this is MonsterAIBossBuggers) && !(this is MonsterAIBossFat) && !(this is MonsterAIBossHead) && !(this is MonsterAIBossMorris) && !(this is MonsterAIBossShooter) && !(this is MonsterAIBossWorm) && !(this is MonsterAIBug))
			{
				this.mAnim["walk"].speed = this.moveSpeedPro * this.character.attributes.moveSpeed;
			}
			this.mAnim.Play("walk");
		}
		else
		{
			if (!(this is MonsterAIBossBuggers) && !(this is MonsterAIBossFat) && !(this is MonsterAIBossHead) && !(this is MonsterAIBossMorris) && !(this is MonsterAIBossShooter) && !(this is MonsterAIBossWorm) && !(this is MonsterAIBug))
			{
				this.mAnim["walk"].speed = this.moveSpeedPro * this.character.attributes.moveSpeed;
			}
			this.mAnim.Play("walk");
		}
	}

	public override void AttackPosture()
	{
		// Runs once. If shootTime does not exceed the attack clip's duration, it becomes that
		// duration plus 0.02 s. For example, a clip of length 1.2 at speed 1.5 lasts 0.8 s, so a
		// shootTime of 0.5 becomes 0.82.
		if (!this.isInitShootTime)
		{
			this.isInitShootTime = true;
			if (this.mAnim["attack"] && this.character.shootTime <= this.mAnim["attack"].length / this.mAnim["attack"].speed)
			{
				this.character.shootTime = this.mAnim["attack"].length / this.mAnim["attack"].speed + 0.02f;
			}
		}
		if (this.mAnim["attack"] != null)
		{
			// It faces the stored targetPos at its own height, so it turns without tilting.
			this.mTran.LookAt(new Vector3(this.targetPos.x, this.mTran.position.y, this.targetPos.z));
			this.attackCurrectTime += Time.deltaTime;
			if (this.attackCurrectTime < this.character.shootTime || this.isAttack)
			{
				// Damage is dealt once, after the attack clip finishes; a frame that steps past
				// shootTime first still deals it, and the cycle resets on the next frame.
				if (this.attackCurrectTime < this.mAnim["attack"].length / this.mAnim["attack"].speed)
				{
					this.mAnim.Play("attack");
					return;
				}
				// The hit goes by tag: to the player, to the survivor's MonsterAI or to the
				// barricade's GroundLife, each passed GetData().
				if (this.isAttack)
				{
					if (this.target.CompareTag("Player"))
					{
						if (this.player)
						{
							this.player.HurtHandle(this.GetData());
						}
					}
					else if (this.target.CompareTag("Survivors"))
					{
						this.target.GetComponent<MonsterAI>().HurtHandle(this.GetData());
					}
					else if (this.target.CompareTag("Barriacades"))
					{
						this.target.GetComponent<GroundLife>().HurtHandle(this.GetData());
					}
					this.isAttack = false;
				}
			}
			else
			{
				// A new cycle starts once shootTime has elapsed and the strike has landed.
				this.attackCurrectTime = 0f;
				this.isAttack = true;
			}
		}
	}

	public override void DiePosture()
	{
		// The shadow and the special health-bar UI are removed as soon as the death posture
		// starts.
		if (this.shadow && this.shadow.activeSelf)
		{
			this.shadow.SetActive(false);
		}
		if (this.monsterBlood.uiSpecial)
		{
			UnityEngine.Object.Destroy(this.monsterBlood.uiSpecial);
		}
		// It waits out the death clip's duration that DieOnceOption put in deadTime before it
		// leaves the scene.
		if (this.controlPosture.deadTime > 0f)
		{
			this.controlPosture.deadTime -= Time.deltaTime;
			return;
		}
		// The survivor lock is released before the object goes back to ManagerPool.
		if (this.target != null && this.target.CompareTag("Survivors"))
		{
			this.target.GetComponent<MonsterSurvivors>().SetLockedState(this, false);
		}
		ManagerPool.Destroy(base.gameObject);
	}

	public override void HurtPosture()
	{
		// While hurt, it keeps moving when it has no target, or when the target is out of attack
		// range and the path is not finished.
		if (this.target != null)
		{
			if (!this.movePath.path[this.movePath.cPath].isEnd && (this.mTran.position - this.target.position).magnitude > this.attackRange + this.targetRadius)
			{
				this.WalkPosture();
			}
		}
		else
		{
			this.WalkPosture();
		}
		this.controlPosture.hurtTime += Time.deltaTime;
		// The hurt clip plays for its length, not scaled by clip speed. Then the timer resets and
		// isHurt clears.
		if (this.controlPosture.hurtTime < this.mAnim["hurt"].length)
		{
			this.mAnim.Play("hurt");
		}
		else
		{
			this.controlPosture.hurtTime = 0f;
			this.controlPosture.isHurt = false;
		}
	}

	public override void ColdPosture()
	{
		// Unlike LightningPosture, it stands still when it has no target.
		if (this.target != null && !this.movePath.path[this.movePath.cPath].isEnd)
		{
			if ((this.mTran.position - this.target.position).magnitude > this.attackRange + this.targetRadius)
			{
				this.WalkPosture();
			}
		}
	}

	public override void DieOnceOption()
	{
		// This guard makes the death setup run only once.
		if (this.controlPosture.isDie)
		{
			return;
		}
		base.DieOnceOption();
		if (this.target != null && this.target.CompareTag("Survivors"))
		{
			this.target.GetComponent<MonsterSurvivors>().SetLockedState(this, false);
		}
		// For these three kill types, no death effect or die clip is chosen here, and deadTime is
		// left as it is.
		if (this.killWeaponType == (int)AttackType.BOMB || this.killWeaponType == (int)AttackType.FROST || this.killWeaponType == (int)AttackType.LIGHTNING)
		{
			this.controlPosture.isDie = true;
			return;
		}
		// Below 0.5 it uses the common death effect raised 1 unit. Otherwise a roll of 0–99
		// decides: under 50 (50%) plays die01, 50–74 (25%) adds the corpse effect and die02, and
		// 75–99 (25%) plays die03 with a second effect turned toward the player.
		if (this.reduceBloodPre < 0.5f) {
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_CommonDeath), this.mTran.position + new Vector3 (0f, 1f, 0f), Quaternion.identity);
			if (this.mAnim ["die"]) {
				this.mAnim.Play ("die");
				// deadTime equals the clip's real duration; when the clip is missing, deadTime
				// keeps its old value.
				this.controlPosture.deadTime = this.mAnim ["die"].length / this.mAnim ["die"].speed;
			}
		}
		else
		{
			int roll = UnityEngine.Random.Range(0, 100);
			if (roll < 50)
			{
				UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_SeriousDeath), this.mTran.position, Quaternion.identity);
				if (this.mAnim ["die01"]) {
					this.mAnim.Play ("die01");
					this.controlPosture.deadTime = this.mAnim ["die01"].length / this.mAnim ["die01"].speed;
				}
			}
			else if (roll >= 50 && roll < 75)
			{
				UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_CorpseBoom), this.mTran.position, Quaternion.identity);
				UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_SeriousDeath), this.mTran.position, Quaternion.identity);
				if (this.mAnim["die02"])
				{
					this.mAnim.Play("die02");
					this.controlPosture.deadTime = this.mAnim["die02"].length / this.mAnim["die02"].speed;
				}
			}
			else if (roll >= 75)
			{
				UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/" + this.character.e_CorpseBoom), this.mTran.position, Quaternion.identity);
				GameObject bonesObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Effect/Effect_Bullet/Z1_SD_BS"), this.mTran.position, Quaternion.identity) as GameObject;
				bonesObj.transform.LookAt(MonsterManager.PlayerPosition);
				if (this.mAnim["die03"])
				{
					this.mAnim.Play("die03");
					this.controlPosture.deadTime = this.mAnim["die03"].length / this.mAnim["die03"].speed;
				}
			}
		}

		this.controlPosture.isDie = true;
	}

	public override void LightningPosture()
	{
		// Walks on toward its target (or along its path, when it has none) but does not attack.
		if (!this.movePath.path[this.movePath.cPath].isEnd && (this.target == null || (this.mTran.position - this.target.position).magnitude > this.attackRange + this.targetRadius))
		{
			this.WalkPosture();
		}
	}

	/// <summary>
	/// Hands this monster's monsterBlood to the ShowAddMoney singleton when one exists.
	/// </summary>
	public void InitSpecialZombie()
	{
		if (ShowAddMoney.Instance)
		{
			ShowAddMoney.Instance.InitSpecialZombie(this.monsterBlood);
		}
	}
}
