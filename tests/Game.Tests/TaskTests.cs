// Daily tasks, the money-task chain, achievements and the statistics behind them (jobs 8, 9): the main
// menu's task and achievement pages from the scene play/ builds, then clicks and frames.
using System;
using System.Linq;
using IOPath = System.IO.Path;
using Play;
using UnityEngine;
using Xunit;

public class TaskTests
{
    /// <summary>A new save with the guide behind the player; its first run in main is a new day.</summary>
    static void MainMenu(params (string key, int value)[] saved)
    {
        Engine.DataPath = IOPath.Combine(IOPath.GetTempPath(), "tasks-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.Reload();
        GameData.SetInt("guideCompleteNum", 76);
        GameData.SetBool("getGuideReward", true);
        foreach (var s in saved) GameData.SetInt(s.key, s.value);
        Program.Boot("main");
        Program.Frames(1);
    }

    static void Click(string path)
    {
        Assert.True(UICamera.Click(Scenes.Find(path)), path);
        Program.Frames(1);
    }

    static bool Clickable(string path) { return UICamera.Click(Scenes.Find(path)); }
    static string Text(string path) { return Scenes.Find(path).GetComponent<UILabel>().text; }
    static bool Shown(string path) { return Scenes.Find(path).activeInHierarchy; }

    // ---- the rules these jobs rest on ----

    [Fact]
    public void ANewDayDrawsFourDistinctTasksAndStartsTheDayAfresh()
    {
        MainMenu();
        for (int day = 0; day < 8; day++)
        {
            GameData.SetString("lastDate", DateTime.Today.AddDays(-1).ToString());
            GameData.SetInt("dailyTaskNum", 4);
            GameData.SetInt("dayReflashNum", 6);
            GameData.SetInt("moneyTaskLoop", 12);
            UnityEngine.Random.seed = day;
            Program.Boot("main");
            Program.Frames(1);
            Click("taskBtn");

            int[] tasks = Enumerable.Range(1, 4).Select(i => GameData.GetInt("dailyTask" + i)).ToArray();
            Assert.Equal(4, tasks.Distinct().Count());
            Assert.All(tasks, t => Assert.InRange(t, 1, 20));
            Assert.Equal(DateTime.Today.ToString(), GameData.GetString("lastDate"));
            Assert.Equal("(1/4)", Text("dailyNum"));
            Assert.StartsWith("0/", Text("dailyCur"));
            Assert.Equal("(0/20)", Text("moneyNum"));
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

        Click("moneyRefreshBtn");
        Assert.Equal(50, GameData.GetInt("gold"));
        Assert.Equal("(1/20)", Text("moneyNum"));
        Assert.StartsWith("0/", Text("moneyCur"));
        Assert.Equal("150", Text("moneyReflahText"));

        Click("moneyRefreshBtn");
        Assert.Equal(50, GameData.GetInt("gold"));
        Assert.Equal(1, GameData.GetInt("moneyTaskLoop"));
        Assert.Equal("(1/20)", Text("moneyNum"));
        Assert.True(Shown("shopPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RoundTwentyEndsTheChain()
    {
        // Round 19's task is "Earn 1000 gold" (money task 3), earned.
        MainMenu(("moneyTaskID", 3), ("MTask8ID6000003", 1000));
        GameData.SetInt("moneyTaskLoop", 19);
        Click("taskBtn");
        Assert.Equal("1000/1000", Text("moneyCur"));
        Assert.False(Shown("moneyRefreshBtn"));

        Click("moneyGetBtn");
        Assert.Equal(300, GameData.GetInt("gold"));
        Assert.Equal("(20/20)", Text("moneyNum"));
        Assert.False(Shown("moneyRefreshBtn"));
        Assert.False(Shown("moneyGetBtn"));
        Assert.True(Shown("moneyGet"));

        // Round 20's task done too: its claim ends the chain, on this visit and the next.
        GameData.SetInt("moneyTaskID", 3);
        GameData.SetInt("MTask8ID6000003", 1000);
        Click("mainBacfkBtn");
        Click("taskBtn");
        Click("moneyGetBtn");
        Assert.Equal(600, GameData.GetInt("gold"));
        Click("mainBacfkBtn");
        Click("taskBtn");
        Assert.True(Shown("moneyComplete"));
        Assert.False(Shown("moneyGetBtn"));
        Assert.False(Shown("moneyRefreshBtn"));
        Assert.Equal(20, GameData.GetInt("moneyTaskLoop"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnAchievementBecomesClaimableWhenItsStatisticReachesItsTarget()
    {
        MainMenu(("ATask3ID0", 99));
        Click("achieveBtn");
        Assert.Equal("Slayer 100", Text("grid1/achieve005/achieveTitle"));
        Assert.Equal("99/100", Text("grid1/achieve005/progressLabel"));
        Assert.False(Clickable("grid1/achieve005/rightAward/getRewardBtn"));
        Click("mainBacfkBtn");

        taskInterface.KillZombieTask("3000001", false, 3f);
        Click("achieveBtn");
        Assert.Equal("100/100", Text("grid1/achieve005/progressLabel"));
        Assert.Equal("flash1", Scenes.Find("grid1/achieve005/rightAward/getRewardBtn/Sprite").GetComponent<UISprite>().spriteName);
        Assert.True(Shown("tabSelect1/new"));
        Assert.True(Scenes.Find("achieveNew").activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
