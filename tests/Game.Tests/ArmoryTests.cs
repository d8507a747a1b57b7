// The armory: the main menu's armory page from the scene play/ builds, then clicks and frames.
using System;
using System.Globalization;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Each test opens the armory through Armory, clicks widgets by scene path, then checks the values
/// saved in GameData and what the page shows.
/// </summary>
public class ArmoryTests
{
    /// <summary>
    /// A new save with the guide behind the player; the title screen (it equips the default gear), the values
    /// saved, a tap through Loading to the main menu, the armory opened.
    /// </summary>
    static void Armory(params (string key, object value)[] saved)
    {
        TitleToMain(saved);
        Click("weaponBtn");
    }

    [Fact]
    public void ABoughtWeaponIsEquippedAndUpgradedWithGoldAndDiamondsAndKept()
    {
        Armory(("PlayerLevel", 4), ("gold", 5000), ("diamond", 10));
        // Single fails unless exactly one Z1_ clone exists; it carries no Weapon, so it is a
        // display model only.
        GameObject showcase = Engine.Roots().Single(g => g.name.StartsWith("Z1_") && g.name.EndsWith("(Clone)"));
        Assert.Null(showcase.GetComponent<Weapon>());

        // Choosing slot 2 swaps the grid to SDGroup and hides slot 1's JQGroup.
        Click("equipBar2");
        Assert.False(Shown("JQGroup"));
        Assert.Equal("4000", Text("SDGroup/grid1/weapon2/buyBtn/value"));
        Click("SDGroup/grid1/weapon2/buyBtn");
        Assert.Equal(1000, GameData.GetInt("gold"));
        // Tapping the bought cell equips it in slot 2; the weapon held there before drops to state
        // 1, owned but not equipped.
        Click("SDGroup/grid1/weapon2");
        Assert.Equal("Z1_SD_LV2", GameData.GetString("equipBar2Name"));
        Assert.Equal(1, GameData.GetInt("Z1_SD_LV1State"));

        Click("SDGroup/grid1/weapon2/upGradeBtn");
        Click("weaponDetail/goldUpgradeBtn");
        Click("weaponDetail/diamondUpgradeBtn");
        // Worked balance: the 4000 buy left 1000 gold; one gold upgrade takes it to 800 and one
        // diamond upgrade takes diamonds from 10 to 2, level 1 to 3.
        Assert.Equal(800, GameData.GetInt("gold"));
        Assert.Equal(2, GameData.GetInt("diamond"));
        Assert.Equal("3", Text("weaponDetail/curLevel"));
        Assert.Equal("weaponType2Icon", Scenes.Find("weaponDetail/typeSprite").GetComponent<UISprite>().spriteName);
        // The slot's ID follows the level: 2022001 at level 1, as the empty-slot buy saves, and
        // 2022003 here at level 3.
        Assert.Equal("2022003", GameData.GetString("equipBar2ID"));
        Click("weaponDetail/closeBtn");

        Click("equipBar5");
        Click("FenceGroup/grid1/weapon1/upGradeBtn");
        Click("fenceDetail/coinUpgradeBtn");
        Assert.Equal("2", Text("fenceDetail/curLevel"));
        Assert.Equal("7000002", GameData.GetString("equipBar5ID"));
        Assert.Empty(Engine.Errors);

        // Booting main again rebuilds the page from saved values, so the level and the corner mark
        // moving to weapon2 prove both were kept.
        Program.Boot("main");
        Program.Frames(1);
        Click("weaponBtn");
        Click("equipBar2");
        Assert.Equal("3", Text("SDGroup/grid1/weapon2/levelInfo/value"));
        Assert.True(Shown("SDGroup/grid1/weapon2/cornerMark"));
        Assert.False(Shown("SDGroup/grid1/weapon1/cornerMark"));
    }

    // ---- the rules the armory rests on ----

