// Bosses: each test starts the stage that brings the boss kind (a fresh save with the default
// gear, the scene LoadingEvent names), then hits it with the data a bullet carries and lets time pass.
// The stage boss's event graph is Level1-7 of XmlData/Enemy/Boss: Opening (idle) -> Walk/Idle loop,
// SkillTimer (8 s) -> Skill, PhaseOne (down to 50%) -> Rage (crazy) -> Advance + SkillTimer2 (5 s) ->
// Combo (skill02, skill01) + ComboWait (until Combo ends) -> Advance + SkillTimer2 ...
using System;
using System.Collections;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Drives the stage boss and the mid-bosses through real stage scenes. Stage opens a stage and
/// keeps its player, so Shot can copy the hit data that player's weapon produces; tests pass that
/// data, edited, to HurtHandle and then advance frames with Until, Fighting or Seconds. StageBoss
/// places the stage boss straight in front of the player, while every other test waits in Comes for
/// the stage's waves to bring a named prefab. Running and Stopped read the boss's event list by
/// name, so those assertions follow the event names in the boss data. Every test ends by requiring
/// that the engine logged no errors.
/// </summary>
public class BossTests
{
    /// <summary>
    /// Set by Stage and read by Shot, PlayerHealth and Fighting, so each test has to call Stage
    /// first.
    /// </summary>
    PlayerAIA player;

    void Stage(int big, int small)
    {
        // Replaces any player from an earlier Stage call in the same test (the soldier test starts
        // two stages), so Shot then copies the new player's data.
        player = Battle(big, small, 13);
    }

    /// <summary>Frames until the condition holds; false if it did not within the time.</summary>
    static bool Until(Func<bool> done, float seconds)
    {
        // The condition is checked before each frame, so one that already holds costs no frame;
        // the loop runs seconds / Program.Step frames at most.
        for (int i = 0; i < seconds / Program.Step; i++)
        {
            if (done()) return true;
            Program.Frames(1);
        }
        // A last check after the final frame, so a condition that only became true on that frame
        // still counts.
        return done();
    }

    /// <summary>Until, with the turret killing the common zombies as they come (so that they do not reach the player).</summary>
    bool Fighting(Func<bool> done, float seconds)
    {
        return Until(() =>
        {
            // Iterates a copy of monsterList so that kills during the loop may change the list;
            // zombies already at zero health are skipped and not hit again.
            foreach (MonsterAI m in MonsterManager.monsterList.ToArray())
                if (m.name.StartsWith("Z1_zombie_Common") && m.character.attributes.currectHelth > 0) m.HurtHandle(Shot(("Damage", 1000f)));
            return done();
        }, seconds);
    }

    static T Comes<T>(string name) where T : MonsterAI
    {
        // Unity names an instantiated prefab with a "(Clone)" suffix; the wait lasts 5 s, and the
        // assertion message names the prefab that never came.
        Assert.True(Until(() => MonsterManager.monsterList.Any(m => m.name == name + "(Clone)"), 5f), name);
        return MonsterManager.monsterList.First(m => m.name == name + "(Clone)").GetComponent<T>();
    }

    /// <summary>
    /// Qualified, because this class's own Spawned hides World's and an unqualified call would
    /// recurse.
    /// </summary>
    static int Spawned(string name) { return World.Spawned(name).Length; }

    /// <summary>What a machine-gun bullet carries, with the given changes (a stronger hit, another kind, a state).</summary>
    Hashtable Shot(params (string key, object value)[] changes)
    {
        // Keys in changes overwrite or add entries, e.g. ("Damage", 5000f) replaces the damage
        // while the other bullet data stays; the poison test passes one such table to HurtHandle
        // twice.
        Hashtable data = player.GetData();
        foreach (var c in changes) data[c.key] = c.value;
        return data;
    }

    float PlayerHealth { get { return player.character.attributes.currectHelth; } }

    /// <summary>
    /// The summary holds the state flags the immunity tests read (isBurn, isFrozen, isDizzy).
    /// </summary>
    static AttributesSummary States(ControlManager c) { return c.GetComponent<Character>().attributesBonus.attributesSummary; }

