// Effects and camera and the editor tools' table fills: the scene play/ builds (or the script
// on its object as the scene would have it), then frames, drags and clicks; what is asserted is what the
// scripts compute (render, particle and GUI texture calls only hold their state).
using System;
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using static World;
using Object = UnityEngine.Object;

/// <summary>
/// Checks effects, the showcase camera, menu layout and the data the editor tools filled in, either
/// by loading scenes through World's helpers or by putting one script on a bare object after
/// Engine.Reset. Tests step frames and send clicks and drags, then assert values the scripts
/// compute, not anything drawn. MainMenu and Battle each run one frame after loading, so components
/// have started before a test reads them; Blast builds on Battle. Floats rounds vectors to three
/// places so that they can be compared as exact arrays.
/// </summary>
public class EffectEditorTests
{
    /// <summary>The title screen (it equips the default gear), then a tap through Loading to the main menu.</summary>
    static mainEvent MainMenu()
    {
        TitleToMain();
        Program.Frames(1);
        return Object.FindObjectOfType<mainEvent>();
    }

    /// <summary>Stage 1-1 with the default gear equipped, as Begin and Loading start it.</summary>
    static void Battle()
    {
        // Qualified, because this class's own Battle hides World's and would otherwise call
        // itself.
        World.Battle(1, 1, 15);
        Program.Frames(1);
    }

    static void Click(GameObject go)
    {
        // Fails with the object's name when UICamera.Click reports no click, then runs one frame
        // so the click's handlers take effect.
        Assert.True(UICamera.Click(go), go.name);
        Program.Frames(1);
    }

    /// <summary>The nuke's blast where a bomb meets a zombie, as BossBomb puts it up.</summary>
    static GameObject Blast()
    {
        Battle();
        // The rotation of -90 degrees about x matches the way BossBomb puts the blast up.
        return (GameObject)Object.Instantiate(Resources.Load("Prefabs_Skill/Z1_NBomb_Effect"), new Vector3(0f, 0.4f, 9f), Quaternion.Euler(-90f, 0f, 0f));
    }

    // ---- effects ----

    [Fact]
    public void ASkillStartBlursTheBattleCameraAfterItsDelayInGameTimeForItsLifetimeInRealTime()
    {
        Battle();
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        player.weapon.energy = player.weapon.costEnergy;   // the skill bar full
        Click(Scenes.Find("WeaponSkill"));
        Program.Frames(9);   // a third of a second in the skill's slow motion (x0.2): short of the 0.1 s delay
        Assert.Null(CameraControl.mainCam.GetComponent<BlurEffect>());
        // The blur effect object is the parent of its BlurCameraTime; it is kept to check the blur
        // points at it and is destroyed with it.
        GameObject effect = Object.FindObjectOfType<BlurCameraTime>().transform.parent.gameObject;
        // 19 frames in all is past the 0.1 s delay in slowed game time, so the blur is on the main
        // camera by now.
        Program.Frames(10);
        BlurEffect blur = CameraControl.mainCam.GetComponent<BlurEffect>();
        Assert.Equal(2, blur.iterations);
        Assert.Same(effect, blur.particleBlur);
        Assert.InRange(blur.time, 1.1f, 1.45f);   // the particle's 1.5 s lifetime, counted in real time
        // The spread falls linearly with the time left: 0.6 at 1.5 s, e.g. 0.6 - 0.3 * 0.3 = 0.51
        // when 1.2 s are left.
        Assert.Equal(0.6f - 0.3f * (1.5f - blur.time), blur.blurSpread, 3);
        // Runs the remaining time plus two frames; by then the component is removed and the effect
        // object destroyed (Unity's == null is true for a destroyed object).
        Program.Frames((int)(blur.time / Program.Step) + 2);
        Assert.Null(CameraControl.mainCam.GetComponent<BlurEffect>());
        Assert.True(effect == null);
    }

