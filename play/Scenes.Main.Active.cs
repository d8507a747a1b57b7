// The main menu's gift packs (activeEvent on activePanel, which its button opens): each pack's price,
// its buy button and the "AlreadyBuy" mark beside it, and the close button.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void ActivePage(mainEvent main)
        {
            GameObject panel = main.activePanel = Obj("activePanel");
            Button("activeBtn", main.mainPanel, main, "ActiveBtnClick");
            activeEvent active = panel.AddComponent<activeEvent>();
            active.activePanel = panel;
            GameObject newbie = Obj("newbieGift", panel);
            active.newbieMoney = Label("newbieMoney", newbie);
            active.newbieGiftBtn = Button("newbieGiftBtn", newbie, active, "SkillBagClick");
            Hidden("AlreadyBuy", newbie);
            GameObject weapon = Obj("weaponGift", panel);
            active.weaponMoney = Label("weaponMoney", weapon);
            active.weaponGiftBtn = Button("weaponGiftBtn", weapon, active, "WeaponBagClick");
            Hidden("AlreadyBuy", weapon);
            Button("activeCloseBtn", panel, active, "ActiveCloseClick");
            panel.SetActive(false);
        }
    }
}
