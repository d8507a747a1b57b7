/*
 * Runs a task screen with two tracks: a chain of four daily tasks and a chain of twenty
 * refreshable money tasks, with all progress kept in GameData keys. Init runs once from Awake and,
 * on a new day, draws the daily tasks and resets the refresh count and the money chain. OnEnable
 * rebuilds both panels from the stored keys. Every step first calls getTaskXMLData for the task it
 * needs and then reads keyName, TaskDescripe, TaskTargetTotal and the reward arrays, which
 * describe whichever task was loaded last. The button handlers grant rewards, advance the chains
 * and draw new tasks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;

public class taskEvent : TaskSystem {
    #region 每日任务
    // 每日任务
    public Transform[] dailyReward;
	public UISprite[] dailyRewardSprite;
	public UILabel[] dailyRewardNum;
	public UILabel dailyNum;		    // 每日任務數量
	public UILabel dailyDes;	    // 每日任务说明
	public UIProgressBar daylySlider;	    
	public UILabel dailyCur;	        // 总共需要多少     
	public GameObject dailyGetBtn;      // 领取按钮
	public UISprite dailyGetBtnBG;	    // 领取按钮背景
	public GameObject dailyComplete;
	/// <summary>
	/// The claim button's collider is off when this is false, and the click handler checks it as
	/// well; it is set only when the daily bar is full.
	/// </summary>
	private bool canGetReward = false;             // 可否领取奖励，主要用于控制平常点击领取按钮是否执行操作
	#endregion

	#region  良心任务
	// 良心任务
	public GameObject rechargePanel;	// 充值界面
	public Transform[] moneyReward;
	public UILabel[] moneyRewardNum;
	public UISprite[] moneyRewardSprite;
	public UILabel moneyNum;		    // 良心任務輪數
	public UILabel moneyDes;	    // 良心任务说明
	public UILabel moneyDifficultDes;   //任务难度
	public UIProgressBar moneySlider;	    
	public UILabel moneyCur;	        // 总共需要多少     
	public GameObject moneyRefreshBtn;	// 刷新按钮
	public GameObject moneyGetBtn;      // 领取按钮
	public UILabel moneyReflahText;       // 刷新显示价格
	public GameObject moneyComplete;
	public GameObject moneyGet;
	/// <summary>
	/// True while the current money task is unfinished, so a refresh costs gold; moneyTaskInit
	/// clears it for a finished task, which makes the refresh that moneyGetBtnClick triggers cost
	/// 0.
	/// </summary>
	private bool isRefresh = true; 		// 是否可以刷新
	#endregion

	/// <summary>
	/// Init sets this, so Awake does nothing if Init was already called directly.
	/// </summary>
	private bool isAwake = false;	    // 判断当前界面是否初始化过
	private bool isNewDay = true;
	private string lastDate;            // 上一次登录日期
	private int dailyTaskNum;           // 获得当前每日的任务数
	private int dailySubTaskNum;        // 每日任务分任务
	private string dailySubTaskKey;
	private string moneySubTaskKey;
	
	void Awake()
	{
		if(!isAwake){
			Init();
		}
	}

	/// <summary>
	/// 奖励初始
	/// </summary>
	public void Init()
	{
		isAwake = true;
		
		if(!GameData.HasKey("ATask10ID6000003")){
			GameData.SetInt("ATask10ID6000003",100000);
			GameData.SetInt("ATask10ID6000004",100000);
		}
		
		UIEventListener.Get(dailyGetBtn).onClick = dailyGetBtnClick;
		UIEventListener.Get(moneyRefreshBtn).onClick = moneyRefreshBtnClick;
		UIEventListener.Get(moneyGetBtn).onClick = moneyGetBtnClick;

		// Days are compared as DateTime.Today strings. On the first run the stored date is
		// yesterday, so the first Init always counts as a new day.
		string realDate = System.DateTime.Today.ToString();
		if(!GameData.HasKey("lastDate")){
			GameData.SetString("lastDate",System.DateTime.Today.AddDays(-1).ToString());
		}
		string lastDate = GameData.GetString("lastDate");
		if(realDate.Equals(lastDate)){
			isNewDay = false;
			if(newBieGuide.curProgress < newBieGuide.baseGuideNum && newBieGuide.guideIsOpen){
				// 客户端写死指导任务
				GameData.SetInt("dailyTask1",0);
				GameData.SetInt("dailyTaskNum",1);
			}
		}else{
			GameData.SetInt("dayReflashNum",1);
			GameData.SetString("lastDate",System.DateTime.Today.ToString());
			isNewDay = true;

			// 每日任务生成随机数
			Hashtable drawnTasks = new Hashtable();
			// Range(1,21) yields 1 to 20. The table maps slot to id, and ContainsValue forces a
			// redraw on repeats, so the four ids are distinct: draws 7, 3, 7, 12 keep 7, 3 and 12
			// and redraw the second 7.
			for(int i = 0;i < 4;i ++)
			{
				int taskID = UnityEngine.Random.Range(1,21);
				while(drawnTasks.ContainsValue(taskID))
				{
					taskID = UnityEngine.Random.Range(1,21);
				}
				drawnTasks.Add(i,taskID);
				GameData.SetInt("dailyTask"+(i+1),taskID);
			}

			if(newBieGuide.curProgress < newBieGuide.baseGuideNum && newBieGuide.guideIsOpen){
				// 客户端写死指导任务
				GameData.SetInt("dailyTask1",0);
			}
			GameData.SetInt("dailyTaskNum",1);
			
			// Loads the first daily task and initialises its progress counter for the new day.
			getTaskXMLData(TaskType.dailyTask,GameData.GetInt("dailyTask1"));
			taskProgressInit(TaskType.dailyTask);
			// A new day starts the chain again at round 1, its history holding the current task.
			GameData.SetInt("moneyTaskLoop",1);
			GameData.SetString("moneyReflashTask",GameData.GetInt("moneyTaskID").ToString());
		}
	}

	void OnEnable()
	{
		dailyTaskInit();
		moneyTaskInit();
	}

	// 每日任务界面初始化
	private void dailyTaskInit()
	{
		// dailyTaskNum runs 1 to 4 and selects the key dailyTask1 to dailyTask4.
		dailyTaskNum = GameData.GetInt("dailyTaskNum");
		getTaskXMLData(TaskType.dailyTask,GameData.GetInt("dailyTask"+dailyTaskNum));
		
		dailySubTaskKey = keyName;
		taskProgressSave(TaskType.dailyTask);

		dailySubTaskNum = GameData.GetInt(dailySubTaskKey);
		
		dailyRewardSet();

		dailyNum.text = "("+dailyTaskNum+"/4)";
		
		dailyDes.text = TaskDescripe;
		// Progress and total go through taskProgressCorrect by reference before the ratio, so the
		// bar reads exactly 1 only when they match.
		taskProgressCorrect(ref dailySubTaskNum,ref TaskTargetTotal);
		daylySlider.value = (float)dailySubTaskNum/(float)TaskTargetTotal;
		dailyCur.text = dailySubTaskNum +"/"+TaskTargetTotal;
		// Once the fourth task has been claimed, the panel shows the completed mark instead of the
		// button.
		if(dailyTaskNum==4 && GameData.GetInt(keyName+"Complete")==1)
		{
			dailyGetBtn.SetActive(false);
			dailyComplete.SetActive(true);
		}
		else if(daylySlider.value == 1f)
		{
			dailyGetBtnBG.spriteName = "flash1";
			canGetReward = true;
			dailyGetBtn.GetComponent<Collider>().enabled = true;
		}
		else
		{
			dailyGetBtnBG.spriteName = "buttonGray";
			canGetReward = false;
			dailyGetBtn.GetComponent<Collider>().enabled = false;
		}
	}

	// 良心任務界面初始化
	private void moneyTaskInit()
	{
		// The first money task ever is drawn from 20 to 32 and its history starts with that id
		// alone.
		if(!GameData.HasKey("moneyTaskID")){
			int taskID = UnityEngine.Random.Range(20,33);
			GameData.SetInt("moneyTaskID",taskID);
			GameData.SetString("moneyReflashTask",taskID.ToString());
			getTaskXMLData(TaskType.moneyTask,GameData.GetInt("moneyTaskID"));
			taskProgressInit(TaskType.moneyTask);
		}

		getTaskXMLData(TaskType.moneyTask,GameData.GetInt("moneyTaskID"));
		moneyRewardSet();
		if(!GameData.HasKey("moneyTaskLoop")){
			GameData.SetInt("moneyTaskLoop",1);
		}
		moneyNum.text = "("+GameData.GetInt("moneyTaskLoop")+"/20)";
		moneySubTaskKey = keyName;
		taskProgressSave(TaskType.moneyTask);
		if(!GameData.HasKey(moneySubTaskKey)){
			GameData.SetInt(moneySubTaskKey,0);
		}
		moneyDes.text = TaskDescripe;
		moneyDifficultDes.text = DifficultDescripe;
		int progress = GameData.GetInt(moneySubTaskKey);
		taskProgressCorrect(ref progress,ref TaskTargetTotal);
		moneySlider.value = (float)progress/(float)TaskTargetTotal;
		
		moneyCur.text = progress+"/"+TaskTargetTotal;
		// The price grows by 50 per paid refresh today: dayReflashNum 1 -> 100, 3 -> 200.
		moneyReflahText.text = (50+50*GameData.GetInt("dayReflashNum")).ToString();
		// The price turns red when it is above the stored gold, but the button stays usable.
		if(50+50*GameData.GetInt("dayReflashNum") > GameData.GetInt("gold")){
			moneyReflahText.color = Color.red;
		}
		// A full bar offers the claim button unless round 20 has already been claimed
		// (moneyTaskMaxGet 1). It also hides refresh and clears isRefresh.
		if(moneySlider.value == 1f){
			if(GameData.GetInt("moneyTaskLoop") == 20 && GameData.GetInt("moneyTaskMaxGet") == 1){
				moneyGetBtn.SetActive(false);
				moneyComplete.SetActive(true);
			}else{
				moneyGetBtn.SetActive(true);
				moneyComplete.SetActive(false);
			}
			
			moneyRefreshBtn.SetActive(false);

			moneyGet.SetActive(false);
			
			isRefresh = false;
		}else{
			moneyGetBtn.SetActive(false);
			// At round 20 an unfinished task can no longer be refreshed, and moneyGet is shown in
			// place of the refresh button.
			if(GameData.GetInt("moneyTaskLoop") == 20){
				moneyRefreshBtn.SetActive(false);
				moneyGet.SetActive(true);
			}else{
				moneyRefreshBtn.SetActive(true);
				moneyGet.SetActive(false);
			}
			moneyComplete.SetActive(false);
			
			isRefresh = true;
		}
	}
		
	// 领取奖励
	private void dailyGetBtnClick(GameObject obj)
	{
		AudioManager.PlaySoundName("Z1_task_02");
		// Each reward amount is stored as a string and parsed with int.Parse, which throws on text
		// that is not a number.
		if(canGetReward){
			// 领取奖励初始化
			getTaskXMLData(TaskType.dailyTask,GameData.GetInt("dailyTask"+dailyTaskNum));
			
			int rewardLen = TaskRewardsID.Length;
			for(int i = 0;i<rewardLen;i++){
				GetReward(TaskRewardsID[i],int.Parse(TaskRewardsTotal[i]));
			}
			GameData.SetInt(keyName+"Complete",1);
			// Claiming task 4 makes the count 5 and ends the chain. Otherwise the next stored id
			// is loaded, its counter is initialised and the button goes grey until the bar fills.
			dailyTaskNum += 1;
			if(dailyTaskNum < 5){
				dailyGetBtn.SetActive(true);
				dailyComplete.SetActive(false);

			    GameData.SetInt("dailyTaskNum",dailyTaskNum);
				getTaskXMLData(TaskType.dailyTask,GameData.GetInt("dailyTask"+dailyTaskNum));
			    taskProgressInit(TaskType.dailyTask);

			    dailySubTaskKey = keyName;
				taskProgressSave(TaskType.dailyTask);
				
				dailyNum.text = "("+dailyTaskNum+"/4)";
				dailyDes.text = TaskDescripe;
				daylySlider.value = 0f;
				dailySubTaskNum = GameData.GetInt(keyName);
				taskProgressCorrect(ref dailySubTaskNum,ref TaskTargetTotal);
				dailyCur.text = dailySubTaskNum +"/"+TaskTargetTotal;
				canGetReward = false;
				dailyGetBtn.GetComponent<Collider>().enabled = false;
				dailyGetBtnBG.spriteName = "buttonGray";

				dailyRewardSet();
				
			}else{
				dailyGetBtn.SetActive(false);
				dailyComplete.SetActive(true);
			}

			// 如果处于客户写死指导关卡，什么情况下都需要进行保存
			if(newBieGuide.curProgress <= newBieGuide.baseGuideNum){
				newBieGuide.INSTANCE.CurrentGuideComplete();
			}
		}
	}
	// 刷新
	private void moneyRefreshBtnClick(GameObject obj)
	{
		AudioManager.PlaySoundName("Z1_task_03");
		// A missing round key starts at 0, so the first refresh reaches round 1.
		if(!GameData.HasKey("moneyTaskLoop")){
			GameData.SetInt("moneyTaskLoop",0);
		}
		int nextLoop = GameData.GetInt("moneyTaskLoop")+1;
		
		int priceConsumble = 0; 
		if(isRefresh){
			
			priceConsumble = 50+50*GameData.GetInt("dayReflashNum");
		}
		// A return of 1 from GoldAdd counts as paid; only then do the round, the refresh count and
		// the task change. With isRefresh false the charge is 0.
		if(Money.Instance.GoldAdd(-priceConsumble) == 1){
			moneyNum.text = "("+nextLoop+"/20)";
			
			GameData.SetInt("moneyTaskLoop",nextLoop);
			if(isRefresh){
				GameData.SetInt("dayReflashNum",GameData.GetInt("dayReflashNum")+1);
			}
			
			int taskID = 0;
			// moneyReflashTask is a comma-separated history of ids drawn in this chain. An empty
			// history splits into one empty element, which is skipped.
			string[] pastTasks = GameData.GetString("moneyReflashTask").Split(new char[]{','});
			
			Hashtable drawnTasks = new Hashtable();
			if(pastTasks[0].Length!=0){
				for(int j=0;j<pastTasks.Length;j++)
				{
					drawnTasks.Add(int.Parse(pastTasks[j]),1);
				}
			}
			
			// For each big level 1 to 6, the first small level stored as 0 gives (big*10 + small).
			// The break leaves only the inner loop, so the highest big level with an uncleared
			// stage wins. If only BigLevel2SmallLevel3 is 0, the value is 23; if every stage is
			// cleared, it stays 0.
			int pastlevelMax = 0;
			string stageKey;
			for(int i = 0;i<6;i++){
				for(int j = 0;j<7;j++){
                    stageKey = "BigLevel" + (i + 1).ToString() + "SmallLevel" + (j + 1).ToString();
					if(GameData.GetInt(stageKey) == 0){
						pastlevelMax = (i+1)*10 + j + 1;
                        break;
					}
				}
			}
			// Redraws until a task outside the history has a reachable levelUnlock; if no task meets
			// that, this never ends.
			do{
				// Ids run 0 to 67. Each draw loads that row, so levelUnlock belongs to the task
				// that was just drawn.
				taskID = UnityEngine.Random.Range(0,68);
				getTaskXMLData(TaskType.moneyTask,taskID);
			}while(drawnTasks.ContainsKey(taskID)||pastlevelMax<levelUnlock);
			// Appending the id keeps it out of later draws until the history is reset.
			GameData.SetString("moneyReflashTask",GameData.GetString("moneyReflashTask")+","+taskID.ToString());
			GameData.SetInt("moneyTaskID",taskID);
			getTaskXMLData(TaskType.moneyTask,GameData.GetInt("moneyTaskID"));
			taskProgressInit(TaskType.moneyTask);
			moneyRewardSet();
			moneySubTaskKey = keyName;
			moneyDes.text = TaskDescripe;
			moneyDifficultDes.text = DifficultDescripe;
			moneyReflahText.text = (50+50*GameData.GetInt("dayReflashNum")).ToString();
			taskProgressSave(TaskType.moneyTask);
			int progress = GameData.GetInt(moneySubTaskKey);
			taskProgressCorrect(ref progress,ref TaskTargetTotal);
			moneySlider.value = 0f;
			
			moneyCur.text = "0/"+TaskTargetTotal;
			dailyTaskInit();	    // 刷新任务同时刷新每日任务，用于处于新手指导阶段，每次刷新一个任务达到day1完成标准
		}

		// At round 20, both refresh and claim are hidden and only moneyGet remains.
		if(GameData.GetInt("moneyTaskLoop") == 20){
			moneyRefreshBtn.SetActive(false);
			moneyGetBtn.SetActive(false);

			moneyGet.SetActive(true);
		}
	}
	// 领取
	private void moneyGetBtnClick(GameObject obj)
	{
		AudioManager.PlaySoundName("Z1_task_02");
		getTaskXMLData(TaskType.moneyTask,GameData.GetInt("moneyTaskID"));
		
		int rewardLen = TaskRewardsID.Length;
		for(int i = 0;i<rewardLen;i++){
			GetReward(TaskRewardsID[i],int.Parse(TaskRewardsTotal[i]));
		}
		
		GameData.SetInt(keyName+"Complete",1);

		// Below round 20, claiming advances through the refresh handler. isRefresh is false here
		// when the panel was built with a full bar, so that advance is free. isRefresh is then set
		// back to true.
		if(GameData.GetInt("moneyTaskLoop") < 20){
			moneyRefreshBtnClick(obj);
			moneyGetBtn.SetActive(false);
			moneyRefreshBtn.SetActive(GameData.GetInt("moneyTaskLoop") < 20);
			GameData.SetInt("moneyTaskMaxGet",0);
		}else{
			moneyGetBtn.SetActive(false);
			moneyComplete.SetActive(true);
			GameData.SetInt("moneyTaskMaxGet",1);
		}

		isRefresh = true;

		// Each of the 68 money tasks is loaded to read its own Complete flag. Only when all 68 are
		// set are the flags cleared and the history reset to the current id.
		int completeCount = 0;
		for(int i = 0;i < 68;i++){
			getTaskXMLData(TaskType.moneyTask,i);
			if(GameData.GetInt(keyName+"Complete") == 1){
				completeCount++;
			}
		}
		if(completeCount == 68){
			taskInterface.AllMoneyCompleteTask();
			for(int i = 0;i < 68;i++){
				getTaskXMLData(TaskType.moneyTask,i);
				GameData.SetInt(keyName+"Complete",0);
			}
			GameData.SetString("moneyReflashTask",GameData.GetInt("moneyTaskID").ToString());
		}
	}
	// 设置每日任务奖励
	private void dailyRewardSet()
	{

		// One reward goes in the middle slot, two go in slots 0 and 2, and three fill all slots;
		// any other count leaves the slots as they were.
		int rewardCount = TaskRewardsID.Length;
		int j = 0;
		switch (rewardCount) {
		case 1:
			dailyReward[0].gameObject.SetActive(false);
			dailyReward[1].gameObject.SetActive(true);
			dailyReward[2].gameObject.SetActive(false);
			dailyRewardNum[1].text = "x"+TaskRewardsTotal[0].ToString();
			rewardSpriteSet(dailyRewardSprite[1],TaskRewardsID[0]);
			break;
		case 2:
			dailyReward[0].gameObject.SetActive(true);
			dailyReward[1].gameObject.SetActive(false);
			dailyReward[2].gameObject.SetActive(true);

			for(int i=0;i<2;i++)
			{
				j = i;
				if(i == 1)
				{
					j = 2;
				}
				dailyRewardNum[j].text = "x"+TaskRewardsTotal[i].ToString();
				rewardSpriteSet(dailyRewardSprite[j],TaskRewardsID[i]);
			}
			break;
		case 3:
			dailyReward[0].gameObject.SetActive(true);
			dailyReward[1].gameObject.SetActive(true);
			dailyReward[2].gameObject.SetActive(true);
			for(int i=0;i<3;i++)
			{
				dailyRewardNum[i].text = "x"+TaskRewardsTotal[i].ToString();
				rewardSpriteSet(dailyRewardSprite[i],TaskRewardsID[i]);
			}
			break;
		}
	}
		
	// 设置良心任务奖励
	private void moneyRewardSet()
	{

		// Same slot layout as dailyRewardSet, applied to the money panel.
		int rewardCount = TaskRewardsID.Length;
		int j = 0;
		switch (rewardCount) {
		case 1:
			moneyReward[0].gameObject.SetActive(false);
			moneyReward[1].gameObject.SetActive(true);
			moneyReward[2].gameObject.SetActive(false);
			moneyRewardNum[1].text = "x"+TaskRewardsTotal[0].ToString();
			rewardSpriteSet(moneyRewardSprite[1],TaskRewardsID[0]);
			break;
		case 2:
			moneyReward[0].gameObject.SetActive(true);
			moneyReward[1].gameObject.SetActive(false);
			moneyReward[2].gameObject.SetActive(true);
			for(int i=0;i<2;i++)
			{
				j = i;
				if(i == 1)
				{
					j = 2;
				}
				moneyRewardNum[j].text = "x"+TaskRewardsTotal[i].ToString();
				rewardSpriteSet(moneyRewardSprite[j],TaskRewardsID[i]);
			}
			break;
		case 3:
			moneyReward[0].gameObject.SetActive(true);
			moneyReward[1].gameObject.SetActive(true);
			moneyReward[2].gameObject.SetActive(true);
			for(int i=0;i<3;i++)
			{
				moneyRewardNum[i].text = "x"+TaskRewardsTotal[i].ToString();
				rewardSpriteSet(moneyRewardSprite[i],TaskRewardsID[i]);
			}
			break;
		}
	}
	// 从XML文件得到相关信息
	private void getTaskXMLData(TaskType type,int taskID)
	{
        // The XML is parsed once and cached in achieveEvent.achieveRoot. taskID is used as a child
        // position in the list, so ids are row indexes counted from 0.
        if (achieveEvent.achieveRoot == null)
        {
            TextAsset textAsset = Resources.Load("XmlData/task/taskData") as TextAsset;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(textAsset.text);
            achieveEvent.achieveRoot = doc.SelectSingleNode("root");
        }

		if(type == TaskType.dailyTask){
			// 从预设好的XML文件加载每日任务信息
			XmlNode taskList = achieveEvent.achieveRoot.SelectSingleNode("dailyTaskInfo");
			XmlNode row = taskList.ChildNodes.Item(taskID);

			saveData(type,row);

		}else{
			XmlNode taskList = achieveEvent.achieveRoot.SelectSingleNode("moneyTaskInfo");
			XmlNode row = taskList.ChildNodes.Item(taskID);
			
			saveData(type,row);
		}
	}
}
