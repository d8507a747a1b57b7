// The main menu's shop (shopUIEvent: nine products with their prices and buy buttons) and recharge prompt
// (rechargeEvent, on an object that stays active, so that Money finds it when a balance is short): the
// shop panel it opens and the prompt's two pages, token and gold/diamond, with their buttons.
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
            shopUIEvent shop = main.shopPanel.AddComponent<shopUIEvent>();
            shop.buyBtn = new GameObject[9];
            shop.priceLabel = new UILabel[9];
            for (int i = 0; i < 9; i++)
            {
                GameObject product = Obj("product" + (i + 1), main.shopPanel);
                shop.priceLabel[i] = Label("price", product);
                shop.buyBtn[i] = Clickable("buyBtn", product);
            }

            GameObject root = Obj("recharge");
            rechargeEvent recharge = root.AddComponent<rechargeEvent>();
            recharge.mainEvent = main;
            recharge.backBtn = main.mainBacfkBtn;
            recharge.shopPanel = main.shopPanel;
            recharge.shopTween = root.AddComponent<UIPlayTween>();
            recharge.shopTween.tweenTarget = main.shopPanel;
            recharge.rechargePanel = Obj("rechargePanel", root);
            recharge.rechargeTS = Tween<TweenScale>(recharge.rechargePanel);
            GameObject token = Obj("Token", recharge.rechargePanel);
            Button("tokenTaskBtn", token, recharge, "TokenEmptyTask");
            Button("tokenCancelBtn", token, recharge, "TokenEmptyCancel");
            GameObject gold = Obj("GoldAndDiamond", recharge.rechargePanel);
            Button("chargeBtn", gold, recharge, "ChargeBtnClick");
            Button("chargeCancelBtn", gold, recharge, "CancelBtnClick");
            // The armory's detail pop-ups, whose close tweens the token page plays when it leaves for the tasks.
            recharge.weaponInfoPT = Hidden("weaponInfoPT", main.weaponPanel);
            recharge.weaponInfoPT.AddComponent<UIPlayTween>();
            recharge.fenceInfoPT = Hidden("fenceInfoPT", main.weaponPanel);
            recharge.fenceInfoPT.AddComponent<UIPlayTween>();
            recharge.rechargePanel.SetActive(false);
            main.shopPanel.SetActive(false);
        }
    }
}
