// How a test starts as the program does (a fresh save, the title's tap, a stage as Begin saves it) and drives
// it (clicks, taps, frames).
using System;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

public static class World
{
    /// <summary>A new save folder (the last test's world leaves as at a scene change, so its objects leave the
    /// game's static lists); a returning player's has the guide behind them.</summary>
    public static void NewSave(bool guideDone = true)
    {
        Engine.LoadScene("");
        Engine.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.Reload();
        mainEvent.levelToMain = 0;
        Player.isStartShoot = false;
        if (guideDone)
        {
            GameData.SetInt("guideCompleteNum", newBieGuide.baseGuideNum);
            GameData.SetBool("getGuideReward", true);
        }
    }

    public static void Save(params (string key, object value)[] saved)
    {
        foreach (var s in saved)
            if (s.value is string) GameData.SetString(s.key, (string)s.value);
            else GameData.SetInt(s.key, (int)s.value);
    }

    /// <summary>A returning player's main menu with the values saved.</summary>
    public static void MainMenu(params (string key, object value)[] saved)
    {
        NewSave();
        Save(saved);
        Program.Boot("main");
        Program.Frames(1);
    }

    /// <summary>The title screen (it equips a first run's gear), the values saved, a tap, Loading until its scene is in.</summary>
    public static void FromTheTitle(params (string key, object value)[] saved)
    {
        Program.Boot("Login");
        Program.Frames(1);
        Save(saved);
        Input.SetMouseButton(0, true);
        Program.Frames(1);
        Input.SetMouseButton(0, false);
        Program.Frames(1);
        while (Application.loadedLevelName == "Loading") Program.Frames(1);
    }

    /// <summary>A returning player's way in: the title, a tap, Loading, main.</summary>
    public static void TitleToMain(params (string key, object value)[] saved)
    {
        NewSave();
        FromTheTitle(saved);
        Assert.Equal("main", Application.loadedLevelName);
    }

    /// <summary>A stage as Begin starts it for a returning player: the gear on bars 1 (weapon) and 5 (fence) and
    /// the stage saved, then the values saved, Random seeded, the scene that Loading names (LoadingEvent.NextLevel).
    /// Gives the player.</summary>
    public static PlayerAIA Battle(int big, int small, int seed, params (string key, object value)[] saved)
    {
        NewSave();
        Save(("equipBar1Name", "Z1_JQ_LV1"), ("equipBar1ID", "2001001"), ("equipBar5Name", "Z1_Fence1"), ("equipBar5ID", "7000001"),
            ("BigLevel", big), ("SmallLevel", small));
        Save(saved);
        UnityEngine.Random.seed = seed;
        Program.Boot(LoadingEvent.NextLevel);
        return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAIA>();
    }

    public static void Click(string path)
    {
        Assert.True(UICamera.Click(Scenes.Find(path)), path);
        Program.Frames(1);
    }

    public static string Text(string path) { return Scenes.Find(path).GetComponent<UILabel>().text; }

    public static bool Shown(string path) { return Scenes.Find(path).activeInHierarchy; }

    public static void Seconds(float s) { Program.Frames((int)Math.Round(s / Program.Step)); }

    public static void Hold(Vector3 world, int frames)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.SetMouseButton(0, true);
        Program.Frames(frames);
        Input.SetMouseButton(0, false);
        Program.Frames(1);
    }

    /// <summary>The copies of a prefab in the scene.</summary>
    public static Transform[] Spawned(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name + "(Clone)").ToArray();
    }
}
