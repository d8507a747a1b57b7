// The main menu's armory page (ArmoryEvent): the five equip bars, a group per bar with the pages of slots
// its table is filled from (e.g. JQGroup/grid2/weapon3/buyBtn), the weapon and fence detail panels and the scroll bar.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void ArmoryPage(mainEvent main)
        {
            // This fills mainEvent's weaponPanel and weapEvent, then adds the five equip bars, the
            // five groups, the two detail panels and the page tweens. The panel is hidden at the
            // end.
            GameObject panel = main.weaponPanel = Obj("weaponPanel");
            ArmoryEvent armory = main.weapEvent = panel.AddComponent<ArmoryEvent>();
            armory.equipBar = new GameObject[5];
            armory.equipBarTexture = new UITexture[5];
            armory.equipBarLock = new GameObject[5];
            armory.equipBarBG = new GameObject[5];
            armory.equipBarLight = new GameObject[5];
            // Each of the five equip bars is clickable and holds an icon, a lock, a background and
            // a light that starts hidden. The five arrays share index i.
            for (int i = 0; i < 5; i++)
            {
                GameObject bar = armory.equipBar[i] = Clickable("equipBar" + (i + 1), panel);
                armory.equipBarTexture[i] = Obj("icon", bar).AddComponent<UITexture>();
                armory.equipBarLock[i] = Obj("lock", bar);
                armory.equipBarBG[i] = Obj("bg", bar);
                armory.equipBarLight[i] = Hidden("light", bar);
            }
            // Slots per page are JQ 4 and 3, SD 4 and 1, DCP 4 and 1, HP 4 and 2, and Fence 4 and
            // 1. That makes each tool's num 7, 5, 5, 6 and 5.
            armory.JQGroup = ArmoryGroup("JQGroup", armory, weaponEditorEvent.DepotType.JQ, 4, 3);
            armory.SDGroup = ArmoryGroup("SDGroup", armory, weaponEditorEvent.DepotType.SD, 4, 1);
            armory.DCPGroup = ArmoryGroup("DCPGroup", armory, weaponEditorEvent.DepotType.DCP, 4, 1);
            armory.HPGroup = ArmoryGroup("HPGroup", armory, weaponEditorEvent.DepotType.HP, 4, 2);
            armory.FenceGroup = ArmoryGroup("FenceGroup", armory, weaponEditorEvent.DepotType.Fence, 4, 1);

            GameObject sb = Obj("scrollBar", panel);
            armory.scrollBar = sb.AddComponent<UIScrollBar>();
            sb.AddComponent<UISprite>();
            // The scroll bar's alpha tween fades it to 0.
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
            // There are four skill rows, skill1 to skill4. Each row's background sprite,
            // description, lock and split sprite share one index across the four arrays.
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
            // LevelUp returns its fade and its two scale tweens through out parameters, straight
            // into the info's fields.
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
            // The fence detail has a second diamond button with its own cost label, which the
            // weapon detail does not have.
            f.diamondUpgradeBtn2 = Clickable("diamondUpgradeBtn2", fd);
            f.diamondUpgradeText2 = Label("cost", f.diamondUpgradeBtn2);
            f.levelFull = Hidden("levelFull", fd);
            f.closeBtn = Button("closeBtn", fd, armory, "DetailInfoClose");
            f.levelUp = LevelUp(fd, armory, out f.levelUp1, out f.levelUp2, out f.levelUpFrame);
            fd.SetActive(false);

            // Three tween objects on the page are stored as mainEvent's weaponTP.
            main.weaponTP = new[] { TweenObj("weaponTP1", panel), TweenObj("weaponTP2", panel), TweenObj("weaponTP3", panel) };
            panel.SetActive(false);
        }

        /// <summary>
        /// A bar's group with its pages of slots (grid1, grid2: weapon1, weapon2... with the widgets an ArmoryData
        /// keeps; grid2 holds one child after its slots, which the tool leaves out) and the armory's editor tool on
        /// it, run once (isStart set, a frame) to fill the bar's table, as the saved scene was left. Only the first
        /// group starts shown.
        /// </summary>
        static GameObject ArmoryGroup(string name, ArmoryEvent armory, weaponEditorEvent.DepotType type, int page1, int page2)
        {
            // Each group hangs under the ArmoryEvent's object, as a sibling of the bars and detail
            // panels.
            GameObject group = Obj(name, armory.gameObject);
            weaponEditorEvent tool = group.AddComponent<weaponEditorEvent>();
            tool.armoryEvent = armory;
            tool.depotType = type;
            tool.grid1 = Slots(group, "grid1", page1);
            tool.grid2 = Slots(group, "grid2", page2);
            // This is added after grid2's slots, so it is the last child of that page.
            Obj("blank", tool.grid2);
            tool.num = page1 + page2;
            // isStart is set before Update is sent. SendMessage calls Update at once, so the table
            // is filled before the next line can hide the group.
            tool.isStart = true;
            tool.SendMessage("Update");
            // Only JQGroup stays active. The other four are hidden after their tool has run.
            if (name != "JQGroup") group.SetActive(false);
            return group;
        }

        /// <summary>
        /// Slots are named weapon1 up to weapon followed by the count. Each holds a name, level,
        /// attack and attack-to values, a buy button with its money icon, an Upgrade button, lock
        /// and discount labels, two frames and a hidden select light.
        /// </summary>
        static GameObject Slots(GameObject group, string name, int count)
        {
            GameObject page = Obj(name, group);
            for (int i = 1; i <= count; i++)
            {
                GameObject slot = Clickable("weapon" + i, page);
                Label("name", slot);
                // levelInfo, attack and attackTO each hold a label named value, and attackTO also
                // has valueTo.
                Label("value", Obj("levelInfo", slot));
                Label("value", Obj("attack", slot));
                GameObject attackTo = Obj("attackTO", slot);
                Label("value", attackTo);
                Label("valueTo", attackTo);
                GameObject buy = Clickable("buyBtn", slot);
                Obj("moneyIcon", buy).AddComponent<UISprite>();
                Label("value", buy);
                Label("Label", Clickable("upGradeBtn", slot), "Upgrade");
                Label("Label", Obj("lock", slot));
                Label("Label", Obj("discount", slot));
                Obj("diamondFrame", slot);
                Obj("cornerMark", slot);
                Hidden("selectLight", slot);
            }
            return page;
        }

        /// <summary>The level-up effect of a detail panel: its fade ends with ArmoryEvent.UpTweenOver, which hides it.</summary>
        static GameObject LevelUp(GameObject detail, ArmoryEvent armory, out TweenAlpha fade, out TweenScale scale, out TweenScale frame)
        {
            // levelUp2 and levelUpFrame are children of levelUp, so hiding levelUp below hides all
            // three, along with their tweens.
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
