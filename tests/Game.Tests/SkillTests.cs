// Weapon skill, HUD skills and props, changing weapon. Each test starts on stage 1-1 as Begin
// does, for a player past the guide with the default weapons, Frostbite and Invincible learned (unless
// said) and Invincible props in the bag; then kills, places zombies and clicks the HUD's buttons.
using System;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;

public class SkillTests
{
    /// <summary>
    /// The player on stage 1-1, set by Begin at the start of each test.
    /// </summary>
    Player player;

    /// <summary>
    /// Puts the four default weapons on the equip bar with 10000 gold. learned sets or clears both
    /// HUD skills, and props is the saved Invincible count. The frame afterward lets the HUD set
    /// itself up before the first click.
    /// </summary>
    void Begin(bool learned = true, int props = 1, string weapon = "Z1_JQ_LV1", string weaponID = "2001001")
    {
        player = Battle(1, 1, 14, ("equipBar1Name", weapon), ("equipBar1ID", weaponID), ("equipBar2Name", "Z1_SD_LV1"), ("equipBar2ID", "2021001"),
            ("equipBar3Name", "Z1_DCP_LV1"), ("equipBar3ID", "2031001"), ("equipBar4Name", "Z1_HP_LV1"), ("equipBar4ID", "2011001"), ("gold", 10000),
            ("Frostbite", learned ? 1 : 0), ("Invincible", learned ? 1 : 0), ("InvinciblePropNum", props)).GetComponent<Player>();
        Program.Frames(1);
    }

    /// <summary>
    /// Takes the place of World's Click here: it reports whether UICamera took the click, so tests
    /// can assert that a locked or empty button refuses. It then runs one frame so the click's
    /// effects land.
    /// </summary>
    static bool Click(string name)
    {
        bool taken = UICamera.Click(Scenes.Find(name));
        Program.Frames(1);
        return taken;
    }


    /// <summary>A zombie standing at (x, z) (it steps half a metre toward the turret), the stage's own held back.
    /// The dog is one that hits wake.</summary>
    static MonsterAI Zombie(float x, float z, string name = "Z1_zombie_Common")
    {
        // Closing every path stops the stage's spawner, so the only monsters are the ones this
        // helper places.
        MonsterManager.INSTANTIATE.SetPathOpenAll(false, false);
        Vector3 at = new Vector3(x, 0f, z);
        MonsterAI zombie = MonsterManager.INSTANTIATE.InstantiateZombie(name, -1, at).GetComponent<MonsterAI>();
        SinglePath stay = new SinglePath { moveType = MoveType.Move_Path };
        stay.path.Add(new SinglePathNode(at, 0f));
        // Vector3.back points along -z, so a zombie placed at (0, 12) ends its path at (0, 0,
        // 11.5).
        stay.path.Add(new SinglePathNode(at + 0.5f * Vector3.back, 0f));
        zombie.SetPath(stay, MonsterManager.PlayerPosition);
        return zombie;
    }

    /// <summary>
    /// A zombie counts as hurt while its current health is below its full Health. One healed back
    /// to full would read as unhurt.
    /// </summary>
    static bool Hurt(MonsterAI zombie) { return zombie.character.attributes.currectHelth < zombie.character.attributesImplementor.Health; }

