// The newbie guide's camera object (newBieGuide), in Login, main and the battles: its UI layer, off
// until a step shows. The dialog (a click shows the next line, GuideUIShow), aim, arrow and masks that
// GuideData places; the step colliders under guiCollider (blockers, step10 the aim's button that
// completes its step); the skip button opening guideTips; the name prompt (inputText shows the input's
// hint until the player types); the reward panel.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        public const string NameHint = "Please enter your nickname........";

        static void Guide(PlayerManager player)
        {
            GameObject cam = Obj("GuideCamera");
            cam.AddComponent<Camera>().orthographic = true;
            newBieGuide guide = cam.AddComponent<newBieGuide>();
            guide.playerManager = player;
            GameObject colliders = Obj("guiCollider", cam);
            guide.guiColliderTransform = colliders.transform;
            for (int i = 1; i < guide.guideTotal; i++) Blocker("step" + i.ToString("D2"), colliders);
            Button("step10", colliders, guide, "CurrentGuideComplete").SetActive(false);
            foreach (string n in new[] { "", "2", "3", "4", "5", "6", "7", "9" }) Blocker("stepCollider" + n, colliders);
            guide.dialog = Button("dialog", cam, guide, "GuideUIShow");
            guide.dialog.SetActive(false);
            guide.dialogText = Label("dialogText", guide.dialog);
            guide.guideTips = Hidden("guideTips", cam);
            Clickable("skipBtn", guide.dialog).AddComponent<clickActive>().activeGameObject = new[] { guide.guideTips };
            Button("guideTipsQuitBtn", guide.guideTips, guide, "guideTipsQuitBtn");
            Button("guideTipsContinueBtn", guide.guideTips, guide, "guideTipsContinueBtn");
            guide.guideAim = Hidden("guideAim", cam);
            guide.guideDirect = Hidden("guideDirect", cam);
            guide.mask1 = Hidden("mask1", cam);
            guide.mask2 = Hidden("mask2", cam);
            guide.playerName = Hidden("playerName", cam);
            guide.inputText = Label("inputText", guide.playerName, NameHint);
            guide.nameErrorTips = Label("nameErrorTips", guide.playerName, "1-8 characters");
            Button("nameSureBtn", guide.playerName, guide, "playerNameSet");
            guide.guideRewardTips = Hidden("guideRewardTips", cam);
            Button("guideRewardGet", guide.guideRewardTips, guide, "guideRewardGet");
        }

        static void Blocker(string name, GameObject parent)
        {
            Clickable(name, parent).SetActive(false);
        }
    }
}
