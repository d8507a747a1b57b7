// Special zombies, survivors, cancers, transports and neutral creatures. Each test starts a
// stage as Begin on it does, stops the stage's own monsters where it brings its own (through
// MonsterManager.InstantiateZombie, as the spawner does), then hits them with a bullet's data, taps, or waits.
using System;
using System.Collections;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// xUnit makes a new instance for each test and calls Dispose after it, so every test also fails if
/// any script logged an error.
/// </summary>
public class SpecialZombieTests : IDisposable
{
    /// <summary>
    /// The player on the current stage, set by each Begin.
    /// </summary>
    PlayerAIA player;

    /// <summary>Nothing a script ran threw.</summary>
    public void Dispose() { Assert.Empty(Engine.Errors); }

    /// <summary>
    /// Starts the given stage with 1000 gold. When ownMonsters is set, closing all paths stops the
    /// stage's spawner, so only the monsters a test spawns take part.
    /// </summary>
    void Begin(int big, int small, bool ownMonsters = true)
    {
        player = Battle(big, small, 12, ("gold", 1000));
        if (ownMonsters) MonsterManager.INSTANTIATE.SetPathOpenAll(false, false);
    }

    /// <summary>A monster of the kind on path 0, the given share of the way along it.</summary>
    static T Spawn<T>(string name, float along = 0f) where T : MonsterAI
    {
        // iTween.PointOnPath gives the point at that fraction along the nodes of path 0. For
        // example, 0.5 is the middle of the path.
        Vector3 at = iTween.PointOnPath(MonsterManager.INSTANTIATE.paths[0].path.path, along);
        T monster = MonsterManager.INSTANTIATE.InstantiateZombie(name, 0, at).GetComponent<T>();
        // The monster's own progress and start point are set to match where it was placed, so its
        // path state agrees with its position.
        monster.movePath.path[0].precent = along;
        monster.movePath.path[0].StartPosition = at;
        // One frame lets the new monster run its startup before the test acts on it.
        Program.Frames(1);
        return monster;
    }

    /// <summary>A bullet's hit: the equipped weapon's data with the damage and kind given.</summary>
    Hashtable Shot(float damage, AttackType type = AttackType.CRIT)
    {
        Hashtable data = player.GetData();
        data["Damage"] = damage;
        data["AttackType"] = (int)type;
        // The crit, strike and splash chances are zeroed, so no chance-based effect can alter a
        // hit between runs.
        data["CritPro"] = data["StrikePro"] = data["SplashPro"] = 0f;
        return data;
    }

    static int Count(string name) { return Spawned(name).Length; }

    static float Health(MonsterAI m) { return m.character.attributes.currectHelth; }

    float PlayerHealth { get { return player.character.attributes.currectHelth; } }


    [Fact]
    public void BrainSingsAtFullRageAndWakesEveryMonster()
    {
        Begin(1, 6);
        MonsterAI brain = Spawn<MonsterAIBrain>("Z1_zombie_Brain");
        MonsterAI common = Spawn<MonsterAIA>("Z1_zombie_Common");
        MonsterAI dog = Spawn<MonsterAIDog>("Z1_zombie_Dog");
        // Ten hits from the equipped weapon fill the brain's rage. Two frames later it is singing,
        // and the common zombie is still asleep.
        for (int i = 0; i < 10; i++) brain.HurtHandle(player.GetData());
        Program.Frames(2);
        Assert.Equal(CharacterPosture.Skill, brain.controlState);
        Assert.Equal(ActiveType.UnActive, common.activeState);

        // Once the song ends, the common zombie is awake and the dog has finished waking.
        Seconds(2.1f);
        Assert.NotEqual(ActiveType.UnActive, common.activeState);
        Assert.Equal(ActiveType.Complete, dog.activeState);
    }

