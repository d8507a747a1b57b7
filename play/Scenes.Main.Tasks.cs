// The main menu's task page (taskEvent): what Init binds.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void TaskPage(mainEvent main)
        {
            GameObject panel = main.taskPanel = Obj("taskPanel");
            taskEvent task = main.tEvent = panel.AddComponent<taskEvent>();
            task.dailyGetBtn = Clickable("dailyGetBtn", panel);
            task.moneyRefreshBtn = Clickable("moneyRefreshBtn", panel);
            task.moneyGetBtn = Clickable("moneyGetBtn", panel);
            main.taskTP = new[] { TweenObj("taskTP1", panel), TweenObj("taskTP2", panel), TweenObj("taskTP3", panel) };
            panel.SetActive(false);
        }
    }
}
