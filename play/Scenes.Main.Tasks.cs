// The main menu's task page (taskEvent): the daily task and the money task, each with its labels, bar,
// three reward slots and buttons.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the hidden task panel, whose taskEvent is stored as main.tEvent. The daily block
        /// and the money block each fill their three reward slots through RewardSlots, which writes
        /// straight into the taskEvent's array fields.
        /// </summary>
        static void TaskPage(mainEvent main)
        {
            GameObject panel = main.taskPanel = Obj("taskPanel");
            taskEvent task = main.tEvent = panel.AddComponent<taskEvent>();
            GameObject daily = Obj("daily", panel);
            task.dailyNum = Label("dailyNum", daily);
            task.dailyDes = Label("dailyDes", daily);
            task.dailyCur = Label("dailyCur", daily);
            task.daylySlider = Obj("daylySlider", daily).AddComponent<UIProgressBar>();
            task.dailyGetBtn = Clickable("dailyGetBtn", daily);
            // The background sprite is a child of the get button, so it moves and hides along with
            // the button.
            task.dailyGetBtnBG = Obj("dailyGetBtnBG", task.dailyGetBtn).AddComponent<UISprite>();
            task.dailyComplete = Hidden("dailyComplete", daily);
            RewardSlots("daily", daily, out task.dailyReward, out task.dailyRewardSprite, out task.dailyRewardNum);

            GameObject money = Obj("money", panel);
            task.moneyNum = Label("moneyNum", money);
            task.moneyDes = Label("moneyDes", money);
            task.moneyDifficultDes = Label("moneyDifficultDes", money);
            task.moneyCur = Label("moneyCur", money);
            task.moneySlider = Obj("moneySlider", money).AddComponent<UIProgressBar>();
            task.moneyRefreshBtn = Clickable("moneyRefreshBtn", money);
            // The refresh text is a label under the refresh button, not under the money block.
            task.moneyReflahText = Label("moneyReflahText", task.moneyRefreshBtn);
            task.moneyGetBtn = Clickable("moneyGetBtn", money);
            // moneyComplete and moneyGet start hidden, like dailyComplete.
            task.moneyComplete = Hidden("moneyComplete", money);
            task.moneyGet = Hidden("moneyGet", money);
            RewardSlots("money", money, out task.moneyReward, out task.moneyRewardSprite, out task.moneyRewardNum);

            // Three position-tween objects on the panel make up main.taskTP, in order from taskTP1
            // to taskTP3.
            main.taskTP = new[] { TweenObj("taskTP1", panel), TweenObj("taskTP2", panel), TweenObj("taskTP3", panel) };
            panel.SetActive(false);
        }

        /// <summary>Three reward slots ("dailyReward1".."3"), each with its icon and "x amount" label.</summary>
        static void RewardSlots(string prefix, GameObject parent, out Transform[] slots, out UISprite[] sprites, out UILabel[] nums)
        {
            // Every call allocates three new arrays. Because they are out parameters, the caller's
            // fields point at these arrays once the call returns.
            slots = new Transform[3];
            sprites = new UISprite[3];
            nums = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                // Slot i+1 is named prefix + "Reward" + (i+1). With prefix "money" and i = 0 this
                // gives "moneyReward1", which holds "moneyRewardSprite1" and "moneyRewardNum1".
                GameObject slot = Obj(prefix + "Reward" + (i + 1), parent);
                slots[i] = slot.transform;
                sprites[i] = Obj(prefix + "RewardSprite" + (i + 1), slot).AddComponent<UISprite>();
                nums[i] = Label(prefix + "RewardNum" + (i + 1), slot);
            }
        }
    }
}
