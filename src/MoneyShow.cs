/*
 * Holds references to a money label, icon and alpha tween, with no behaviour.
 */
using UnityEngine;

public class MoneyShow : MonoBehaviour {
    public TweenAlpha tweenA;
    public UILabel moneyNum;
    public UISprite moneyIcon;
}
