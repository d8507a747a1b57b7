/*
 * Shows the player's debuff indicators for burn and frost plus one blessing icon, each as a NGUI
 * TweenPosition that slides in and later back out. SetState records a pending state and its
 * duration, and the next Update consumes it through OpenTurretState. OpenTurretState starts a
 * countdown and plays the icon and tip tweens forward, and Update reverses them when their timers
 * run out. Icons sit in horizontal slots tracked by hold: ResetPosition claims the leftmost free
 * slot, and Update frees it from the icon's x position when its countdown ends. Start runs
 * BuffInit first, so the blessing takes its slot before any debuff.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 减益状态显示
/// </summary>
public class DeBuffShow : MonoBehaviour {

    /// <summary>
    /// Index 0 is the burn entry and index 1 the frost entry, in both this array and stateTip.
    /// </summary>
    public TweenPosition[] stateIcon;
    public TweenPosition[] stateTip;
    private UISprite stateProgressBurn;
    /// <summary>
    /// 燃烧降攻持续时间
    /// </summary>
    public float cdTimeStateBurn;
    /// <summary>
    /// Set in Awake, so Instance is only valid after this component has awoken, and a later
    /// instance replaces an earlier one.
    /// </summary>
    private static DeBuffShow instance;
    public static DeBuffShow Instance
    {
        get { return DeBuffShow.instance; }
    }
    [HideInInspector]
    public DebuffState debuffState = DebuffState.None;
    float currentTimeBurn;
    /// <summary>
    /// 燃烧降攻TIP持续时间
    /// </summary>
    public float cdTimeDesBurn;
    private UISprite stateProgressFrost;
    public float cdTimeStateFrost;
    private float currentTimeFrost;
    public float cdTimeDesFrost;

    public TweenPosition buffTP;
    /// <summary>
    /// buff图标位置标识数组
    /// </summary>
    bool[] hold = new bool[3];
    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        BuffInit();
        stateProgressBurn = stateIcon[0].transform.FindChild("Progress").GetComponent<UISprite>();
        stateProgressFrost = stateIcon[1].transform.FindChild("Progress").GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
        switch (debuffState)
        {
            case DebuffState.None:
                break;
            case DebuffState.Burn:
                OpenTurretState(1, "受到燃烧攻击");
                // The pending state is cleared after one call, so each SetState triggers the
                // display once even though Update runs every frame.
                debuffState = DebuffState.None;
                break;
            case DebuffState.Frost:
                OpenTurretState(2, "受到冰霜攻击");
                debuffState = DebuffState.None;
                break;
            default:
                break;
        }
        //燃烧减攻倒计时
        if (currentTimeBurn > 0)
        {
            currentTimeBurn -= Time.deltaTime;
            // Fill grows from 0 to 1 as the debuff runs out: with cdTimeStateBurn 4 and 1 second
            // left, fill is 1 - 1/4 = 0.75.
            stateProgressBurn.fillAmount = 1 - currentTimeBurn / cdTimeStateBurn;
            if (currentTimeBurn <= 0)
            {
                // Frees the slot computed from where the icon currently sits, then reverses the
                // slide so the icon leaves.
                hold[((int)stateIcon[0].transform.localPosition.x + 376) / 40] = false;
                stateIcon[0].enabled = true;
                stateIcon[0].PlayReverse();
            }
        }
        //燃烧减攻文本倒计时
        if (cdTimeDesBurn > 0)
        {
            // This field is overwritten with 1.5 by OpenTurretState and used as the tip's
            // remaining time.
            cdTimeDesBurn -= Time.deltaTime;
            if (cdTimeDesBurn <= 0)
            {
                stateTip[0].enabled = true;
                stateTip[0].PlayReverse();
            }            
        }
        //冰冻减速倒计时
        if (currentTimeFrost > 0)
        {
            currentTimeFrost -= Time.deltaTime;
            stateProgressFrost.fillAmount = 1 - currentTimeFrost / cdTimeStateFrost;
            if (currentTimeFrost <= 0)
            {
                hold[((int)stateIcon[1].transform.localPosition.x + 376) / 40] = false;
                stateIcon[1].enabled = true;
                stateIcon[1].PlayReverse();
            }
        }
        //冰冻减速文本倒计时
        if (cdTimeDesFrost > 0)
        {
            cdTimeDesFrost -= Time.deltaTime;
            if (cdTimeDesFrost <= 0)
            {
                stateTip[1].enabled = true;
                stateTip[1].PlayReverse();
            }
        }
	}
    /// <summary>
    ///  1燃烧 2冰冻
    /// </summary>
    public void OpenTurretState(int n, string debuffDes)
    {
        switch (n)
        {
            case 1:
                // Only a debuff that is not already counting down claims a new slot. A repeat hit
                // keeps its current slot and just restarts the full duration.
                if (currentTimeBurn <= 0)
                {
                    ResetPosition(stateIcon[0]);
                }
                currentTimeBurn = cdTimeStateBurn;
                stateIcon[0].enabled = true;
                stateIcon[0].PlayForward();
                cdTimeDesBurn = 1.5f;
                stateTip[0].transform.FindChild("Label").GetComponent<UILabel>().text = debuffDes;
                stateTip[0].enabled = true;
                stateTip[0].PlayForward();
                break;
            case 2:
                if (currentTimeFrost <= 0)
                {
                    ResetPosition(stateIcon[1]);
                }
                currentTimeFrost = cdTimeStateFrost;
                stateIcon[1].enabled = true;
                stateIcon[1].PlayForward();
                cdTimeDesFrost = 1.5f;
                stateTip[1].transform.FindChild("Label").GetComponent<UILabel>().text = debuffDes;
                stateTip[1].enabled = true;
                stateTip[1].PlayForward();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// buff显示初始化
    /// </summary>
    public void BuffInit()
    {
        // Any value other than "-1" shows the blessing. An unrecognised name keeps the sprite
        // already set but still positions the icon and schedules the replay.
        if (GameData.GetString("BlessName") != "-1")
        {
            if (GameData.GetString("BlessName") == "attack_modf")
            {
                buffTP.gameObject.transform.FindChild("buffIcon").GetComponent<UISprite>().spriteName = "buff_attack";
            }
            else if (GameData.GetString("BlessName") == "attack_frequency_modf")
            {
                buffTP.gameObject.transform.FindChild("buffIcon").GetComponent<UISprite>().spriteName = "buff_attackSpeed";
            }
            else if (GameData.GetString("BlessName") == "m_power_modf")
            {
                buffTP.gameObject.transform.FindChild("buffIcon").GetComponent<UISprite>().spriteName = "buff_maxEnergy";
            }
            else if (GameData.GetString("BlessName") == "power_add_modf")
            {
                buffTP.gameObject.transform.FindChild("buffIcon").GetComponent<UISprite>().spriteName = "buff_energyReturn";
            }    
            ResetPosition(buffTP);

            // ResetEnableBegin is called on the tween one second after it has been positioned.
            StartCoroutine(ReplayAfter(buffTP,1.0f));
       }
    }
    IEnumerator ReplayAfter(TweenPosition tp,float time)
    {
        yield return new WaitForSeconds(time);
        tp.ResetEnableBegin();
    }

    /// <summary>
    /// 重新设置TweenPosition 插值的 To点坐标
    /// </summary>
    /// <param name="tp"></param>
    private void ResetPosition(TweenPosition tp)
    {
        // The y and z of every target, including the blessing icon, come from the burn icon's
        // tween target; only x depends on the slot.
        Vector3 to = stateIcon[0].to;
        if (!hold[0])
        {
            hold[0] = true;
            tp.to = new Vector3(-376, to.y, to.z);
        }
        else if (hold[0] && !hold[1])
        {
            hold[1] = true;
            tp.to = new Vector3(-336, to.y, to.z);
        }
        else if (hold[0] && hold[1] && !hold[2])
        {
            hold[2] = true;
            tp.to = new Vector3(-296, to.y, to.z);
        }
        else if (hold[0] && hold[1] && hold[2])
        {
            // With all three slots taken, the target goes one step further right without marking
            // any slot as held.
            tp.to = new Vector3(-256, to.y, to.z);
        }
    }
    /// <summary>
    /// 设置减益状态及其持续时间
    /// </summary>
    /// <param name="_state"></param>
    public void SetState(DebuffState _state,float time)
    {
        // A non-positive time is ignored, leaving the previous state and duration in place. Only
        // the last call before the next Update is shown.
        if (_state == DebuffState.Frost)
        {
            if (time > 0)
            {
                debuffState = _state;
                cdTimeStateFrost = time;
            }
        }
        else if (_state == DebuffState.Burn)
        {
            if (time > 0)
            {
                debuffState = _state;
                cdTimeStateBurn = time;
            }
        }
    }
}
