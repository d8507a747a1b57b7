// Battle: level play, aim and fire, zombie AI, player damage. Each test starts as
// Begin on a stage does (BeginClickEvent saves the stage, LoadingEvent names its scene) for a player who has
// finished the guide with the default items equipped, then taps and runs frames.
using System;
using System.Collections;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Each test calls Begin, then advances time with Seconds, Hold or Program.Frames and reads the
/// game's state, saved values and spawned objects.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Set by Begin; xUnit builds a new instance for each test, so every test gets its own player.
    /// </summary>
    PlayerAIA player;
    /// <summary>
    /// A ground point on the zombies' line x = 0, used when a test only needs a shot fired rather
    /// than a chosen target.
    /// </summary>
    static readonly Vector3 ground = new Vector3(0f, 0f, 12f);

    /// <summary>
    /// Stage big-small with 1000 gold and the given weapon in slot 1 and fence in slot 5; the
    /// defaults are the basic gun and the first fence.
    /// </summary>
    void Begin(int big = 1, int small = 1, string weapon = "Z1_JQ_LV1", string weaponID = "2001001", string fenceID = "7000001")
    {
        player = Battle(big, small, 11, ("gold", 1000), ("equipBar1Name", weapon), ("equipBar1ID", weaponID), ("equipBar5ID", fenceID));
    }

    /// <summary>
    /// A tap is the button held for exactly one frame.
    /// </summary>
    static void Tap(Vector3 world) { Hold(world, 1); }

    /// <summary>
    /// One unit above the feet, so the aim lands on the zombie's body.
    /// </summary>
    static Vector3 Body(MonsterAI zombie) { return zombie.transform.position + Vector3.up; }

    /// <summary>
    /// A copy, so tests can keep or loop over it while kills change the live list.
    /// </summary>
    static MonsterAI[] Zombies { get { return MonsterManager.monsterList.ToArray(); } }

    static Bullet[] Bullets { get { return UnityEngine.Object.FindObjectsOfType<Bullet>(); } }

    /// <summary>Each frame aims at the first zombie that can be hit, held down; up while there is none.</summary>
    static void FightUntilTheEnd(float maxSeconds)
    {
        // The frame count is maxSeconds / Program.Step, e.g. 120 s at the set step; the loop stops
        // early once the game leaves RUN.
        for (int i = 0; i < maxSeconds / Program.Step && GameManager.GAMESTATE == GameState.RUN; i++)
        {
            // Zombies with the collider off, such as enraged ones, cannot be hit and are skipped.
            MonsterAI zombie = Zombies.FirstOrDefault(z => z.collider.enabled);
            if (zombie) Input.mousePosition = Camera.main.WorldToScreenPoint(Body(zombie));
            // Unity's Object-to-bool conversion keeps the button down only while a target exists.
            Input.SetMouseButton(0, zombie);
            Program.Frames(1);
        }
        // Released so a later step does not begin with the button still held.
        Input.SetMouseButton(0, false);
    }

    // ---- level play ----

    [Fact]
    public void TheStageBringsItsZombiesAlongItsPath()
    {
        Begin(1, 1);
        Seconds(10f);

        // After 10 s stage 1-1 has brought six zombies, all on x = 0, the first ahead of the last
        // and already past z 13.
        Assert.Equal(6, Zombies.Length);
        Assert.All(Zombies, z => Assert.Equal(0f, z.transform.position.x, 3));
        Assert.True(Zombies[0].transform.position.z < Zombies[5].transform.position.z);
        Assert.True(Zombies[0].transform.position.z < 13f);

        Click("Pause");
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void AWinRecordsTheStageForMainThenBackGoesThere()
    {
        Begin(1, 1);
        FightUntilTheEnd(120f);
        Program.Frames(1);

        Assert.Equal(GameState.WIN, GameManager.GAMESTATE);
        Assert.True(Scenes.Find("WinPanel").activeSelf);
        Assert.Equal(1, GameData.GetInt("BigLevel1SmallLevel1"));
        Assert.Equal(3, GameData.GetInt("Big1Small1Star"));
        Assert.Equal(1, GameData.GetInt("LevelTask111Complete"));
        Assert.Equal(1, GameData.GetInt("LevelTask112Complete"));
        Assert.Equal(40, GameData.GetInt("playerExperience"));
        // Worked gold: 1000 less the level's gold cost, plus 10 for each of 25 kills, plus 100 on
        // the win.
        Assert.Equal(1000 - LevelClickEvent.Instance.levelGoldCost + 25 * 10 + 100, GameData.GetInt("gold"));
        Assert.Equal(1, mainEvent.levelToMain);

        Click("Back");
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void TheLevelIsLostWhenZombiesBreakThrough()
    {
        Begin(1, 1);
        // Nobody fires, so the zombies get through within 150 one-second steps.
        for (int i = 0; i < 150 && GameManager.GAMESTATE == GameState.RUN; i++) Seconds(1f);

        Assert.Equal(GameState.PLAYERDIE, GameManager.GAMESTATE);
        Assert.Equal(BarState.Complete, UnityEngine.Object.FindObjectOfType<Barricades>().barState);
        Assert.Equal(0f, player.character.attributes.currectHelth);
        Assert.True(Scenes.Find("LosePanel").activeSelf);
        // A loss records neither the stage nor any experience.
        Assert.NotEqual(1, GameData.GetInt("BigLevel1SmallLevel1"));
        Assert.Equal(0, GameData.GetInt("playerExperience"));

        Click("Menu");
        Assert.Equal("main", Application.loadedLevelName);
    }

    // ---- aim and fire ----

    [Fact]
    public void ATapLocksAZombieAndTheTurretShootsItDead()
    {
        Begin();
        Seconds(1.6f);
        MonsterAI zombie = Zombies[0];
        Tap(Body(zombie));

        // The tap locks the zombie: its Select marker shows, a bullet is out, and gold drops
        // because firing costs it.
        Assert.True(Spawned("Select")[0].gameObject.activeSelf);
        Assert.True(Bullets.Length > 0);
        Assert.True(GameData.GetInt("gold") < 1000);
        for (int i = 0; i < 10 && zombie.character.attributes.currectHelth > 0; i++) Seconds(1f);

        Assert.DoesNotContain(zombie, Zombies);
        // A kill adds 10 gold back on top of 1000 less the level's gold cost.
        Assert.Equal(1000 - LevelClickEvent.Instance.levelGoldCost + 10, GameData.GetInt("gold"));
        Assert.Equal(5, player.character.weapon.energy);
        Assert.Equal(1, GameData.GetInt("ATask3ID3000001"));
        Seconds(2f);
        // Two seconds after dying the zombie is destroyed, which Unity's bool conversion reads as
        // false.
        Assert.False(zombie);
    }

    [Fact]
    public void ATapOnTheHudOrWithoutGoldDoesNotFire()
    {
        Begin();
        Vector3 button = Scenes.Find("WeaponSkill").transform.position;   // over the path near the turret
        Input.mousePosition = Scenes.Find("Camera").GetComponent<Camera>().WorldToScreenPoint(button);
        // The ray under the button would reach the input layer within 20 units, so only the HUD
        // button stops the shot.
        Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), 20f, player.character.inputLayer.value));
        Input.SetMouseButton(0, true);
        Program.Frames(5);
        Input.SetMouseButton(0, false);
        Assert.Empty(Bullets);
        Assert.Equal(1000, GameData.GetInt("gold"));

        // With no gold a hold fires nothing and shows MoneyEmpty.
        GameData.SetInt("gold", 0);
        Hold(ground, 5);
        Assert.Empty(Bullets);
        Assert.True(Scenes.Find("MoneyEmpty").activeSelf);
    }

    [Fact]
    public void OfTwoZombiesInLineTheNearerTakesTheBullet()
    {
        Begin();
        Seconds(3.2f);
        Tap(ground);   // the first shot: the zombies rage, out of reach, for 2 s
        Seconds(3.3f);
        // The two nearest zombies by z stand on the same line x = 0, so the nearer one shields the
        // other.
        MonsterAI[] inLine = Zombies.OrderBy(z => z.transform.position.z).Take(2).ToArray();
        Hold(Body(inLine[0]), 10);
        Seconds(0.5f);
        Assert.True(inLine[0].character.attributes.currectHelth < 100f);
        Assert.Equal(100f, inLine[1].character.attributes.currectHelth);
    }

    [Theory]
    [InlineData("Z1_JQ_LV1", "2001001", 1, 1)]
    [InlineData("Z1_SD_LV1", "2021001", 3, 3)]
    [InlineData("Z1_HP_LV1", "2011001", 2, 2)]
    [InlineData("Z1_DCP_LV1", "2031001", 1, 2)]
    public void EachWeaponFiresItsPattern(string weapon, string id, int bulletsAShot, int firePoints)
    {
        Begin(1, 1, weapon, id);
        Tap(ground);
        Seconds(0.35f);
        int bullets = Bullets.Length;
        // Fire points are told apart by bullet x rounded to 2 places and gathered over two shots
        // 0.8 s apart; e.g. DCP fires one bullet a shot but alternates two points, giving 2.
        var points = new System.Collections.Generic.HashSet<double>(Bullets.Select(b => Math.Round(b.transform.position.x, 2)));
        Seconds(0.8f);
        Tap(ground);
        Seconds(0.35f);
        points.UnionWith(Bullets.Select(b => Math.Round(b.transform.position.x, 2)));

        Assert.Equal(bulletsAShot, bullets);
        Assert.Equal(firePoints, points.Count);
    }

    [Fact]
    public void ATapOnTheBarricadeRepairsItUntilTheNextShot()
    {
        Begin();
        BarricadesSingle bar = Scenes.Find("Bar2").GetComponent<BarricadesSingle>();
        bar.health = 50f;
        // 0.75 above Bar2 lands the tap on the barricade: it repairs from 50 to above 60 in 0.5 s
        // and fires nothing.
        Tap(bar.transform.position + new Vector3(0f, 0.75f, 0f));
        Seconds(0.5f);

        Assert.Empty(Bullets);
        Assert.Equal(BarState.Repair, UnityEngine.Object.FindObjectOfType<Barricades>().barState);
        Assert.True(bar.health > 60f);

        Tap(ground);
        // After the shot the barricade is back to Normal and its health holds still.
        float health = bar.health;
        Seconds(0.5f);
        Assert.Equal(BarState.Normal, UnityEngine.Object.FindObjectOfType<Barricades>().barState);
        Assert.Equal(health, bar.health);
    }

    [Theory]
    [InlineData("Zombie", "Z1_Blood")]
    [InlineData("Ground", "Z1_Dirt")]
    [InlineData("GroundLife", "Z1_Dirt")]
    [InlineData("Dun", "Z1_Dirt")]
    public void BulletsStopAtWhatTheirTagSays(string tag, string effect)
    {
        Begin();
        GameObject target;
        if (tag == "Zombie")
        {
            Seconds(1.6f);
            target = Zombies[0].gameObject;
        }
        else
        {
            target = new GameObject("Target") { tag = tag, layer = tag == "Ground" ? Layers.Ground : tag == "Dun" ? Layers.Dun : Layers.GroundLife };
            // Set at z 8, short of the ground point at z 12, so shots aimed at the ground meet it
            // first.
            target.transform.position = new Vector3(0f, 1f, 8f);
            target.AddComponent<BoxCollider>();
            if (tag == "GroundLife") target.AddComponent<GroundLife>();
        }
        // The button is held for 2.5 s, which is 2.5 / Program.Step frames.
        Hold(ground, (int)(2.5f / Program.Step));
        Seconds(1f);

        Assert.Contains(Spawned(effect), t => Math.Abs(t.position.z - target.transform.position.z) < 1f);
        if (target.GetComponent<GroundLife>()) Assert.True(target.GetComponent<GroundLife>().health < 100f);
    }

    [Theory]
    [InlineData("GroundLife")]
    [InlineData("Dun")]
    public void AWallJustBeforeAZombieTakesTheWholeBullet(string tag)
    {
        Begin();
        Seconds(3.2f);
        Tap(ground);   // the first shot: the zombies rage, out of reach, for 2 s
        Seconds(3.3f);
        MonsterAI zombie = Zombies.OrderBy(z => z.transform.position.z).First();
        GameObject wall = new GameObject("Wall") { tag = tag, layer = tag == "Dun" ? Layers.Dun : Layers.GroundLife };
        // 0.45 in front of the zombie and parented to it so it keeps pace; the 2 × 2 × 0.1 box
        // must take the whole bullet.
        wall.transform.position = zombie.transform.position + new Vector3(0f, 1f, -0.45f);
        wall.transform.parent = zombie.transform;
        wall.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 0.1f);
        if (tag == "GroundLife") wall.AddComponent<GroundLife>();
        Hold(Body(zombie), 10);
        Seconds(0.5f);

        Assert.Equal(100f, zombie.character.attributes.currectHelth);
        if (wall.GetComponent<GroundLife>()) Assert.True(wall.GetComponent<GroundLife>().health < 100f);
    }

    [Theory]
    [InlineData("crit", 85f, 1, 1000f)]
    [InlineData("pierce", 90f, 2, 1000f)]
    [InlineData("splash", 80f, 1, 1000f)]
    [InlineData("rebound", 90f, 1, 990f)]
    public void AHitsBitsCritPierceSplashAndRebound(string bit, float hitHealth, int hitZombies, float playerHealth)
    {
        Begin();
        Seconds(3.2f);
        Tap(ground);
        Seconds(2.5f);
        // The second tap comes once the rage is over; each bit's chance is set to 1 and the others
        // to 0. Worked: a plain hit takes 10, a crit 15 (100 to 85), a pierce 10 from two zombies,
        // a splash 10 more on the hit one (80) and 10 on each other (90), and a rebound sends 10
        // to the player (990).
        player.character.critPro = bit == "crit" ? 1f : 0f;
        player.character.attributes.strikePro = bit == "pierce" ? 1f : 0f;
        player.character.attributes.splashPro = bit == "splash" ? 1f : 0f;
        foreach (MonsterAI z in Zombies) z.character.reBoundRate = bit == "rebound" ? 1f : 0f;
        Tap(ground);
        Seconds(1f);

        float[] health = Zombies.Select(z => z.character.attributes.currectHelth).ToArray();
        Assert.Equal(hitZombies, health.Count(h => h == hitHealth));
        Assert.All(health.Where(h => h != hitHealth), h => Assert.Equal(bit == "splash" ? 90f : 100f, h));
        Assert.Equal(playerHealth, player.character.attributes.currectHelth);
        Assert.Equal(bit == "splash" ? 1 : 0, Spawned("Z1_Splash").Length);
    }

    // ---- zombie AI ----

    [Fact]
    public void AZombieBreaksTheBarricadeThenAttacksThePlayer()
    {
        Begin();
        BarricadesSingle bar = Scenes.Find("Bar2").GetComponent<BarricadesSingle>();
        foreach (BarricadesSingle b in UnityEngine.Object.FindObjectsOfType<BarricadesSingle>()) b.health = 20f;
        Seconds(10f);
        MonsterAI zombie = Zombies[0];
        Assert.Equal(CharacterPosture.Walk, zombie.controlState);
        // With every barricade at 20, after 10 s the first zombie is still walking, at z 11 to
        // 12.5.
        Assert.InRange(zombie.transform.position.z, 11f, 12.5f);

        // Waits up to 30 s for the first blow on Bar2.
        for (int i = 0; i < 60 && bar.health == 20f; i++) Seconds(0.5f);
        Assert.Equal(bar.transform, zombie.target);
        Assert.Equal(CharacterPosture.Attack, zombie.controlState);

        for (int i = 0; i < 60 && player.character.attributes.currectHelth == 1000f; i++) Seconds(0.5f);
        Assert.Equal(BarState.Complete, UnityEngine.Object.FindObjectOfType<Barricades>().barState);
        Assert.Equal(player.transform, Zombies[0].target);
        // Once the barricade is through, the zombie targets the player, and one strike takes 10 of
        // 1000.
        Assert.Equal(990f, player.character.attributes.currectHelth);
    }

    /// <summary>A common zombie on a path through the nodes (range 0, as SetPath gives them), the stage's own held back.</summary>
    static MonsterAI Walker(PathType type, int stopNode, params Vector3[] nodes)
    {
        // Paths closed so only this walker moves; its range is 0 as in the summary.
        MonsterManager.INSTANTIATE.SetPathOpenAll(false, false);
        MonsterAI zombie = MonsterManager.INSTANTIATE.InstantiateZombie("Z1_zombie_Common", -1, nodes[0]).GetComponent<MonsterAI>();
        SinglePath path = new SinglePath { moveType = MoveType.Move_Path, pathType = type, stopNode = stopNode };
        path.SetPath(nodes);
        zombie.SetPath(path, MonsterManager.PlayerPosition);
        return zombie;
    }

    [Fact]
    public void AZombieWaitsAtTheStopNodeOfItsPath()
    {
        Begin();
        MonsterAI zombie = Walker(PathType.Single, 1, new Vector3(-5f, 0f, 18f), new Vector3(-5f, 0f, 16f), new Vector3(-5f, 0f, 14f));
        // Run on a task with a 60 s limit, so a frame that never ends fails the test instead of
        // hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => Seconds(5f)).Wait(60000), "a frame never ends");
        // stopNode 1 is the second node, (-5, 0, 16), where the zombie waits.
        Assert.True((zombie.transform.position - new Vector3(-5f, 0f, 16f)).magnitude < 0.1f);
    }

    [Fact]
    public void AZombieGoesRoundACircularPathAtItsWalkingPace()
    {
        Begin();
        Vector3[] loop = { new Vector3(0f, 0f, 18f), new Vector3(2f, 0f, 16f), new Vector3(0f, 0f, 14f), new Vector3(-2f, 0f, 16f), new Vector3(0f, 0f, 18f) };
        MonsterAI round = Walker(PathType.Circle, -1, loop.Select(p => p - 4f * Vector3.right).ToArray());
        MonsterAI once = Walker(PathType.Single, -1, loop.Select(p => p + 4f * Vector3.right).ToArray());
        Seconds(3f);
        // The loops sit 8 apart in x; after 3 s the two zombies are still 8 apart, so both move at
        // the same pace.
        Assert.True((round.transform.position + 8f * Vector3.right - once.transform.position).magnitude < 0.01f);
    }

    [Fact]
    public void TheFirstShotEnragesTheZombies()
    {
        Begin();
        Seconds(1.6f);
        MonsterAI zombie = Zombies[0];
        Tap(ground);

        // The first shot enrages: Active state, collider off, one Z1_Zombie_JH effect; 2.2 s later
        // it ends with the collider back and moveSpeed 10.5.
        Assert.Equal(ActiveType.Active, zombie.activeState);
        Assert.False(zombie.collider.enabled);
        Assert.Single(Spawned("Z1_Zombie_JH"));
        Seconds(2.2f);
        Assert.Equal(ActiveType.Complete, zombie.activeState);
        Assert.True(zombie.collider.enabled);
        Assert.Equal(10.5f, zombie.character.attributes.moveSpeed, 3);
    }

    [Theory]
    [InlineData("DizzyPro", "DizzyTime", "Dizzy")]
    [InlineData("FrozenPro", "FrozenTime", "Frozen")]
    [InlineData("ColdPro", "ColdTime", "Cold")]
    [InlineData("CalcinationPro", "CalcinationTime", "Calcination")]
    [InlineData("LightningPro", "LightningTime", "Lightning")]
    [InlineData("Paralysis_Pro", "Paralysis_time", "Paralysis")]
    public void EachStateABulletCanGiveAZombie(string chance, string time, string state)
    {
        Begin();
        Seconds(1.6f);
        MonsterAI zombie = Zombies[0];
        Hashtable hit = player.GetData();
        // A chance of 1 makes the state certain; lasting 2 s, it is gone 2.5 s after the hit.
        hit[chance] = 1f;
        hit[time] = 2f;
        zombie.HurtHandle(hit);
        Seconds(0.5f);

        Assert.True(zombie.character.attributesBonus.isExist(state));
        // Effect names differ from states: Frozen shows e_State_Cold, Cold shows e_State_Slow,
        // Calcination shows e_State_Burn.
        Assert.Single(Spawned("e_State_" + (state == "Frozen" ? "Cold" : state == "Cold" ? "Slow" : state == "Calcination" ? "Burn" : state)));
        if (state != "Lightning")   // a hit on a lightning-struck zombie reads the Lightning skill's data from main
        {
            float health = zombie.character.attributes.currectHelth;
            zombie.HurtHandle(player.GetData());
            Assert.True(zombie.character.attributes.currectHelth < health);   // a bullet still hurts it
        }
        Seconds(2f);
        Assert.False(zombie.character.attributesBonus.isExist(state));
    }

    [Fact]
    public void AZombieStrikesOnceEachAttackCycleAtAnyFrameRate()
    {
        Begin();
        Seconds(1.6f);
        MonsterManager.INSTANTIATE.SetPathOpenAll(false, false);
        BarricadesSingle bar = Scenes.Find("Bar2").GetComponent<BarricadesSingle>();
        // 0.035 s frames until the first strike; worked: 36 frames make 1.26 s, so 108 frames give
        // three more strikes, 10 each after the first, 200 to 190 to 160.
        for (int i = 0; i < 1000 && bar.health == 200f; i++) Engine.Frame(0.035f);   // about 28 frames a second
        for (int i = 0; i < 3 * 36; i++) Engine.Frame(0.035f);   // three cycles of 1.26 s: 1.2 s of clip, then the strike's frame and the reset's

        Assert.Equal(160f, bar.health);
    }

    [Theory]
    [InlineData("Paralysis_Pro", "Paralysis_time", CharacterPosture.Paralysis)]
    [InlineData("LightningPro", "LightningTime", CharacterPosture.Lightning)]
    public void AParalysedOrLightningStruckZombieDoesNotAttack(string chance, string time, CharacterPosture posture)
    {
        Begin();
        Seconds(1.6f);
        MonsterManager.INSTANTIATE.SetPathOpenAll(false, false);
        MonsterAI zombie = Zombies[0];
        BarricadesSingle bar = Scenes.Find("Bar2").GetComponent<BarricadesSingle>();
        // Waits up to 30 s for the attack posture before the 3 s state is given.
        for (int i = 0; i < 60 && zombie.controlState != CharacterPosture.Attack; i++) Seconds(0.5f);
        Hashtable hit = player.GetData();
        hit[chance] = 1f;
        hit[time] = 3f;
        zombie.HurtHandle(hit);
        Seconds(2.5f);

        Assert.Equal(posture, zombie.controlState);
        // 2.5 s into that state the posture holds and Bar2 is still at full 200.
        Assert.Equal(200f, bar.health);
    }

    [Fact]
    public void ADrunkZombieTakesEachHitTimesTheDrunkValue()
    {
        Begin();
        Seconds(1.6f);
        MonsterAI zombie = Zombies[0];
        Hashtable hit = player.GetData();
        // Crit off so each hit is exactly 10; the drunk hit takes 10, and the plain one after it
        // 10 × 2: 100 - 10 - 20 = 70.
        hit["CritPro"] = 0f;
        Hashtable drunk = (Hashtable)hit.Clone();
        drunk["drunkTime"] = 5f;
        drunk["drunkValue"] = 2f;
        zombie.HurtHandle(drunk);
        zombie.HurtHandle(hit);

        Assert.Equal(100f - 10f - 2f * 10f, zombie.character.attributes.currectHelth);
    }

    [Fact]
    public void APoisonedZombieTakesOneTickASecondHoweverOftenPoisoned()
    {
        Begin();
        Seconds(1.6f);
        MonsterAI zombie = Zombies[0];
        Hashtable poison = player.GetData();
        poison["CritPro"] = 0f;
        // No bullet damage, only poison: two poisonings within 0.5 s still give one 10 tick, 100
        // to 90.
        poison["Damage"] = 0f;
        poison["poisoningTime"] = 3f;
        poison["poisoningValue"] = 10f;
        zombie.HurtHandle(poison);
        zombie.HurtHandle(poison);
        Seconds(0.5f);

        Assert.Equal(90f, zombie.character.attributes.currectHelth);
    }

    [Fact]
    public void AZombieWithARebirthComesBackOnceThenDies()
    {
        Begin();
        Seconds(1.6f);
        MonsterAI zombie = Zombies[0];
        zombie.character.attributes.reBirthCount = 1;
        Hashtable hit = player.GetData();
        hit["Damage"] = 500f;
        zombie.HurtHandle(hit);
        Program.Frames(2);
        // One rebirth brings the zombie back at full 100 after 500 damage; the second kill removes
        // it, and the task counts it once.
        Assert.Equal(100f, zombie.character.attributes.currectHelth);
        Assert.Contains(zombie, Zombies);

        zombie.HurtHandle(hit);
        Program.Frames(2);
        Assert.DoesNotContain(zombie, Zombies);
        Assert.Equal(1, GameData.GetInt("ATask3ID3000001"));
    }

    // ---- player damage, states and death ----

    [Theory]
    [InlineData("Dizzy", 990f)]
    [InlineData("Frozen", 990f)]
    [InlineData("Cold", 990f)]
    [InlineData("Calcination", 980f)]
    [InlineData("Lightning", 990f)]
    public void EachStateAZombieCanGiveThePlayer(string state, float healthAfterTwoSeconds)
    {
        Begin();
        Seconds(1.6f);
        Hashtable hit = Zombies[0].GetData();
        hit[state + "Pro"] = 1f;
        hit[state + "Time"] = 4f;
        // CalcinationValue only counts for Calcination, whose two ticks of 5 add 10 to the hit's
        // 10: 980.
        hit["CalcinationValue"] = 5f;
        player.HurtHandle(hit);
        Seconds(2.5f);

        Assert.True(player.character.attributesBonus.isExist(state));
        Assert.Equal(healthAfterTwoSeconds, player.character.attributes.currectHelth);
        Tap(ground);
        // Dizzy, Frozen and Cold stop the player firing; Calcination and Lightning do not.
        Assert.Equal(state == "Dizzy" || state == "Frozen" || state == "Cold", Bullets.Length == 0);
    }

    [Theory]
    [InlineData("dodge", "7000001", 1000f, 100f)]
    [InlineData("rebound", "7000001", 990f, 85f)]
    [InlineData("thorns", "7002001", 2990f, 0f)]
    [InlineData("mending", "7003001", 4000f, 100f)]
    public void DodgeReboundAndTheFences(string rule, string fence, float playerHealth, float zombieHealth)
    {
        Begin(1, 1, "Z1_JQ_LV1", "2001001", fence);
        Seconds(1.6f);
        MonsterAI zombie = Zombies[0];
        // Dodge takes the whole hit, so health stays 1000; rebound 5 costs the player the 10 hit
        // and leaves the zombie at 85.
        if (rule == "dodge") player.character.attributes.missPro = 100f;
        if (rule == "rebound")
        {
            player.tempReboundRate = 1f;
            player.tempReboundValue = 5f;
        }
        player.HurtHandle(zombie.GetData());

        // The fence sets the health: with 7002001 one hit leaves 2990 and thorns kill the zombie;
        // with 7003001 it reads 4000.
        Assert.Equal(playerHealth, player.character.attributes.currectHelth);
        Assert.Equal(zombieHealth, zombie.character.attributes.currectHelth);
    }

    [Fact]
    public void AFencesDefencesTakeOffTheStatesChances()
    {
        Begin(1, 1, "Z1_JQ_LV1", "2001001", "7004001");
        Seconds(1.6f);
        string[] states = { "Dizzy", "Frozen", "Cold", "Calcination" };
        Hashtable hit = Zombies[0].GetData();
        // A 0.2 chance on each of four states over 10 hits, and this fence's defences keep every
        // one from landing.
        foreach (string state in states) hit[state + "Pro"] = 0.2f;
        for (int i = 0; i < 10; i++) player.HurtHandle(hit);

        Assert.DoesNotContain(states, player.character.attributesBonus.isExist);
    }

    [Fact]
    public void DeathComesAfterTheRebirthsAndTheLosePanelRevives()
    {
        Begin();
        Seconds(1.6f);
        Hashtable hit = Zombies[0].GetData();
        hit["Damage"] = 5000f;
        player.character.attributes.reBirthCount = 1;
        // 5000 damage with one rebirth brings the player back at 1000 still in RUN; the second
        // kill ends the game.
        player.HurtHandle(hit);
        Program.Frames(2);
        Assert.Equal(GameState.RUN, GameManager.GAMESTATE);
        Assert.Equal(1000f, player.character.attributes.currectHelth);

        player.HurtHandle(hit);
        Program.Frames(2);
        Assert.Equal(GameState.PLAYERDIE, GameManager.GAMESTATE);
        Assert.True(Scenes.Find("LosePanel").activeSelf);

        // Revive restores RUN and full health, hides LosePanel, and the turret fires again.
        Click("Revive");
        Program.Frames(1);
        Assert.Equal(GameState.RUN, GameManager.GAMESTATE);
        Assert.Equal(1000f, player.character.attributes.currectHelth);
        Assert.False(Scenes.Find("LosePanel").activeSelf);
        Tap(ground);
        Assert.NotEmpty(Bullets);
    }
}
