/*
 * Keeps a character's state flags and timing values in one serializable object, so Unity can show
 * and save them. SetPosture turns on one flag picked by its field name, and Reset turns off the
 * movement and status flags.
 */
using UnityEngine;
[System.Serializable]
public class HavePosture
{
    public bool isIdle;
    public bool isWalk;
    public bool isAttack;
    public bool isSkill;
    public bool isDie;
    public bool isRebirth;
    public bool isHurt;    //检测是否受到伤害，主机用于播放被击动画
    public bool isDizzy;    //眩
    public bool isFrozen;   //冰
    public bool isCold;     //冷
    public bool isBurn;     //炎
    public bool isLightning;//雷
    public bool isParalysis;     //麻痹
    public bool isPoisioning;   //中毒
    public bool isDrunk;    //醉酒
    public bool isIntensift;   //强化
    public float skilleffectTime;//技能延迟时间
    public float skillTime;
    public float skillBackTime;//技能后摇时间
    public float hurtTime;//受伤影响时间
    public float deadTime;//死亡影响时间
    private System.Reflection.FieldInfo field;
    public void SetPosture(string _name)
    {
        // The name must exactly match a public bool field. An unknown name leaves field null, so
        // SetValue throws.
        field = GetType().GetField(_name);
        field.SetValue(this, true);    //赋值
    }
    /// <summary>
    /// Leaves isSkill, isDie, isRebirth, isHurt, isIntensift and every timer unchanged.
    /// </summary>
    public void Reset()
    {
        isIdle = false;
        isWalk = false;
        isAttack = false;
        isDizzy = false;
        isFrozen = false;
        isCold = false;
        isBurn = false;
        isLightning = false;
        isPoisioning = false;
        isDrunk = false;
        isParalysis= false;
    }
}