    MonsterBoss StageBoss()
    {
        Stage(1, 7);
        // Stage 1-7 with the boss placed 16 units down the z axis; the one frame lets its first
        // event, Opening, start before anything is asserted.
        MonsterBoss boss = MonsterManager.INSTANTIATE.InstantiateZombie("Z1_Boss001", 0, new Vector3(0f, 0f, 16f)).GetComponent<MonsterBoss>();
        Program.Frames(1);
        return boss;
    }

    static bool Running(MonsterBoss boss, params string[] names)
    {
        // An event passes only when it is active and already in LoopRunning, so an event that is
        // active but not yet looping fails both this check and Stopped.
        return names.All(n => boss.bossEvent.Any(e => e.eventName == n && e.isActive && e.eventState == BossEventState.LoopRunning));
    }

    static bool Stopped(MonsterBoss boss, params string[] names)
    {
        // Needs only that the named event is inactive, whatever its state.
        return names.All(n => boss.bossEvent.Any(e => e.eventName == n && !e.isActive));
    }

    // ---- the stage boss's events ----

    [Fact]
    public void StageBossEventsStartRunAndCompleteAtTheirClipsEndOrTimeStartingTheirNextEvents()
    {
        MonsterBoss boss = StageBoss();
        Assert.True(Running(boss, "Opening"));
        Assert.True(Stopped(boss, "Walk", "SkillTimer", "PhaseOne"));
        // A plain shot during Opening leaves health at 1500.
        boss.HurtHandle(Shot());
        Assert.Equal(1500f, boss.character.attributes.currectHelth);

        // 1.6 s is enough for the Opening clip to end, which starts Walk, SkillTimer and PhaseOne
        // together.
        Seconds(1.6f);
        Assert.True(Stopped(boss, "Opening"));
        Assert.True(Running(boss, "Walk", "SkillTimer", "PhaseOne"));
        // While PhaseOne runs, the boss's floor is 50, the percentage its health cannot fall
        // under.
        Assert.Equal(50, boss.minBlood);
        Seconds(1.2f);
        Assert.True(Stopped(boss, "Walk"));
        Assert.True(Running(boss, "Idle", "SkillTimer"));

        // SkillTimer started at about 1.6 s, so at 1.6 + 1.2 + 6.3 = 9.1 s it has run 7.5 s and is
        // still counting; 0.6 s later it has run 8.1 s and fired Skill.
        Seconds(6.3f);
        Assert.True(Running(boss, "SkillTimer"));
        Seconds(0.6f);
        Assert.True(Stopped(boss, "SkillTimer", "Walk", "Idle"));
        Assert.True(Running(boss, "Skill", "PhaseOne"));
        // Skill lasts about 2 s and then hands back to Walk and a fresh SkillTimer, while PhaseOne
        // keeps running.
        Seconds(2.1f);
        Assert.True(Running(boss, "Walk", "SkillTimer"));
        Assert.True(Stopped(boss, "Skill"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StageBossHoldsAtItsBloodLimitUntilItsPhaseEndsThenCombosAfterItsEndEventAndDies()
    {
        MonsterBoss boss = StageBoss();
        BossBlood bar = boss.GetComponentInChildren<BossBlood>();
        Seconds(1.6f);
        // 5000 damage is clamped at 750, the 50% floor, because PhaseOne is still running;
        // reaching the floor ends PhaseOne, starts Rage and sets the floor to 0.
        boss.HurtHandle(Shot(("Damage", 5000f)));
        Assert.Equal(750f, boss.character.attributes.currectHelth);
        // The blood bar follows health one frame later: 750 of 1500 reads 0.5.
        Program.Frames(1);
        Assert.Equal(0.5f, bar.bossBlood.value);
        Assert.True(Running(boss, "Rage"));
        Assert.True(Stopped(boss, "PhaseOne", "Walk", "Idle", "SkillTimer", "Skill"));
        Assert.Equal(0, boss.minBlood);

        // Rage ends after about 2 s; SkillTimer2 then counts 5 s, so at 4 s Advance is still
        // running, and at 5 s Combo and ComboWait take over.
        Seconds(2.1f);
        Assert.True(Running(boss, "Advance", "SkillTimer2"));
        Seconds(4f);
        Assert.True(Running(boss, "Advance"));
        Seconds(1f);
        Assert.True(Stopped(boss, "Advance", "SkillTimer2"));
        Assert.True(Running(boss, "Combo", "ComboWait"));
        // 2.6 s into the Combo its second clip (index 1) is playing, and ComboWait keeps waiting
        // until Combo's last clip ends.
        Seconds(2.6f);
        Assert.Equal(1, boss.bossEvent.First(e => e.eventName == "Combo").currectAnimIndex);
        Assert.True(Running(boss, "ComboWait"));
        Seconds(2.1f);
        Assert.True(Stopped(boss, "Combo", "ComboWait"));
        Assert.True(Running(boss, "Advance", "SkillTimer2"));

        // With the floor now 0, the same 5000 damage kills the boss.
        boss.HurtHandle(Shot(("Damage", 5000f)));
        Program.Frames(1);
        Assert.Equal(CharacterPosture.Die, boss.controlState);
        Assert.False(boss.collider.enabled);
        Assert.Equal(0f, bar.bossBlood.value);
        Assert.False(bar.transform.Find("progressMark").gameObject.activeSelf);
        // The boss's death sets the task counter to 1; a shot at the dead boss leaves it at 1, so
        // the death is counted once.
        Assert.Equal(1, GameData.GetInt("LTask3ID3001001"));
        boss.HurtHandle(Shot());
        Assert.Equal(1, GameData.GetInt("LTask3ID3001001"));
        // About 3 s after death the boss leaves monsterList.
        Seconds(3.1f);
        Assert.DoesNotContain(boss, MonsterManager.monsterList);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StageBossWaitsOutASlowedClipAndTakesOnePoisonTickASecondHoweverOftenPoisoned()
    {
        MonsterBoss boss = StageBoss();
        // Halving the idle clip's speed makes Opening last about 3 s instead of about 1.5 s: at
        // 1.6 s it still runs, and at 3.1 s it has ended, so Opening waits for its clip's end, not
        // for a set time.
        boss.mAnim["idle"].speed = 0.5f;
        Seconds(1.6f);
        Assert.True(Running(boss, "Opening"));
        Seconds(1.5f);
        Assert.True(Stopped(boss, "Opening"));
        Assert.True(Running(boss, "Walk", "PhaseOne"));

        // Zero damage, so only the poison changes health: 10 per tick over 3 s.
        Hashtable poison = Shot(("Damage", 0f), ("poisoningValue", 10f), ("poisoningTime", 3f));
        boss.HurtHandle(poison);
        boss.HurtHandle(poison);
        // Two poisonings in the same frame, yet half a second later health is 1490, one tick of 10
        // below 1500.
        Seconds(0.5f);
        Assert.Equal(1490f, boss.character.attributes.currectHelth);
        Assert.Empty(Engine.Errors);
    }

    // ---- the mid-bosses ----

    [Fact]
    public void PlainMidBossWalksToTheBarricadeAndBreaksItAndBulletsKillItForEnergy()
    {
        Stage(3, 5);
        MonsterMidBoss boss = Comes<MonsterMidBoss>("Z1_MidBoss04");
        // The barricade at x = 0 is the one the mid-boss ends up attacking here.
        BarricadesSingle bar = UnityEngine.Object.FindObjectsOfType<BarricadesSingle>().First(b => b.transform.position.x == 0f);
        // Health under 200 counts as the barricade having been hit.
        Assert.True(Until(() => bar.health < 200f, 10f));
        Assert.Equal(CharacterPosture.Attack, boss.controlState);
        while (boss.character.attributes.currectHelth > 0) boss.HurtHandle(Shot());
        Seconds(2f);
        // The kill has put 30 energy into the player's weapon.
        Assert.Equal(30, player.character.weapon.energy);
        // Unity's bool conversion is false once the object is destroyed, so this checks the boss
        // is gone after 2 s.
        Assert.False(boss);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HeadSpitsABurningBugAtThePlayerAndBlastsThemButCannotBurn()
    {
        Stage(3, 2);
        MonsterAIBossHead head = Comes<MonsterAIBossHead>("Z1_MidBoss01");
        // A certain burn (probability 1) for 3 s, and still no burn state: the head is immune to
        // burning.
        head.HurtHandle(Shot(("CalcinationPro", 1f), ("CalcinationTime", 3f)));
        Assert.False(States(head).isBurn);
        // Fighting keeps the common zombies down for up to 60 s while waiting for one bug to be
        // out.
        Assert.True(Fighting(() => Spawned("Z1_MidBoss01_bug") == 1, 60f));
        Assert.True(Until(() => head.mAnim.IsPlaying("skill01_03"), 3f));
        // The bug burns the player and is then gone, so no bug is left.
        Assert.True(Until(() => States(player).isBurn, 10f));
        Assert.Equal(0, Spawned("Z1_MidBoss01_bug"));
        // Blasts are counted before the wait, so only a new blast satisfies the wait.
        int blasts = Spawned("Z1_MidBoss001_action06 1 1");
        Assert.True(Fighting(() => Spawned("Z1_MidBoss001_action06 1 1") > blasts, 60f));
        float health = PlayerHealth;
        // The player's health, read before the skill ends, must have dropped by the time it does.
        Assert.True(Until(() => !head.controlPosture.isSkill, 2f));
        Assert.True(PlayerHealth < health);
        Assert.Equal(0, Spawned("Z1_Boss003_skill02_Xuli"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BuggersSpitsAFreezingBugAndBlastsThePlayerButCannotBeFrozen()
    {
        Stage(4, 2);
        MonsterAIBossBuggers buggers = Comes<MonsterAIBossBuggers>("Z1_MidBoss07");
        // Freezing with certainty for 3 s does not freeze buggers.
        buggers.HurtHandle(Shot(("FrozenPro", 1f), ("FrozenTime", 3f)));
        Assert.False(States(buggers).isFrozen);
        Assert.True(Fighting(() => States(player).isFrozen, 60f));
        Assert.True(Until(() => buggers.mAnim.IsPlaying("skill01_03"), 3f));
        // After freezing the player, buggers casts skill01_03 and later puts out one skill02_a;
        // within 2 s of that the player loses health.
        Assert.True(Fighting(() => Spawned("Z1_boss007_skill02_a") == 1, 60f));
        float health = PlayerHealth;
        Assert.True(Until(() => PlayerHealth < health, 2f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MorrisCastsUnhittableWakesTheOthersAndCastsAgainAfterACutAndResistsFreezingAtFirst()
    {
        Stage(3, 3);
        MonsterAIBossMorris morris = Comes<MonsterAIBossMorris>("Z1_MidBoss02");
        // A certain freeze does not take on Morris at this point.
        morris.HurtHandle(Shot(("FrozenPro", 1f), ("FrozenTime", 1f)));
        Assert.False(States(morris).isFrozen);
        // While Morris casts, its collider is off, so bullets cannot hit it, and every common
        // zombie is UnActive; once the cast ends at least one is active again.
        Assert.True(Until(() => morris.controlPosture.isSkill, 10f));
        Assert.False(morris.collider.enabled);
        Assert.DoesNotContain(MonsterManager.monsterList, m => m.name.StartsWith("Z1_zombie_Common") && m.activeState != ActiveType.UnActive);
        Assert.True(Until(() => !morris.controlPosture.isSkill, 6f));
        Assert.Contains(MonsterManager.monsterList, m => m.name.StartsWith("Z1_zombie_Common") && m.activeState != ActiveType.UnActive);

        Assert.True(Until(() => morris.controlPosture.isSkill, 10f));
        // A plain shot cuts the second cast at once, and Morris starts casting again within 10 s.
        morris.HurtHandle(Shot());
        Assert.False(morris.controlPosture.isSkill);
        Assert.True(Until(() => morris.controlPosture.isSkill, 10f));

        BarricadesSingle bar = UnityEngine.Object.FindObjectsOfType<BarricadesSingle>().First(b => b.transform.position.x == 0f);
        // Morris then goes on to attack and brings the barricade at x = 0 under 200 within 5 s.
        Assert.True(Fighting(() => morris.controlState == CharacterPosture.Attack, 30f));
        Assert.True(Fighting(() => bar.health < 200f, 5f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FatChargesWhileComingAndItsBlastHitsThePlayerUnlessBrokenAndCannotBeStunned()
    {
        Stage(3, 4);
        MonsterAIBossFat fat = Comes<MonsterAIBossFat>("Z1_MidBoss03");
        // A certain stun for 2 s leaves Fat without the dizzy state.
        fat.HurtHandle(Shot(("DizzyPro", 1f), ("DizzyTime", 2f)));
        Assert.False(States(fat).isDizzy);
        Assert.True(Until(() => fat.controlPosture.isSkill, 5f));
        // Sets z_skill_cd to 0 after the first charge starts.
        fat.character.z_skill_cd = 0f;
        float health = PlayerHealth;
        // The player's health was read just before the blast; the blast costs exactly 20.
        Assert.True(Until(() => Spawned("Z1_MidBoss03_skill_end") == 1, 6f));
        Assert.Equal(health - 20f, PlayerHealth);
        Assert.True(Until(() => !fat.controlPosture.isSkill, 1f));
        // One frame after the skill ends, no skill_start object is left.
        Program.Frames(1);
        Assert.Equal(0, Spawned("Z1_MidBoss03_skill_start"));

        Assert.True(Until(() => fat.controlPosture.isSkill, 10f));
        // 1000 damage during the second charge ends the skill in one frame; 6 s later still only
        // one skill_end exists and health is still the earlier health minus 20, so the broken
        // charge set off no blast.
        fat.HurtHandle(Shot(("Damage", 1000f)));
        Program.Frames(1);
        Assert.False(fat.controlPosture.isSkill);
        Seconds(6f);
        Assert.Equal(1, Spawned("Z1_MidBoss03_skill_end"));
        Assert.Equal(health - 20f, PlayerHealth);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WormDrainsThePlayersHealthToHealItselfAndTheirWeaponsEnergy()
    {
        Stage(3, 6);
        MonsterAIBossWorm worm = Comes<MonsterAIBossWorm>("Z1_MidBoss05");
        // 100 energy in the weapon, and a hit that lowers the worm's health, so its healing shows.
        player.GetEnergy(100);
        worm.HurtHandle(Shot(("Damage", 100f)));
        float wormHealth = worm.character.attributes.currectHelth;
        Assert.True(Until(() => PlayerHealth < 1000f, 30f));
        // The worm's health rose by exactly playerDamage, the amount the player lost.
        Assert.Equal(wormHealth + player.playerDamage, worm.character.attributes.currectHelth);
        // The drain also halves the weapon's energy from 100 to 50.
        Assert.True(Until(() => player.character.weapon.energy == 50, 30f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShooterFiresBulletsThatHitThePlayerAndBehindItsShieldOnlyIceHurts()
    {
        Stage(4, 1);
        MonsterAIBossShooter shooter = Comes<MonsterAIBossShooter>("Z1_MidBoss06");
        shooter.HurtHandle(Shot(("FrozenPro", 1f), ("FrozenTime", 1f)));
        Assert.False(States(shooter).isFrozen);
        // isSkillOne is the shielded phase: a plain bullet leaves health unchanged.
        Assert.True(Until(() => shooter.isSkillOne, 10f));
        float health = shooter.character.attributes.currectHelth;
        shooter.HurtHandle(Shot());
        Assert.Equal(health, shooter.character.attributes.currectHelth);
        Hashtable untyped = Shot();
        // Without AttackType the hit also does no damage, and bit 0 of HurtHandle's result is set.
        untyped.Remove("AttackType");
        Assert.Equal(1, shooter.HurtHandle(untyped) & 1);
        Assert.Equal(health, shooter.character.attributes.currectHelth);
        // A SHAKE-type hit gets through the shield and lowers health.
        shooter.HurtHandle(Shot(("AttackType", (int)AttackType.SHAKE)));
        Assert.True(shooter.character.attributes.currectHelth < health);

        // The shooter's bullets appear, hurt the player within 2 s, and are all gone within 5 s.
        Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<BossBullet>().Length > 0, 20f));
        Assert.True(Until(() => PlayerHealth < 1000f, 2f));
        Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<BossBullet>().Length == 0, 5f));
        Assert.Empty(Engine.Errors);
    }

    // ---- the soldier and the bomb ----

    [Fact]
    public void SoldierShootsTheBarricadeAndWhenEnragedTurnsIntoABombZombieThatThrowsAtThePlayer()
    {
        Stage(3, 1);
        MonsterSoldier soldier = Comes<MonsterSoldier>("Z1_zombie_Soldier");
        BarricadesSingle bar = UnityEngine.Object.FindObjectsOfType<BarricadesSingle>().First(b => b.transform.position.x == 0f);
        // One soldier bullet takes the barricade at x = 0 to 190.
        Assert.True(Until(() => Spawned("BulletSolider") == 1, 20f));
        Assert.Equal(190f, bar.health);

        // Shoots the soldier on each frame its collider is on, until the object is destroyed; its
        // replacement, the ice bomb zombie, comes already Complete.
        Assert.True(Until(() => { if (soldier && soldier.collider.enabled) soldier.HurtHandle(Shot()); return !soldier; }, 10f));
        MonsterSoldier ice = Comes<MonsterSoldier>("Z1_zombie_IceBomb");
        Assert.Equal(ActiveType.Complete, ice.activeState);
        Assert.True(Until(() => Spawned("BulletIceBomb") == 1, 12f));
        Bullet bomb = UnityEngine.Object.FindObjectsOfType<Bullet>().First(b => b.name == "BulletIceBomb(Clone)");
        // The ice bomb is a certain freeze, and its direction has a positive dot product with the
        // way to the player, so it flies toward them; the player ends at 970.
        Assert.Equal(1f, (float)bomb.addEffect["FrozenPro"]);
        Assert.True(Vector3.Dot(bomb.moveDir, player.transform.position - bomb.transform.position) > 0f);
        Assert.Equal(970f, PlayerHealth);

        Stage(3, 1);
        // A second stage with the barricade set to Complete; now the soldier's bullet costs the
        // player 10, down to 990.
        UnityEngine.Object.FindObjectOfType<Barricades>().barState = BarState.Complete;
        soldier = Comes<MonsterSoldier>("Z1_zombie_Soldier");
        Assert.True(Fighting(() => Spawned("BulletSolider") == 1, 20f));
        Assert.Equal(990f, PlayerHealth);
        // A BOMB-type hit turns the soldier into a fire bomb zombie within 3 s.
        soldier.HurtHandle(Shot(("AttackType", (int)AttackType.BOMB)));
        Assert.True(Until(() => MonsterManager.monsterList.Any(m => m.name == "Z1_zombie_FireBomb(Clone)"), 3f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BossBombBlowsUpUnderTheFirstZombieThatWalksIntoIt()
    {
        Stage(1, 1);
        // The bomb sits in the lane at z = 13, ahead of the player, where the first common zombie
        // walks into it.
        GameObject bomb = UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Skill/BossBomb"), new Vector3(0f, 0.45f, 13f), Quaternion.identity) as GameObject;
        MonsterAI zombie = Comes<MonsterAI>("Z1_zombie_Common");
        // The bomb object destroys itself on contact; the zombie is then dead and exactly one nuke
        // blast effect exists.
        Assert.True(Until(() => !bomb, 10f));
        Assert.Equal(0f, zombie.character.attributes.currectHelth);
        Assert.Equal(1, Spawned("Z1_NBomb_Effect"));
        Assert.Empty(Engine.Errors);
    }
}
