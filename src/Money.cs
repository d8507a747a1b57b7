/*
 * Keeps the gold, diamond, token and achievement-point balances in GameData and mirrors them onto
 * UI labels. On Android or Windows, Awake writes starting balances the first time no gold key
 * exists, and Start publishes the instance. Each change method applies a signed amount, refuses
 * spends larger than the balance, and returns 1 on success or -1 on refusal. Gold and diamond
 * changes also report spent, gained and owned figures to taskInterface under their own IDs. The
 * level variants add spends to LevelClickEvent's per-level counters instead of opening the shop.
 */
using UnityEngine;

public class Money : MonoBehaviour {
    /// <summary>
    /// Set only in Start, so Instance is null for anything that runs earlier, including this
    /// object's own Awake.
    /// </summary>
    private static Money mInstance = null;
    public static Money Instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        if (!GameData.HasKey("gold"))
        {
            // Both platform branches write the same values. On any other platform no balances are
            // written, though MoneyRefresh still runs.
            if (Application.platform == RuntimePlatform.Android)
            {
                GameData.SetInt("gold", 88888);
                GameData.SetInt("diamond", 88888);
                GameData.SetInt("token", 88888);
                GameData.SetInt("achievePoint", 0);
            }
            else if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.WindowsPlayer))
            {
                GameData.SetInt("gold", 88888);
                GameData.SetInt("diamond", 88888);
                GameData.SetInt("token", 88888);
                GameData.SetInt("achievePoint", 0);
            }

            // goldText and diamondText must be assigned here, because MoneyRefresh writes them
            // without a null check.
            MoneyRefresh();
        }

    }
	// Use this for initialization
	void Start () {
        mInstance = this;
        MoneyRefresh();
	}
    public UILabel goldText;
    public UILabel diamondText;
    public UILabel tokenText;
    public UILabel achievePointText;

    /// <summary>
    /// 金币加减,减除完就返回-1
    /// </summary>
    /// <param name="gold"></param>
    public int GoldAdd(int gold)
    {
        int hasGold = GameData.GetInt("gold");
        // A negative amount is a spend. With 100 gold, -40 leaves 60 and returns 1, while -150
        // changes nothing, may open the shop and returns -1. Zero and positive amounts take the
        // gain branch.
        if (gold < 0)
        {
            if (hasGold >= (-gold))
            {
                GameData.SetInt("gold", hasGold + gold);

                //消费金币任务
                taskInterface.MoneyCostTask("6000003", -gold);

                MoneyRefresh();
                return 1;
            }
            print("金币不足");
            // The shop opens only when a rechargeEvent instance exists; -1 is returned either way.
            if (rechargeEvent.Instance)
            {
                rechargeEvent.Instance.ShopOpen();
            }

            return -1;
        }
        else
        {
            // A gain reports both the amount gained and the new total, so the owned figure is read
            // back after the write.
            GameData.SetInt("gold", hasGold + gold);

            //获得金币任务
            taskInterface.MoneyGetTask("6000003", gold);

            //金币拥有任务
            taskInterface.MoneyOwnTask("6000003", GameData.GetInt("gold"));

            MoneyRefresh();
            return 1;
        }
    }

    /// <summary>
    /// 钻石加减，输入负数减
    /// </summary>
    /// <param name="diamond"></param>
    public int DiamondAdd(int diamond)
    {
        int hasDiamond = GameData.GetInt("diamond");
        if (diamond < 0)
        {
            if (hasDiamond >= (-diamond))
            {
                GameData.SetInt("diamond", hasDiamond + diamond);

                //钻石消费任务
                taskInterface.MoneyCostTask("6000004", -diamond);

                MoneyRefresh();
                return 1;
            }
            print("钻石不足");
            if (rechargeEvent.Instance)
            {
                rechargeEvent.Instance.ShopOpen();
            }
            return -1;
        }
        else
        {
            GameData.SetInt("diamond", hasDiamond + diamond);
            MoneyRefresh();

            //获得钻石任务
            taskInterface.MoneyGetTask("6000004", diamond);

            //钻石拥有任务
            taskInterface.MoneyOwnTask("6000004", GameData.GetInt("diamond"));
            return 1;
        }
    }

    //刷新代币
    public int tokenAdd(int tokenNum)
    {
        int hasToken = GameData.GetInt("token");
        if (tokenNum < 0)
        {
            if (hasToken >= (-tokenNum))
            {
                // Token and achievement-point changes report no tasks; they only update the
                // balance and the labels.
                GameData.SetInt("token", hasToken + tokenNum);

                MoneyRefresh();
                return 1;
            }
            print("代币不足");
            if (rechargeEvent.Instance)
            {
                rechargeEvent.Instance.ShopOpen();
            }
            return -1;
        }
        else
        {
            GameData.SetInt("token", hasToken + tokenNum);
            MoneyRefresh();
            return 1;
        }
    }

    //刷新成就点
    public int achievePointAdd(int achievePointNum)
    {
        int hasAchievePoint = GameData.GetInt("achievePoint");
        if (achievePointNum < 0)
        {
            if (hasAchievePoint >= (-achievePointNum))
            {
                GameData.SetInt("achievePoint", hasAchievePoint + achievePointNum);

                MoneyRefresh();
                return 1;
            }
            print("成就点不足");
            if (rechargeEvent.Instance)
            {
                rechargeEvent.Instance.ShopOpen();
            }
            return -1;
        }
        else
        {
            GameData.SetInt("achievePoint", hasAchievePoint + achievePointNum);
            MoneyRefresh();
            return 1;
        }
    }

    /// <summary>
    /// 关卡内金币改变
    /// </summary>
    /// <param name="gold"></param>
    /// <returns></returns>
    public int LevelGoldChange(int gold)
    {
        // Same rules as GoldAdd, but a refused spend never opens the shop. A successful spend is
        // added to LevelClickEvent.Instance.levelGoldCost, which must exist.
        int hasGold = GameData.GetInt("gold");
        if (gold < 0)
        {
            if (hasGold >= (-gold))
            {
                GameData.SetInt("gold", hasGold + gold);
                LevelClickEvent.Instance.levelGoldCost += (-gold);
                //消费金币任务
                taskInterface.MoneyCostTask("6000003", -gold);

                MoneyRefresh();
                return 1;
            }
            print("金币不足");

            return -1;
        }
        else
        {
            GameData.SetInt("gold", hasGold + gold);

            //获得金币任务
            taskInterface.MoneyGetTask("6000003", gold);

            //金币拥有任务
            taskInterface.MoneyOwnTask("6000003", GameData.GetInt("gold"));

            MoneyRefresh();
            return 1;
        }
    }

    public int LevelDiamondChange(int diamond)
    {
        int hasDiamond = GameData.GetInt("diamond");
        if (diamond < 0)
        {
            if (hasDiamond >= (-diamond))
            {
                GameData.SetInt("diamond", hasDiamond + diamond);
                // Successful spends are added to the level's diamond total, mirroring
                // LevelGoldChange.
                LevelClickEvent.Instance.levelDiamondCost += (-diamond);
                //钻石消费任务
                taskInterface.MoneyCostTask("6000004", -diamond);

                MoneyRefresh();
                return 1;
            }
            print("钻石不足");
            return -1;
        }
        else
        {
            GameData.SetInt("diamond", hasDiamond + diamond);


            MoneyRefresh();

            //获得钻石任务
            taskInterface.MoneyGetTask("6000004", diamond);

            //钻石拥有任务
            taskInterface.MoneyOwnTask("6000004", GameData.GetInt("diamond"));
            return 1;
        }
    }

    //刷新钻石 金币 代币
    public void MoneyRefresh()
    {
        goldText.text = GameData.GetInt("gold").ToString();
        diamondText.text = GameData.GetInt("diamond").ToString();
        // The token and achievement-point labels are optional and are skipped when unassigned.
        if (tokenText)
        {
            tokenText.text = GameData.GetInt("token").ToString();
        }
        if (achievePointText)
        {
            achievePointText.text = GameData.GetInt("achievePoint").ToString();
        }

    }
}
