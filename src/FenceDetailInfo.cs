/*
 * Holds the widgets of the fence detail panel so Unity's inspector can assign them: the panel's
 * scale tween, name, level and blood labels, skill text, fence texture, the coin and two diamond
 * upgrade buttons with their labels, the full-level marker, the close button and the level-up
 * tweens.
 */
using UnityEngine;

[System.Serializable]
public class FenceDetailInfo {
    public TweenScale fenceDeatailScale;
    public UILabel fenceName;
    public UILabel curLevel;
    public UILabel maxLevel;
    public UILabel curBlood;
    public UILabel nextBlood;
    public UILabel maxBlood;
    public UILabel skillDes;
    public UITexture fenceTexture;
    public GameObject coinUpgradeBtn;
    public UISprite coinUpgradeSprite;
    public UILabel coinUpgradeText;
    public UISprite coinUpgradeBG;
    public GameObject diamondUpgradeBtn;
    public GameObject diamondUpgradeBtn2;
    public UILabel diamondUpgradeText;
    public UILabel diamondUpgradeText2;

    public GameObject levelFull;
    public GameObject closeBtn;
    public GameObject levelUp;
    public TweenAlpha levelUp1;
    public TweenScale levelUp2;
    public TweenScale levelUpFrame;
}
