// The battle scenes Scene_00B_n (B 1..6, n 1..4, as LoadingEvent names them): one layout for every
// stage; the stage (GameData BigLevel, SmallLevel) picks its monsters through MonsterManager.
// Layout: the turret at the origin facing +z, the camera behind and above it, a barricade of three
// pieces at z 3.5, and the monsters' path from z 16 to z 2. The HUD hangs under "UI Root" (NGUI's
// pixel scale), its buttons on the UI layer so that a tap on them does not fire (BeforeNGUI).
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Runs when the module is initialized, before any other code in it, so every battle scene
        /// name already maps to a builder by the time a scene is looked up by name.
        /// </summary>
        [ModuleInitializer]
        internal static void AddBattleScenes()
        {
            // Six stages by four rounds give 24 names, all sharing BattleScene.Build. For b 2 and
            // n 3 the key is "Scene_002_3". The assignment goes by index, so a name that is
            // already present is replaced rather than causing an error.
            for (int b = 1; b <= 6; b++)
                for (int n = 1; n <= 4; n++)
                    builders["Scene_00" + b + "_" + n] = BattleScene.Build;
        }

        /// <summary>The newbie guide's camera object, as in Login and main (its battle steps run here).</summary>
        internal static void BattleGuide() { Guide(null); }
    }

    public static class BattleScene
    {
        /// <summary>
        /// The parent is set before the position, so localPosition is measured from the parent. A
        /// null parent leaves the object at the scene root. The scale is reset to one, and layer 0
        /// is the default layer.
        /// </summary>
        internal static GameObject Obj(string name, Transform parent, Vector3 localPosition = default(Vector3), int layer = 0)
        {
            GameObject go = new GameObject(name) { layer = layer };
            go.transform.parent = parent;
            go.transform.localPosition = localPosition;
            go.transform.localScale = Vector3.one;
            return go;
        }

        /// <summary>
        /// The object goes on the UI layer. With active false it is switched off before the
        /// component is added, so that component's Awake waits until something activates the
        /// object.
        /// </summary>
        static T Widget<T>(string name, Transform parent, Vector3 localPosition, bool active = true) where T : Component
        {
            GameObject go = Obj(name, parent, localPosition, Layers.UI);
            go.SetActive(active);
            return go.AddComponent<T>();
        }

        /// <summary>A button: a collider on the UI layer, size in pixels.</summary>
        static GameObject Button(string name, Transform parent, Vector3 localPosition)
        {
            // NGUI's camera hits this collider for a tap: 80 by 60 HUD pixels, one deep.
            GameObject go = Obj(name, parent, localPosition, Layers.UI);
            go.AddComponent<BoxCollider>().size = new Vector3(80f, 60f, 1f);
            return go;
        }

        /// <summary>
        /// The object is placed 80 HUD pixels above its target, and its tween moves it down to the
        /// target in 0.3 seconds. The tween is left disabled so it does not play on start. For a
        /// target of (-376, 150) the object starts at (-376, 230). A child named "Label" gets a
        /// UILabel and any other child gets a UISprite.
        /// </summary>
        static TweenPosition Slot(string name, Transform parent, string child, Vector3 to)
        {
            TweenPosition tween = Widget<TweenPosition>(name, parent, to + new Vector3(0f, 80f, 0f));
            tween.from = tween.transform.localPosition;
            tween.to = to;
            tween.duration = 0.3f;
            tween.enabled = false;
            Obj(child, tween.transform, Vector3.zero, Layers.UI).AddComponent(child == "Label" ? typeof(UILabel) : typeof(UISprite));
            return tween;
        }

        public static void Build()
        {
            // The main camera stands 6 up and 3 behind the turret at the origin, tipped 40 degrees
            // down toward +z. Its MainCamera tag is what lets Camera.main find it, and Status
            // relies on that for screen positions.
            GameObject cam = Obj("Main Camera", null, new Vector3(0f, 6f, -3f));
            cam.tag = "MainCamera";
            cam.transform.rotation = Quaternion.Euler(40f, 0f, 0f);
            cam.AddComponent<Camera>();
            Animation shake = cam.AddComponent<Animation>();
            shake.AddClip("shook_001", 0.5f);
            shake.AddClip("shook_003", 0.5f);
            cam.AddComponent<CameraControl>();

            GameObject light = Obj("Spotlight", null, new Vector3(0f, 4f, 0f));
            light.tag = "Light";
            light.AddComponent<Animation>().AddClip("skill", 1.8f);

            // A box 1 deep centred at y -0.5 has its top at y 0. At 40 long, centred at z 10, it
            // runs from z -10 to z 30, under the whole path from z 16 to z 2.
            GameObject ground = Obj("Ground", null, new Vector3(0f, -0.5f, 10f), Layers.Ground);
            ground.tag = "Ground";
            ground.AddComponent<BoxCollider>().size = new Vector3(30f, 1f, 40f);

            GameObject barricades = Obj("Barricades", null, new Vector3(0f, 0f, 3.5f));
            barricades.AddComponent<Barricades>();
            Transform bars = Obj("Bars", barricades.transform, Vector3.zero).transform;
            // The three bars sit at local x -2, 0 and 2 (2i - 2). Each is 1.8 wide, so 0.2 is left
            // between neighbours. The collider's centre at 0.75, with a height of 1.5, puts its
            // base on the ground. Each bar starts at 200 health.
            for (int i = 0; i < 3; i++)
            {
                GameObject bar = Obj("Bar" + (i + 1), bars, new Vector3(2f * i - 2f, 0f, 0f), Layers.Barriacades);
                bar.tag = "Barriacades";
                BoxCollider box = bar.AddComponent<BoxCollider>();
                box.center = new Vector3(0f, 0.75f, 0f);
                box.size = new Vector3(1.8f, 1.5f, 0.4f);
                bar.AddComponent<BarricadesSingle>().health = 200f;
                bar.AddComponent<ObjectProperties>().radius = 1f;
            }

            GameObject player = Obj("Player", null, Vector3.zero);
            player.tag = "Player";
            // inputLayer gets one mask combining the zombie, ground, barricade and ground-life
            // layers. The UI layer is not part of it.
            player.AddComponent<Player>().inputLayer = Layers.Mask(Layers.Zombie, Layers.Ground, Layers.Barriacades, Layers.GroundLife);
            // This component is kept so the HUD's buttons can bind to it by method name (SetSkill,
            // ReLife).
            PlayerAIA playerAiA = player.AddComponent<PlayerAIA>();
            player.AddComponent<ObjectProperties>().radius = 1.5f;

            GameObject manager = Obj("MonsterManager", null, Vector3.zero);
            MonsterManager monsterManager = manager.AddComponent<MonsterManager>();
            // The one path runs through z 16, 9 and 2 along x 0. The end node repeats the path's
            // last point, z 2, which lies between the turret and the barricade at z 3.5.
            PathNode path = new PathNode();
            foreach (float z in new[] { 16f, 9f, 2f }) path.path.path.Add(new SinglePathNode(new Vector3(0f, 0f, z), 0f));
            monsterManager.paths = new[] { path };
            monsterManager.end = new PathNode();
            monsterManager.end.path.path.Add(new SinglePathNode(new Vector3(0f, 0f, 2f), 0f));
            manager.AddComponent<CrossingManager>();
            Obj("GameManager", null, Vector3.zero).AddComponent<GameManager>();

            // The HUD is built last because its buttons need the PlayerAIA created above.
            Hud(playerAiA);
        }

        static void Hud(PlayerAIA playerAiA)
        {
            Transform root = Obj("UI Root", null, new Vector3(0f, 0f, -100f)).transform;
            // The UI camera's orthographic size of 1 shows 2 world units of height, so this scale
            // makes one HUD unit one screen pixel. At a screen height of 480 the root scale is
            // 1/240, giving 240 HUD pixels per world unit.
            root.localScale = Vector3.one * (2f / Screen.height);
            GameObject uiCam = Obj("Camera", root, new Vector3(0f, 0f, -50f), Layers.UI);
            Camera camera = uiCam.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 1f;
            camera.nearClipPlane = -10f;   // NGUI's clip range, -10 to 10, holds the HUD
            uiCam.AddComponent<UICamera>();
            // Its detection mask holds only the UI layer.
            uiCam.AddComponent<BeforeNGUI>().deteclayer = Layers.Mask(Layers.UI);

            GameObject hud = Obj("HUD", root, Vector3.zero, Layers.UI);
            Money money = hud.AddComponent<Money>();
            money.goldText = Widget<UILabel>("GoldLabel", hud.transform, new Vector3(-300f, 210f, 0f));
            money.diamondText = Widget<UILabel>("DiamondLabel", hud.transform, new Vector3(-180f, 210f, 0f));

            ShowAddMoney shows = hud.AddComponent<ShowAddMoney>();
            // The money and hit pop-ups start inactive, and each has its own Num label beneath it.
            shows.moneyShow = Widget<MoneyShow>("MoneyShow", hud.transform, new Vector3(-300f, 170f, 0f), false);
            shows.moneyShow.moneyNum = Widget<UILabel>("Num", shows.moneyShow.transform, Vector3.zero);
            shows.hitShow = Widget<MoneyShow>("HitShow", hud.transform, Vector3.zero, false);
            shows.hitShow.moneyNum = Widget<UILabel>("Num", shows.hitShow.transform, Vector3.zero);
            shows.specialMark = Obj("SpecialMark", hud.transform, new Vector3(0f, 2.6f, 0f), Layers.UI);
            shows.specialMark.SetActive(false);

            DeBuffShow debuff = hud.AddComponent<DeBuffShow>();
            // The Burn and Frost icons share one spot at (-376, 150), and the Bless slot uses it
            // too. The Burn and Frost tips sit at y 100 and y 60. Every element starts 80 pixels
            // higher and is moved down by its own tween.
            debuff.stateIcon = new[] { Slot("BurnIcon", hud.transform, "Progress", new Vector3(-376f, 150f, 0f)), Slot("FrostIcon", hud.transform, "Progress", new Vector3(-376f, 150f, 0f)) };
            debuff.stateTip = new[] { Slot("BurnTip", hud.transform, "Label", new Vector3(0f, 100f, 0f)), Slot("FrostTip", hud.transform, "Label", new Vector3(0f, 60f, 0f)) };
            debuff.buffTP = Slot("Bless", hud.transform, "buffIcon", new Vector3(-376f, 150f, 0f));

            hud.AddComponent<gameUIEvent>().pauseBtn = Button("Pause", hud.transform, new Vector3(360f, 200f, 0f));

            LevelClickEvent level = hud.AddComponent<LevelClickEvent>();
            level.weapon = new GameObject[4];
            // The four weapon buttons sit along y -200 at x -340, -250, -160 and -70, and each
            // ChangeWeapon keeps its index from 0 to 3. SkillHud.Build continues the row with the
            // same 90-pixel spacing, at x 40 to 310.
            for (int i = 0; i < 4; i++)
            {
                level.weapon[i] = Button("Weapon" + (i + 1), hud.transform, new Vector3(-340f + 90f * i, -200f, 0f));
                level.weapon[i].AddComponent<ChangeWeapon>().index = i;
            }
            level.hurtShow = Obj("HurtShow", hud.transform, Vector3.zero, Layers.UI);
            level.hurtShow.SetActive(false);
            // The red edges are added while HurtShow is still inactive.
            Effects.HurtEdges(level.hurtShow);
            level.moneyEmpty = Obj("MoneyEmpty", hud.transform, new Vector3(0f, 120f, 0f), Layers.UI);
            level.moneyEmpty.SetActive(false);
            level.doubleHitLabel = Widget<UILabel>("DoubleHit", hud.transform, new Vector3(300f, 100f, 0f), false);

            GameObject win = Obj("WinPanel", hud.transform, Vector3.zero, Layers.UI);
            win.SetActive(false);
            level.winPanel = win;
            level.starSprite = new UISprite[3];
            level.taskSprite = new UISprite[3];
            // The stars sit at x -60, 0 and 60 on y 120. The task sprites form a column at x -150,
            // y 40, 0 and -40.
            for (int i = 0; i < 3; i++)
            {
                level.starSprite[i] = Widget<UISprite>("Star" + (i + 1), win.transform, new Vector3(-60f + 60f * i, 120f, 0f));
                level.taskSprite[i] = Widget<UISprite>("Task" + (i + 1), win.transform, new Vector3(-150f, 40f - 40f * i, 0f));
            }
            level.expLabel = Widget<UILabel>("Exp", win.transform, new Vector3(0f, -80f, 0f));
            level.goldLabel = Widget<UILabel>("Gold", win.transform, new Vector3(0f, -110f, 0f));
            level.backBtn = Button("Back", win.transform, new Vector3(0f, -170f, 0f));

            GameObject lose = Obj("LosePanel", hud.transform, Vector3.zero, Layers.UI);
            lose.SetActive(false);
            level.losePanel = lose;
            Button("Menu", lose.transform, new Vector3(-100f, -170f, 0f)).AddComponent<ToMenu>();
            // The Revive tap binds by method name to ReLife on the player's PlayerAIA.
            Button("Revive", lose.transform, new Vector3(100f, -170f, 0f)).AddComponent<UIButton>().onClick.Add(new EventDelegate(playerAiA, "ReLife"));
            SkillHud.Build(hud.transform, playerAiA);

            // The guide's camera object is added only after the whole HUD is built.
            Scenes.BattleGuide();
        }

        /// <summary>The battle at a glance (the `battle` command): state, the turret, the zombies and where to tap them.</summary>
        public static string Status()
        {
            // A Unity object tests false when it is null or destroyed. Outside a battle this
            // returns early, before the Player tag lookup below could fail.
            if (!GameManager.INSTANCE) return "no battle";
            Player p = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            StringBuilder s = new StringBuilder();
            // The first line gives the game state, current and maximum health, saved gold, weapon
            // energy over its maximum, and then each barricade's health in the order
            // FindObjectsOfType returns them.
            s.AppendFormat("{0}: health {1}/{2}, gold {3}, energy {4}/{5}, barricade", GameManager.GAMESTATE, p.attributes.currectHelth,
                p.attributesImplementor.Health, GameData.GetInt("gold"), p.weapon.energy, p.weapon.maxEnergy);
            foreach (BarricadesSingle bar in Object.FindObjectsOfType<BarricadesSingle>()) s.Append(" " + bar.health);
            foreach (MonsterAI m in MonsterManager.monsterList)
            {
                // The point one unit above the monster is converted to screen pixels, with the
                // origin at the bottom left, and cast to int, which truncates. A monster without a
                // character is listed without health.
                Vector3 at = Camera.main.WorldToScreenPoint(m.transform.position + Vector3.up);
                if (m.character == null) s.AppendFormat("\n  {0} at {1} {2}", m.name, (int)at.x, (int)at.y);
                else s.AppendFormat("\n  {0} health {1} at {2} {3}", m.name, m.character.attributes.currectHelth, (int)at.x, (int)at.y);
            }
            return s.ToString();
        }
    }
}
