/*
 * Runs the level-select map. It loads the level-tip XML once and uses saved GameData values to
 * mark each of the 42 levels, six big levels of seven small ones, as locked, open or passed. It
 * also wires clicks on each level's pass button and on the map images. A level click records the
 * level name, fills the place, recommendation, reward, task and mini-map widgets, and slides the
 * info panel in with two tweens. A map click or drag slides the panel back out. beginBtn turns the
 * stored name into BigLevel and SmallLevel and loads the Loading scene.
 */
using System;
using System.Xml;
using UnityEngine;

public class BeginClickEvent : MonoBehaviour {

	/// <summary>
	/// 全部关卡数
	/// </summary>
	private const int levelAllNum = 42;
	/// <summary>
	/// 提示文本
	/// </summary>
	public UILabel prompt;
	/// <summary>
	/// 地名文本
	/// </summary>
	public UILabel placeShow;
	/// <summary>
	/// 选择标记
	/// </summary>
	public GameObject selectMark;
	/// <summary>
	/// 选中标记精灵
	/// </summary>
	private UISprite selectSprite;
	/// <summary>
	/// 关卡按钮
	/// </summary>
	private GameObject[] levelBtn;//42
	/// <summary>
	/// 大关卡地图
	/// </summary>
	public GameObject[] map;//5
	/// <summary>
	/// 42个大关卡
	/// </summary>
	public GameObject[] levelAll = new GameObject[42];

	/// <summary>
	/// 是否已加载数据
	/// </summary>
	private bool isInit = false;

	/// <summary>
	/// True while the two info tweens sit in their reversed, hidden state. A level click plays them
	/// forward only from this state, and a map click or drag reverses them only from the other
	/// state, so neither direction is played twice in a row.
	/// </summary>
	bool levelInfoHidden = true;

	/// <summary>
	/// 选中的关卡
	/// </summary>
	private string selectLevel = "level1-1";

    //关卡npc概要信息节点（描述武器和城墙）
    private XmlNode levelTipNode;

    //基础技能管理器
    public SkillEventManage skillManager = null;

    public UITexture littleMap;

    //任务提示
    public UISprite[] taskSprite;

    //任务描述
    public UILabel[] taskText;

    public UILabel expText;
    public UILabel goldText;
    /// <summary>
    /// These three-slot arrays are filled by GetTaskData for the level last clicked, and
    /// LevelBtnClick then copies names and completion states into taskText and taskSprite.
    /// </summary>
    private string[] taskID = new string[3];
    private string[] taskName = new string[3];
    private int[] taskComplete = new int[3];

