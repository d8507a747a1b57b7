// The main menu's gift packs (activeEvent): the panel its button opens.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void ActivePage(mainEvent main)
        {
            main.activePanel = Obj("activePanel");
            Button("activeBtn", main.mainPanel, main, "ActiveBtnClick");
            main.activePanel.SetActive(false);
        }
    }
}
