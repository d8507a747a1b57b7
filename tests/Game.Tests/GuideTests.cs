// Newbie guide: a first run from the title through the guide's three battles and the main menu's
// steps to its end, then the rules it rests on. The guide's dialog advances on a click; steps that point
// somewhere wait for that button.
using System;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Walks a first run through the newbie guide and then the save rules it depends on. NewSave makes
/// a new save, fixes Random's seed at 10 and can record guide progress and gold; Start then enters
/// from the title. Battle plays a guide stage by clicking dialog lines, the buttons the guide
/// points at and Back until main loads, while Follow clicks through a menu step's dialog and then
/// presses its button. Step is newBieGuide.curProgress, which most assertions check; the saved
/// guideCompleteNum decides where a run begins and whether the save is wiped.
/// </summary>
public class GuideTests
{
    static void NewSave(int guideDone, int gold = 0)
    {
        World.NewSave(false);
        UnityEngine.Random.seed = 10;
        // Values of 0 are not written, so the keys keep their new-save values.
        if (guideDone > 0) GameData.SetInt("guideCompleteNum", guideDone);
        if (gold > 0) GameData.SetInt("gold", gold);
    }

    static int Step { get { return newBieGuide.curProgress; } }

    /// <summary>The title's tap: the guide's first battle (or main) through Loading.</summary>
    static void Start()
    {
        FromTheTitle();
        Program.Frames(1);
    }

    /// <summary>Plays a guide battle as a player would: reads each dialog line and clicks it, presses what a
    /// step points at, shoots the zombies, and leaves by Back when the stage is won and the guide points there (steps 11, 28, 69).</summary>
    static void Battle()
    {
        // At most 9000 frames; the loop ends as soon as main is loaded, and the assertion after it
        // fails the run if that never happens.
        for (int i = 0; i < 9000 && Application.loadedLevelName != "main"; i++)
        {
            MonsterAI zombie = MonsterManager.monsterList.FirstOrDefault(z => z && z.collider.enabled);
            // Aims one unit above the first zombie whose collider is on and presses on every other
            // frame.
            if (zombie) Input.mousePosition = Camera.main.WorldToScreenPoint(zombie.transform.position + Vector3.up);
            Input.SetMouseButton(0, zombie && i % 2 == 0);
            // At most one click per frame: the dialog on every tenth frame, otherwise the first of
            // the other targets that is shown.
            if (i % 10 == 0 && Shown("dialog")) UICamera.Click(Scenes.Find("dialog"));
            else if (Shown("step10")) UICamera.Click(Scenes.Find("step10"));
            else if (Shown("guideDirect") && (Step == 62 || Step == 66)) UICamera.Click(Scenes.Find(Step == 62 ? "InvincibleSkill" : "FrostbiteSkill"));
            else if (GameManager.GAMESTATE == GameState.WIN && new[] { 11, 28, 69 }.Contains(Step) && i % 30 == 0) UICamera.Click(Scenes.Find("Back"));
            Program.Frames(1);
        }
        Input.SetMouseButton(0, false);
        Assert.Equal("main", Application.loadedLevelName);
        Program.Frames(1);
    }

    /// <summary>Reads each dialog through, then presses the button the guide points at.</summary>
    static void Follow(params string[] buttons)
    {
        foreach (string b in buttons)
        {
            while (Shown("dialog")) Click("dialog");
            Click(b);
            // Five frames let the guide move to its next step before the next button.
            Program.Frames(5);
        }
    }

    [Fact]
    public void TheGuideLeadsAFirstRunFromTheTitleThroughThreeBattlesAndTheMenusToItsReward()
    {
        NewSave(0);
        Start();
        Assert.Equal("Scene_001_1", Application.loadedLevelName);
        Assert.Equal(1, Step);
        Assert.Equal(GameState.GUIDE, GameManager.GAMESTATE);
        Assert.Equal("Commander, wake up! The dead have reached our base.", Text("dialogText"));
        Battle();

        // Step 12 is the name prompt after the first guide battle.
        Assert.Equal(12, Step);
        Assert.True(Shown("playerName"));
        Scenes.Find("inputText").GetComponent<UILabel>().text = "Commando";
        Click("nameSureBtn");
        Assert.Equal("Commando", GameData.GetString("PlayerName"));
        Assert.Equal("Welcome, Commando! This is our headquarters.", Text("dialogText"));
        Follow("battleBtn");
        Program.Frames(2);
        Assert.Equal(15, Step);
        Battle();

        Assert.Equal(29, Step);
        // Button names are kept exactly as they are in the scene, "mainBacfkBtn" included.
        Follow("skillBtn", "mainBacfkBtn", "weaponBtn", "JQGroup/grid1/weapon1/upGradeBtn");
        Program.Frames(5);
        Follow("weaponDetail/goldUpgradeBtn", "weaponDetail/goldUpgradeBtn", "weaponDetail/closeBtn", "JQGroup/grid1/weapon2/buyBtn",
            "JQGroup/grid1/weapon2", "mainBacfkBtn", "taskBtn", "dailyGetBtn", "mainBacfkBtn", "battleBtn", "level1-1/pass", "beginBtn");
        // Frostbite learned, the first machine gun at level 3 after two gold upgrades, the second
        // one bought and equipped in slot 1, and a daily task taken.
        Assert.Equal(1, GameData.GetInt("Frostbite"));
        Assert.Equal(3, GameData.GetInt("Z1_JQ_LV1Level"));
        Assert.Equal("Z1_JQ_LV2", GameData.GetString("equipBar1Name"));
        Assert.Equal(2, GameData.GetInt("dailyTaskNum"));
        Program.Frames(2);
        Assert.Equal(57, Step);
        Battle();

        Assert.Equal(70, Step);
        Follow("achieveBtn");
        // The First Blood achievement's reward button is found through its title label.
        UILabel firstBlood = UnityEngine.Object.FindObjectsOfType<UILabel>().Single(l => l.name == "achieveTitle" && l.text == "First Blood");
        Assert.True(UICamera.Click(firstBlood.transform.parent.Find("rightAward/getRewardBtn").gameObject));
        Follow("mainBacfkBtn", "battleBtn");
        // The end of the guide leaves progress one past baseGuideNum, saves baseGuideNum and shows
        // the reward tip.
        Assert.Equal(newBieGuide.baseGuideNum + 1, Step);
        Assert.Equal(newBieGuide.baseGuideNum, GameData.GetInt("guideCompleteNum"));
        Assert.True(Shown("guideRewardTips"));
        Assert.Empty(Engine.Errors);
    }

