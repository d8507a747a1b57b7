/*
 * Drives a ranged zombie enemy with two attack cycles: an ordinary aimed shot at the player, a
 * survivor or a barricade, and, for units in the Complete active state, a timed bomb skill.
 * TranslateComplete swaps the unit for a fire-bomb or ice-bomb zombie, choosing fire when
 * HurtHandle has recorded a hit of attack type 32, and hands over its path, its target and a
 * scaled share of its health. LateUpdate runs the skill as a cooldown, then an idle wind-up, then
 * an attack clip that releases the bomb partway through. AttackPosture runs the ordinary shot.
 * Both cycles advance and reset the inherited attackCurrectTime and set controlPosture flags
 * shared with the base AI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSoldier : MonsterAIA
{
    /// <summary>
    /// Selects which bomb LateUpdate releases when the skill fires; SoldierZombie goes through the
    /// same cooldown, wind-up and attack clip but releases nothing.
    /// </summary>
    public enum zombieType
    {
        SoldierZombie,
        FireBombZombie,
        IceBombZombie
    }

    /// <summary>
    /// Seconds between skill casts; skillCDTime starts here and is restored to it after each
    /// completed or abandoned cast.
    /// </summary>
    private const float _skillCDTime = 6f;

    /// <summary>
    /// Seconds of idle wind-up between the end of the cooldown and the start of the attack clip;
    /// singTime is restored to it together with the cooldown.
    /// </summary>
    private const float _singTime = 2f;

    public zombieType type;

    /// <summary>
    /// Extra distance, added to targetRadius in WalkPosture, at which a Complete unit stops walking
    /// toward its target.
    /// </summary>
    public float walkRange;

    /// <summary>
    /// Spawn point for every bullet and bomb this unit creates.
    /// </summary>
    public GameObject handPos;

    /// <summary>
    /// True from the moment the cooldown expires until the bomb is released or the cast is
    /// abandoned.
    /// </summary>
    private bool isSinging;

    private float skillCDTime = _skillCDTime;

    private float singTime = _singTime;

    private bool canAttack = true;

    private bool isActive;

    private Transform myTransform;

    /// <summary>
    /// Filled from player.mTran on the first LateUpdate in which it is still unset.
    /// </summary>
    private Transform playerTransform;

    /// <summary>
    /// Set by HurtHandle when a hit of attack type 32 lands; TranslateComplete reads it to spawn
    /// the fire-bomb variant instead of the ice-bomb one.
    /// </summary>
    private bool isNbombHurt;

    /// <summary>
    /// Runs the base setup first, then enables ordinary attacks and picks a random death animation
    /// for this unit's character.
    /// </summary>
    public override void Init()
    {
        base.Init();
        ownAttack = true;
        myTransform = transform;
        character.RandomDieAnimation();
    }

    public override void Init_Start()
    {
        base.Init_Start();
        InitSpecialZombie();
    }

    /// <summary>
    /// Replaces this unit with a bomb zombie at its current position, then removes this one from
    /// the manager and returns it to the pool.
    /// </summary>
    public override void TranslateComplete()
    {
        base.TranslateComplete();
        MonsterSoldier newZombie = null;
        if (isNbombHurt)
        {
            GameObject nextZombie = MonsterManager.INSTANTIATE.InstantiateZombie("Z1_zombie_FireBomb", -1, transform.position);
            nextZombie.transform.position = transform.position;
            newZombie = nextZombie.GetComponent<MonsterSoldier>();
        }
        else
        {
            GameObject nextZombie = MonsterManager.INSTANTIATE.InstantiateZombie("Z1_zombie_IceBomb", -1, transform.position);
            nextZombie.transform.position = transform.position;
            newZombie = nextZombie.GetComponent<MonsterSoldier>();
        }
        // The replacement's speed is scaled by its own TranslateSpeedFactor, and its health is
        // this unit's remaining health times its intensifyBloodPercent; for example, 200 remaining
        // and 0.5 give 100.
        newZombie.character.attributes.moveSpeed *= newZombie.character.TranslateSpeedFactor;
        newZombie.character.attributes.currectHelth = character.attributes.currectHelth * newZombie.character.intensifyBloodPercent;
        // Path and target data are handed over so that the replacement keeps heading where this
        // unit was going.
        newZombie.movePath = movePath;
        newZombie.target = target;
        newZombie.targetRadius = targetRadius;
        newZombie.targetPos = targetPos;
        // The replacement uses the skill instead of the ordinary attack, and because it starts in
        // the Complete state, its LateUpdate skill cycle and the stop distance in WalkPosture
        // apply at once.
        newZombie.ownSkill = true;
        newZombie.ownAttack = false;
        newZombie.activeState = ActiveType.Complete;
        // A survivor target holds this unit in its lock list; releasing the lock before this unit
        // is destroyed lets the survivor move again once no other locker remains.
        if (target.CompareTag("Survivors"))
        {
            target.GetComponent<MonsterSurvivors>().SetLockedState(this, _lockState: false);
        }
        MonsterManager.Remove(this);
        ManagerPool.Destroy(gameObject);
    }

    /// <summary>
    /// Runs the bomb skill each frame, but only for Complete units that are not walking. With the
    /// defaults, the cooldown lasts 6 s and the idle wind-up about 2 s. The attack clip then plays,
    /// and the bomb is released once attackCurrectTime passes 30% of the clip length, after which
    /// both timers are reset.
    /// </summary>
    private void LateUpdate()
    {
        if (!playerTransform)
        {
            playerTransform = player.mTran;
        }
        if (activeState != ActiveType.Complete || controlState == CharacterPosture.Walk)
        {
            return;
        }
        skillCDTime -= Time.deltaTime;
        // Entering the wind-up stops walking and raises isSkill; if other code clears isSkill
        // before the release, the check at the end of this method cancels the cast.
        if (skillCDTime <= 0f && !isSinging)
        {
            isSinging = true;
            controlPosture.isWalk = false;
            controlPosture.isSkill = true;
        }
        // singTime is checked before it is decremented, so the frame that takes it below zero
        // still plays idle, and the attack starts on the next frame.
        if (isSinging && singTime >= 0f)
        {
            if (mAnim["idle"] != null)
            {
                mAnim.Play("idle");
            }
            singTime -= Time.deltaTime;
        }
        else if (singTime <= 0f)
        {
            // Once the wind-up is over, the unit turns toward targetPos on the horizontal plane
            // only, keeping its own height, and times the release with the shared
            // attackCurrectTime.
            if (mAnim["attack"] != null)
            {
                mAnim.Play("attack");
                mTran.LookAt(new Vector3(targetPos.x, mTran.position.y, targetPos.z));
                attackCurrectTime += Time.deltaTime;
                // Without an "attack" clip none of this runs, so the cast waits in this phase
                // until isSkill is cleared elsewhere.
                if (attackCurrectTime > mAnim["attack"].length * 0.3f)
                {
                    attackCurrectTime = 0f;
                    if (type == zombieType.FireBombZombie)
                    {
                        releaseFireBombSkill();
                    }
                    else if (type == zombieType.IceBombZombie)
                    {
                        releaseIceBombSkill();
                    }
                    // Restoring both timers and clearing the flags starts the next cooldown.
                    skillCDTime = _skillCDTime;
                    singTime = _singTime;
                    isSinging = false;
                    controlPosture.isSkill = false;
                }
            }
        }
        // Another posture cleared isSkill in the middle of the cast, so the cast is abandoned and
        // the full cooldown starts again without a bomb being released.
        if (isSinging && !controlPosture.isSkill)
        {
            skillCDTime = _skillCDTime;
            singTime = _singTime;
            isSinging = false;
            controlPosture.isSkill = false;
        }
    }

    /// <summary>
    /// Only records whether an attack of type 32 hit, and the base handles the damage itself; param
    /// must hold a boxed int under "AttackType", or the unboxing throws.
    /// </summary>
    public override int HurtHandle(Hashtable param)
    {
        if ((int)param["AttackType"] == 32)
        {
            isNbombHurt = true;
        }
        return base.HurtHandle(param);
    }

    /// <summary>
    /// Spawns a fire-bomb bullet at the hand, aims it at the player and fills its effect table from
    /// this unit's character stats. The same table is passed to player.HurtHandle right away, so
    /// the player takes the hit at the moment of release, and the bullet carries the same table.
    /// </summary>
    private void releaseFireBombSkill()
    {
        GameObject bombshell = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletFireBomb") as GameObject) as GameObject;
        bombshell.transform.position = handPos.transform.position;
        Bullet bulletSC = bombshell.GetComponent<Bullet>();
        bulletSC.moveDir = (player.transform.position - transform.position).normalized;
        bulletSC.playerAiA = (PlayerAIA)player;
        bulletSC.addEffect.Add("EffectMask", character.attributes.effectMask);
        bulletSC.addEffect.Add("FrozenPro", character.frozenRate);
        bulletSC.addEffect.Add("FrozenTime", character.frozenTime);
        bulletSC.addEffect.Add("Damage", character.skillValue);
        bulletSC.addEffect.Add("DamageFactor", character.skillFactor);
        bulletSC.addEffect.Add("DamageAdd", 0f);
        // The ice bomb sets 1 here; this bomb passes 0 for DamageMultiple.
        bulletSC.addEffect.Add("DamageMultiple", 0f);
        bulletSC.addEffect.Add("CritValue", character.critPro);
        bulletSC.addEffect.Add("DizzyPro", character.dizzyRate);
        bulletSC.addEffect.Add("DizzyTime", character.dizzytime);
        bulletSC.addEffect.Add("ColdPro", character.slowRate);
        bulletSC.addEffect.Add("ColdTime", character.slowTime);
        bulletSC.addEffect.Add("ColdValue", character.slowValue);
        bulletSC.addEffect.Add("CalcinationPro", character.burnRate);
        bulletSC.addEffect.Add("CalcinationTime", character.burnTime);
        bulletSC.addEffect.Add("CalcinationValue", character.burnValue);
        bulletSC.addEffect.Add("Paralysis_time", 0f);
        bulletSC.addEffect.Add("Paralysis_Pro", 0f);
        bulletSC.addEffect.Add("Paralysis_Addition", 0f);
        bulletSC.addEffect.Add("LightningPro", 0f);
        bulletSC.addEffect.Add("attackMonster", this);
        player.HurtHandle(bulletSC.addEffect);
        bombshell.transform.LookAt(player.transform);
    }

    /// <summary>
    /// Same release as releaseFireBombSkill, but with the ice-bomb prefab and a DamageMultiple of
    /// 1.
    /// </summary>
    private void releaseIceBombSkill()
    {
        GameObject bombshell = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletIceBomb")) as GameObject;
        bombshell.transform.position = handPos.transform.position;
        Bullet bulletSC = bombshell.GetComponent<Bullet>();
        bulletSC.moveDir = (player.transform.position - transform.position).normalized;
        bulletSC.playerAiA = (PlayerAIA)player;
        bulletSC.addEffect.Add("EffectMask", character.attributes.effectMask);
        bulletSC.addEffect.Add("FrozenPro", character.frozenRate);
        bulletSC.addEffect.Add("FrozenTime", character.frozenTime);
        bulletSC.addEffect.Add("Damage", character.skillValue);
        bulletSC.addEffect.Add("DamageFactor", character.skillFactor);
        bulletSC.addEffect.Add("DamageAdd", 0f);
        bulletSC.addEffect.Add("DamageMultiple", 1f);
        bulletSC.addEffect.Add("CritValue", character.critPro);
        bulletSC.addEffect.Add("DizzyPro", character.dizzyRate);
        bulletSC.addEffect.Add("DizzyTime", character.dizzytime);
        bulletSC.addEffect.Add("ColdPro", character.slowRate);
        bulletSC.addEffect.Add("ColdTime", character.slowTime);
        bulletSC.addEffect.Add("ColdValue", character.slowValue);
        bulletSC.addEffect.Add("CalcinationPro", character.burnRate);
        bulletSC.addEffect.Add("CalcinationTime", character.burnTime);
        bulletSC.addEffect.Add("CalcinationValue", character.burnValue);
        bulletSC.addEffect.Add("Paralysis_time", 0f);
        bulletSC.addEffect.Add("Paralysis_Pro", 0f);
        bulletSC.addEffect.Add("Paralysis_Addition", 0f);
        bulletSC.addEffect.Add("LightningPro", 0f);
        bulletSC.addEffect.Add("attackMonster", this);
        player.HurtHandle(bulletSC.addEffect);
        bombshell.transform.LookAt(player.transform);
    }

    /// <summary>
    /// Outside the Complete state the base walk applies unchanged. In that state the unit halts and
    /// switches to idle once it is within walkRange + targetRadius of the target, measured in 3D;
    /// for example, walkRange 8 and targetRadius 1.5 stop it 9.5 units away.
    /// </summary>
    public override void WalkPosture()
    {
        if (activeState != ActiveType.Complete)
        {
            base.WalkPosture();
            return;
        }
        if ((mTran.position - target.position).magnitude <= walkRange + targetRadius)
        {
            controlPosture.isWalk = false;
            controlPosture.isIdle = true;
            ownMove = false;
        }
        else
        {
            base.WalkPosture();
        }
    }

    /// <summary>
    /// Plays the "skill" clip after the base skill handling, if the clip exists.
    /// </summary>
    public override void SkillPosture()
    {
        base.SkillPosture();
        if (mAnim["skill"] != null)
        {
            mAnim.Play("skill");
        }
    }

    /// <summary>
    /// Runs the ordinary ranged attack on a repeating cycle of character.shootTime seconds, timed
    /// by attackCurrectTime. The attack clip plays for its real duration (length / speed) and then
    /// cross-fades to idle. The hit lands once per cycle after 40% of the clip length, guarded by
    /// isAttack. Example: with shootTime 2 and a 1 s clip at speed 1, the attack plays from 0 to 1
    /// s, the hit lands near 0.4 s, idle runs from 1 to 2 s, and then the timer resets.
    /// </summary>
    public override void AttackPosture()
    {
        if (!(mAnim["attack"] != null))
        {
            return;
        }
        mTran.LookAt(new Vector3(targetPos.x, mTran.position.y, targetPos.z));
        attackCurrectTime += Time.deltaTime;
        // When the cycle ends, the timer resets and the next shot is armed; this frame does
        // nothing else.
        if (!(attackCurrectTime < character.shootTime))
        {
            attackCurrectTime = 0f;
            isAttack = true;
            return;
        }
        if (attackCurrectTime < mAnim["attack"].length / mAnim["attack"].speed)
        {
            mAnim.Play("attack");
        }
        else
        {
            mAnim.CrossFade("idle");
        }
        if (!(attackCurrectTime > mAnim["attack"].length * 0.4f) || !isAttack)
        {
            return;
        }
        // The target's tag selects which component receives the hit; a target with none of the
        // three tags receives nothing, yet the shot is still spent below.
        if (target.CompareTag("Player"))
        {
            if (player != null)
            {
                player.HurtHandle(GetData());
                GameObject bulletObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletSolider") as GameObject) as GameObject;
                bulletObject.transform.position = handPos.transform.position;
                Bullet bullet = bulletObject.GetComponent<Bullet>();
                bullet.moveDir = (player.transform.position - handPos.transform.position).normalized;
                bullet.playerAiA = (PlayerAIA)player;
                bullet.targetType = Bullet.TargetType.PLAYER;
                bullet.addEffect = GetData();
            }
        }
        else if (target.CompareTag("Survivors"))
        {
            // Like the player, survivors and barricades take the damage at once; the bullet spawned
            // afterwards also carries the same data.
            target.GetComponent<MonsterAI>().HurtHandle(GetData());
            GameObject survivorBulletObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletSolider") as GameObject) as GameObject;
            survivorBulletObject.transform.position = handPos.transform.position;
            Bullet survivorBullet = survivorBulletObject.GetComponent<Bullet>();
            survivorBullet.moveDir = (target.transform.position - handPos.transform.position).normalized;
            survivorBullet.playerAiA = (PlayerAIA)player;
            survivorBullet.targetType = Bullet.TargetType.SURVIROUS;
            survivorBullet.survirous = target.GetComponent<MonsterAI>();
            survivorBullet.addEffect = GetData();
        }
        else if (target.CompareTag("Barriacades"))
        {
            target.GetComponent<GroundLife>().HurtHandle(GetData());
            GameObject barricadeBulletObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletSolider") as GameObject) as GameObject;
            barricadeBulletObject.transform.position = handPos.transform.position;
            Bullet barricadeBullet = barricadeBulletObject.GetComponent<Bullet>();
            // Barricade bullets aim at the target's grandparent transform at a fixed height of 1
            // rather than at the target itself, so the target must sit two levels below that
            // object.
            Vector3 barricadePos = new Vector3(target.parent.parent.transform.position.x, 1f, target.parent.parent.transform.position.z);
            barricadeBullet.moveDir = (barricadePos - handPos.transform.position).normalized;
            barricadeBullet.playerAiA = (PlayerAIA)player;
            barricadeBullet.targetType = Bullet.TargetType.BARRICADES;
            barricadeBullet.barricades = target.GetComponent<GroundLife>();
            barricadeBullet.addEffect = GetData();
        }
        // Disarming here limits the hit to one per cycle, until the timer wraps at shootTime.
        isAttack = false;
    }

    /// <summary>
    /// Follows the AttackPosture cycle but releases at 30% of the clip, and for a player target it
    /// only spawns the bullet, without calling HurtHandle directly.
    /// </summary>
    private void releaseSkill()
    {
        if (!(mAnim["attack"] != null))
        {
            return;
        }
        mTran.LookAt(new Vector3(targetPos.x, mTran.position.y, targetPos.z));
        attackCurrectTime += Time.deltaTime;
        if (!(attackCurrectTime < character.shootTime))
        {
            attackCurrectTime = 0f;
            isAttack = true;
            return;
        }
        if (attackCurrectTime < mAnim["attack"].length / mAnim["attack"].speed)
        {
            mAnim.Play("attack");
        }
        else
        {
            mAnim.CrossFade("idle");
        }
        if (!(attackCurrectTime > mAnim["attack"].length * 0.3f) || !isAttack)
        {
            return;
        }
        if (target.CompareTag("Player"))
        {
            if (player != null)
            {
                GameObject bulletObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletSolider") as GameObject) as GameObject;
                bulletObject.transform.position = handPos.transform.position;
                Bullet bullet = bulletObject.GetComponent<Bullet>();
                bullet.moveDir = (player.transform.position - handPos.transform.position).normalized;
                bullet.playerAiA = (PlayerAIA)player;
                bullet.targetType = Bullet.TargetType.PLAYER;
                bullet.addEffect = GetData();
            }
            else if (target.CompareTag("Survivors"))
            {
                target.GetComponent<MonsterAI>().HurtHandle(GetData());
                GameObject survivorBulletObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletSolider") as GameObject) as GameObject;
                survivorBulletObject.transform.position = handPos.transform.position;
                Bullet survivorBullet = survivorBulletObject.GetComponent<Bullet>();
                survivorBullet.moveDir = (target.transform.position - handPos.transform.position).normalized;
                survivorBullet.playerAiA = (PlayerAIA)player;
                survivorBullet.targetType = Bullet.TargetType.SURVIROUS;
                survivorBullet.survirous = target.GetComponent<MonsterAI>();
                survivorBullet.addEffect = GetData();
            }
            else if (target.CompareTag("Barriacades"))
            {
                target.GetComponent<MonsterAI>().HurtHandle(GetData());
                GameObject barricadeBulletObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Bullet/BulletSolider") as GameObject) as GameObject;
                barricadeBulletObject.transform.position = handPos.transform.position;
                Bullet barricadeBullet = barricadeBulletObject.GetComponent<Bullet>();
                barricadeBullet.moveDir = (target.transform.position - handPos.transform.position).normalized;
                barricadeBullet.playerAiA = (PlayerAIA)player;
                barricadeBullet.targetType = Bullet.TargetType.BARRICADES;
                barricadeBullet.barricades = target.GetComponent<GroundLife>();
                barricadeBullet.addEffect = GetData();
            }
        }
        isAttack = false;
    }
}
