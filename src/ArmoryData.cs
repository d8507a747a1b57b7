/*
 * Collects the UI pieces of one shop row: the weapon object, name and level labels, attack
 * readouts, buy and upgrade buttons with their cost labels, and the lock, discount, equipped and
 * highlight objects. Serializable lets Unity's inspector assign them.
 */
using UnityEngine;

[System.Serializable]
public class ArmoryData {
    public GameObject weapon;
    public UILabel weaponName;
    public GameObject equipedMark;
    public GameObject levelInfo;
    public UILabel curLevelText;
    public GameObject attackAbility;
    public UILabel curAttackText;
    public GameObject attackTo;
    public UILabel attackCur;
    public UILabel attackMax;

    public GameObject buyBtn;
    public UISprite buyBtnType;
    public UILabel buyBtnCost;
    public GameObject upgradeBtn;
    public UILabel upgradeBtnLabel;
    public GameObject lockObj;
    public UILabel lockObjDes;
	public GameObject discount;	
	public UILabel discountText;
	public GameObject selectLight;
	public GameObject diamondFrame;
}
