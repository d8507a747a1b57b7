/*
 * Runs a worm mid-boss that walks a path and attacks in range. Each time its cooldown ends, it
 * casts one of two skills chosen 50/50: a blood drain that hurts the player and heals the boss, or
 * an energy drain that lowers the player's weapon energy. AIAchieve picks postures, counts the
 * cooldown and starts a skill by setting controlPosture.isSkill and skillTime. SkillPosture then
 * spends skillTime, spawns effects at fixed fractions of the skill clip and ends the skill. If
 * isSkill is cleared while a skill flag is still set, AIAchieve destroys that skill's effects and
 * restarts the cooldown.
 */
using UnityEngine;

public class MonsterAIBossWorm : MonsterMidBoss
{
    /// <summary>
    /// Cooldown in seconds between skills. The first AIAchieve call overwrites it with
    /// character.z_skill_cd when that value is nonzero.
    /// </summary>
    public float fixedSkillTime = 10.0f;
    private float currentSkillTime;
    /// <summary>
    /// Point on the model where skill effects attach and toward which the drained orbs fly.
    /// </summary>
    public Transform eyeTran;
    /// <summary>
    /// Seconds since the current skill began; effect timings compare it with fractions of the clip
    /// duration.
    /// </summary>
    float skillElapsedTime;

    bool isSkillOne = false;
    bool isSkillTwo = false;

    public string e_skill02_a = "Z1_MidBoss05_skill02_a";
    public string e_skill02_b = "Z1_MidBoss05_skill02_b";
    public string e_skill02_c = "Z1_MidBoss05_skill02_c";
    public string e_skill02_d = "Z1_MidBoss05_skill02_d";
    public string e_skill01_a = "Z1_MidBoss05_skill01_01";
    public string e_skill01_b = "Z1_MidBoss05_skill01_02";
    public string e_skill_xuli = "Z1_Boss003_skill02_Xuli";

    /// <summary>
    /// These flags make each skill effect spawn only once per cast.
    /// </summary>
    bool is_skill02_a = false;
    bool is_skill02_b = false;


    GameObject e_blood;
    GameObject e_skill_02_c;
    GameObject line;
    GameObject e_skill_02_d;
    GoToTarget bloodObj;

    bool isXuli = false;
    bool is_skill01_a = false;
    bool is_skill01_b = false;

    GameObject xuli;
    GameObject skill01Obj_a;
    GameObject skill01Obj_b;

    GoToTargetArray bullet;

    int energyGet = 30;
    /// <summary>
    /// Weapon energy taken from the player by the energy drain; the player's energy is floored at
    /// 0.
    /// </summary>
    public int dropEnergy = 50;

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
        if (!isInitTime)
        {
            isInitTime = true;
            if (character.z_skill_cd != 0)
            {
                fixedSkillTime = character.z_skill_cd;
            }
            currentSkillTime = fixedSkillTime;
        }

        // Turns the speed-boost effect toward a point one frame's movement ahead on the path, then
        // zeroes its pitch so it stays level.
        if (isSpeedAdd && addspeedEffect != null)
        {
            addspeedEffect.transform.LookAt(movePath.GetPathPoint(character.attributesImplementor.MoveSpeed * Time.deltaTime));
            Vector3 effectAngle = addspeedEffect.transform.localEulerAngles;
            effectAngle.x = 0;
            addspeedEffect.transform.localEulerAngles = effectAngle;
        }

        // Distance at which the boss stops walking. Skill range overrides attack range when the
        // boss owns both, and the distance is 0 when it owns neither.
        effectRange = 0;
        if (ownAttack)
        {
            effectRange = attackRange;
        }
        if (ownSkill)
        {
            effectRange = skillRange;
        }
        // With no target it walks along the path until the end, where it attacks if able; in range
        // or at the path end it drops any speed boost and attacks if able.
        if (target == null)
        {
            if (movePath.path[movePath.cPath].isEnd)
            {
                if (ownAttack)
                {
                    controlPosture.isAttack = true;
                }
                else
                {
                    controlPosture.isIdle = true;
                }
            }
            else if (ownMove)
            {
                controlPosture.isWalk = true;
            }
            else
            {
                controlPosture.isIdle = true;
            }
        }
        else if (movePath.path[movePath.cPath].isEnd || (mTran.position - target.position).magnitude <= effectRange + targetRadius)
        {
            if (isSpeedAdd && addspeedEffect != null)
            {
                Object.Destroy(addspeedEffect);
                isSpeedAdd = false;
            }
            if (ownAttack)
            {
                controlPosture.isAttack = true;
            }
            else
            {
                controlPosture.isIdle = true;
            }
        }
        else if (ownMove)
        {
            controlPosture.isWalk = true;
        }
        else
        {
            controlPosture.isIdle = true;
        }