    [Fact]
    public void ABlastFlashesTheScreenAfterItsDelayForAFrameOrTwo()
    {
        GUITexture flash = Blast().transform.Find("Flash").GetComponent<GUITexture>();
        var on = new List<int>();
        // Notes each of the first 20 frames on which the flash texture is enabled.
        for (int f = 1; f <= 20; f++)
        {
            Program.Frames(1);
            if (flash.enabled) on.Add(f);
        }
        Assert.InRange(on.First(), 6, 8);   // 0.2 s
        Assert.InRange(on.Count, 1, 2);     // 0.05 s
        // The flash sits at the centre of the screen in viewport coordinates.
        Assert.Equal(new[] { 0.5f, 0.5f, 0f }, Floats(flash.transform.position));
    }

    [Fact]
    public void ABlastMakesEachPartOnceAfterItsDelayAndItsFireLastsTenSeconds()
    {
        GameObject blast = Blast();
        Program.Frames(1);
        // The light appears on the first frame at the blast's position and is not parented to it.
        Assert.Equal(new Vector3(0f, 0.4f, 9f), Spawned("Z1_NBomb_Light").Single().position);
        Assert.Null(Spawned("Z1_NBomb_Light").Single().parent);
        Assert.All(blast.GetComponentsInChildren<ParticleSystem>(), p => Assert.Equal(10f, p.startLifetime));
        Program.Frames(7);
        // No ring after 8 frames; after 12 it exists, parented to the blast, and the smoke, which
        // comes later, is unparented.
        Assert.Empty(Spawned("Z1_NBomb_Ring"));
        Program.Frames(4);   // 0.3 s
        Assert.Same(blast.transform, Spawned("Z1_NBomb_Ring").Single().parent);
        Assert.Empty(Spawned("Z1_NBomb_Smoke"));
        Program.Frames(10);  // 0.6 s
        Assert.Null(Spawned("Z1_NBomb_Smoke").Single().parent);
        Program.Frames(30);
        // 30 more frames later each part still exists once, so none of them is made again.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Z1_NBomb_Light", "Z1_NBomb_Ring", "Z1_NBomb_Smoke" }.Select(n => Spawned(n).Length));
    }

    [Fact]
    public void TheHurtFlashEdgesFadeInByTheirPlaceAsTheySlideOntoTheScreen()
    {
        Battle();
        LevelClickEvent.Instance.PlayerHurtShow();
        Transform show = LevelClickEvent.Instance.hurtShow.transform;
        UISprite left = show.Find("EdgeLeft").GetComponent<UISprite>(), right = show.Find("EdgeRight").GetComponent<UISprite>();
        // from is the left edge's start x and to is its tween's target in world space.
        float from = left.transform.position.x, to = show.TransformPoint(left.GetComponent<TweenPosition>().to).x;
        Program.Frames(3);
        float x = left.transform.position.x;
        // Three frames in, the edge has to be between 20% and 80% of the way.
        Assert.InRange(x, from + 0.2f * (to - from), to - 0.2f * (to - from));   // sliding in
        // Alpha follows the x position: 1 + 0.46x on the left and 1 - 0.46x on the right, so an
        // edge at x = -1 has alpha 0.54; the edges are mirrored, so at rest the two are equal.
        Assert.Equal(1f + 0.46f * x, left.alpha, 4);
        Assert.Equal(1f - 0.46f * right.transform.position.x, right.alpha, 4);
        Program.Frames(5);
        Assert.Equal(1f + 0.46f * to, left.alpha, 3);
        Assert.Equal(left.alpha, right.alpha, 4);
    }

    // ---- main menu: camera and panels ----

