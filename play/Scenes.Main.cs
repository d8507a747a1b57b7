// The main menu (mainEvent): the page buttons, the profile and money bars, settings, the quit dialog
// and the level-up tip; each other page is built in its own file.
using UnityEngine;
using AnimationOrTween;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Registers the builders for Login, Loading and main. Static field initializers run before
        /// this body, so the builders dictionary already exists. Build only logs a message for
        /// names not registered here.
        /// </summary>
        static Scenes()
        {
            builders["Login"] = Login;
            builders["Loading"] = Loading;
            builders["main"] = MainMenu;
        }

        /// <summary>
        /// Builds the main scene in order: the top bar with PlayerManager and Money, the prompt,
        /// then mainUI with mainEvent, settings, the quit dialog and the level-up tip, and finally
        /// the pages. The pages rely on this order, since MailPage and ShopPage use main.mainPanel
        /// and main.mainBacfkBtn, and BattlePage reads main.skillEvent that SkillPage sets.
        /// </summary>
        static void MainMenu()
        {
            Obj("UCIndiaSDK").AddComponent<UCIndiaSDK>();

            GameObject top = Obj("top");
            PlayerManager player = top.AddComponent<PlayerManager>();
            player.playerLevelShow = Label("playerLevelShow", top);
            player.playerNameShow = Label("playerNameShow", top);
            player.levelPrograss = Obj("levelProgress", top).AddComponent<UIProgressBar>();
            Money money = top.AddComponent<Money>();
            money.goldText = Label("goldText", top);
            money.diamondText = Label("diamondText", top);
            money.tokenText = Label("tokenText", top);
            money.achievePointText = Label("achievePointText", top);
            // Prompt is a root object of its own, holding its label and a disabled scale tween.
            GameObject prompt = Obj("Prompt");
            prompt.AddComponent<Prompt>().showLabel = Label("promptLabel", prompt);
            Tween<TweenScale>(prompt);

            GameObject ui = Obj("mainUI");
            mainEvent main = ui.AddComponent<mainEvent>();
            main.pageLabel = Label("pageLabel", ui, "Main menu");
            main.mainPanel = Obj("mainPanel", ui);
            main.down = Obj("down", main.mainPanel);
            // Back runs backBtnClick2 and then backBtnClick. Four UIPlayTween components are added
            // to it and left with their default settings here.
            main.mainBacfkBtn = Button("mainBacfkBtn", ui, main, "backBtnClick2", "backBtnClick");
            for (int i = 0; i < 4; i++) main.mainBacfkBtn.AddComponent<UIPlayTween>();
            PageButton("battleBtn", main, "battleBtnClick");
            PageButton("weaponBtn", main, "WeaponBtnClick");
            PageButton("skillBtn", main, "SkillBtnClick");
            PageButton("taskBtn", main, "TaskBtnClick");
            PageButton("achieveBtn", main, "AchieveBtnClick");

            main.settingPanel = Obj("settingPanel", ui);
            // The settings button both calls SettingBtnClick and, through clickActive, switches
            // settingPanel on.
            Button("settingBtn", main.mainPanel, main, "SettingBtnClick").AddComponent<clickActive>().activeGameObject = new[] { main.settingPanel };
            SettingClickEvent setting = main.settingPanel.AddComponent<SettingClickEvent>();
            setting.settting = main.settingPanel;
            // Button returns the button object, so music and sound are sprites on new children of
            // their buttons, not on the buttons themselves.
            setting.music = Obj("music", Button("musicBtn", main.settingPanel, setting, "musicBtn")).AddComponent<UISprite>();
            setting.sound = Obj("sound", Button("soundBtn", main.settingPanel, setting, "soundBtn")).AddComponent<UISprite>();
            // The settings close button runs CloseBtnAudio and then closeBtn.
            Button("closeBtn", main.settingPanel, setting, "CloseBtnAudio", "closeBtn");

            main.quitPanel = Obj("quitPanel", ui);
            // main.quitTween receives the dialog's scale tween, and main.quitCancelTween receives
            // the Cancel button's UIPlayTween through the out parameter.
            main.quitTween = QuitDialog(main.quitPanel, main, "QuitCanelBtn", "QuitSureBtn", out main.quitCancelTween);
            main.quitPanel.SetActive(false);

            main.levelUpTipsPanel = Obj("levelUpTipsPanel", ui);
            main.tipsTitle1 = Obj("tipsTitle1", main.levelUpTipsPanel);
            main.tips1 = Label("tips1", main.levelUpTipsPanel);
            main.tipsTitle2 = Obj("tipsTitle2", main.levelUpTipsPanel);
            main.tips2 = Label("tips2", main.levelUpTipsPanel);
            Button("levelUpTipsClose", main.levelUpTipsPanel, main, "LevelUpTipsClose");
            main.levelUpTipsPanel.SetActive(false);

            SkillPage(main);
            BattlePage(main);
            ArmoryPage(main);
            TaskPage(main);
            AchievePage(main);
            ShopPage(main);
            MailPage(main);
            ActivePage(main);
            // Guide gets the PlayerManager from the top bar. Effects.Main runs last, with the
            // mainEvent that all the pages have filled in.
            Guide(player);
            Effects.Main(main);
        }

        /// <summary>A page button in the bottom bar: its handler and changePageLabel, which reads its name.</summary>
        static void PageButton(string name, mainEvent main, string method)
        {
            // The button's UIButton runs method, and a separate UIEventTrigger adds
            // changePageLabel, so one click fires both.
            Button(name, main.down, main, method).AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(main, "changePageLabel"));
        }

        /// <summary>The quit dialog's scale tween, Cancel (its tween plays the dialog back and hides it) and Sure.</summary>
        static TweenScale QuitDialog(GameObject panel, MonoBehaviour target, string cancel, string sure, out UIPlayTween cancelTween)
        {
            // The scale tween starts disabled and lasts 0.2 seconds. Cancel's tween targets the
            // same panel, so reversing it plays this scale back before the panel is disabled.
            TweenScale scale = Tween<TweenScale>(panel);
            scale.duration = 0.2f;
            cancelTween = Button("quitCancelBtn", panel, target, cancel).AddComponent<UIPlayTween>();
            cancelTween.tweenTarget = panel;
            cancelTween.playDirection = Direction.Reverse;
            cancelTween.disableWhenFinished = DisableCondition.DisableAfterReverse;
            Button("quitSureBtn", panel, target, sure);
            return scale;
        }

        // ---- the host's building blocks ----
        static GameObject Obj(string name, GameObject parent = null)
        {
            // With no parent the object becomes a scene root. Otherwise it is parented by
            // assigning transform.parent, which keeps its world position.
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            return go;
        }

        /// <summary>
        /// The object is deactivated after parenting, so it stays hidden until something activates
        /// it. Children added to it later are inactive in the hierarchy too.
        /// </summary>
        static GameObject Hidden(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// The BoxCollider, left at its default size, is what lets NGUI's raycasts hit the object
        /// for clicks.
        /// </summary>
        static GameObject Clickable(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<BoxCollider>();
            return go;
        }

        /// <summary>
        /// Text defaults to an empty string, so labels filled in later by their scripts start
        /// blank.
        /// </summary>
        static UILabel Label(string name, GameObject parent, string text = "")
        {
            UILabel label = Obj(name, parent).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        /// <summary>A clickable object whose UIButton calls the methods on target, in order.</summary>
        static GameObject Button(string name, GameObject parent, MonoBehaviour target, params string[] methods)
        {
            // Each method name becomes an EventDelegate on target, added in array order. With no
            // names the button simply has no click handlers.
            GameObject go = Clickable(name, parent);
            UIButton button = go.AddComponent<UIButton>();
            foreach (string m in methods) button.onClick.Add(new EventDelegate(target, m));
            return go;
        }

        /// <summary>A tween that waits to be played, as NGUI's are set up in the inspector.</summary>
        static T Tween<T>(GameObject go) where T : UITweener
        {
            // The tween is disabled so it does not play on creation and only runs when something
            // plays it.
            T tween = go.AddComponent<T>();
            tween.enabled = false;
            return tween;
        }

        /// <summary>An object carrying a TweenPosition, as the page tweens mainEvent plays.</summary>
        static GameObject TweenObj(string name, GameObject parent)
        {
            // This returns the object rather than its tween; callers store the object.
            GameObject go = Obj(name, parent);
            Tween<TweenPosition>(go);
            return go;
        }
    }
}
