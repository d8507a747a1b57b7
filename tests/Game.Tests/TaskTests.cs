// Daily tasks, the money-task chain, achievements and the statistics behind them: the main
// menu's task and achievement pages from the scene play/ builds, then clicks and frames.
using System;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;

public class TaskTests
{
    /// <summary>
    /// Unlike World.Click, this neither asserts nor runs a frame, so a test can check that a click
    /// is refused without failing on it.
    /// </summary>
    static bool Clickable(string path) { return UICamera.Click(Scenes.Find(path)); }

    [Fact]
    public void ADailyTaskDoneByBuyingIsClaimedOnceAndTheNextTaskComesUp()
    {
        // The title path runs through Loading into main, so the task page is built from the real
        // way in.
        TitleToMain(("PlayerLevel", 4), ("gold", 5000));
        GameData.SetInt("dailyTask1", 6);   // today's first task: "Spend 1000 gold"
        Click("weaponBtn");
        Click("equipBar2");
        // Gold falls from 5000 to 1000 (the claim below leaves 1000 + 300), so the label's
        // 1000/1000 shows progress held at the target rather than the full amount spent.
        Click("SDGroup/grid1/weapon2/buyBtn");
        Click("mainBacfkBtn");

        Click("taskBtn");
        Assert.Equal("Spend 1000 gold", Text("dailyDes"));
        Assert.Equal("1000/1000", Text("dailyCur"));
        Assert.Equal("x300", Text("dailyRewardNum1"));
        Assert.Equal("x50", Text("dailyRewardNum3"));
        Click("dailyGetBtn");
        Assert.Equal(1000 + 300, GameData.GetInt("gold"));
        Assert.Equal(50, GameData.GetInt("playerExperience"));
        // After the claim the page moves on to the second of the day's four tasks, and its
        // progress starts from 0.
        Assert.Equal("(2/4)", Text("dailyNum"));
        Assert.StartsWith("0/", Text("dailyCur"));
        Assert.Equal("buttonGray", Scenes.Find("dailyGetBtnBG").GetComponent<UISprite>().spriteName);
        // The gray sprite and the refused click, with gold still at 1300 below, show that the
        // reward cannot be paid a second time.
        Assert.False(Clickable("dailyGetBtn"));
        Assert.Equal(1300, GameData.GetInt("gold"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UpgradesShowOnTheAchievementPageWhereACompleteOneIsClaimed()
    {
        TitleToMain(("gold", 3000));
        Click("weaponBtn");
        Click("JQGroup/grid1/weapon1/upGradeBtn");
        // Four upgrades cost 1000 gold in all (3000 to 2000); from them the page reads 5/5 for the
        // first tier and 5/10 for the next.
        for (int i = 0; i < 4; i++) Click("weaponDetail/goldUpgradeBtn");
        Click("weaponDetail/closeBtn");
        Click("mainBacfkBtn");
        Assert.Equal(2000, GameData.GetInt("gold"));
        Assert.True(Shown("achieveNew"));

        Click("achieveBtn");
        Assert.True(Shown("tabSelect4/new"));
        // Selecting tab 4 swaps which grid is active, so grid1's items are hidden while grid4
        // shows.
        Click("tabSelect4");
        Assert.True(Shown("grid4"));
        Assert.False(Shown("grid1"));
        Assert.Equal("Engineer 5", Text("grid4/achieve010/achieveTitle"));
        Assert.Equal("5/5", Text("grid4/achieve010/progressLabel"));
        Assert.Equal("5/10", Text("grid4/achieve011/progressLabel"));
        // The claim pays 5 achievement points and 300 gold (2000 to 2300), then marks the item
        // complete and disables its button.
        Click("grid4/achieve010/rightAward/getRewardBtn");
        Assert.Equal(5, GameData.GetInt("achievePoint"));
        Assert.Equal(2300, GameData.GetInt("gold"));
        Assert.True(Shown("grid4/achieve010/rightAward/complete"));
        Assert.False(Clickable("grid4/achieve010/rightAward/getRewardBtn"));
        Assert.Equal(1f / 166, Scenes.Find("achieveStatistics").GetComponent<UIProgressBar>().value);
        Assert.Empty(Engine.Errors);
    }

    // ---- the rules the tasks rest on ----

    [Fact]
    public void ANewDayDrawsFourDistinctTasksAndStartsTheDayAfresh()
    {
        MainMenu();
        for (int day = 0; day < 8; day++)
        {
            // A lastDate of yesterday makes the next boot treat this as a new day, so the mid-day
            // counters set below must all come back reset.
            GameData.SetString("lastDate", DateTime.Today.AddDays(-1).ToString());
            GameData.SetInt("dailyTaskNum", 4);
            GameData.SetInt("dayReflashNum", 6);
            GameData.SetInt("moneyTaskLoop", 12);
            // A different seed on each pass varies the draw, so distinctness and the 1 to 20 range
            // are checked over eight draws.
            UnityEngine.Random.seed = day;
            // Main is booted again without NewSave, so the values just saved are still there when
            // it loads.
            Program.Boot("main");
            Program.Frames(1);
            Click("taskBtn");

            int[] tasks = Enumerable.Range(1, 4).Select(i => GameData.GetInt("dailyTask" + i)).ToArray();
            Assert.Equal(4, tasks.Distinct().Count());
            Assert.All(tasks, t => Assert.InRange(t, 1, 20));
            Assert.Equal(DateTime.Today.ToString(), GameData.GetString("lastDate"));
            Assert.Equal("(1/4)", Text("dailyNum"));
            Assert.StartsWith("0/", Text("dailyCur"));
            Assert.Equal("(1/20)", Text("moneyNum"));
            Assert.Equal("100", Text("moneyReflahText"));
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ThePaidRefreshChargesGoldAndIsRefusedWhenGoldIsShort()
    {
        MainMenu(("gold", 150));
        Click("taskBtn");
        Assert.Equal("100", Text("moneyReflahText"));

        // The first refresh costs 100 (150 to 50), moves the chain to round 2 and raises the next
        // price to 150.
        Click("moneyRefreshBtn");
        Assert.Equal(50, GameData.GetInt("gold"));
        Assert.Equal("(2/20)", Text("moneyNum"));
        Assert.StartsWith("0/", Text("moneyCur"));
        Assert.Equal("150", Text("moneyReflahText"));

        // At 150 the price is above the 50 gold left: gold and round stay as they were, and the
        // shop panel opens instead.
        Click("moneyRefreshBtn");
        Assert.Equal(50, GameData.GetInt("gold"));
        Assert.Equal(2, GameData.GetInt("moneyTaskLoop"));
        Assert.Equal("(2/20)", Text("moneyNum"));
        Assert.True(Shown("shopPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RoundTwentyEndsTheChain()
    {
        // Round 19's task is "Earn 1000 gold" (money task 3), earned.
        MainMenu(("moneyTaskID", 3), ("MTask8ID6000003", 1000));
        // moneyTaskLoop holds the round number, so 19 shows as (19/20).
        GameData.SetInt("moneyTaskLoop", 19);
        Click("taskBtn");
        Assert.Equal("1000/1000", Text("moneyCur"));
        Assert.False(Shown("moneyRefreshBtn"));

        Click("moneyGetBtn");
        // MainMenu saves no gold here, so the test expects a fresh save's gold plus the task's
        // 300.
        Assert.Equal(88888 + 300, GameData.GetInt("gold"));
        Assert.Equal("(20/20)", Text("moneyNum"));
        Assert.False(Shown("moneyRefreshBtn"));
        Assert.False(Shown("moneyGetBtn"));
        Assert.True(Shown("moneyGet"));

        // Round 20's task done too: its claim ends the chain, on this visit and the next.
        GameData.SetInt("moneyTaskID", 3);
        // The task ID and its statistic are saved again so that round 20's task also counts as
        // done.
        GameData.SetInt("MTask8ID6000003", 1000);
        Click("mainBacfkBtn");
        // The page is left and opened again so that it is rebuilt from the saved values.
        Click("taskBtn");
        Click("moneyGetBtn");
        Assert.Equal(88888 + 600, GameData.GetInt("gold"));
        Click("mainBacfkBtn");
        Click("taskBtn");
        Assert.True(Shown("moneyComplete"));
        Assert.False(Shown("moneyGetBtn"));
        Assert.False(Shown("moneyRefreshBtn"));
        Assert.Equal(20, GameData.GetInt("moneyTaskLoop"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AWinKeepsTheLowestBloodLeftOverallAndInItsScene()
    {
        MainMenu();
        // Three wins leave 60, 40 and 90 blood; only the lowest, 40, should be stored.
        foreach (int blood in new[] { 60, 40, 90 })
            taskInterface.PassLevelTask("5000001", true, "-1", "7000001", 1, blood, 0, 0, 50f);
        Assert.Equal(40, GameData.GetInt("ATask26ID0"));
        // The same minimum is kept under each of the four prefixed keys for scene 5000001.
        foreach (string p in new[] { "A", "M", "D", "L" }) Assert.Equal(40, GameData.GetInt(p + "Task26ID5000001"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnAchievementBecomesClaimableWhenItsStatisticReachesItsTarget()
    {
        // The kill count starts one short of Slayer 100's target.
        MainMenu(("ATask3ID0", 99));
        Click("achieveBtn");
        Assert.Equal("Slayer 100", Text("grid1/achieve005/achieveTitle"));
        Assert.Equal("99/100", Text("grid1/achieve005/progressLabel"));
        Assert.False(Clickable("grid1/achieve005/rightAward/getRewardBtn"));
        Click("mainBacfkBtn");

        // A single kill brings the statistic to 100, which makes the item claimable.
        taskInterface.KillZombieTask("3000001", false, 3f);
        Click("achieveBtn");
        Assert.Equal("100/100", Text("grid1/achieve005/progressLabel"));
        Assert.Equal("flash1", Scenes.Find("grid1/achieve005/rightAward/getRewardBtn/Sprite").GetComponent<UISprite>().spriteName);
        Assert.True(Shown("tabSelect1/new"));
        // activeSelf reads the badge's own flag, so it passes even when a parent is inactive.
        Assert.True(Scenes.Find("achieveNew").activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
