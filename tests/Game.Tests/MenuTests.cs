// Title, loading and main menu: each test starts from the scene play/ builds, then taps, clicks and frames.
using System;
using System.IO;
using IOPath = System.IO.Path;
using Play;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Each test boots or reloads a scene through Program, drives it with Input or the helpers imported
/// from World, and then checks the save through GameData or the scene through the labels, panels
/// and sprites it finds by path.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// The key is held for one frame and then released for one frame. Without the frame after the
    /// release, two Key calls in a row would leave no frame with the key up, so the second press
    /// would not read as a new one.
    /// </summary>
    static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        Program.Frames(1);
        Input.SetKey(key, false);
        Program.Frames(1);
    }

    /// <summary>
    /// Reads the sprite name of the UISprite found at a scene path. If the object or the component
    /// is missing, this throws an exception instead of failing an assert.
    /// </summary>
    static string Sprite(string path) { return Scenes.Find(path).GetComponent<UISprite>().spriteName; }

    [Fact]
    public void TitleEquipsTheDefaultGearOnAFirstRunAndATapHeadsForTheFirstBattle()
    {
        NewSave(false);
        Program.Boot("Login");
        Program.Frames(1);
        // One frame on Login is enough for the default gear, fence and upgrade values to be in the
        // save, so these asserts read them straight back.
        Assert.Equal("Z1_JQ_LV1", GameData.GetString("equipBar1Name"));
        Assert.Equal("7000001", GameData.GetString("equipBar5ID"));
        Assert.Equal(2, GameData.GetInt("Z1_Fence1State"));
        Assert.Equal(1, GameData.GetInt("Z1_HP_LV1Level"));
        // The button is left down. A single frame is then enough to switch to the Loading scene
        // with the first stage as its target.
        Input.SetMouseButton(0, true);
        Program.Frames(1);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Scene_001_1", LoadingEvent.toScenceName);
    }

    [Fact]
    public void LoadingShowsATipAndLoadsTheMainMenu()
    {
        NewSave();
        Program.Boot("Login");
        // The button is released right after the tap frame, so it is no longer held during the
        // loading frames.
        Input.SetMouseButton(0, true);
        Program.Frames(1);
        Input.SetMouseButton(0, false);
        UILabel tip = Scenes.Find("tipsText").GetComponent<UILabel>();
        UIProgressBar bar = Scenes.Find("progress").GetComponent<UIProgressBar>();
        // After two frames the load is partway through: a tip is showing and the bar lies strictly
        // inside 0.3 to 0.9, so a bar stuck at its start or already full fails.
        Program.Frames(2);
        Assert.NotEmpty(tip.text);
        Assert.InRange(bar.value, 0.3f, 0.9f);
        Program.Frames(3);
        // After three more frames the main scene is loaded. The tip must be the text of some
        // element in LoadingTips.xml, which is checked by finding it between a closing '>' and an
        // opening '</'.
        Assert.Contains(">" + tip.text + "</", File.ReadAllText(IOPath.Combine(Engine.ResourcesPath, "XmlData/NPCDialog/LoadingTips.xml")));
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PageButtonsOpenTheirPageWithItsTitleAndBackCloses()
    {
        MainMenu();
        // Each of these buttons switches the shared page label to its title and shows its panel.
        // The back button must restore "Main menu" and hide that panel before the next button is
        // tried.
        foreach (var (button, panel, title) in new[] { ("battleBtn", "battlePanel", "Battle"), ("weaponBtn", "weaponPanel", "Armory"),
            ("skillBtn", "skillPanel", "Skills"), ("taskBtn", "taskPanel", "Task"), ("achieveBtn", "achievePanel", "Achievements") })
        {
            Click(button);
            Assert.Equal(title, Text("pageLabel"));
            Assert.True(Shown(panel));
            Click("mainBacfkBtn");
            Assert.Equal("Main menu", Text("pageLabel"));
            Assert.False(Shown(panel));
        }
        // The shop and settings panels are not pages. Each has its own close button and leaves the
        // page label alone.
        foreach (var (open, panel, close) in new[] { ("shopBtn", "shopPanel", "shopCloseBtn"), ("settingBtn", "settingPanel", "closeBtn") })
        {
            Click(open);
            Assert.True(Shown(panel));
            Click(close);
            Assert.False(Shown(panel));
        }
        Click("activeBtn");
        Assert.True(Shown("activePanel"));
    }

    [Fact]
    public void ProfileStartsAtLevelOneAndExperienceRaisesLevelsByTheTable()
    {
        MainMenu();
        Assert.Equal("1", Text("playerLevelShow"));
        // In these per-stage keys, -1 marks a locked stage and 0 marks an open one.
        // AClearedStageOpensTheNext shows 1-2 going from locked to 0 once 1-1 is set to 1.
        Assert.Equal(0, GameData.GetInt("BigLevel1SmallLevel1"));
        Assert.Equal(-1, GameData.GetInt("BigLevel6SmallLevel7"));
        // 49 experience keeps level 1 and one more reaches level 2, so level 2 takes 50 in total.
        // Another 150 (200 in all) lands on level 4, and the menu label follows without a reload.
        PlayerManager.instance.experienceAdd(49);
        Assert.Equal(1, GameData.GetInt("PlayerLevel"));
        PlayerManager.instance.experienceAdd(1);
        Assert.Equal(2, GameData.GetInt("PlayerLevel"));
        PlayerManager.instance.experienceAdd(150);
        Assert.Equal(4, GameData.GetInt("PlayerLevel"));
        Assert.Equal("4", Text("playerLevelShow"));
    }

    [Fact]
    public void WalletAddsAndSpendsAndShowsTheBalances()
    {
        MainMenu(("gold", 1000));
        Assert.Equal("1000", Text("goldText"));
        // GoldAdd and DiamondAdd return 1 when the change is applied. ShopMailTests shows -1 when
        // the balance is short.
        Assert.Equal(1, Money.Instance.GoldAdd(-300));
        Assert.Equal(1, Money.Instance.DiamondAdd(50));
        // The labels refresh at once: 1000 - 300 = 700 gold, and 0 + 50 = 50 diamonds.
        Assert.Equal("700", Text("goldText"));
        Assert.Equal("50", Text("diamondText"));
    }

    [Fact]
    public void ASelectedStageShowsItsDetailsAndBeginLoadsIt()
    {
        MainMenu();
        Click("battleBtn");
        Click("map1/level1-1/pass");
        Assert.Equal("Suburb 1", Text("placeShow"));
        Assert.Equal("40", Text("expText"));
        Assert.Equal("100", Text("rewardText"));
        Assert.Equal("Clear the stage", Text("levelTaskText1"));
        // Begin stores the chosen stage as BigLevel 1 and SmallLevel 1. It then goes through
        // Loading to Scene_001_1, the same target the first tap on the title uses.
        Click("beginBtn");
        Assert.Equal(1, GameData.GetInt("BigLevel"));
        Assert.Equal(1, GameData.GetInt("SmallLevel"));
        Assert.Equal("Scene_001_1", LoadingEvent.toScenceName);
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void MusicAndSoundSwitchesAreSavedObeyedAndKept()
    {
        MainMenu();
        Assert.True(AudioManager.Instance.IsPlayingName("Z1_Main_bgmusic_01"));
        Click("settingBtn");
        Assert.Equal("switchOn", Sprite("music"));
        // Both switches turn off in one pass. The saved flags and the playing AudioSource must
        // both follow.
        Click("musicBtn");
        Click("soundBtn");
        Assert.False(GameData.GetBool("Music"));
        Assert.False(GameData.GetBool("Sound"));
        Assert.False(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);

        // Rebooting main checks that the saved switches are obeyed on load: the music stays silent
        // and the sound switch still shows off.
        Program.Boot("main");
        Program.Frames(1);
        Assert.False(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);
        Click("settingBtn");
        Assert.Equal("switchOff", Sprite("sound"));
        Click("musicBtn");
        Assert.True(AudioManager.Instance.IsPlayingName("Z1_Main_bgmusic_01"));
    }

    // ---- the rules the menus rest on ----

    [Fact]
    public void ANewLevelShowsWhatItUnlocksOnce()
    {
        // A saved level above prePlayerLevel makes the menu show what the new level unlocks. Only
        // one unlock is listed here, so the second tip title stays hidden.
        MainMenu(("PlayerLevel", 3), ("prePlayerLevel", 2));
        Assert.True(Shown("levelUpTipsPanel"));
        Assert.Equal("Z1_JQ_LV2", Text("tips1"));
        Assert.False(Shown("tipsTitle2"));
        Click("levelUpTipsClose");
        // After closing the tips, a reload must not show them again.
        Program.Boot("main");
        Assert.False(Shown("levelUpTipsPanel"));
    }

    /// <summary>
    /// The quit panel's name differs in case between the Login and main scenes, so each scene
    /// passes its own name.
    /// </summary>
    [Theory]
    [InlineData("Login", "QuitPanel")]
    [InlineData("main", "quitPanel")]
    public void EscapeOpensTheQuitDialogAndASecondEscapeClosesIt(string scene, string panel)
    {
        NewSave();
        Program.Boot(scene);
        Key(KeyCode.Escape);
        Assert.True(Shown(panel));
        Key(KeyCode.Escape);
        // Ten frames let the second Escape finish hiding the panel before the check.
        Program.Frames(10);
        Assert.False(Shown(panel));
        // A third Escape opens the dialog again, and its confirm button must ask the engine to
        // quit.
        Key(KeyCode.Escape);
        Click("quitSureBtn");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void AClearedStageOpensTheNextAndALockedStageCannotBeSelected()
    {
        MainMenu();
        GameData.SetInt("BigLevel1SmallLevel1", 1);
        GameData.SetInt("Big1Small1Star", 2);
        // The menu is reloaded so it reads the stage values written just above.
        Program.Boot("main");
        Click("battleBtn");
        Assert.Equal(0, GameData.GetInt("BigLevel1SmallLevel2"));
        // Two stars are saved, so star2 is yellow and star3 is black.
        Assert.Equal("yellowStar", Sprite("map1/level1-1/stars/star2"));
        Assert.Equal("blackStar", Sprite("map1/level1-1/stars/star3"));
        // UICamera.Click returns false because locked stage 1-3 does not take the click. Stage
        // 1-2, opened by clearing 1-1, does take it.
        Assert.False(UICamera.Click(Scenes.Find("map1/level1-3/pass")));
        Click("map1/level1-2/pass");
        Assert.Equal("Suburb 2", Text("placeShow"));
    }
}