    [Fact]
    public void AShortBalanceRefusesABuyOrAnUpgradeAndOpensTheShop()
    {
        Armory(("PlayerLevel", 3), ("gold", 3000));
        // 3000 gold is short of the price, so the label is red before any click.
        Assert.Equal(Color.red, Scenes.Find("JQGroup/grid1/weapon2/buyBtn/value").GetComponent<UILabel>().color);
        Click("JQGroup/grid1/weapon2/buyBtn");
        Assert.Equal(0, GameData.GetInt("Z1_JQ_LV2State"));
        Assert.Equal(3000, GameData.GetInt("gold"));
        Assert.True(Shown("shopPanel"));
        Click("shopCloseBtn");

        Click("JQGroup/grid1/weapon1/upGradeBtn");
        // No diamonds were saved, so this upgrade is refused like the buy: the level stays 1 and
        // the shop opens.
        Click("weaponDetail/diamondUpgradeBtn");
        Assert.Equal(1, GameData.GetInt("Z1_JQ_LV1Level"));
        Assert.True(Shown("shopPanel"));
    }

    [Fact]
    public void AWeaponStaysLockedUntilThePlayerLevelAllowsIt()
    {
        Armory();
        Assert.Equal("Unlock at level 3", Text("JQGroup/grid1/weapon2/lock/Label"));
        Assert.False(Shown("JQGroup/grid1/weapon2/buyBtn"));
        // Reopening the armory shows the new PlayerLevel: at 3, weapon2 unlocks while weapon3
        // stays at state -1.
        GameData.SetInt("PlayerLevel", 3);
        Click("mainBacfkBtn");
        Click("weaponBtn");
        Assert.False(Shown("JQGroup/grid1/weapon2/lock"));
        Assert.True(Shown("JQGroup/grid1/weapon2/buyBtn"));
        Assert.Equal(-1, GameData.GetInt("Z1_JQ_LV3State"));
    }

    [Fact]
    public void AWeaponAtTheTopLevelOffersNoUpgrade()
    {
        // At level 15 the button reads View, the detail shows levelFull, and UICamera.Click
        // returns false, so the level stays 15.
        Armory(("Z1_JQ_LV1Level", 15), ("gold", 5000));
        Assert.Equal("View", Text("JQGroup/grid1/weapon1/upGradeBtn/Label"));
        Click("JQGroup/grid1/weapon1/upGradeBtn");
        Assert.True(Shown("weaponDetail/levelFull"));
        Assert.False(UICamera.Click(Scenes.Find("weaponDetail/goldUpgradeBtn")));
        Assert.Equal(15, GameData.GetInt("Z1_JQ_LV1Level"));
    }

    [Fact]
    public void ABuyIntoAnEmptySlotEquipsIt()
    {
        // An empty equipBar2Name leaves slot 2 empty, so the buy alone equips the new weapon:
        // state 2 and level 1's ID.
        Armory(("PlayerLevel", 4), ("gold", 5000), ("equipBar2Name", ""), ("Z1_SD_LV1State", 1));
        Click("equipBar2");
        Click("SDGroup/grid1/weapon2/buyBtn");
        Assert.Equal("Z1_SD_LV2", GameData.GetString("equipBar2Name"));
        Assert.Equal("2022001", GameData.GetString("equipBar2ID"));
        Assert.Equal(2, GameData.GetInt("Z1_SD_LV2State"));
        Assert.True(Shown("SDGroup/grid1/weapon2/cornerMark"));
    }

    [Fact]
    public void ADeviceThatWritesDecimalsWithACommaReadsTheDataFilesDecimalsAsWritten()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture changes for this thread and is restored in finally; the data file's 0.1 must
        // still parse and show as 0,1.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            Armory();
            Click("JQGroup/grid1/weapon1/upGradeBtn");
            Assert.Equal("0,1", Text("weaponDetail/fireSpeed"));   // attack_frequency 0.1
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
