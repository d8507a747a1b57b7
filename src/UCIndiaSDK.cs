/*
 * Bridges game code to an Android activity through UnityPlayer.currentActivity. Outgoing calls for
 * ads, payment and currency lookup run only on Android while SDKOpen holds. The banner,
 * interstitial, setting and open calls also wait for isGuideOver. PayOK and SetCurrencyID take
 * string arguments and pass results on to shop and event code. Awake registers the instance and
 * restores isGuideOver from GameData.
 */
using UnityEngine;

public class UCIndiaSDK : MonoBehaviour {

	/// <summary>
	/// ADSetting sends these values to the activity as ints, so they must keep their numbers.
	/// </summary>
	public enum ADTYPE
	{
		ShowBox=0,
		HideBox=1,
		ShowAppList=2,
		SetLocation=3

	}
	/// <summary>
	/// Pay sends each member's ordinal and PayOK maps it back. Ordinals 0 to 8 go to
	/// ShopBuySuccess(num+1), so product1 gives 1. Ordinals 9 (newbieGift) and 10 (weaponGift) go
	/// to the bag handlers. Reordering the members breaks this mapping.
	/// </summary>
	public enum PRODUCT
	{
		product1,
		product2,
		product3,
		product4,
		product5,
		product6,
		product7,
		product8,
		product9,
		newbieGift,
		weaponGift,
	}
	
	public static bool isGuideOver=false;
	private bool SDKOpen =true;
	private static UCIndiaSDK m_Instance;     //SingleInstance
	public static bool isINR=true;
	public static UCIndiaSDK Instance
	{get{return m_Instance;}}
	/// <summary>
	/// Instance returns m_Instance as stored and is null before Awake; GetInstance instead builds
	/// one with new when none is set.
	/// </summary>
	public static UCIndiaSDK GetInstance()
	{
		if(m_Instance == null)
		{
			m_Instance = new UCIndiaSDK();
		}
		return m_Instance;
	}
	/// <summary>
	/// The first launch stores isGuideOver as false. Later launches read the saved value and open
	/// ads right away if it is true.
	/// </summary>
	void Awake() {
		m_Instance = this;
		if(!GameData.HasKey("isGuideOver"))
			GameData.SetBool("isGuideOver", false);
		isGuideOver = GameData.GetBool("isGuideOver");
		if(isGuideOver)
			UCADOpen();

	}

	public void ADSetting(UCIndiaSDK.ADTYPE ADType)
	{
		if(SDKOpen&&isGuideOver){
				
				
			if (Application.platform == RuntimePlatform.Android)
				
			{
				
				// The using blocks dispose the Java class and activity references after each call.
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					
				{
					
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						Debug.Log("ADSetting        "+ADType);
						jo.Call("ADSetting",(int)ADType);
					}
					
				}
				
				
			}		
		}

	}

	public void Pay(PRODUCT product)
	{
		if (SDKOpen)
		{
				
			if (Application.platform == RuntimePlatform.Android)
			{
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						Debug.Log("PAYNow        "+((int)product));
						jo.Call("PAYNow",(int)product);
					}
					
				}
				
			}
	
		}
	}

	public void GetCurrencyID()
	{
		if (SDKOpen)
		{
				
			if (Application.platform == RuntimePlatform.Android)
			{
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						Debug.Log("GetCurrencyID");
						jo.Call("PaySDKInitTips");
					}
					
				}
				
			}
			
		}
	}

	public void PayOK(string productIndex)
	{
		// int.Parse throws on a non-numeric string; indices above 10 fall through with no action.
		int num = int.Parse(productIndex);
		Debug.Log("pay OK now");
		if(num < 9)
		{
			shopUIEvent.GetInstance().ShopBuySuccess(num+1);
		}
		else if(num == 9)
		{
			activeEvent.GetInstance().SkillBagPaySuccess();
		}
		else if(num == 10)
		{
			activeEvent.GetInstance().WeaponBagSuccess();
		}
	}

	public void SetCurrencyID(string currencyID)
	{
		Debug.Log(currencyID);
		// Any code other than exactly INR clears isINR before shopUIEvent.SetMoneyNum runs.
		if(currencyID.Equals("INR"))
		{
			isINR = true;
		}
		else
			isINR = false;
		Debug.Log("isINR\t"+isINR);
		shopUIEvent.SetMoneyNum();
	}
	public void UCADOpen()
	{

        if (SDKOpen && isGuideOver)
		{		
			if (Application.platform == RuntimePlatform.Android)	
			{		
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))			
				{					
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))					
					{
                        Debug.Log("UCADOpen        >>>>>>>>>>>>>");
						jo.Call("UCADOpen");
					}					
				}
			}
		}
	}

	public void UCADShowBanner(bool visible)
	{

        if (SDKOpen && isGuideOver)
		{		
			if (Application.platform == RuntimePlatform.Android)	
			{		
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))			
				{					
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))					
					{
						Debug.Log("UCADShow        "+visible);
						jo.Call("SetUCADShow",visible);
					}					
				}
			}
		}
	}

	public void UCADShowInterstitial()
	{
        if (SDKOpen && isGuideOver)
		{		
			if (Application.platform == RuntimePlatform.Android)	
			{		
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))			
				{					
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))					
					{
						Debug.Log("DisplayInterstitial        ");
						jo.Call("DisplayInterstitial");
					}					
				}
			}
		}
	}

	public void UCADShowAppwall()
	{

		// The app wall needs only SDKOpen, not isGuideOver.
		if (SDKOpen)
		{		
			if (Application.platform == RuntimePlatform.Android)	
			{		
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))			
				{					
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))					
					{
						Debug.Log("UCADShowAppwall        ");
						jo.Call("UCADAppWall");
					}					
				}
			}
		}
	}
}