    //播放补间动画
    public TweenPosition[] tPTween = new TweenPosition[2];

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		if(!isInit)
		{
			BattleInit();
		}
	}
	/// <summary>
	/// Public so another script can run it before Awake; isInit then stops Awake from loading the
	/// XML and rebuilding levelBtn a second time. Start needs levelBtn, so one of the two calls
	/// must come first.
	/// </summary>
	public void BattleInit()
	{
		isInit = true;

        getBlessData();

		levelBtn = new GameObject[levelAllNum];
		// levelAll must hold 42 objects ordered so that big level b, small level s sits at index
		// (b-1)*7+(s-1), which UnlockPass and the XML lookups also assume.
		for(int i=0; i<levelAllNum; i++)
		{
			// Each level object's child named pass is the clickable button that receives
			// LevelBtnClick.
			levelBtn[i] = levelAll[i].transform.FindChild("pass").gameObject;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Runs before the handlers are attached, so locked levels already have their BoxCollider
		// off when clicks become possible.
		UnlockPass();


		selectSprite = selectMark.GetComponent<UISprite>();
		for(int i=0; i<levelAllNum; i++)
		{
			// The handler receives the pass child, not the level object, so LevelBtnClick reads
			// the level name from the parent.
			UIEventListener.Get(levelBtn[i]).onClick = LevelBtnClick;
		}
		for(int i=0; i<map.Length; i++)
		{
			UIEventListener.Get(map[i]).onClick = MapClick;
			UIEventListener.Get(map[i]).onDrag = MapDrag;
		}

		if(selectMark.activeSelf)
		{
			selectMark.SetActive(false);
		}
			
	}

	/// <summary>
	/// 新手引导中补足基础技能道具
	/// </summary>
	void OnEnable()
	{
		// Only at guide step 53: each of the three basic skill items is raised to at least 1, the
		// two prop counts are set to exactly 1, and the skill buttons are refreshed.
		if(newBieGuide.guideIsOpen && newBieGuide.curProgress == 53)
		{
			if(GameData.GetInt("NBomb") < 1)
			{
				GameData.SetInt("NBomb", 1);
			}
			if(GameData.GetInt("Lighting") < 1)
			{
				GameData.SetInt("Lighting", 1);
			}
			if(GameData.GetInt("Invincible") < 1)
			{
				GameData.SetInt("Invincible", 1);
			}
			GameData.SetInt("LightPropNum", 1);
			GameData.SetInt("InvinciblePropNum", 1);
			skillManager.ReFlashBaseSkill();
		}
	}


	/// <summary>
	/// 开始按钮
	/// </summary>
	public void beginBtn()
	{	
		AudioManager.PlaySoundName("Z1_Bnt_back_01");

		// selectLevel has the form levelB-S, and the characters at index 5 and 7 are the two
		// numbers, so both must be one digit. For example, level4-2 stores BigLevel 4 and
		// SmallLevel 2.
		GameData.SetInt("BigLevel",int.Parse(selectLevel.Substring(5,1)));
		GameData.SetInt("SmallLevel",int.Parse(selectLevel.Substring(7,1)));

		// During the early guide steps, tutorial level 0-3 replaces whatever level was clicked.
		if(newBieGuide.guideIsOpen&&newBieGuide.curProgress<newBieGuide.baseGuideNum)
		{
			GameData.SetInt("BigLevel",0);
			GameData.SetInt("SmallLevel",3);
		} 

		LoadingEvent.toScenceName = LoadingEvent.NextLevel;

		//设置转换到战斗场景
		Application.LoadLevel("Loading");
		
		// Unlike the override above, this test does not also require guideIsOpen.
		if(newBieGuide.curProgress<newBieGuide.baseGuideNum)
		{
			newBieGuide.INSTANCE.CurrentGuideComplete();
		}

		// GameData is saved through MutilThread when its thread reports no exception; otherwise it
		// is written directly with GameData.Flush.
		if(!MutilThread.isThreadException){
			MutilThread.InitThreadFlush();
		}else{
			GameData.Flush();
		}
	}

	/// <summary>
	/// 点击关卡按钮弹出提示
	/// </summary>
	private void SpecialPrompt(GameObject obj)
	{
		// The level name picks one tip entry for both the name and the describe attributes. For
		// example, level2-5 gives entry (2-1)*7+(5-1) = 11.
		placeShow.text = GetLevelTip(int.Parse(obj.name.Substring(5,1)),int.Parse(obj.name.Substring(7,1)),"name");
		string describe = GetLevelTip(int.Parse(obj.name.Substring(5,1)),int.Parse(obj.name.Substring(7,1)),"describe");
		// describe must contain "and". The text before its first occurrence becomes the weapon
		// hint and the text after those three letters becomes the fence hint, each wrapped in an
		// NGUI ffb400 colour tag closed by [-].
		int andIndex = describe.IndexOf("and");
		string weapon = describe.Substring(0, andIndex);
		string fence = describe.Substring(andIndex + 3);
		prompt.text = "recommend[" + "ffb400" + "]weapon" + weapon + "[-]" + "and recommend[" + "ffb400" + "]fence" + fence + "[-]";
	}

	/// <summary>
	/// 关卡按钮的点击事件
	/// </summary>
	private void LevelBtnClick(GameObject obj)
	{
		AudioManager.PlaySoundName("Z1_map_01");

		// obj is the pass child, so its parent supplies the level name and also becomes the parent
		// of the selection mark.
		selectLevel = obj.transform.parent.name;
		SpecialPrompt(obj.transform.parent.gameObject);
		if(!selectMark.activeSelf)
		{
			selectMark.SetActive(true);
		}
		// Small level 7 is the boss stage and gets the larger 48-pixel marker; all other stages
		// use the 28-pixel marker.
		if(int.Parse(selectLevel.Substring(7,1))==7)
		{
			selectSprite.spriteName = "bossSelect";
			selectSprite.SetDimensions(48, 48);
		}
		else
		{
			selectSprite.spriteName = "select";
			selectSprite.SetDimensions(28, 28);
		}
		selectMark.transform.parent = obj.transform.parent;
		// The mark is reparented first, and the button's local position is then copied, so the
		// mark lands on the button inside the same level object.
		selectMark.transform.localPosition = obj.transform.localPosition;

		//需改变地图小框效果
		if (levelInfoHidden) {
			levelInfoHidden = false;

			// Both tweens must be assigned in the inspector; they slide the info panel in
			// together.
			tPTween [0].enabled = true;
			tPTween [0].PlayForward ();

			tPTween [1].enabled = true;
			tPTween [1].PlayForward ();
		}

		// Here the guide step is completed at up to and including baseGuideNum, one step further
		// than the check in beginBtn.
		if(newBieGuide.curProgress<=newBieGuide.baseGuideNum)
		{
			newBieGuide.INSTANCE.CurrentGuideComplete();
		}
			
        int big = int.Parse(selectLevel.Substring(5, 1));
        int small = int.Parse(selectLevel.Substring(7, 1));

        // Experience and gold are read before the guide override below, so they always come from
        // the clicked level's tip entry.
        XmlNode node = levelTipNode.ChildNodes.Item((big - 1) * 7 + (small - 1));
        expText.text = node.Attributes["levelXP"].InnerXml;
        goldText.text = node.Attributes["levelReward"].InnerXml;

        // In the early guide, the task list and the mini map switch to tutorial level 0-3 instead.
        if(newBieGuide.guideIsOpen && newBieGuide.curProgress<newBieGuide.baseGuideNum)
        {
            GameData.SetInt("BigLevel",0);
            GameData.SetInt("SmallLevel",3);

            big = 0;
            small = 3;
        } 

		int taskField = ((big - 1) * 7 + (small - 1)) * 3 + 9;
		if(big == 0)
		{
			taskField = (small - 1) * 3;
		}

		// Fills taskID, taskName and taskComplete for big and small, which may now be 0 and 3.
		GetTaskData(big,small);

		// Small levels map onto three mini-map pictures: 1-2 to 1, 3-4 to 2 and 5-7 to 3. Big
		// level 0 uses big level 1's pictures. For example, level3-6 loads LittleMaps/3-3.
		if(small == 2)
		{
			small = 1;
		}else if(small == 3 || small == 4){
			small = 2;
		}else if(small == 5 || small == 6 || small == 7)
		{
			small = 3;
		}

		if(big == 0)
		{
			big = 1;
		}

		littleMap.mainTexture = Resources.Load("texture_lhj/LittleMaps/" + big + "-" + small) as Texture;


		for(int i = 0; i < 3; i++)
		{
			// Only a saved completion value of exactly 1 shows the achieved icon; any other value
			// shows the failed icon.
			if(taskComplete[i] == 1)
			{
				taskSprite[i].spriteName = "TaskAchieve";
			}
			else{
				taskSprite[i].spriteName = "TaskFail";
			}
			taskText[i].text = taskName[i];
		}

        
	}

	/// <summary>
	/// 地图的点击事件
	/// </summary>
	private void MapClick(GameObject obj)
	{
		// Acts only while the panel is out, so repeated clicks do not replay the reverse tweens.
		if (!levelInfoHidden) {

			placeShow.text = "Choose levels";
			
			selectMark.SetActive (false);
			tPTween [0].enabled = true;
			tPTween [0].PlayReverse ();
			
			tPTween [1].enabled = true;
			tPTween [1].PlayReverse ();

			levelInfoHidden = true;
		}
	}

	/// <summary>
	/// 拖动地图事件
	/// </summary>
	/// <param name="obj">Object.</param>
	void MapDrag(GameObject obj, Vector2 vec){
		// Behaves the same as MapClick, so dragging the map also closes the panel. Drag events
		// keep firing, but the flag lets only the first one act.
		if (!levelInfoHidden) {

			placeShow.text = "Choose levels";

			selectMark.SetActive (false);
			tPTween [0].enabled = true;
			tPTween [0].PlayReverse ();

			tPTween [1].enabled = true;
			tPTween [1].PlayReverse ();
			levelInfoHidden = true;
		}
	}

	//解锁关卡通关情况
	void UnlockPass()
	{
		// Walks big levels 1-6 and small levels 1-7. A pass value of -1 means locked, 1 means
		// passed, and any other value means open.
		for(int i=0; i<6; i++)
		{
			for(int j=0; j<7; j++)
			{
				string pass = "BigLevel" + (i+1).ToString() + "SmallLevel" + (j+1).ToString();
				string star = "Big" + (i+1).ToString() + "Small" + (j+1).ToString() + "Star";

				if(GameData.GetInt(pass) == -1)
				{
					// Without its collider, the locked button receives no clicks.
					levelAll[i*7+j].transform.FindChild("pass").GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					if(j == 6)
					{
						levelAll[i*7+j].transform.FindChild("pass").GetComponent<UISprite>().spriteName = "BigGreen";
					}
					else
					{
						levelAll[i*7+j].transform.FindChild("pass").GetComponent<UISprite>().spriteName = "greenPoint";
					}
					levelAll[i*7+j].transform.FindChild("levelShow").GetComponent<UILabel>().color = new Color(114.00f/255,229.00f/255,95.00f/255);

					// A passed level opens the next one in this same pass. That level's index is
					// visited later in the loop, so it is already drawn as open. After a boss
					// (small 7), the next level is small 1 of the following big level, and level
					// 6-7 has no successor. For example, a passed 2-7 sets BigLevel3SmallLevel1 to
					// 0 if it was -1.
					if(GameData.GetInt(pass) == 1 && !(i == 5 && j == 6))
					{
						if(j == 6){
							pass = "BigLevel" + (i+1+1).ToString() + "SmallLevel1";
						}
						else
						{
							pass = "BigLevel" + (i+1).ToString() + "SmallLevel" + (j+1+1).ToString();
						}
						
						// Only a locked value is changed, so a level that is already open or
						// passed keeps its state.
						if(GameData.GetInt(pass) == -1)
						{
							GameData.SetInt(pass,0);
						}
					}
				}

				// A star value of 0 hides the star row. A value of 1, 2 or 3 colours that many of
				// the three stars yellow. Any other value shows the row but leaves the star
				// sprites unchanged.
				if(GameData.GetInt(star) == 0)
				{
					levelAll[i*7+j].transform.FindChild("stars").gameObject.SetActive(false);
				}
				else
				{	
					levelAll[i*7+j].transform.FindChild("stars").gameObject.SetActive(true);
					if(GameData.GetInt(star) == 1)
					{
						for(int k=0; k<3; k++)
						{
							levelAll[i*7+j].transform.FindChild("stars").transform.FindChild("star" + (k+1).ToString()).GetComponent<UISprite>().spriteName = (k==0)? "yellowStar":"blackStar";
						}
					}
					else if(GameData.GetInt(star) == 2)
					{
						for(int k=0; k<3; k++)
						{
							levelAll[i*7+j].transform.FindChild("stars").transform.FindChild("star" + (k+1).ToString()).GetComponent<UISprite>().spriteName = (k==0 || k==1)? "yellowStar":"blackStar";
						}
					}
					else if(GameData.GetInt(star) == 3)
					{
						for(int k=0; k<3; k++)
						{
							levelAll[i*7+j].transform.FindChild("stars").transform.FindChild("star" + (k+1).ToString()).GetComponent<UISprite>().spriteName = "yellowStar";
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// get level tip data
	/// </summary>
	private void getBlessData(){
		// 加载xml文本
		TextAsset textAsset = Resources.Load("XmlData/Bless/BlessData") as TextAsset;
		// 加载个XmlDocument
		XmlDocument xmlDoc = new XmlDocument();
		// 加载一个xml的string
		xmlDoc.LoadXml(textAsset.text);
		
		//get node
		XmlNode battleInfoNode = xmlDoc.SelectSingleNode("BattleInfo");
		// LevelBtnClick reads levelTipNode directly, so this load must happen in BattleInit before
		// any click. Each child of LevelTipInfo describes one level and is found by position.
		levelTipNode = battleInfoNode.SelectSingleNode("LevelTipInfo");
	}


  /// <summary>
  /// 获取关卡属性信息 
  /// </summary>
	private string GetLevelTip(int big, int small, string attName)
	{
		// Returns null when no LevelTipInfo node was loaded; otherwise it reads entry
		// (big-1)*7+(small-1), so level 1-7 uses entry 6.
		if(levelTipNode != null)
		{
			return levelTipNode.ChildNodes.Item((big - 1) * 7 + (small - 1)).Attributes[attName].InnerXml;
		}else{
			return null;
		}
	}

	private void GetTaskData(int bigLevel, int smallLevel)
	{

		TextAsset textAsset = Resources.Load("XmlData/task/taskData") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(textAsset.text);
		XmlNode xn = xmlDoc.SelectSingleNode("root");
		XmlNode levelInfoNode = xn.SelectSingleNode("levelTaskInfo");
		// Each level owns three consecutive task entries. Tutorial levels (big 0) use entries 0-8,
		// so regular levels start at 9. Level 1-1 reads entries 9-11, level 2-3 reads (7+2)*3+9 =
		// 36 to 38, and tutorial 0-3 reads 6-8.
		int taskField = ((bigLevel - 1) * 7 + (smallLevel - 1)) * 3 + 9;
		if(bigLevel == 0)
		{
			taskField = (smallLevel - 1)* 3;
		}
		
		for(int i = 0; i < 3; i++)
		{
			XmlNode taskNode = levelInfoNode.ChildNodes.Item(taskField + i);

			taskID[i] = taskNode.Attributes["TaskID"].InnerXml;
			taskName[i] = taskNode.Attributes["TaskName"].InnerXml;
			
			// Completion is saved per task ID under the key LevelTask{ID}Complete.
			taskComplete[i] = GameData.GetInt("LevelTask" + taskID[i] + "Complete");

		}
	}


}
