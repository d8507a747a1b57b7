// The main menu's achievement page (achieveEvent): the badge mainEvent refreshes, the four tabs and
// their grids with the items Init finds ("achieve001"...) and the achievements' editor tool on each grid,
// run once as the saved scene was left (it titles the items: the claim matches on the title), the page's
// bars, scroll bar and tweens.
using System;
using System.Xml;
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
            achieveScroll scroll = achieve.achieveScrollBar.gameObject.AddComponent<achieveScroll>();
            scroll.achieveItemFirst = achieve.scrollView.transform;
            scroll.sizeScale = 0.01f;
            achieve.achieveStatistics = Obj("achieveStatistics", panel).AddComponent<UIProgressBar>();
            achieve.achievePointLabel = Label("achievePointLabel", panel);
            achieve.tabSelect = new GameObject[4];
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(((TextAsset)Resources.Load("XmlData/task/taskData")).text);
            int rows = doc.SelectSingleNode("root/achieveInfo").ChildNodes.Count;
            Action<string> log = Engine.Log;
            Engine.Log = null;   // the tool's log went to the editor's console
            for (int t = 0; t < 4; t++)
            {
                GameObject tab = achieve.tabSelect[t] = Clickable("tabSelect" + (t + 1), panel);
                Tween<TweenPosition>(tab);
                Tween<TweenAlpha>(Obj("black", tab));
                achieve.selectTabSlider[t] = Obj("slider", tab).AddComponent<UISlider>();
                achieve.achieveSubNew[t] = Obj("new", tab);
                GameObject grid = Obj("grid" + (t + 1), achieve.scrollView.gameObject);
                UIGrid layout = grid.AddComponent<UIGrid>();
                layout.arrangement = UIGrid.Arrangement.Vertical;
                layout.sorting = UIGrid.Sorting.Vertical;
                layout.cellHeight = 120f;
                achieve.grid[t] = grid.transform;
                // An item a row; each tab's tool fills its tab's in file order and the rest pass on to the next tab.
                for (int i = 1; t == 0 && i <= rows; i++)
                {
                    GameObject item = Obj("achieve" + i.ToString("D3"), grid);
                    Label("achieveTitle", item);
                    Label("achieveDes", item);
                    Obj("achieveIcon", item).AddComponent<UISprite>();
                    Hidden("achieveLight", item);
                    Obj("progress", item).AddComponent<UIProgressBar>();
                    Label("progressLabel", item);
                    GameObject award = Obj("rightAward", item);
                    Obj("Sprite", Clickable("getRewardBtn", award)).AddComponent<UISprite>();
                    Hidden("complete", award);
                    for (int r = 1; r <= 3; r++)
                    {
                        GameObject reward = Obj("reward" + r, award);
                        Obj("Sprite", reward).AddComponent<UISprite>();
                        Label("Label", reward);
                    }
                }
                if (t > 0)
                    foreach (Transform item in achieve.grid[t - 1])
                        if (item.FindChild("achieveTitle").GetComponent<UILabel>().text == "")
                        {
                            item.parent = grid.transform;
                            item.name = "achieve" + grid.transform.childCount.ToString("D3");
                        }
                achieveEditExecute tool = grid.AddComponent<achieveEditExecute>();
                tool.achEvent = achieve;
                tool.grid = grid.transform;
                tool.achieveType = (achieveEditExecute.achieveEventType)t;
                tool.isStart = true;
                tool.SendMessage("Update");
                if (t > 0) grid.SetActive(false);
            }
            Engine.Log = log;
            main.achieveTP = new GameObject[4];
            for (int i = 0; i < 4; i++) main.achieveTP[i] = TweenObj("achieveTP" + (i + 1), panel);
            panel.SetActive(false);
        }
    }
}