    [Fact]
    public void ADragTurnsTheShowcaseCameraAroundTheWeaponsUnlessItStartsOnAButton()
    {
        MainMenu();
        Transform cam = Scenes.Find("ShowCamera").transform, show = Scenes.Find("WeaponShow").transform;
        Vector3 start = cam.position;
        // The drag arguments are start x and y, end x and y, and the number of frames.
        Program.Command("drag", "400", "240", "430", "240", "3");   // on the menu's buttons: the UI camera's ray hits their colliders
        Program.Frames(30);
        Assert.Equal(start, cam.position);
        Program.Command("drag", "700", "400", "730", "400", "3");   // 3 frames of 10 pixels (Mouse X 1) at 300 degrees a second, eased in 10% a frame
        Program.Frames(5);
        // The expected end is the start turned 30 degrees about the vertical axis through the
        // weapon showcase.
        Vector3 end = show.position + Quaternion.AngleAxis(30f, Vector3.up) * (start - show.position);
        // Five frames on, the camera is between 0.1 and 3 units from that end, since the easing
        // has not finished; 90 frames later it is within 0.01.
        Assert.InRange(Vector3.Distance(cam.position, end), 0.1f, 3f);
        Program.Frames(90);
        Assert.True(Vector3.Distance(cam.position, end) < 0.01f);
    }

    [Fact]
    public void TheMailListScalesItsClipAndGridWithThePageAndAdaptsOnceOnAChange()
    {
        MainMenu();
        Transform page = Scenes.Find("emailPanel").transform;
        // Set before the mail button opens the list, so the list adapts to this scale first.
        page.localScale = new Vector3(0.8f, 0.8f, 1f);   // the page fitted to a smaller screen
        Click(Scenes.Find("mailBtn"));
        UIPanel list = Scenes.Find("emailView").GetComponent<UIPanel>();
        Transform grid = Scenes.Find("emailGrid").transform;
        // 0.8 times the full region (0, -20, 400, 300) with the grid scaled to match.
        Assert.Equal(new[] { 0f, -16f, 320f, 240f }, Floats(list.baseClipRegion));
        Assert.Equal(new[] { 0.8f, 0.8f, 1f }, Floats(grid.localScale));
        // Putting the page back to scale 1 adapts the list and grid on the next frame.
        page.localScale = Vector3.one;
        Program.Frames(1);
        Assert.Equal(new[] { 0f, -20f, 400f, 300f }, Floats(list.baseClipRegion));
        Assert.Equal(new[] { 1f, 1f, 1f }, Floats(grid.localScale));
        Assert.False(list.GetComponent<ScreenScaleForUI>().enabled);   // off the Windows editor it adapts once
    }

    /// <summary>
    /// Rounds to three places so that float noise does not break exact array comparison.
    /// </summary>
    static float[] Floats(Vector4 v) { return new[] { v.x, v.y, v.z, v.w }.Select(f => (float)Math.Round(f, 3)).ToArray(); }
    static float[] Floats(Vector3 v) { return new[] { v.x, v.y, v.z }.Select(f => (float)Math.Round(f, 3)).ToArray(); }

    // ---- skill description lines ----

    [Fact]
    public void ASkillLineScrollsLeftByItsVisibleLengthLeavingOutColourTags()
    {
        // An empty engine, so the label, tween and script are the only objects.
        Engine.Reset();
        GameObject line = new GameObject("skillDes");
        UILabel label = line.AddComponent<UILabel>();
        TweenPosition scroll = line.AddComponent<TweenPosition>();
        // from and to start equal; the final position shows setString makes the line move left of
        // from by its visible length.
        scroll.from = scroll.to = new Vector3(65f, 0f, 0f);
        line.AddComponent<passivitySkill1>().setString("[ff00ff]Freeze[-] 30% chance");   // 17 shown of 28
        // 16 * 17 * 2 * 0.6666 is about 362.6, so the duration is about 10.9 s at 0.03 s per unit,
        // and the line ends near x = 65 - 362.6 = -297.6.
        float distance = 16 * 17 * 2 * 0.6666f;
        Assert.Equal("[ff00ff]Freeze[-] 30% chance", label.text);
        Assert.Equal(distance * 0.03f, scroll.duration, 3);
        Program.Frames((int)(scroll.duration / Program.Step) + 2);
        Assert.Equal(65f - distance, line.transform.localPosition.x, 2);
    }