    [Fact]
    public void CleanTakesTheStatesOffTheNearestAlly()
    {
        Begin(1, 3);
        MonsterClean clean = Spawn<MonsterClean>("Z1_zombie_Clean");
        MonsterAI common = Spawn<MonsterAIA>("Z1_zombie_Common");
        Hashtable frost = Shot(1f);
        // A freeze chance of 1 makes the freeze certain, and its 20 seconds outlast the whole
        // test.
        frost["FrozenPro"] = 1f;
        frost["FrozenTime"] = 20f;
        common.HurtHandle(frost);
        Program.Frames(1);
        Assert.Equal(CharacterPosture.Frozen, common.controlState);

        // At 5.1 seconds Clean is using its skill. 1.5 seconds later the freeze, its effect and
        // the frozen posture are all gone, long before the 20 seconds would end.
        Seconds(5.1f);
        Assert.Equal(CharacterPosture.Skill, clean.controlState);
        Seconds(1.5f);
        Assert.False(common.character.attributesBonus.attributesSummary.isFrozen);
        Assert.False(common.character.frozenEffect);
        Assert.Equal(CharacterPosture.Walk, common.controlState);
    }

    [Fact]
    public void CureHealsTheNearestHurtAllyAfterItsSpell()
    {
        Begin(1, 3);
        Spawn<MonsterCure>("Z1_zombie_Cure");
        MonsterAI common = Spawn<MonsterAIA>("Z1_zombie_Common");
        // 50 damage leaves the common zombie at 50 health.
        common.HurtHandle(Shot(50f));

        Seconds(5f);
        // Five seconds in, nothing is healed yet. By 6.7 seconds it has gained 30, reaching 80,
        // with one heal effect shown.
        Assert.Equal(50f, Health(common));
        Seconds(1.7f);
        Assert.Equal(80f, Health(common));
        Assert.Equal(1, Count("Z1_addblood"));
    }

    [Fact]
    public void DisintegrateShedsItsPartsAsItsHealthFalls()
    {
        Begin(1, 3);
        MonsterAIDisintegrate dis = Spawn<MonsterAIDisintegrate>("Z1_zombie_Disintegrate");
        // The first 40 damage costs the right arm only.
        dis.HurtHandle(Shot(40f));
        Program.Frames(1);
        Assert.False(dis.rightArm.activeSelf);
        Assert.True(dis.leftArm.activeSelf);

        // Another 75 (115 in all) costs the left arm and the body, and spawns one loose body
        // object.
        dis.HurtHandle(Shot(75f));
        Program.Frames(2);
        Assert.False(dis.leftArm.activeSelf);
        Assert.False(dis.body.activeSelf);
        Assert.Equal(1, Count("Z1_Disintegrate_body"));
    }

    [Fact]
    public void DogEnragedByAFrostHitGainsItsSkillHealthAndSpeed()
    {
        Begin(1, 4);
        MonsterAIDog dog = Spawn<MonsterAIDog>("Z1_zombie_Dog");
        // A frost hit starts the dog's waking. During it the dog cannot be hit, because its
        // collider is off.
        dog.HurtHandle(Shot(20f, AttackType.FROST));
        Assert.Equal(ActiveType.Active, dog.activeState);
        Assert.False(dog.collider.enabled);

        Seconds(2.1f);
        // After waking, the dog has its skill, 90 health and a move speed of 13.5.
        Assert.Equal(ActiveType.Complete, dog.activeState);
        Assert.True(dog.ownSkill);
        Assert.Equal(90f, Health(dog));
        Assert.Equal(13.5f, dog.character.attributes.moveSpeed);
    }

