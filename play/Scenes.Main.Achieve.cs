// The main menu's achievement page (achieveEvent): the badge mainEvent refreshes, the four tabs and
// their grids with the items Init finds ("achieve001"...), the page's bars and tweens.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void AchievePage(mainEvent main)
        {
            GameObject panel = main.achievePanel = Obj("achievePanel");
            main.achievePanelUI = Obj("achievePanelUI").transform;
            achieveEvent achieve = main.achiEvent = panel.AddComponent<achieveEvent>();
            achieve.achieveNew = Obj("achieveNew", main.down.transform.FindChild("achieveBtn").gameObject);
            achieve.achieveScrollBar = Obj("achieveScrollBar", panel).AddComponent<UIScrollBar>();
            achieve.scrollView = Obj("achieveScrollView", panel).AddComponent<UIScrollView>();
            achieve.achieveStatistics = Obj("achieveStatistics", panel).AddComponent<UIProgressBar>();
            achieve.achievePointLabel = Label("achievePointLabel", panel);
            achieve.tabSelect = new GameObject[4];
            int[] items = { 41, 39, 42, 44 };
            for (int t = 0; t < 4; t++)
            {
                GameObject tab = achieve.tabSelect[t] = Clickable("tabSelect" + (t + 1), panel);
                Tween<TweenPosition>(tab);
                Tween<TweenAlpha>(Obj("black", tab));
                achieve.selectTabSlider[t] = Obj("slider", tab).AddComponent<UISlider>();
                achieve.achieveSubNew[t] = Obj("new", tab);
                GameObject grid = Obj("grid" + (t + 1), achieve.scrollView.gameObject);
                grid.AddComponent<UIGrid>();
                achieve.grid[t] = grid.transform;
                for (int i = 1; i <= items[t]; i++)
                {
                    GameObject item = Obj("achieve" + i.ToString("D3"), grid);
                    Hidden("achieveLight", item);
                    Obj("progress", item).AddComponent<UIProgressBar>();
                    Label("progressLabel", item);
                    GameObject award = Obj("rightAward", item);
                    Obj("Sprite", Clickable("getRewardBtn", award)).AddComponent<UISprite>();
                    Hidden("complete", award);
                }
            }
            main.achieveTP = new GameObject[4];
            for (int i = 0; i < 4; i++) main.achieveTP[i] = TweenObj("achieveTP" + (i + 1), panel);
            panel.SetActive(false);
        }
    }
}