    [Fact]
    public void ATestSkillLineLosesACharacterEveryHalfSecondSteppingIntoItsColourTagThenStartsOver()
    {
        Engine.Reset();
        UILabel label = new GameObject("skillDes").AddComponent<UILabel>();
        label.gameObject.AddComponent<passivitySkillTest>().skillStr = label;
        var shown = new List<string>();
        // Nine seconds of frames, recording each text the label changes to, in order.
        for (int f = 0; f < 9 * 30; f++)
        {
            Program.Frames(1);
            if (label.text != (shown.Count > 0 ? shown[shown.Count - 1] : "")) shown.Add(label.text);
        }
        // The picked entries show the start, the removal reaching the tag, then going on inside
        // it, the tag left empty, the tags dropped with the next character, the last character and
        // the full line coming back.
        Assert.Equal(new[] { "能说明技能说明[ff00ff]技能说明[-]技能说明", "[ff00ff]技能说明[-]技能说明", "[ff00ff]能说明[-]技能说明",
            "[ff00ff][-]技能说明", "能说明", "明", "技能说明技能说明[ff00ff]技能说明[-]技能说明" }, new[] { 0, 7, 8, 11, 12, 14, 15 }.Select(i => shown[i]));
        Assert.Empty(Engine.Errors);
    }

    // ---- editor tools ----

    [Fact]
    public void MainsArmoryTablesAndAchievementItemsAreAsTheToolsFilledThemFromTheSlotsAndTheTaskData()
    {
        mainEvent main = MainMenu();
        ArmoryEvent armory = main.weapEvent;
        // No table of the armory's five weapon kinds has an empty entry, and entry 6 of JQInfo is
        // bound to the lock label of grid2's third weapon.
        Assert.All(new[] { armory.JQInfo, armory.HPInfo, armory.SDInfo, armory.DCPInfo, armory.FenceInfo }, t => Assert.DoesNotContain(null, t));
        Assert.Same(Scenes.Find("JQGroup/grid2/weapon3/lock/Label").GetComponent<UILabel>(), armory.JQInfo[6].lockObjDes);
        Click(Scenes.Find("weaponBtn"));
        Assert.Equal(new[] { "Z1_JQ_LV1", "Z1_JQ_LV5", "Z1_JQ_LV7" }, new[] { "grid1/weapon1", "grid2/weapon1", "grid2/weapon3" }.Select(s => Text("JQGroup/" + s + "/name")));
        Assert.Equal("Unlock at level 18", Text("JQGroup/grid2/weapon3/lock/Label"));

        // Item counts of the achievement grid pages, in the order main's achievement event holds
        // them.
        Assert.Equal(new[] { 41, 39, 42, 44 }, main.achiEvent.grid.Select(g => g.childCount));
        // Reads a sprite name under an achievement item; the index is written with three digits,
        // so 1 becomes "001".
        Func<int, string, string> sprite = (i, part) => Scenes.Find("grid2/achieve" + i.ToString("D3") + "/" + part).GetComponent<UISprite>().spriteName;
        Assert.Equal(new[] { "Victor 1", "Win 1 stages", "achieveIcon2" }, new[] { Text("grid2/achieve001/achieveTitle"), Text("grid2/achieve001/achieveDes"), sprite(1, "achieveIcon") });
        Assert.Equal(new[] { "award2", "x5", "award3", "x300" }, new[] { sprite(1, "rightAward/reward1/Sprite"), Text("grid2/achieve001/rightAward/reward1/Label"), sprite(1, "rightAward/reward2/Sprite"), Text("grid2/achieve001/rightAward/reward2/Label") });
        // The first achievement has two rewards, so its third slot is hidden; achievement 39 shows
        // its third reward, a token.
        Assert.False(Scenes.Find("grid2/achieve001/rightAward/reward3").activeSelf);
        Assert.Equal(new[] { "Free Win 50", "token", "x10" }, new[] { Text("grid2/achieve039/achieveTitle"), sprite(39, "rightAward/reward3/Sprite"), Text("grid2/achieve039/rightAward/reward3/Label") });
        Assert.True(Scenes.Find("grid2/achieve039/rightAward/reward3").activeSelf);
        Assert.Empty(Engine.Errors);
    }
}
