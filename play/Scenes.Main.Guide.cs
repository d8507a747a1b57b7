// The newbie guide's camera object (newBieGuide), in Login and main: the step colliders Awake finds
// and the parts its steps show (dialog, aim, arrow, masks, the name prompt, the tips and the reward).
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void Guide(PlayerManager player)
        {
            GameObject cam = Obj("GuideCamera");
            cam.AddComponent<Camera>();
            newBieGuide guide = cam.AddComponent<newBieGuide>();
            guide.playerManager = player;
            GameObject colliders = Obj("guiCollider", cam);
            guide.guiColliderTransform = colliders.transform;
            for (int i = 1; i <= guide.guideTotal; i++) Hidden("step" + i.ToString("D2"), colliders);
            foreach (string n in new[] { "", "2", "3", "4", "5", "6", "7", "9" }) Hidden("stepCollider" + n, colliders);
            guide.dialog = Hidden("dialog", cam);
            guide.dialogText = Label("dialogText", guide.dialog);
            guide.guideAim = Hidden("guideAim", cam);
            guide.guideDirect = Hidden("guideDirect", cam);
            guide.mask1 = Hidden("mask1", cam);
            guide.mask2 = Hidden("mask2", cam);
            guide.playerName = Hidden("playerName", cam);
            guide.inputText = Label("inputText", guide.playerName);
            guide.nameErrorTips = Label("nameErrorTips", guide.playerName);
            Button("nameSureBtn", guide.playerName, guide, "playerNameSet");
            guide.guideTips = Hidden("guideTips", cam);
            Button("guideTipsQuitBtn", guide.guideTips, guide, "guideTipsQuitBtn");
            Button("guideTipsContinueBtn", guide.guideTips, guide, "guideTipsContinueBtn");
            guide.guideRewardTips = Hidden("guideRewardTips", cam);
            Button("guideRewardGet", guide.guideRewardTips, guide, "guideRewardGet");
        }
    }
}
