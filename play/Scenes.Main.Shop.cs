// The main menu's shop and recharge prompt (rechargeEvent, on an object that stays active, so that
// Money finds it when a balance is short): the shop panel it opens and the prompt's two parts.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void ShopPage(mainEvent main)
        {
            main.shopPanel = Obj("shopPanel");
            Button("shopBtn", main.mainPanel, main, "ShopBtnClick");
            Button("shopCloseBtn", main.shopPanel, main, "shopCloseClick");
            GameObject root = Obj("recharge");
            rechargeEvent recharge = root.AddComponent<rechargeEvent>();
            recharge.mainEvent = main;
            recharge.backBtn = main.mainBacfkBtn;
            recharge.shopPanel = main.shopPanel;
            recharge.shopTween = root.AddComponent<UIPlayTween>();
            recharge.shopTween.tweenTarget = main.shopPanel;
            recharge.rechargePanel = Obj("rechargePanel", root);
            recharge.rechargeTS = Tween<TweenScale>(recharge.rechargePanel);
            Obj("Token", recharge.rechargePanel);
            Obj("GoldAndDiamond", recharge.rechargePanel);
            recharge.rechargePanel.SetActive(false);
            main.shopPanel.SetActive(false);
        }
    }
}
