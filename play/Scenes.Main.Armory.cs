// The main menu's armory page (ArmoryEvent): the five equip bars, a group per bar with an entry per item
// (named after the item, e.g. JQGroup/Z1_JQ_LV2/buyBtn), the weapon and fence detail panels and the scroll bar.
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
                armory.equipBarLight[i] = Hidden("light", bar);
            }
            armory.JQGroup = ArmoryGroup("JQGroup", panel, "Z1_JQ_LV", 7, out armory.JQInfo);
            armory.SDGroup = ArmoryGroup("SDGroup", panel, "Z1_SD_LV", 5, out armory.SDInfo);
            armory.DCPGroup = ArmoryGroup("DCPGroup", panel, "Z1_DCP_LV", 5, out armory.DCPInfo);
            armory.HPGroup = ArmoryGroup("HPGroup", panel, "Z1_HP_LV", 6, out armory.HPInfo);
            armory.FenceGroup = ArmoryGroup("FenceGroup", panel, "Z1_Fence", 5, out armory.FenceInfo);

            GameObject sb = Obj("scrollBar", panel);
            armory.scrollBar = sb.AddComponent<UIScrollBar>();
            sb.AddComponent<UISprite>();
            Tween<TweenAlpha>(sb).to = 0f;

            GameObject wd = armory.weaponDetail = Obj("weaponDetail", panel);
            WeaponDetailInfo w = armory.weaponDetailInfo;
            w.weaponDeatailScale = Tween<TweenScale>(wd);
            w.typeSprite = Obj("typeSprite", wd).AddComponent<UISprite>();
            w.weaponName = Label("weaponName", wd);
            w.curLevel = Label("curLevel", wd);
            w.curKillAbility = Label("curKillAbility", wd);
            w.nextKillAbility = Label("nextKillAbility", wd);
            w.maxKillAbility = Label("maxKillAbility", wd);
            w.fireSpeed = Label("fireSpeed", wd);
            w.power = Label("power", wd);
            w.weaponTexture = Obj("weaponTexture", wd).AddComponent<UITexture>();
            w.skillDes = new UILabel[4];
            w.skillLock = new GameObject[4];
            w.skillBG = new UISprite[4];
            w.skillSplit = new UISprite[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject skill = Obj("skill" + (i + 1), wd);
                w.skillBG[i] = skill.AddComponent<UISprite>();
                w.skillDes[i] = Label("des", skill);
                w.skillLock[i] = Obj("lock", skill);
                w.skillSplit[i] = Obj("split", skill).AddComponent<UISprite>();
            }
            w.goldUpgradeBtn = Clickable("goldUpgradeBtn", wd);
            w.goldUpgradeBG = w.goldUpgradeBtn.AddComponent<UISprite>();
            w.goldUpgradeSprite = Obj("icon", w.goldUpgradeBtn).AddComponent<UISprite>();
            w.goldUpgradeText = Label("cost", w.goldUpgradeBtn);
            w.diamondUpgradeBtn = Clickable("diamondUpgradeBtn", wd);
            w.diamondUpgradeText = Label("cost", w.diamondUpgradeBtn);
            w.levelFull = Hidden("levelFull", wd);
            w.closeBtn = Button("closeBtn", wd, armory, "DetailInfoClose");
            w.levelUp = LevelUp(wd, armory, out w.levelUp1, out w.levelUp2, out w.levelUpFrame);
            wd.SetActive(false);

            GameObject fd = armory.fenceDetail = Obj("fenceDetail", panel);
            FenceDetailInfo f = armory.fenceDetailInfo;
            f.fenceDeatailScale = Tween<TweenScale>(fd);
            f.fenceName = Label("fenceName", fd);
            f.curLevel = Label("curLevel", fd);
            f.curBlood = Label("curBlood", fd);
            f.nextBlood = Label("nextBlood", fd);
            f.maxBlood = Label("maxBlood", fd);
            f.skillDes = Label("skillDes", fd);
            f.fenceTexture = Obj("fenceTexture", fd).AddComponent<UITexture>();
            f.coinUpgradeBtn = Clickable("coinUpgradeBtn", fd);
            f.coinUpgradeBG = f.coinUpgradeBtn.AddComponent<UISprite>();
            f.coinUpgradeSprite = Obj("icon", f.coinUpgradeBtn).AddComponent<UISprite>();
            f.coinUpgradeText = Label("cost", f.coinUpgradeBtn);
            f.diamondUpgradeBtn = Clickable("diamondUpgradeBtn", fd);
            f.diamondUpgradeText = Label("cost", f.diamondUpgradeBtn);
            f.diamondUpgradeBtn2 = Clickable("diamondUpgradeBtn2", fd);
            f.diamondUpgradeText2 = Label("cost", f.diamondUpgradeBtn2);
            f.levelFull = Hidden("levelFull", fd);
            f.closeBtn = Button("closeBtn", fd, armory, "DetailInfoClose");
            f.levelUp = LevelUp(fd, armory, out f.levelUp1, out f.levelUp2, out f.levelUpFrame);
            fd.SetActive(false);

            main.weaponTP = new[] { TweenObj("weaponTP1", panel), TweenObj("weaponTP2", panel), TweenObj("weaponTP3", panel) };
            panel.SetActive(false);
        }

        /// <summary>A bar's group with an entry per item (item1, item2, ...); only the first group starts shown.</summary>
        static GameObject ArmoryGroup(string name, GameObject panel, string item, int count, out ArmoryData[] entries)
        {
            GameObject group = Obj(name, panel);
            entries = new ArmoryData[count];
            for (int i = 0; i < count; i++)
            {
                GameObject e = Obj(item + (i + 1), group);
                ArmoryData d = entries[i] = new ArmoryData();
                d.weapon = Clickable("weapon", e);
                d.weaponName = Label("weaponName", e);
                d.selectLight = Hidden("selectLight", e);
                d.diamondFrame = Obj("diamondFrame", e);
                d.equipedMark = Obj("equipedMark", e);
                d.levelInfo = Obj("levelInfo", e);
                d.curLevelText = Label("curLevelText", d.levelInfo);
                d.attackAbility = Obj("attackAbility", e);
                d.curAttackText = Label("curAttackText", d.attackAbility);
                d.attackTo = Obj("attackTo", e);
                d.attackCur = Label("attackCur", d.attackTo);
                d.attackMax = Label("attackMax", d.attackTo);
                d.buyBtn = Clickable("buyBtn", e);
                d.buyBtnType = Obj("type", d.buyBtn).AddComponent<UISprite>();
                d.buyBtnCost = Label("cost", d.buyBtn);
                d.upgradeBtn = Clickable("upgradeBtn", e);
                d.upgradeBtnLabel = Label("label", d.upgradeBtn, "Upgrade");
                d.lockObj = Obj("lockObj", e);
                d.lockObjDes = Label("lockDes", d.lockObj);
            }
            if (name != "JQGroup") group.SetActive(false);
            return group;
        }

        /// <summary>The level-up effect of a detail panel: its fade ends with ArmoryEvent.UpTweenOver, which hides it.</summary>
        static GameObject LevelUp(GameObject detail, ArmoryEvent armory, out TweenAlpha fade, out TweenScale scale, out TweenScale frame)
        {
            GameObject levelUp = Obj("levelUp", detail);
            fade = Tween<TweenAlpha>(levelUp);
            fade.from = 0f;
            fade.onFinished.Add(new EventDelegate(armory, "UpTweenOver"));
            scale = Tween<TweenScale>(Obj("levelUp2", levelUp));
            frame = Tween<TweenScale>(Obj("levelUpFrame", levelUp));
            levelUp.SetActive(false);
            return levelUp;
        }
    }
}