    [Fact]
    public void DuChongBurstsAtThePlayerOnlyIfItGetsThere()
    {
        Begin(1, 6);
        MonsterAI far = Spawn<MonsterAIDuChong>("Z1_zombie_DuChong");
        // 100 damage kills the far one at once. The near one starts three quarters of the way
        // along its path.
        far.HurtHandle(Shot(100f));
        MonsterAI near = Spawn<MonsterAIDuChong>("Z1_zombie_DuChong", 0.75f);
        Seconds(10f);

        Assert.False(far);
        Assert.False(near);
        // Only the near one reaches the player: its burst costs 10 of 1000, and it leaves exactly
        // one mark, at (0, 0, -4).
        Assert.Equal(990f, PlayerHealth);
        Assert.Equal(new[] { new Vector3(0f, 0f, -4f) }, UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "Z1_Duchong_jianpin(Clone)").Select(t => t.position));
    }

    [Fact]
    public void FatEnragedChargesAndBurstsAtWhatItReaches()
    {
        Begin(1, 4);
        MonsterAIFat fat = Spawn<MonsterAIFat>("Z1_zombie_Fat", 0.6f);
        // A bomb hit enrages the fat zombie. After 2.1 seconds its path is set to go straight to
        // the end.
        fat.HurtHandle(Shot(10f, AttackType.BOMB));
        Seconds(2.1f);
        Assert.Equal(MoveType.WalkEndDirectly, fat.movePath.path[0].moveType);

        // Frames run until it dies, for at most 300 frames.
        for (int i = 0; i < 300 && fat.controlState != CharacterPosture.Die; i++) Program.Frames(1);
        Seconds(0.8f);
        // It swells, then is gone with one burst effect.
        Assert.True(fat.transform.localScale.x > 1f);
        Seconds(0.5f);
        Assert.False(fat);
        Assert.Equal(1, Count("Z1_Fat_Boom"));
        // Some barricade stands at 160. Full barricades read 200 in the Transport test, so the
        // burst took 40.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<BarricadesSingle>(), b => b.health == 160f);
    }

    [Fact]
    public void FissionVanishesWhenEnragedAndComesBackAtItsPathEnd()
    {
        Begin(1, 6);
        MonsterFission fission = Spawn<MonsterFission>("Z1_zombie_Teleport");
        // After the hold, Fission drops out of sight and out of hit tests and moves past z 14. 1.1
        // seconds later it is back, marked at its path end, with two teleport effects counted.
        Hold(new Vector3(5f, 0f, 8f), 1);
        Seconds(2.1f);
        Assert.False(fission.collider.enabled);
        Assert.False(fission.bodyPart[0].activeSelf);
        Assert.True(fission.transform.position.z > 14f);

        Seconds(1.1f);
        Assert.True(fission.collider.enabled);
        Assert.True(fission.bodyPart[0].activeSelf);
        Assert.True(fission.movePath.path[0].isEnd);
        Assert.Equal(2, Count("Z1_Teleport_ Effects"));
    }

    [Fact]
    public void HidingTurnsInvisibleUntilItAttacks()
    {
        Begin(1, 2);
        MonsterAIHiding hiding = Spawn<MonsterAIHiding>("Z1_zombie_Hiding", 0.5f);
        // Its health bar is set to show for 1 second, and both meshes are off half a second after
        // it spawns.
        Assert.Equal(1f, hiding.monsterBlood.showTime);
        Seconds(0.5f);
        Assert.False(hiding.zombieMesh1.enabled);
        Assert.False(hiding.zombieMesh2.enabled);

        // Eight seconds later it is attacking, and both meshes are on again.
        Seconds(8f);
        Assert.Equal(CharacterPosture.Attack, hiding.controlState);
        Assert.True(hiding.zombieMesh1.enabled);
        Assert.True(hiding.zombieMesh2.enabled);
    }

    [Fact]
    public void IntensiftRaisesItsCritEveryThirdAttackTick()
    {
        Begin(1, 2);
        MonsterAI intensift = Spawn<MonsterAIIntensift>("Z1_zombie_Intensift", 0.75f);
        // Waits for the first attack, for at most 300 frames.
        for (int i = 0; i < 300 && intensift.controlState != CharacterPosture.Attack; i++) Program.Frames(1);
        Seconds(1.7f);
        // Crit is still 0.2 after 1.7 seconds and 0.3 after 1.9, so the third tick added 0.1.
        // GetData carries the raised chance into its hits.
        Assert.Equal(0.2f, intensift.character.critPro);
        Seconds(0.2f);
        Assert.Equal(0.3f, intensift.character.critPro, 4);
        Assert.Equal(0.3f, (float)intensift.GetData()["CritPro"], 4);
    }

    [Fact]
    public void ReboundSendsAShotBackAndLeavesAtItsPathEndUncounted()
    {
        Begin(1, 4);
        MonsterAI rebound = Spawn<MonsterRebound>("Z1_zombie_Rebound", 0.5f);
        // Its health bar is marked special.
        Assert.True(rebound.monsterBlood.uiSpecial);
        // Holding fire on it for 75 frames hurts both the player and the rebound zombie.
        Hold(rebound.transform.position + Vector3.up, 75);
        Hold(new Vector3(5f, 0f, 8f), 1);
        Assert.True(PlayerHealth < 1000f);
        Assert.True(Health(rebound) < 100f);

        // Waits, for at most 60 seconds, until it leaves. Leaving gives no kill task count and
        // takes it out of monsterList.
        for (int i = 0; i < 60 && rebound; i++) Seconds(1f);
        Assert.False(rebound);
        Assert.Equal(0, GameData.GetInt("ATask3ID0"));
        Assert.DoesNotContain(rebound, MonsterManager.monsterList);
    }

    [Fact]
    public void SelfExcitationSpeedsUpTheMonstersAroundItOnce()
    {
        Begin(1, 5);
        Spawn<MonsterSelfExcitation>("Z1_zombie_SelfExcitation");
        MonsterAI common = Spawn<MonsterAIA>("Z1_zombie_Common");
        Seconds(5f);
        // Five seconds in, the common zombie still moves at 7.
        Assert.Equal(7f, common.character.attributes.moveSpeed);

        Seconds(0.5f);
        // Half a second later it moves at 11 and carries the speed effect. After another 6 seconds
        // it is still at 11, so the boost is not added again.
        Assert.Equal(11f, common.character.attributes.moveSpeed);
        Assert.True(common.isSpeedAdd);
        Assert.Equal(common.transform, common.addspeedEffect.transform.parent);
        Seconds(6f);
        Assert.Equal(11f, common.character.attributes.moveSpeed);
    }

    [Fact]
    public void TeleportSplitsIntoTwoHalvesThatChargeThePlayer()
    {
        Begin(1, 6);
        MonsterAITeleport split = Spawn<MonsterAITeleport>("Z1_zombie_Fission", 0.3f);
        // A bomb hit makes it split.
        split.HurtHandle(Shot(10f, AttackType.BOMB));
        Seconds(3.3f);

        // By 3.3 seconds the original is gone and there are two halves: one shows only the lower
        // skin and the other only the upper. Each has 80 health and has finished waking.
        Assert.False(split);
        MonsterAITeleport[] halves = MonsterManager.monsterList.OfType<MonsterAITeleport>().ToArray();
        Assert.Equal(2, halves.Length);
        Assert.Single(halves, h => !h.upSkin.activeSelf && h.downSkin.activeSelf);
        Assert.Single(halves, h => h.upSkin.activeSelf && !h.downSkin.activeSelf);
        Assert.All(halves, h => Assert.Equal(80f, Health(h)));
        Assert.All(halves, h => Assert.Equal(ActiveType.Complete, h.activeState));

        // Within 25 seconds both halves have burst at the player, leaving no monsters and two
        // burst effects.
        Seconds(25f);
        Assert.Empty(MonsterManager.monsterList);
        Assert.Equal(2, Count("Z1_Fission_Boom"));
    }

    [Fact]
    public void TransportPassesWithoutFightingAndWithoutKillCredit()
    {
        Begin(1, 5);
        MonsterAITransport transport = Spawn<MonsterAITransport>("Z1_zombie_Transport", 0.6f);
        Seconds(15f);

        Assert.False(transport);
        Assert.Empty(MonsterManager.monsterList);
        // Within 15 seconds it has passed and is gone. Every barricade is still at 200, and no
        // kill task is counted.
        Assert.All(UnityEngine.Object.FindObjectsOfType<BarricadesSingle>(), b => Assert.Equal(200f, b.health));
        Assert.Equal(0, GameData.GetInt("ATask3ID0"));
    }

    [Fact]
    public void BloodReturnHealsItselfEverySecondWhileHurt()
    {
        Begin(1, 2);
        MonsterAI blood = Spawn<MonsterBloodReturn>("Z1_zombie_BloodReturn");
        blood.HurtHandle(Shot(50f));
        // After 50 damage nothing is healed at 0.9 seconds. It has gained 5 by 1.1 seconds and 5
        // more by 2.1, each heal showing an effect.
        Seconds(0.9f);
        Assert.Equal(50f, Health(blood));
        Seconds(0.2f);
        Assert.Equal(55f, Health(blood));
        Seconds(1f);
        Assert.Equal(60f, Health(blood));
        Assert.Equal(2, Count("Z1_addblood"));
    }

    [Fact]
    public void BugBurstsNearThePlayerButAHitDropsItHarmless()
    {
        Begin(1, 3);
        // Builds a bug from its prefab two metres up and ten ahead. It is sent straight at the
        // player, already awake, with a 1.5-metre target radius and hit data of 25 damage and
        // EffectMask 2.
        Func<MonsterAIBug> spit = () =>
        {
            MonsterAIBug bug = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs_Skill/Z1_MidBoss01_bug"), new Vector3(0f, 2f, 10f), Quaternion.identity) as GameObject).GetComponent<MonsterAIBug>();
            bug.movePath.path.Add(new SinglePath());
            bug.movePath.path[0].StartPosition = bug.transform.position;
            bug.movePath.path[0].DirectlyToEnd(MonsterManager.PlayerPosition);
            bug.activeState = ActiveType.Complete;
            bug.target = player.mTran;
            bug.targetRadius = 1.5f;
            bug.myPlayer = player;
            bug.hashData = Shot(25f);
            bug.hashData["EffectMask"] = 2;
            return bug;
        };
        MonsterAIBug dropped = spit();
        Program.Frames(2);
        // A hit makes it fall below 0.4 within a second and vanish a second later, leaving the
        // player at 1000.
        dropped.HurtHandle(Shot(10f));
        Seconds(1f);
        Assert.True(dropped.transform.position.y < 0.4f);
        Seconds(1f);
        Assert.False(dropped);
        Assert.Equal(1000f, PlayerHealth);

        // Left alone, it reaches the player and bursts: 1000 - 25 = 975, with one burst effect.
        MonsterAIBug burst = spit();
        Seconds(10f);
        Assert.False(burst);
        Assert.Equal(975f, PlayerHealth);
        Assert.Equal(1, Count("Z1_bug_explore"));
    }

    [Fact]
    public void SurvivorsAreRescuedAtThePathEndAndTwoKilledLoseTheStage()
    {
        Begin(2, 1);
        // Stage 2-1 is played in Survivors mode.
        Assert.Equal(GameMode.Survivors, GameManager.GAMEMODE);
        MonsterAI rescued = Spawn<MonsterSurvivors>("Z1_Survivors", 0.98f);
        MonsterSurvivors first = Spawn<MonsterSurvivors>("Z1_Survivors", 0.5f);
        // The zombie is placed just behind the first survivor.
        MonsterAI killer = Spawn<MonsterAIA>("Z1_zombie_Common", 0.45f);
        Seconds(3f);

        // The survivor near the end is rescued within 3 seconds, counting once in the statistics
        // and once in task 35.
        Assert.False(rescued);
        Assert.Equal(1, GameManager.INSTANCE.SurvivorsStatistics);
        Assert.Equal(1, GameData.GetInt("ATask35"));
        // The first survivor has stopped moving, and its z holds over the next second.
        Assert.False(first.ownMove);
        float z = first.transform.position.z;
        Seconds(1f);
        Assert.Equal(z, first.transform.position.z);

        // Waits, for at most 20 seconds, until the zombie kills it. One kill sets canKillSurvive
        // to 1, and the killer then goes straight for the end.
        for (int i = 0; i < 40 && first; i++) Seconds(0.5f);
        Program.Frames(1);
        Assert.Equal(1, LevelClickEvent.Instance.canKillSurvive);
        Assert.Equal(MoveType.WalkEndDirectly, killer.movePath.path[0].moveType);
        // A second survivor with a zombie behind it.
        Spawn<MonsterSurvivors>("Z1_Survivors", 0.3f);
        Spawn<MonsterAIA>("Z1_zombie_Common", 0.25f);
        // Waits, for at most 20 seconds, until the game leaves RUN. The second kill ends in LOSE
        // with the lose panel shown.
        for (int i = 0; i < 20 && GameManager.GAMESTATE == GameState.RUN; i++) Seconds(1f);
        Program.Frames(1);
        Assert.Equal(0, LevelClickEvent.Instance.canKillSurvive);
        Assert.Equal(GameState.LOSE, GameManager.GAMESTATE);
        Assert.True(Scenes.Find("LosePanel").activeSelf);
    }

    [Fact]
    public void TwoSurvivorsMeetingAtTheBarricadeGoOnToThePlayer()
    {
        Begin(2, 1);
        MonsterAI first = Spawn<MonsterSurvivors>("Z1_Survivors", 0.85f);
        MonsterAI second = Spawn<MonsterSurvivors>("Z1_Survivors", 0.88f);
        // Both survivors target the player, and within 8 seconds both are counted.
        Assert.Equal(player.mTran, first.target);
        Assert.Equal(player.mTran, second.target);
        Seconds(8f);

        Assert.Equal(2, GameManager.INSTANCE.SurvivorsStatistics);
    }

    [Fact]
    public void ACancerKeepsItsPathClosedUntilItIsDestroyed()
    {
        // The stage's own monsters run here, because the cancer and its transports come from the
        // stage.
        Begin(1, 5, ownMonsters: false);
        MonsterCancer cancer = UnityEngine.Object.FindObjectOfType<MonsterCancer>();
        Seconds(5f);
        // While the cancer stands, path 1 stays closed and no transport appears.
        Assert.False(MonsterManager.INSTANTIATE.paths[1].isOpen);
        Assert.DoesNotContain(MonsterManager.monsterList, m => m is MonsterAITransport);

        // Firing on it shows its health bar shrunk.
        Hold(cancer.transform.position + Vector3.up, 20);
        Assert.True(cancer.cancerBlood[0].activeSelf);
        Assert.True(cancer.cancerBlood[0].transform.localScale.y < 1f);
        // Keeps firing, for at most 30 bursts, until it dies.
        for (int i = 0; i < 30 && !cancer.isDie; i++) Hold(cancer.transform.position + Vector3.up, 10);

        Assert.True(cancer.boomObject.activeSelf);
        Assert.False(cancer.idleObject.activeSelf);
        Assert.False(cancer.collider.enabled);
        // Its death shows the burst, hides its idle form, reopens path 1 and counts the task. A
        // transport arrives within 2.5 seconds, with one effect.
        Assert.True(MonsterManager.INSTANTIATE.paths[1].isOpen);
        Assert.Equal(1, GameData.GetInt("ATask29ID5000005"));
        Seconds(2.5f);
        Assert.Contains(MonsterManager.monsterList, m => m is MonsterAITransport);
        Assert.Equal(1, Count("e_CSM"));
    }

    [Fact]
    public void RatsAndRavensRoamOnOddStagesOnly()
    {
        Begin(1, 1, ownMonsters: false);
        MonsterAINeutral[] creatures = UnityEngine.Object.FindObjectsOfType<MonsterAINeutral>();
        // Stage 1-1 has three rats and two ravens, all five animating, and at least one has moved
        // after 12 seconds.
        Assert.Equal(3, creatures.Count(c => c.currentMonster == NeutralMonster.rat));
        Assert.Equal(2, creatures.Count(c => c.currentMonster == NeutralMonster.raven));
        Vector3[] from = creatures.Select(c => c.transform.position).ToArray();
        Seconds(12f);
        Assert.Contains(Enumerable.Range(0, 5), i => creatures[i].transform.position != from[i]);
        Assert.All(creatures, c => Assert.True(c.animation.isPlaying));

        Begin(1, 2, ownMonsters: false);
        // Stage 1-2 has none.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<MonsterAINeutral>());
    }
}
