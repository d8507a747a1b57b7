// The main menu's achievement page (achieveEvent): the badge mainEvent refreshes, the four tabs and
// their grids with the items Init finds ("achieve001"...), titled as the editor tool fills them (the
// claim matches on the title), the page's bars, scroll bar and tweens.
using System.Reflection;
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
            int[] items = { 41, 39, 42, 44 };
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
                for (int i = 1; i <= items[t]; i++)
                {
                    GameObject item = Obj("achieve" + i.ToString("D3"), grid);
                    Label("achieveTitle", item);
                    Hidden("achieveLight", item);
                    Obj("progress", item).AddComponent<UIProgressBar>();
                    Label("progressLabel", item);
                    GameObject award = Obj("rightAward", item);
                    Obj("Sprite", Clickable("getRewardBtn", award)).AddComponent<UISprite>();
                    Hidden("complete", award);
                }
                if (t > 0) grid.SetActive(false);
            }
            // Each tab lists its achievements in the data file's order, by the tab of their EventID.
            int[] tabOf = (int[])typeof(achieveEvent).GetField("achieveTypeNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(achieve);
            int[] count = new int[4];
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(((TextAsset)Resources.Load("XmlData/task/taskData")).text);
            foreach (XmlNode row in doc.SelectSingleNode("root/achieveInfo").ChildNodes)
            {
                int t = tabOf[int.Parse(row.Attributes["EventID"].InnerXml)];
                Transform item = achieve.grid[t].FindChild("achieve" + (++count[t]).ToString("D3"));
                item.FindChild("achieveTitle").GetComponent<UILabel>().text = row.Attributes["TaskName"].InnerXml;
            }
            main.achieveTP = new GameObject[4];
            for (int i = 0; i < 4; i++) main.achieveTP[i] = TweenObj("achieveTP" + (i + 1), panel);
            panel.SetActive(false);
        }
    }
}
