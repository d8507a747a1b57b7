/*
 * Bridges game code and the Android activity. A single persistent instance exists, and Instance
 * creates a host object for it on first use if none has registered. It forwards share, payment and
 * connectivity requests to UnityPlayer.currentActivity and takes string callbacks back. A finished
 * payment arrives as a numeric string in BillFinishListener, which routes it by value to the shop
 * or to one of two gift-bag handlers. ImeiListener stores whatever device-identifier string it
 * receives in Imei. Every outgoing call is skipped off Android.
 */
using UnityEngine;
/// <summary>
/// Android平台下的支付、分享及设备信息回调
/// </summary>
public class BillListener : MonoBehaviour
{
    private static BillListener instance = null;

    public static BillListener Instance
    {
        get
        {
            // Builds a host object lazily when nothing has registered yet, so callers never see
            // null.
            if (instance == null)
            {
                GameObject obj = new GameObject("BillListener");
                instance = obj.AddComponent<BillListener>();
            }
            return instance;
        }
    }

    void Awake()
    {

        // A second copy, for example from reloading a scene that contains one, removes its own
        // object so the first instance stays the one callers reach.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);

        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
     
    }

	// Use this for initialization
	void Start () {
        
    }

    private string initImei;
    public string Imei = "123456789";

    private void StartWebView()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The activity is prompted only when the connectivity check reports no
                    // connection; when online nothing happens.
                    if (!Internal.isConnectInternal())
                    {
                        jo.Call("noInternalTips");
                    }
                }
            }
        }
    }

    public void CallUmengShare()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("UmengShare");
                }
            }
        }
    }

    /// <summary>
    /// 用unipay实现充值功能
    /// </summary>
    /// <param name="propType"></param>
    public void CallUniPay(shopUIEvent.PropType propType)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The activity receives the enum's integer value, so the enum order must match
                    // what the Java side expects for each product.
                    int num = (int)propType;
                    jo.Call("UniPay", num);
                }
            }
        }
    }

    //支付完成
    public void BillFinishListener(string _type)
    {
        // int.Parse throws on text that is not an integer, so the callback must pass digits only.
        int type = int.Parse(_type);
        // Values below 7, including negatives, go to the shop unchanged; 7 and 8 are the two gift
        // bags; anything above 8 is ignored.
        if (type < 7)
        {
            shopUIEvent.GetInstance().ShopBuySuccess(type);
        }
        else if (type == 7)
        {
            //神器礼包
            activeEvent.GetInstance().SkillBagPaySuccess();
        }
        else if (type == 8)
        {
            //武器礼包
            activeEvent.GetInstance().WeaponBagSuccess();
        }
    }

    /// <summary>
    /// 获取设备imei
    /// </summary>
    void ImeiListener(string str)
    {
        // Overwrites the default with whatever string arrives, including an empty one.
        Imei = str;
    }
}
