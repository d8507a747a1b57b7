/*
 * Drives the gift-pack panel. Awake shows, for each pack, either its buy button or the sibling
 * "AlreadyBuy" marker, based on saved flags. OnEnable and Start write the pack prices from
 * shopUIEvent.RMBNum slots 9 and 10. The click handlers start a payment, and the success handlers
 * grant the contents, set the flag, swap the button and save. Both clicks share shopUIEvent.canBuy
 * as a debounce that CanBuySet restores after two seconds.
 */
using UnityEngine;

public class activeEvent : MonoBehaviour {

    //单例类
    private static  activeEvent mInstance = null;
    public static activeEvent Instance
    {
        get
        {
            return mInstance;
        }
    }
    public static activeEvent GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new activeEvent();
        }
        return mInstance;
    }
    public GameObject activePanel;

    public UILabel newbieMoney;
    public UILabel weaponMoney;
    public GameObject weaponGiftBtn;
    public GameObject newbieGiftBtn;

    void Awake()
    {
        mInstance = this;
        // Each pack's button and its "AlreadyBuy" sibling under the same parent are always set
        // opposite, so exactly one of the two shows.
        if (GameData.GetBool("GetWeaponGiftBag"))
        {
            weaponGiftBtn.SetActive(false);
            weaponGiftBtn.transform.parent.FindChild("AlreadyBuy").gameObject.SetActive(true);
        }
        else
        {
            weaponGiftBtn.SetActive(true);
            weaponGiftBtn.transform.parent.FindChild("AlreadyBuy").gameObject.SetActive(false);
        }
        if (GameData.GetBool("GetNewbieGiftBag"))
        {
            newbieGiftBtn.SetActive(false);
            newbieGiftBtn.transform.parent.FindChild("AlreadyBuy").gameObject.SetActive(true);
        }
        else
        {
            newbieGiftBtn.SetActive(true);
            newbieGiftBtn.transform.parent.FindChild("AlreadyBuy").gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Unity calls OnEnable before Start, so on the first enable this replaces OnEnable's
        // labels with the INR prefix whenever the SDK is open.
        if (QuataNexSDK.SDKOpen)
        {
            Debug.Log(shopUIEvent.RMBNum[9].ToString() + "      " + shopUIEvent.RMBNum[10].ToString());
            newbieMoney.text = "INR " + shopUIEvent.RMBNum[9].ToString();
            weaponMoney.text = "INR " + shopUIEvent.RMBNum[10].ToString();
        }
    }

    void OnEnable()
    {
        // A zero in slot 0 is taken to mean the price table is not filled yet, so it is filled
        // before slots 9 and 10 are read.
        if (shopUIEvent.RMBNum[0] == 0)
        {
            shopUIEvent.SetMoneyNum();
        }
        Debug.Log(shopUIEvent.RMBNum[9].ToString() + "      " + shopUIEvent.RMBNum[10].ToString());

        string symbolText = string.Empty;

        // The currency symbol follows UCIndiaSDK.isINR; the numbers come from the same slots
        // either way.
        if (UCIndiaSDK.isINR)
        {
            symbolText = "INR ";
        }
        else
        {
            symbolText = "$ ";
        }

        newbieMoney.text = symbolText + shopUIEvent.RMBNum[9].ToString();
        weaponMoney.text = symbolText + shopUIEvent.RMBNum[10].ToString();
    }

    //点击技能礼包触发
    public void SkillBagClick()
    {
        if (shopUIEvent.canBuy)
        {
            // The flag is shared with the shop, so any second purchase is refused until CanBuySet
            // runs two seconds later; the Invoke string must match that method's name.
            shopUIEvent.canBuy = false;
            Invoke("CanBuySet", 2f);
            if (QuataNexSDK.SDKOpen)
            {
                QuataNexSDK.Instance.DoCharge(10);
            }
            UCIndiaSDK.GetInstance().Pay(UCIndiaSDK.PRODUCT.newbieGift);
        }
        else
        {
            Debug.Log("点太快啦");
        }
    }

    //技能礼包购买成功
    public void SkillBagPaySuccess()
    {
        Money.Instance.GoldAdd(10000);
        Money.Instance.DiamondAdd(50);
        // Grants 10000 gold, 50 diamonds and five more of each of the two saved props before
        // marking the pack as bought.
        GameData.SetInt("LightPropNum", GameData.GetInt("LightPropNum") + 5);
        GameData.SetInt("InvinciblePropNum", GameData.GetInt("InvinciblePropNum") + 5);
        GameData.SetBool("GetNewbieGiftBag", true);
        newbieGiftBtn.SetActive(false);
        newbieGiftBtn.transform.parent.FindChild("AlreadyBuy").gameObject.SetActive(true);
        // Saves on the background flush thread unless that thread has failed before, in which case
        // it flushes directly on this thread.
        if (!MutilThread.isThreadException)
        {
            MutilThread.InitThreadFlush();
        }
        else
        {
            GameData.Flush();
        }
    }

    //点击武器礼包触发
    public void WeaponBagClick()
    {
        // Once the weapon pack flag is set, clicks do nothing at all.
        if (!GameData.GetBool("GetWeaponGiftBag"))
        {
            if (shopUIEvent.canBuy)
            {
                shopUIEvent.canBuy = false;
                Invoke("CanBuySet", 2f);
                if (QuataNexSDK.SDKOpen)
                {
                    QuataNexSDK.Instance.DoCharge(11);
                }
                UCIndiaSDK.GetInstance().Pay(UCIndiaSDK.PRODUCT.weaponGift);
            }
            else
            {
                Debug.Log("点太快啦");
            }
        }
    }

    //武器礼包购买成功
    public void WeaponBagSuccess()
    {
        // Each pair is a saved weapon key and the ID that WeaponGet passes to the task calls.
        WeaponGet("Z1_JQ_LV3", "20030");
        WeaponGet("Z1_HP_LV2", "20120");
        WeaponGet("Z1_SD_LV2", "20220");
        WeaponGet("Z1_DCP_LV2", "20320");
        WeaponGet("Z1_Fence3", "70010");
        GameData.SetBool("GetWeaponGiftBag", true);
        if (GameData.GetBool("GetWeaponGiftBag"))
        {
            weaponGiftBtn.SetActive(false);
            weaponGiftBtn.transform.parent.FindChild("AlreadyBuy").gameObject.SetActive(true);
        }
        else
        {
            weaponGiftBtn.SetActive(true);
            weaponGiftBtn.transform.parent.FindChild("AlreadyBuy").gameObject.SetActive(false);
        }
        if (!MutilThread.isThreadException)
        {
            MutilThread.InitThreadFlush();
        }
        else
        {
            GameData.Flush();
        }
    }

    void WeaponGet(string weaponName, string weaponID)
    {
        // Only weapons whose saved state is below 2 are set to 1 and reported. The task calls get
        // the ID with "00" appended, so "20030" becomes "2003000", and the upgrade task is given
        // level 1.
        if (GameData.GetInt(weaponName + "State") < 2)
        {
            GameData.SetInt(weaponName + "State", 1);
            taskInterface.DepotBuyTask(weaponID + "00");
            taskInterface.DepotUpgrageTask(weaponID + "00", 1);
        }
    }

    public void ActiveCloseClick()
    {
        activePanel.SetActive(false);
    }

    void CanBuySet()
    {
        shopUIEvent.canBuy = true;
    }
}
