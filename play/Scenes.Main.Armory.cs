// The main menu's armory page (ArmoryEvent): what Init binds, the equip bar and one weapon slot.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void ArmoryPage(mainEvent main)
        {
            GameObject panel = main.weaponPanel = Obj("weaponPanel");
            ArmoryEvent armory = main.weapEvent = panel.AddComponent<ArmoryEvent>();
            armory.equipBar = new GameObject[5];
            armory.equipBarTexture = new UITexture[5];
            armory.equipBarLock = new GameObject[5];
            armory.equipBarBG = new GameObject[5];
            armory.equipBarLight = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject bar = armory.equipBar[i] = Clickable("equipBar" + (i + 1), panel);
                armory.equipBarTexture[i] = Obj("icon", bar).AddComponent<UITexture>();
                armory.equipBarLock[i] = Obj("lock", bar);
                armory.equipBarBG[i] = Obj("bg", bar);
                armory.equipBarLight[i] = Obj("light", bar);
            }
            armory.JQGroup = Obj("JQGroup", panel);
            GameObject slot = Obj("JQ1", armory.JQGroup);
            armory.JQInfo = new[] { new ArmoryData { weapon = Clickable("weapon", slot), buyBtn = Clickable("buyBtn", slot), upgradeBtn = Clickable("upgradeBtn", slot), selectLight = Obj("selectLight", slot) } };
            armory.weaponDetailInfo.goldUpgradeBtn = Clickable("goldUpgradeBtn", panel);
            armory.weaponDetailInfo.diamondUpgradeBtn = Clickable("diamondUpgradeBtn", panel);
            armory.fenceDetailInfo.coinUpgradeBtn = Clickable("coinUpgradeBtn", panel);
            armory.fenceDetailInfo.diamondUpgradeBtn = Clickable("fenceDiamondUpgradeBtn", panel);
            armory.fenceDetailInfo.diamondUpgradeBtn2 = Clickable("fenceDiamondUpgradeBtn2", panel);
            main.weaponTP = new[] { TweenObj("weaponTP1", panel), TweenObj("weaponTP2", panel), TweenObj("weaponTP3", panel) };
            panel.SetActive(false);
        }
    }
}
