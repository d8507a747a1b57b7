/*
 * Runs the prompt that appears when the player runs short of a currency, and sends the player's
 * choice onward. RechargePanelShow opens the panel with a scale tween and shows either the token
 * child or the gold-and-diamond child; Start looks up both children. The buttons then close the
 * panel, open the shop with its tween, or close the panel, play the back and info tweens and open
 * the task list after a delay. Instance refers to whichever component was enabled last.
 */
using UnityEngine;
using System.Collections;

// rechargePanel上綁定腳本
public class rechargeEvent : MonoBehaviour {
	// 充储面板
	public GameObject rechargePanel;

	public mainEvent mainEvent;
	
	public TweenScale rechargeTS;
	
	private GameObject tokenEmptyPanel,goldEmptyPanel;

	public GameObject backBtn;

	// 商店Panel
	public GameObject shopPanel;
	// 商店Tween
	public UIPlayTween shopTween;

	public GameObject fenceInfoPT;
	public GameObject weaponInfoPT;


	#region 单例

	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so Instance is null whenever this component is
	/// disabled.
	/// </summary>
	private static rechargeEvent instance;
	public static rechargeEvent Instance
	{
		get{ return rechargeEvent.instance; }
	}

	private void OnEnable()
	{
		instance = this;
	}
	
	void OnDisable()
	{
		instance = null;
	}
	#endregion

	void Start()
	{
		// Both children are found under the tween's object, so Start must run before
		// RechargePanelShow, or the two fields are still null.
		tokenEmptyPanel = rechargeTS.gameObject.transform.FindChild("Token").gameObject;
		goldEmptyPanel = rechargeTS.gameObject.transform.FindChild("GoldAndDiamond").gameObject;
	}

	// 选择取消充值
	public void CancelBtnClick()
	{
		rechargePanel.SetActive(false);
	}

	// 选择充值
	public void ChargeBtnClick()
	{
		rechargePanel.SetActive(false);
		ShopOpen();
	}

	public void ShopOpen()
	{
		shopPanel.SetActive(true);
		shopTween.Play(true);
	}

	// 通用复活券不足，选择取消
	public void TokenEmptyCancel()
	{
		rechargePanel.SetActive(false);
	}

	// 复活券不足足叫你选任务，选择确认
	public void TokenEmptyTask()
	{
		// The hide, back navigation and tweens run first; the task list opens only after the 0.4 s
		// delay in OpenTask, run on mainEvent since hiding the panel can deactivate this object.
		rechargePanel.SetActive(false);

		mainEvent.backBtnClick2();

		if(fenceInfoPT.gameObject.activeInHierarchy){
			fenceInfoPT.GetComponent<UIPlayTween>().Play(true);
		}
		if(weaponInfoPT.gameObject.activeInHierarchy){
			weaponInfoPT.GetComponent<UIPlayTween>().Play(true);
		}

		UIPlayTween[] uips = backBtn.GetComponents<UIPlayTween>();
		for(int i = 0;i < uips.Length;i++){
			uips[i].Play(true);
		}

		mainEvent.StartCoroutine(OpenTask(0.4f));
	}

	/// <summary>
	/// Any payStyle other than "token" shows the gold panel, and the two children are never left
	/// active together.
	/// </summary>
	public void RechargePanelShow(string payStyle)
	{
		rechargePanel.SetActive(true);

		rechargeTS.enabled = true;
		rechargeTS.PlayForward();
		
		if(payStyle.Equals("token")){
			tokenEmptyPanel.SetActive(true);
			if(goldEmptyPanel.activeSelf){
				goldEmptyPanel.SetActive(false);
			}
		}else{
			goldEmptyPanel.SetActive(true);
			if(tokenEmptyPanel.activeSelf){
				tokenEmptyPanel.SetActive(false);
			}
		}
	}

	IEnumerator OpenTask(float time)
	{

		yield return new WaitForSeconds(time);
		mainEvent.TaskBtnClick();
	}
}
