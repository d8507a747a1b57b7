/*
 * Holds the widgets of the weapon detail panel so Unity's inspector can assign them: the panel
 * scale tween and type sprite, name and level labels, and the kill-ability, fire speed and power
 * readouts. It also holds the per-skill description, lock, background and split arrays, the
 * texture, the gold and diamond upgrade controls, the full-level, close and level-up effects, and
 * the property tweens.
 */
using UnityEngine;

[System.Serializable]
public class WeaponDetailInfo {
    public TweenScale weaponDeatailScale;
    public UISprite typeSprite;
    public UILabel weaponName;
    public UILabel curLevel;
    public UILabel maxLevel;
    public UILabel curKillAbility;
    public UILabel nextKillAbility;
    public UILabel maxKillAbility;
    public UILabel fireSpeed;
    public UILabel power;
    public UILabel[] skillDes;
    public GameObject[] skillLock;
    public UISprite[] skillBG;
    public UISprite[] skillSplit;
    public UITexture weaponTexture;
    public GameObject goldUpgradeBtn;
    public GameObject diamondUpgradeBtn;
    public UISprite goldUpgradeSprite;
    public UILabel goldUpgradeText;
    public UISprite goldUpgradeBG;
    public UILabel diamondUpgradeText;
    public GameObject levelFull;
    public GameObject closeBtn;
    public GameObject levelUp;
    public TweenAlpha levelUp1;
    public TweenScale levelUp2;
    public TweenScale levelUpFrame;
    public TweenScale[] propertyTween;
    public TweenAlpha[] propertyTween2;
}
