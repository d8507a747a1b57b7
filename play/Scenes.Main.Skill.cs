// The main menu's skill page (SkillEventManage).
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the hidden skill panel and its SkillEventManage. It must run before BattlePage,
        /// which reads main.skillEvent.
        /// </summary>
        static void SkillPage(mainEvent main)
        {
            main.skillPanel = Obj("skillPanel");
            main.skillEvent = main.skillPanel.AddComponent<SkillEventManage>();
            main.skillTP = new[] { TweenObj("skillTP1", main.skillPanel), TweenObj("skillTP2", main.skillPanel) };
            main.skillPanel.SetActive(false);
        }
    }
}