        if (currentSkillTime > 0)
        {
            currentSkillTime -= Time.deltaTime;
            // A new skill starts only when none is running. skillTime is the chosen clip's
            // duration; for example, length 3 at speed 1.5 gives 2 s.
            if (currentSkillTime <= 0 && !isSkillOne && !isSkillTwo)
            {
                if (StaticFunction.GetRandom(0.5f))
                {
                    isSkillTwo = true;
                    controlPosture.isSkill = true;
                    controlPosture.skillTime = mAnim["skill02"].length / mAnim["skill02"].speed;
                    is_skill02_a = false;
                    is_skill02_b = false;
                    skillElapsedTime = 0;
                }
                else
                {
                    isSkillOne = true;
                    controlPosture.isSkill = true;
                    controlPosture.skillTime = mAnim["skill01"].length / mAnim["skill01"].speed;
                    skillElapsedTime = 0;
                    is_skill01_a = false;
                    is_skill01_b = false;
                    isXuli = false;
                }
            }
        }
        // Cleanup for a skill ended from elsewhere. SkillPosture clears its own flag on normal
        // completion, so this block runs only when isSkill drops while the flag is still set.
        if (isSkillOne && !controlPosture.isSkill)
        {
            isSkillOne = false;
            controlPosture.skillTime = 0;
            currentSkillTime = fixedSkillTime;
            // Each object is checked before Destroy because it exists only if the skill got far
            // enough to spawn it.
            if (xuli)
            {
                Object.Destroy(xuli);
            }
            if (skill01Obj_a)
            {
                Object.Destroy(skill01Obj_a);
            }
            if (skill01Obj_b)
            {
                Object.Destroy(skill01Obj_b);
                bullet = null;
            }
        }
        if (isSkillTwo && !controlPosture.isSkill)
        {
            isSkillTwo = false;
            controlPosture.skillTime = 0;
            currentSkillTime = fixedSkillTime;
            if (e_blood)
            {
                Object.Destroy(e_blood);
            }
            if (line)
            {
                Object.Destroy(line);
            }
            if (e_skill_02_c)
            {
                Object.Destroy(e_skill_02_c);
                bloodObj = null;
            }
            if (e_skill_02_d)
            {
                Object.Destroy(e_skill_02_d);
            }
        }
    }

    public override void DieOnceOption()
    {
        if (controlPosture.isDie)
        {
            return;
        }
        base.DieOnceOption();
        MonsterManager.Remove(this);
        collider.enabled = false;
        // Kills by item types 32, 16 and 64 get special effects. If the last hit took under half
        // of max health, the common death effect and the die clip play. Otherwise, a 50/50 roll
        // picks between two gore sets.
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
                // Random.Range(0, 100) yields 0 to 99, so each branch gets half of the rolls.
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

    public override void SkillPosture()
    {
        mTran.LookAt(MonsterManager.PlayerPosition);
        if (isSkillTwo)
        {
            if (controlPosture.skillTime > 0)
            {
                controlPosture.skillTime -= Time.deltaTime;
                skillElapsedTime += Time.deltaTime;

                // On the first frame of the blood drain, the clip starts and three effects spawn:
                // one parented to the eye at a fixed local pose, a beam aimed at the player, and a
                // second effect attached to the eye.
                if (!is_skill02_a)
                {
                    is_skill02_a = true;
                    mAnim.CrossFade("skill02");
                    e_blood = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_skill02_a), eyeTran.position, Quaternion.identity);
                    e_blood.transform.parent = eyeTran;
                    e_blood.transform.localPosition = new Vector3(-0.26f, -0.27f, 0);
                    e_blood.transform.localScale = new Vector3(1, 1, 1);
                    e_blood.transform.localEulerAngles = new Vector3(-90, 90, 0);


                    line = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_skill02_b), eyeTran.position, Quaternion.identity);
                    // Beam length scales with the z gap from the eye to the player, and its yaw is
                    // atan(dx/dz) converted to degrees. For example, with the eye at x 5, z 10 and
                    // the player at x 0, z 0: dz = -10 gives lengthScale 90 for the beam and 15
                    // for its child, and dx/dz = 0.5 gives about 26.6°.
                    line.GetComponent<ParticleSystemRenderer>().lengthScale = (MonsterManager.PlayerPosition.z - eyeTran.position.z) * -9;
                    line.transform.GetChild(0).GetComponent<ParticleSystemRenderer>().lengthScale = (MonsterManager.PlayerPosition.z - eyeTran.position.z) * -1.5f;
                    line.transform.eulerAngles = new Vector3(90, Mathf.Atan((MonsterManager.PlayerPosition.x - eyeTran.position.x) / (MonsterManager.PlayerPosition.z - eyeTran.position.z)) * 180 / 3.14f, 0);


                    e_skill_02_d = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_skill02_d), eyeTran.position, Quaternion.identity);
                    e_skill_02_d.transform.parent = eyeTran;
                    e_skill_02_d.transform.localEulerAngles = new Vector3(0, 0, 0);
                    e_skill_02_d.transform.localScale = new Vector3(1, 1, 1);
                    e_skill_02_d.transform.localPosition = new Vector3(0, 0.2f, -0.1f);
                }

                // At 31% of the clip the drain lands once. An orb spawns 1.5 above the player and
                // flies to the eye over half the clip, living for 55% of it. The player is hit
                // with this monster's data, and the boss heals by player.playerDamage.
                if (skillElapsedTime >= mAnim["skill02"].length / mAnim["skill02"].speed * 0.31f && !is_skill02_b)
                {
                    is_skill02_b = true;
                    e_skill_02_c = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_skill02_c), MonsterManager.PlayerPosition + new Vector3(0, 1.5f, 0), Quaternion.identity);

                    bloodObj = e_skill_02_c.AddComponent<GoToTarget>();
                    bloodObj.target = eyeTran.position;
                    bloodObj.moveTime = mAnim["skill02"].length / mAnim["skill02"].speed * 0.5f;
                    bloodObj.survivalTime = mAnim["skill02"].length / mAnim["skill02"].speed * 0.55f;
                    bloodObj.desImmed = false;

                    //Recover HP;
					//Attacked				
					player.HurtHandle(GetData());

                    // The heal is capped at max health. For example, 950 of 1000 plus 80 gives
                    // 1030, which is clamped to 1000.
                    character.attributes.currectHelth += player.playerDamage;

                    if (character.attributes.currectHelth > character.attributesImplementor.Health)
                    {
                        character.attributes.currectHelth = character.attributesImplementor.Health;
                    }
                }

                // Resetting the target every frame makes the orb follow the eye as it moves.
                if (bloodObj != null)
                {
                    bloodObj.target = eyeTran.position;
                }

                // On normal completion, isSkillTwo is cleared here, so AIAchieve's cleanup block
                // for this skill is skipped on this path.
                if (controlPosture.skillTime <= 0)
                {
                    isSkillTwo = false;
                    controlPosture.isSkill = false;
                    currentSkillTime = fixedSkillTime;
                }
            }
        }

        if (isSkillOne)
        {
            if (controlPosture.skillTime > 0)
            {
                controlPosture.skillTime -= Time.deltaTime;
                skillElapsedTime += Time.deltaTime;
                mAnim.CrossFade("skill01");

                // The charge effect spawns once, at 7% of the clip, 1 unit above the boss.
                if (skillElapsedTime > mAnim["skill01"].length / mAnim["skill01"].speed * 0.07f && !isXuli)
                {
                    isXuli = true;
                    xuli = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_skill_xuli), mTran.position + new Vector3(0, 1, 0), Quaternion.identity);

                }

                // At 54% of the clip the energy drain lands once. The player's weapon energy drops
                // by dropEnergy, floored at 0 (for example 30 − 50 gives 0). An effect attaches to
                // the eye, and an orb flies from the player to the eye in 0.49 s.
                if (skillElapsedTime > mAnim["skill01"].length / mAnim["skill01"].speed * 0.54f && !is_skill01_a)
                {
                    is_skill01_a = true;
                    player.character.weapon.energy -= dropEnergy;
                    if (player.character.weapon.energy < 0)
                    {
                        player.character.weapon.energy = 0;
                    }
                    skill01Obj_a = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_skill01_a), eyeTran.position, Quaternion.identity);
                    skill01Obj_a.transform.parent = eyeTran;
                    skill01Obj_a.transform.localEulerAngles = new Vector3(0, 0, 0);
                    skill01Obj_a.transform.localScale = new Vector3(1, 1, 1);
                    skill01Obj_a.transform.localPosition = new Vector3(0, 0.2f, -0.1f);

                    skill01Obj_b = (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/" + e_skill01_b), MonsterManager.PlayerPosition, Quaternion.identity);
                    GoToTarget energyOrb = skill01Obj_b.AddComponent<GoToTarget>();
                    energyOrb.target = eyeTran.position;
                    energyOrb.moveTime = 0.49f;
                    energyOrb.survivalTime = 0.49f;
                }
                // Ending the energy drain puts the boss straight back into walking and restarts
                // the cooldown.
                if (controlPosture.skillTime <= 0)
                {
                    controlPosture.isSkill = false;
                    controlPosture.isWalk = true;
                    isSkillOne = false;
                    currentSkillTime = fixedSkillTime;
                }
            }
        }
    }
}