    [Fact]
    public void KillsFillTheWeaponsEnergyAndTheSkillButtonSpendsItOnTheSkill()
    {
        Begin();
        // With no energy the button still takes the click, but the time scale stays at 1, so no
        // skill ran.
        Assert.True(Click("WeaponSkill"));
        Assert.Equal(1f, Time.timeScale);

        var seen = new System.Collections.Generic.HashSet<MonsterAI>();
        // Aims one metre above the first zombie whose collider is on and holds fire until the
        // energy reaches the cost. The loop is capped at 120 seconds of game time.
        while (player.weapon.energy < player.weapon.costEnergy && Time.time < 120f)
        {
            // Every monster ever listed is remembered, so kills can be counted later as those that
            // have left the list.
            seen.UnionWith(MonsterManager.monsterList);
            MonsterAI zombie = MonsterManager.monsterList.FirstOrDefault(z => z.collider.enabled);
            if (zombie) Input.mousePosition = Camera.main.WorldToScreenPoint(zombie.transform.position + Vector3.up);
            // A Unity object converts to bool, so the button is held only while there is a target.
            Input.SetMouseButton(0, zombie);
            Program.Frames(1);
        }
        Input.SetMouseButton(0, false);
        int kills = seen.Count(z => !MonsterManager.monsterList.Contains(z));
        // Each kill gives 5 energy. For example, 18 kills give 90.
        Assert.Equal(5 * kills, player.weapon.energy);

        MonsterAI inside = Zombie(0f, 12f, "Z1_zombie_Dog"), outside = Zombie(6f, 12f);
        // Clicking through UICamera directly, with no frame after it, lets the energy be read
        // before any frame runs. The skill takes 90, so 18 kills leave 0.
        Assert.True(UICamera.Click(Scenes.Find("WeaponSkill")));
        Assert.Equal(5 * kills - 90, player.weapon.energy);
        Program.Frames(1);
        // The skill slows time to 0.2, and it is back to 1 after 3 seconds.
        Assert.Equal(0.2f, Time.timeScale);
        Seconds(3f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Hurt(inside));
        Assert.False(Hurt(outside));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachWeaponKindsSkillHitsTheZombiesInItsAreaAndNotThoseOutside()
    {
        Begin();
        // For each weapon: its button, the prefix of its name, the spots its skill must hit, and
        // the spots it must miss.
        var kinds = new[]
        {
            ("Weapon1", "Z1_JQ_LV1", new[] { (0f, 7f), (2f, 15f) }, new[] { (5f, 10f), (0f, 5f) }),
            ("Weapon2", "Z1_SD_LV1", new[] { (0f, 9f), (3f, 8f) }, new[] { (0f, 12f), (6f, 5f) }),
            ("Weapon3", "Z1_DCP_LV1", new[] { (0f, 9f), (-1.5f, 12f) }, new[] { (0f, 6f), (5f, 10f) }),
            ("Weapon4", "Z1_HP_LV1", new[] { (1.5f, 2f) }, new[] { (0f, 9f), (-4f, 2f) }),
        };
        foreach (var (button, weapon, ins, outs) in kinds)
        {
            Assert.True(Click(button));
            Assert.StartsWith(weapon, player.weapon.name);
            player.weapon.energy = player.weapon.costEnergy;
            MonsterAI[] inside = ins.Select(p => Zombie(p.Item1, p.Item2)).ToArray();
            MonsterAI[] outside = outs.Select(p => Zombie(p.Item1, p.Item2)).ToArray();
            Assert.True(Click("WeaponSkill"));
            Seconds(5f);
            Assert.All(inside, z => Assert.True(Hurt(z), weapon + " misses " + z.transform.position));
            Assert.All(outside, z => Assert.False(Hurt(z), weapon + " hits " + z.transform.position));
            // The missed zombies are removed from the manager and destroyed, so they do not count
            // in the next weapon's checks.
            foreach (MonsterAI z in outside)
            {
                MonsterManager.Remove(z);
                UnityEngine.Object.Destroy(z.gameObject);
            }
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TheTortoiseShellShieldsThePlayerForItsTimeAndAnInvinciblePropOnItForItsOwn()
    {
        // The Z1_JQ_LV6 weapon with this ID is the one whose skill creates a TortoiseSkill, and
        // two props let Invincible be used twice.
        Begin(props: 2, weapon: "Z1_JQ_LV6", weaponID: "2006001");
        player.weapon.energy = player.weapon.costEnergy;
        Assert.True(Click("WeaponSkill"));
        Seconds(3f);
        Assert.True(player.attributesBonus.attributesSummary.isDamageImmune);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<TortoiseSkill>());
        Assert.True(Click("InvincibleSkill"));
        // Eight seconds after the shell started it is gone, but the prop used during it still
        // keeps the player immune.
        Seconds(5f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<TortoiseSkill>());
        Assert.True(player.attributesBonus.attributesSummary.isDamageImmune);
        Seconds(5.5f);
        // 10.5 seconds after the prop was used the immunity has ended, and the second prop can
        // still be used.
        Assert.False(player.attributesBonus.attributesSummary.isDamageImmune);
        Assert.True(Click("InvincibleSkill"));
    }

    [Fact]
    public void FrostbiteCoolsDownOrRefreshesEarlyAndFreezesTheZombiesInItsRange()
    {
        Begin();
        FrostbiteSkill frost = Scenes.Find("FrostbiteSkill").GetComponent<FrostbiteSkill>();
        // Frostbite starts on cooldown, and its label shows the time left one frame in.
        Assert.False(Click("FrostbiteSkill"));
        Assert.Equal("29.9 s", Text("FrostbiteSkill/Time"));
        // With refresh_rate at 1 the cooldown ends between 4.9 and 5.1 seconds later, well before
        // the 29.9 shown.
        frost.refresh_rate = 1f;
        Seconds(4.9f);
        Assert.False(Click("FrostbiteSkill"));
        Seconds(0.2f);

        MonsterAI inside = Zombie(0f, 12f), outside = Zombie(10f, 12f);
        Assert.True(Click("FrostbiteSkill"));
        // The click hurts the zombie 12 metres ahead at once, but not the one 10 metres to the
        // side.
        Assert.True(Hurt(inside));
        Assert.False(Hurt(outside));
        // With refresh_rate at 0 the full cooldown runs: it is not ready after 29.5 seconds and is
        // ready by 30.1.
        frost.refresh_rate = 0f;
        Seconds(29.5f);
        Assert.False(Click("FrostbiteSkill"));
        Seconds(0.6f);
        Assert.True(Click("FrostbiteSkill"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void InvincibleSpendsAPropAndMakesThePlayerImmuneForItsTime()
    {
        Begin(props: 2);
        MonsterAI zombie = Zombie(0f, 12f);
        Seconds(1.1f);
        // The label shows the two props from the save.
        Assert.Equal("x 2", Text("InvincibleSkill/Num"));
        // Using the skill takes one prop from both the label and the saved count.
        Assert.True(Click("InvincibleSkill"));
        Assert.Equal("x 1", Text("InvincibleSkill/Num"));
        Assert.Equal(1, GameData.GetInt("InvinciblePropNum"));
        float health = player.attributes.currectHelth;
        player.GetComponent<PlayerAIA>().HurtHandle(zombie.GetData());
        // A hit from the zombie's own data changes nothing while the player is immune.
        Assert.Equal(health, player.attributes.currectHelth);

        // 10.2 seconds later the immunity has run out, so the same hit now costs health.
        Seconds(10.2f);
        player.GetComponent<PlayerAIA>().HurtHandle(zombie.GetData());
        Assert.True(player.attributes.currectHelth < health);
        Assert.True(Click("InvincibleSkill"));
        Assert.Equal("x 0", Text("InvincibleSkill/Num"));
        Seconds(10.2f);
        Assert.False(player.attributesBonus.attributesSummary.isDamageImmune);
        // With no props left, the button refuses.
        Assert.False(Click("InvincibleSkill"));
    }

    [Fact]
    public void ASkillNotLearnedStaysLocked()
    {
        Begin(learned: false);
        // 31 seconds is past any cooldown, so only the unlearned state can keep the buttons
        // refusing.
        Seconds(31f);
        foreach (string skill in new[] { "FrostbiteSkill", "InvincibleSkill" })
        {
            Assert.True(Scenes.Find(skill + "/Suo").activeSelf);
            Assert.False(Click(skill));
        }
        // The count reads x 0 even though Begin puts one prop in the bag.
        Assert.Equal("x 0", Text("InvincibleSkill/Num"));
    }
}
