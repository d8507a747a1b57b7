// The main menu's battle page (BeginClickEvent): six maps of seven stages, each named "level{B}-{S}"
// as the script parses it, with its pass button, label and stars; the stage details and Begin.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the hidden battle panel and hands its BeginClickEvent the skill page's
        /// SkillEventManage. Because it reads main.skillEvent, it has to run after SkillPage, as
        /// MainMenu calls it.
        /// </summary>
        static void BattlePage(mainEvent main)
        {
            GameObject panel = main.battlePanel = Obj("battlePanel");
            BeginClickEvent begin = main.battleEvent = panel.AddComponent<BeginClickEvent>();
            begin.skillManager = main.skillEvent;
            main.battleTP = TweenObj("battleTP", panel);
            main.battleProgress = Obj("battleProgress", panel).AddComponent<UIProgressBar>();
            // There are six map roots, one per chapter b. Each has a BoxCollider, and its seven
            // stages are nested under it.
            begin.map = new GameObject[6];
            for (int b = 1; b <= 6; b++)
            {
                GameObject map = begin.map[b - 1] = Obj("map" + b, panel);
                map.AddComponent<BoxCollider>();
                for (int s = 1; s <= 7; s++)
                {
                    // Stage b-s is stored at index (b-1)*7 + s-1, so 1-1 is 0, 1-7 is 6, 2-1 is 7
                    // and 6-7 is 41. levelAll is not allocated here, so this indexing needs it to
                    // exist already with at least 42 slots.
                    GameObject level = begin.levelAll[(b - 1) * 7 + s - 1] = Obj("level" + b + "-" + s, map);
                    // AddComponent returns the collider, and its gameObject then takes the sprite,
                    // so the pass object carries both the collider and the sprite.
                    Obj("pass", level).AddComponent<BoxCollider>().gameObject.AddComponent<UISprite>();
                    Label("levelShow", level, b + "-" + s);
                    GameObject stars = Obj("stars", level);
                    // Each stage gets one stars object holding three sprites, star1 to star3.
                    for (int k = 1; k <= 3; k++) Obj("star" + k, stars).AddComponent<UISprite>();
                }
            }
            begin.selectMark = Obj("selectMark", panel);
            begin.selectMark.AddComponent<UISprite>();
            GameObject info = Obj("levelInfo", panel);
            begin.placeShow = Label("placeShow", info, "Choose levels");
            begin.prompt = Label("prompt", info);
            begin.littleMap = Obj("littleMap", info).AddComponent<UITexture>();
            begin.expText = Label("expText", info);
            begin.goldText = Label("rewardText", info);
            begin.taskSprite = new UISprite[3];
            begin.taskText = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                begin.taskSprite[i] = Obj("levelTask" + (i + 1), info).AddComponent<UISprite>();
                begin.taskText[i] = Label("levelTaskText" + (i + 1), info);
            }
            // The two tweens are kept in this order: the info panel's first, then the map frame's.
            // Both start disabled through Tween.
            begin.tPTween = new[] { Tween<TweenPosition>(info), Tween<TweenPosition>(Obj("mapFrame", panel)) };
            Button("beginBtn", info, begin, "beginBtn");
            // The panel is hidden only after everything under it exists, so the stage children are
            // created inactive in the hierarchy.
            panel.SetActive(false);
        }
    }
}
