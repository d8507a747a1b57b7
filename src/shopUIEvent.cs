using UnityEngine;
using System.Collections;

/// <summary>
/// The shop page: the price table of the paid products and what a paid product gives.
/// </summary>
public class shopUIEvent : MonoBehaviour {

    /// <summary>
    /// Shop products in billing order (UCIndiaSDK.PRODUCT product1..product9); the int is the
    /// number that ShopBuySuccess receives.
    /// </summary>
    public enum PropType
    {
        gold1 = 1,
        gold2,
        gold3,
        gold4,
        diamond1,
        diamond2,
        diamond3,
        diamond4,
        diamond5,
    }

    /// <summary>
    /// False for 2 seconds after a buy tap, so a double tap cannot start two payments.
    /// </summary>
    public static bool canBuy = true;

    /// <summary>
    /// Prices by UCIndiaSDK.PRODUCT: [0..8] the shop products, [9] the newbie pack, [10] the weapon
    /// pack. All 0 until SetMoneyNum fills them.
    /// </summary>
    public static float[] RMBNum = new float[11];
    static float[] INRPrice = {60, 120, 300, 600, 60, 120, 300, 600, 1200, 60, 180};
    static float[] USDPrice = {0.99f, 1.99f, 4.99f, 9.99f, 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 0.99f, 2.99f};

    // 商品所得，按PropType编号（0不用）
    static int[] productGold = {0, 5000, 12000, 32000, 70000, 0, 0, 0, 0, 0};
    static int[] productDiamond = {0, 0, 0, 0, 0, 50, 120, 320, 700, 1500};

    public GameObject[] buyBtn;
    public UILabel[] priceLabel;

    private static shopUIEvent mInstance = null;
    public static shopUIEvent GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new shopUIEvent();
        }
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        for (int i = 0; i < buyBtn.Length; i++)
        {
            UIEventListener.Get(buyBtn[i]).onClick = BuyClick;
        }
    }

    void OnEnable()
    {
        if (RMBNum[0] == 0)
        {
            SetMoneyNum();
        }
        string symbolText = UCIndiaSDK.isINR ? "INR " : "$ ";
        for (int i = 0; i < priceLabel.Length; i++)
        {
            priceLabel[i].text = symbolText + RMBNum[i].ToString();
        }
    }

    /// <summary>
    /// A buy tap goes to the billing SDK; nothing is given until its success callback arrives.
    /// </summary>
    void BuyClick(GameObject btn)
    {
        if (canBuy)
        {
            canBuy = false;
            Invoke("CanBuySet", 2f);
            int product = System.Array.IndexOf(buyBtn, btn);
            if (QuataNexSDK.SDKOpen)
            {
                QuataNexSDK.Instance.DoCharge(product + 1);
            }
            UCIndiaSDK.GetInstance().Pay((UCIndiaSDK.PRODUCT)product);
        }
    }

    void CanBuySet()
    {
        canBuy = true;
    }

    /// <summary>
    /// Fills the price table in the player's currency (UCIndiaSDK.isINR).
    /// </summary>
    public static void SetMoneyNum()
    {
        float[] price = UCIndiaSDK.isINR ? INRPrice : USDPrice;
        for (int i = 0; i < RMBNum.Length; i++)
        {
            RMBNum[i] = price[i];
        }
    }

    /// <summary>
    /// Shop data when the QuataNex SDK is on: the prices, once the SDK has had a frame to start.
    /// </summary>
    public static IEnumerator GetData()
    {
        yield return null;
        SetMoneyNum();
    }

    /// <summary>
    /// 购买成功: grants what the paid product gives, then saves.
    /// </summary>
    public void ShopBuySuccess(int product)
    {
        if (productGold[product] > 0)
        {
            Money.Instance.GoldAdd(productGold[product]);
        }
        if (productDiamond[product] > 0)
        {
            Money.Instance.DiamondAdd(productDiamond[product]);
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
}