    // ---- the rules the guide rests on ----

    [Fact]
    public void TheTitleStartsAnUnfinishedGuideAgainFromAFreshSaveAndKeepsAFinishedOne()
    {
        // Progress 28 is unfinished, so the title wipes the save and restarts the guide from step
        // 1.
        NewSave(guideDone: 28, gold: 500);
        GameData.SetString("PlayerName", "Bob");
        GameData.SetString("equipBar1Name", "Z1_JQ_LV2");
        Start();
        Assert.Equal(0, GameData.GetInt("guideCompleteNum"));
        Assert.Equal(88888, GameData.GetInt("gold"));   // the wipe, then Money's seed of a new save
        Assert.False(GameData.HasKey("PlayerName"));
        Assert.Equal("Z1_JQ_LV1", GameData.GetString("equipBar1Name"));
        Assert.Equal("Scene_001_1", Application.loadedLevelName);
        Assert.Equal(1, Step);

        // With 76 recorded, the save is kept, gold stays 500 and the title goes straight to main.
        NewSave(guideDone: 76, gold: 500);
        Start();
        Assert.Equal(500, GameData.GetInt("gold"));
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void TheNamePromptRefusesANameOfNineCharactersWithARedHint()
    {
        // Progress 11 boots main at the name prompt.
        NewSave(guideDone: 11);
        Program.Boot("main");
        Program.Frames(1);
        Assert.True(Shown("playerName"));
        // "Commander" has nine characters, so it is refused: the step stays 12 and no name is
        // saved.
        Scenes.Find("inputText").GetComponent<UILabel>().text = "Commander";
        Click("nameSureBtn");
        Assert.Equal(12, Step);
        Assert.Equal("", GameData.GetString("PlayerName"));
        // The hint's red component starts near 0.773 and is near 0.463 95 frames later.
        Assert.Equal(0.77254903f, Scenes.Find("nameErrorTips").GetComponent<UILabel>().color.r, 3);
        Program.Frames(95);
        Assert.Equal(0.4627451f, Scenes.Find("nameErrorTips").GetComponent<UILabel>().color.r, 3);
    }

    [Fact]
    public void SkippingTheGuideGoesToMainWhereANameEndsItWithTheSkillsLearned()
    {
        NewSave(0);
        Start();
        // Skip, then confirm in the guide tips to leave for main, with 300 gold.
        Click("skipBtn");
        Click("guideTipsQuitBtn");
        Program.Frames(6);
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Equal(300, GameData.GetInt("gold"));
        Assert.True(Shown("playerName"));
        Assert.False(Shown("dialog"));
        Scenes.Find("inputText").GetComponent<UILabel>().text = "Ann";
        // Naming ends the guide as finishing it would, and sets all four skills to 1 and
        // isGuideOver.
        Click("nameSureBtn");
        Assert.Equal(newBieGuide.baseGuideNum + 1, Step);
        Assert.Equal(newBieGuide.baseGuideNum, GameData.GetInt("guideCompleteNum"));
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "Frostbite", "NBomb", "Lighting", "Invincible" }.Select(GameData.GetInt));
        Assert.False(Shown("playerName"));
        Assert.False(Shown("guideRewardTips"));
        Assert.True(GameData.GetBool("isGuideOver"));
    }

    [Fact]
    public void TheRewardAtTheGuidesEndSetsTheBalanceOnce()
    {
        // Balances of 500 gold and 20 diamonds before the reward.
        NewSave(guideDone: 76, gold: 500);
        GameData.SetInt("diamond", 20);
        Program.Boot("main");
        Program.Frames(1);
        Assert.True(Shown("guideRewardTips"));
        Click("guideRewardGet");
        // The reward sets gold to 3000 and diamonds to 0, replacing both balances rather than
        // adding to them, and the label shows the new gold.
        Assert.Equal(3000, GameData.GetInt("gold"));
        Assert.Equal(0, GameData.GetInt("diamond"));
        Assert.Equal("3000", Text("goldText"));
        Assert.False(Shown("guideRewardTips"));
        Assert.True(GameData.GetBool("getGuideReward"));
        // After a reboot the tip stays hidden because getGuideReward is saved.
        Program.Boot("main");
        Program.Frames(1);
        Assert.False(Shown("guideRewardTips"));
    }
}
