/*
 * Drives a four-tab achievement panel. Each of the 166 entries under root/achieveInfo in the task
 * XML appears in one of four grids, with a progress bar, a "current/target" label, a highlight, a
 * claim button and a completed marker. Init gathers these widgets by child name, then
 * achieveXMLDataInit walks every entry so that initData fills its slot and counts claimed ones. An
 * entry's tab is achieveTypeNum[EventID], and its slot is how many earlier entries share that tab.
 * The inherited task fields hold whichever entry was loaded last, so each loop reads them right
 * after loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class achieveEvent : TaskSystem
{

    /// <summary>
    /// The four tab totals add up to this count (41+39+42+44 = 166). The loops over the XML read
    /// this many achieveInfo children.
    /// </summary>
    const int achieveNum = 166;
    const int achieveTypeTotal1 = 41;
    const int achieveTypeTotal2 = 39;
    const int achieveTypeTotal3 = 42;
    const int achieveTypeTotal4 = 44;
    public PlayerManager playerMang;
    /// <summary>
    /// Static, so the parsed XML is shared by all instances and parsed once. achieveXMLDataInit and
    /// getAchieveXMLData each parse it while it is still null.
    /// </summary>
    static XmlNode achieveTaskNode=null;
    static public XmlNode achieveRoot=null;
    /// <summary>
    /// The XML node of the entry loaded last; loadRewardBtnAchieve compares its TaskName attribute.
    /// </summary>
    XmlNode data;

    /// <summary>
    /// Maps an EventID to its tab, 0 to 3, so EventID must stay below the 39 entries here. For
    /// example, an entry with EventID 2 lands in tab 2, which is grid[2].
    /// </summary>
    int[] achieveTypeNum = new int[] { 1,0,2,0,0,1,3,3,2,1,
                                                 1,3,2,1,2,2,2,3,3,3,
                                                 0,1,0,0,0,2,1,1,0,0,
                                                 1,1,3,2,0,3,2,0,2
                                                  };

    public static achieveEvent achiEvent
    {
        get
        {
            return mInstance;
        }
    }
    private static achieveEvent mInstance;
    public Transform achievePanel;
    public GameObject achievePanelUI;
    public UIProgressBar achieveStatistics;
    public UIScrollView scrollView;
    public UIScrollBar achieveScrollBar;
    public Transform[] grid = new Transform[4];
    public UISlider[] selectTabSlider = new UISlider[4];
    public GameObject[] achieveSubNew = new GameObject[4];
    public UILabel achievePointLabel;
    /// <summary>
    /// Claimed achievements per tab. initData fills these counts and each claim raises one of them;
    /// a tab slider shows its count divided by that tab's total.
    /// </summary>
    int[] achieveSubComplete = new int[4];

    GameObject curPage;
    int curPageNum;
    bool isAwake;

    /// <summary>
    /// Claimed achievements across all tabs. It is a float so that dividing it by achieveNum gives
    /// the overall ratio.
    /// </summary>
    float completeNum;
    public GameObject achieveNew;
    GameObject[] achieveReward = new GameObject[3];
    UISprite[] rewardSprite=new UISprite[3];
    UILabel[] rewardLabel=new UILabel[3];

    public GameObject[] tabSelect;

    public UISlider[] tabSelectProgress = new UISlider[4];
    int curItem = 1;
    Vector3 achiVec;
    Vector3 activeVec;

    /// <summary>
    /// These lists hold the per-tab arrays in tab order, so [type][slot] reaches the widget for
    /// that slot within that tab.
    /// </summary>
    List<GameObject[]> achieveItem = new List<GameObject[]>();
    List<GameObject[]> achieveLight = new List<GameObject[]>();
    List<UIProgressBar[]> achieveProgress = new List<UIProgressBar[]>();
    List<UILabel[]> achieveProgressLabel = new List<UILabel[]>();
    List<List<GameObject>> getRewardBtn = new List<List<GameObject>>();
    List<List<GameObject>> complete = new List<List<GameObject>>();

    //achieveTask1
    GameObject[] achieveItem1 = new GameObject[achieveTypeTotal1];
    GameObject[] achieveLight1 = new GameObject[achieveTypeTotal1];
    UIProgressBar[] achieveProgress1 = new UIProgressBar[achieveTypeTotal1];
    UILabel[] achieveProgressLabel1 = new UILabel[achieveTypeTotal1];
    List<GameObject> getRewardBtn1 = new List<GameObject>();
    List<GameObject> complete1 = new List<GameObject>();

    //achieveTask2
    GameObject[] achieveItem2 = new GameObject[achieveTypeTotal2];
    GameObject[] achieveLight2 = new GameObject[achieveTypeTotal2];
    UIProgressBar[] achieveProgress2 = new UIProgressBar[achieveTypeTotal2];
    UILabel[] achieveProgressLabel2 = new UILabel[achieveTypeTotal2];
    List<GameObject> getRewardBtn2 = new List<GameObject>();
    List<GameObject> complete2 = new List<GameObject>();

    //achieveTask3
    GameObject[] achieveItem3 = new GameObject[achieveTypeTotal3];
    GameObject[] achieveLight3 = new GameObject[achieveTypeTotal3];
    UIProgressBar[] achieveProgress3 = new UIProgressBar[achieveTypeTotal3];
    UILabel[] achieveProgressLabel3 = new UILabel[achieveTypeTotal3];
    List<GameObject> getRewardBtn3 = new List<GameObject>();
    List<GameObject> complete3 = new List<GameObject>();

    //achieveTask4
    GameObject[] achieveItem4 = new GameObject[achieveTypeTotal4];
    GameObject[] achieveLight4 = new GameObject[achieveTypeTotal4];
    UIProgressBar[] achieveProgress4 = new UIProgressBar[achieveTypeTotal4];
    UILabel[] achieveProgressLabel4 = new UILabel[achieveTypeTotal4];
    List<GameObject> getRewardBtn4 = new List<GameObject>();
    List<GameObject> complete4 = new List<GameObject>();

    /// <summary>
    /// achieveSet moves claimed items near this far-off y.
    /// </summary>
    Vector3 completePos = new Vector3(0, -10000, 0);

    Transform item0Transform;
    /// <summary>
    /// Init is guarded by isAwake, so whichever of Awake or Start runs first builds the widget
    /// tables and the other skips it.
    /// </summary>
    void Awake()
    {
        if (!isAwake)
            Init();


    }

    void OnEnable()
    {
        // When curPage is already the first tab, tabSelectClick hides and then shows the same grid
        // and turns its collider on and then off. It ends with that grid shown, and achieveSet
        // refreshes it.
        tabSelectClick(tabSelect[0]);
        getNewAchieve();
    }

    void OnDisable()
    {
        // Tab names carry the 1-based tab number from character 9 on. Hiding the grid here means
        // OnEnable's switch to the first tab leaves only that tab's grid visible.
        int curNum = int.Parse(curPage.name.Substring(9));
        grid[curNum-1].gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        if (mInstance == null)
        { mInstance = this; }

        if (!isAwake)
        {
            Init();

        }

        // Four tabs are wired, so tabSelect needs at least four entries.
        for (int i = 0; i < 4; i++)
            UIEventListener.Get(tabSelect[i]).onClick = tabSelectClick;

        achievePointLabel.text = GameData.GetInt("achievePoint").ToString();
    }
    public void Init()
    {
        achieveScrollBar.value = 0;

        // When the first key is absent, seeds two event-10 keys with the same 100000 start value
        // that taskProgressInit gives event-10 keys.
        if (!GameData.HasKey("ATask10ID6000003"))
        {
            GameData.SetInt("ATask10ID6000003", 100000);
            GameData.SetInt("ATask10ID6000004", 100000);
        }

        if (mInstance == null)
        { mInstance = this; }

        isAwake = true;
        curPage = tabSelect[0];
        curPageNum = 0;
        // The active tab's collider is off so that clicking it again does nothing; tabSelectClick
        // keeps this true on each switch.
        curPage.collider.enabled = false;

        // Items are found by the names achieve001, achieve002 and so on in each grid, so each grid
        // needs at least as many numbered children as its tab total, or FindChild returns nothing
        // and the call fails. Claim buttons start unclickable until initData or achieveSet finds
        // their entry finished.
        for (int i = 0; i < achieveTypeTotal1; i++)
        {
            achieveItem1[i] = grid[0].FindChild("achieve" + (i + 1).ToString("D3")).gameObject;
            achieveLight1[i] = achieveItem1[i].transform.FindChild("achieveLight").gameObject;
            achieveProgress1[i] = achieveItem1[i].transform.FindChild("progress").GetComponent<UIProgressBar>();
            achieveProgressLabel1[i] = achieveItem1[i].transform.FindChild("progressLabel").GetComponent<UILabel>();

            getRewardBtn1.Add(achieveItem1[i].transform.FindChild("rightAward").FindChild("getRewardBtn").gameObject);
            complete1.Add(achieveItem1[i].transform.FindChild("rightAward").FindChild("complete").gameObject);
            UIEventListener.Get(getRewardBtn1[i]).onClick = getRewardBtnClick;
            getRewardBtn1[i].collider.enabled = false;
        }

        for (int i = 0; i < achieveTypeTotal2; i++)
        {
            achieveItem2[i] = grid[1].FindChild("achieve" + (i + 1).ToString("D3")).gameObject;
            achieveLight2[i] = achieveItem2[i].transform.FindChild("achieveLight").gameObject;
            achieveProgress2[i] = achieveItem2[i].transform.FindChild("progress").GetComponent<UIProgressBar>();
            achieveProgressLabel2[i] = achieveItem2[i].transform.FindChild("progressLabel").GetComponent<UILabel>();

            getRewardBtn2.Add(achieveItem2[i].transform.FindChild("rightAward").FindChild("getRewardBtn").gameObject);
            complete2.Add(achieveItem2[i].transform.FindChild("rightAward").FindChild("complete").gameObject);
            UIEventListener.Get(getRewardBtn2[i]).onClick = getRewardBtnClick;
            getRewardBtn2[i].collider.enabled = false;
        }

        for (int i = 0; i < achieveTypeTotal3; i++)
        {
            achieveItem3[i] = grid[2].FindChild("achieve" + (i + 1).ToString("D3")).gameObject;
            achieveLight3[i] = achieveItem3[i].transform.FindChild("achieveLight").gameObject;
            achieveProgress3[i] = achieveItem3[i].transform.FindChild("progress").GetComponent<UIProgressBar>();
            achieveProgressLabel3[i] = achieveItem3[i].transform.FindChild("progressLabel").GetComponent<UILabel>();

            getRewardBtn3.Add(achieveItem3[i].transform.FindChild("rightAward").FindChild("getRewardBtn").gameObject);
            complete3.Add(achieveItem3[i].transform.FindChild("rightAward").FindChild("complete").gameObject);
            UIEventListener.Get(getRewardBtn3[i]).onClick = getRewardBtnClick;
            getRewardBtn3[i].collider.enabled = false;
        }

        for (int i = 0; i < achieveTypeTotal4; i++)
        {
            achieveItem4[i] = grid[3].FindChild("achieve" + (i + 1).ToString("D3")).gameObject;
            achieveLight4[i] = achieveItem4[i].transform.FindChild("achieveLight").gameObject;
            achieveProgress4[i] = achieveItem4[i].transform.FindChild("progress").GetComponent<UIProgressBar>();
            achieveProgressLabel4[i] = achieveItem4[i].transform.FindChild("progressLabel").GetComponent<UILabel>();

            getRewardBtn4.Add(achieveItem4[i].transform.FindChild("rightAward").FindChild("getRewardBtn").gameObject);
            complete4.Add(achieveItem4[i].transform.FindChild("rightAward").FindChild("complete").gameObject);
            UIEventListener.Get(getRewardBtn4[i]).onClick = getRewardBtnClick;
            getRewardBtn4[i].collider.enabled = false;
        }



        // The order here is the tab order that achieveTypeNum values 0 to 3 refer to.
        achieveItem.Add(achieveItem1);
        achieveItem.Add(achieveItem2);
        achieveItem.Add(achieveItem3);
        achieveItem.Add(achieveItem4);

        achieveLight.Add(achieveLight1);
        achieveLight.Add(achieveLight2);
        achieveLight.Add(achieveLight3);
        achieveLight.Add(achieveLight4);

        achieveProgress.Add(achieveProgress1);
        achieveProgress.Add(achieveProgress2);
        achieveProgress.Add(achieveProgress3);
        achieveProgress.Add(achieveProgress4);

        achieveProgressLabel.Add(achieveProgressLabel1);
        achieveProgressLabel.Add(achieveProgressLabel2);
        achieveProgressLabel.Add(achieveProgressLabel3);
        achieveProgressLabel.Add(achieveProgressLabel4);

        getRewardBtn.Add(getRewardBtn1);
        getRewardBtn.Add(getRewardBtn2);
        getRewardBtn.Add(getRewardBtn3);
        getRewardBtn.Add(getRewardBtn4);

        complete.Add(complete1);
        complete.Add(complete2);
        complete.Add(complete3);
        complete.Add(complete4);
        completeNum = 0;

        // This must run after the lists above are filled, because initData writes through them. It
        // must also run before the sliders below, which read the counts it produces.
        achieveXMLDataInit();

        selectTabSlider[0].value = (float)achieveSubComplete[0] / (float)achieveTypeTotal1;
        selectTabSlider[1].value = (float)achieveSubComplete[1] / (float)achieveTypeTotal2;
        selectTabSlider[2].value = (float)achieveSubComplete[2] / (float)achieveTypeTotal3;
        selectTabSlider[3].value = (float)achieveSubComplete[3] / (float)achieveTypeTotal4;
        achieveStatistics.value = completeNum / (float)achieveNum;

        // The overall ratio is also stored under achieveProgress.
        GameData.SetFloat("achieveProgress", achieveStatistics.value);
        if (GameData.GetInt("newAchieve") == 1)
            achieveNew.SetActive(true);
        else
            achieveNew.SetActive(false);
    }

    /// <summary>
    /// Recomputes progress for unfinished entries and reorders the current tab's items. Slots are
    /// numbered the same way as in achieveXMLDataInit: all entries are walked in XML order with a
    /// counter per tab, so slot k of tab t is the widget that initData filled.
    /// </summary>
    void achieveSet()
    {
        int[] index = new int[4];

        for (int i = 0; i < achieveNum; i++)
        {
            getAchieveXMLData(i);

            // Categories above 3 have no grid and are skipped before index is used.
            if (achieveTypeNum[EventID] >= 4)
                continue;

            int type = achieveTypeNum[EventID];
            index[type]++;

            // index was just raised, so slot is 0-based. For example, the third entry of tab 1
            // gives index 3 and slot 2, which is the widget named achieve003.
            int slot = index[type] - 1;

            // At guide step 72, the ATask_0212 bar is reset to 0 so the block below recomputes it
            // even if it was full.
            if (newBieGuide.guideIsOpen)
            {
                if (newBieGuide.curProgress == 72)
                    if (keyName.Equals("ATask_0212"))
                        achieveProgress[type][slot].value = 0;
            }

            // Full bars are left as they are; only entries below 1 are re-read from saved
            // progress.
            if (achieveProgress[type][slot].value < 1)
            {
                //存档
                taskProgressSave(TaskType.achieveTask);
                //读取存档
                int curTaskAmount = GameData.GetInt(keyName);
                //成就类型矫正
                taskProgressCorrect(ref curTaskAmount, ref TaskTargetTotal);
                //成就文本矫正
                achieveProgressLabel[type][slot].text = curTaskAmount.ToString() +"/"+ TaskTargetTotal.ToString();
                // taskProgressCorrect has kept the amount within the target, so a full bar is 1.
                achieveProgress[type][slot].value = (float)curTaskAmount / (float)TaskTargetTotal;

                // This is the same ready-to-claim state that initData sets when an entry has
                // reached its target.
                if (achieveProgress[type][slot].value == 1)
                {
                    achieveLight[type][slot].SetActive(true);
                    complete[type][slot].SetActive(false);
                    getRewardBtn[type][slot].collider.enabled = true;
                    getRewardBtn[type][slot].SetActive(true);
                    getRewardBtn[type][slot].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "flash1";
                    getRewardBtn[type][slot].collider.enabled = true;

                }
            }

            // Only the visible tab is reordered. Claimed items go near y -10000, claimable ones to
            // +index and unfinished ones to -index, so each group keeps XML order. For example,
            // the fifth item sits at y 5 if claimable and at y -5 if unfinished.
            if (curPageNum == type)
            {
                if (GameData.GetInt(keyName + "Complete") == 1)
                {
                    achieveItem[type][slot].transform.localPosition = completePos + Vector3.down * index[type];
                }
                else
                {
                    if (achieveProgress[type][slot].value == 1)
                        achieveItem[type][slot].transform.localPosition = Vector3.zero + Vector3.up * index[type];
                    else
                        achieveItem[type][slot].transform.localPosition = Vector3.zero + Vector3.down * index[type];
                }
            }
        }

        // The grid is enabled and repositioned only after every local position has been set.
        grid[curPageNum].GetComponent<UIGrid>().enabled = true;
        grid[curPageNum].GetComponent<UIGrid>().Reposition();

    }


    /// <summary>
    /// loadRewardBtnAchieve leaves the matching achievement loaded in the TaskSystem fields (keyName,
    /// EventID, rewards). Everything after it depends on that state.
    /// </summary>
    void getRewardBtnClick(GameObject obj)
    {
        // Guide progress advances on any claim while the guide is at or before its base step
        // count.
        if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            newBieGuide.INSTANCE.CurrentGuideComplete();
        }
        AudioManager.PlaySoundName("Z1_task_02");

       
       loadRewardBtnAchieve(obj);
        // Reward amounts are parsed from strings and paired with the reward ID at the same index.
        // Only lengths 1 to 3 grant anything.
        switch (TaskRewardsID.Length)
        {
            case 1:
                Debug.Log("ggggg        "+TaskRewardsTotal[0]);
                GetReward(TaskRewardsID[0], int.Parse(TaskRewardsTotal[0]));
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {

                    GetReward(TaskRewardsID[i], int.Parse(TaskRewardsTotal[i]));
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    GetReward(TaskRewardsID[i], int.Parse(TaskRewardsTotal[i]));

                }
                break;
        }

        // initData, achieveSet and getNewAchieve all test this Complete flag, so the claim
        // persists across reloads.
        GameData.SetInt(keyName + "Complete", 1);

        // The button and its complete marker share a parent, and achieveLight sits under the item
        // two levels up.
        obj.SetActive(false);
        obj.transform.parent.FindChild("complete").gameObject.SetActive(true);
        obj.transform.parent.parent.FindChild("achieveLight").gameObject.SetActive(false);

        completeNum++;
        achieveStatistics.value = completeNum / (float)achieveNum;

        GameData.SetFloat("achieveProgress", achieveStatistics.value);
        // completeNum reaches 166 only once every entry has been claimed, which triggers the
        // all-complete task.
        if (completeNum == achieveNum)
        {
            taskInterface.AllCompleteTask();
        }


        // This uses the EventID still loaded by loadRewardBtnAchieve, so it must run before
        // getNewAchieve and achieveSet reload other entries.
        achieveSubComplete[achieveTypeNum[EventID]]++;

        selectTabSlider[0].value = (float)achieveSubComplete[0] / (float)achieveTypeTotal1;
        selectTabSlider[1].value = (float)achieveSubComplete[1] / (float)achieveTypeTotal2;
        selectTabSlider[2].value = (float)achieveSubComplete[2] / (float)achieveTypeTotal3;
        selectTabSlider[3].value = (float)achieveSubComplete[3] / (float)achieveTypeTotal4;

        // getNewAchieve recomputes the badges without the claimed entry. achieveSet then moves the
        // item into the claimed group.
        getNewAchieve();

        achieveSet();
    }


    /// <summary>
    /// Loads entries in XML order until one's TaskName equals the title label of the clicked
    /// button's item. If nothing matches, the loop ends with the last entry, index 165, still
    /// loaded.
    /// </summary>
    void loadRewardBtnAchieve(GameObject obj)
    {
        string achieveTitle = string.Empty;
        for (int i = 0; i < achieveNum; i++)
        {
            getAchieveXMLData(i);
            achieveTitle = obj.transform.parent.parent.FindChild("achieveTitle").GetComponent<UILabel>().text;
            if (achieveTitle.Equals(data.Attributes["TaskName"].InnerXml))
                break;
        }

    }

    void achieveXMLDataInit()
    {
        if (achieveRoot==null)
        {
			TextAsset txt = Resources.Load("XmlData/task/taskData") as TextAsset;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(txt.text);
			achieveRoot = xmlDoc.SelectSingleNode("root");
			achieveTaskNode = achieveRoot.SelectSingleNode("achieveInfo");

		}
		


        // The flag is cleared first so that initData can set it when any unclaimed entry is at its
        // target.
        GameData.SetInt("newAchieve", 0);
        int[] index = new int[4];

        for (int i = 0; i < achieveNum; i++)
        {
            data = achieveTaskNode.ChildNodes.Item(i);
            saveData(TaskType.achieveTask, data);

            // index holds the count of earlier entries in this tab, so it is the 0-based slot. It
            // is raised only after initData has used it.
            initData(index[achieveTypeNum[EventID]]);
            index[achieveTypeNum[EventID]]++;
        }
    }


    /// <summary>
    /// slot is the index within the category's grid, not the XML index. keyName and EventID come from
    /// the entry loaded just before this call.
    /// </summary>
    void initData(int slot)
    {

        // A progress key that does not exist yet starts at 0.
        if (!GameData.HasKey(keyName))
        {
            GameData.SetInt(keyName, 0);
        }

        int type = achieveTypeNum[EventID];

        taskProgressInit(TaskType.achieveTask);
        taskProgressSave(TaskType.achieveTask);
        int curTaskAmount = GameData.GetInt(keyName);
        // Progress is clamped before correction, so over-target progress shows as full. For
        // example, saved 12 with target 10 shows "10/10" and a bar of 1.
        if (curTaskAmount > TaskTargetTotal)
            curTaskAmount = TaskTargetTotal;

        taskProgressCorrect(ref curTaskAmount, ref TaskTargetTotal);
        achieveProgressLabel[type][slot].text = curTaskAmount.ToString() + "/" + TaskTargetTotal.ToString();
        achieveProgress[type][slot].value = (float)(curTaskAmount) / (float)TaskTargetTotal;

        // Equality after clamping means finished. The Complete flag then chooses between the
        // claimed marker and a ready-to-claim button.
        if (curTaskAmount == TaskTargetTotal)
        {
            if (GameData.GetInt(keyName + "Complete") == 1)
            {
                getRewardBtn[type][slot].SetActive(false);
                complete[type][slot].SetActive(true);
            }
            else
            {
                GameData.SetInt("newAchieve", 1);
                achieveLight[type][slot].SetActive(true);
                complete[type][slot].SetActive(false);
                getRewardBtn[type][slot].collider.enabled = true;
                getRewardBtn[type][slot].SetActive(true);
                getRewardBtn[type][slot].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "flash1";
            }
        }
        else
        {
            complete[type][slot].SetActive(false);
            getRewardBtn[type][slot].collider.enabled = false;
        }

        // Claimed entries count toward both the overall total and the per-tab totals; Init divides
        // these after its loop.
        if (GameData.GetInt(keyName + "Complete") == 1)
        {
            completeNum++;
            achieveSubComplete[achieveTypeNum[EventID]]++;
        }
    }

    /// <summary>
    /// Selects the achieveInfo child at achieveID and passes it to saveData. Task fields read
    /// afterwards belong to this entry.
    /// </summary>
    void getAchieveXMLData(int achieveID)
    {
        if (achieveRoot==null)
        {
			TextAsset txt = Resources.Load("XmlData/task/taskData") as TextAsset;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(txt.text);
			achieveRoot = xmlDoc.SelectSingleNode("root");
			achieveTaskNode = achieveRoot.SelectSingleNode("achieveInfo");

		}

        data = achieveTaskNode.ChildNodes.Item(achieveID);
        saveData(TaskType.achieveTask, data);
    }


    /// <summary>
    /// Rescans every entry. It sets newAchieve when any finished entry is unclaimed, and
    /// newAchieve1 to newAchieve4 for tabs 0 to 3. It then shows the panel badge and each tab badge
    /// from those flags.
    /// </summary>
    public void getNewAchieve()
    {
        GameData.SetInt("newAchieve", 0);
        GameData.SetInt("newAchieve1", 0);
        GameData.SetInt("newAchieve2", 0);
        GameData.SetInt("newAchieve3", 0);
        GameData.SetInt("newAchieve4", 0);


        for (int i = 0; i < achieveNum; i++)
        {
            getAchieveXMLData(i);
            taskProgressSave(TaskType.achieveTask);
            int curTaskAmount = GameData.GetInt(keyName);

            // taskProgressCorrect takes the target by ref, so a copy is passed to keep the loaded
            // TaskTargetTotal unchanged.
            int TaskTargetTotalCopy = TaskTargetTotal;

            taskProgressCorrect(ref curTaskAmount, ref TaskTargetTotalCopy);

            // Using >= treats amounts above the target as finished, matching the clamp in
            // initData.
            if (curTaskAmount >= TaskTargetTotalCopy)
            {
                if (GameData.GetInt(keyName + "Complete") == 0)
                {
                    GameData.SetInt("newAchieve", 1);
                    if (achieveTypeNum[EventID] == 0)
                        GameData.SetInt("newAchieve1", 1);
                    else if (achieveTypeNum[EventID] == 1)
                        GameData.SetInt("newAchieve2", 1);
                    else if (achieveTypeNum[EventID] == 2)
                        GameData.SetInt("newAchieve3", 1);
                    else if (achieveTypeNum[EventID] == 3)
                        GameData.SetInt("newAchieve4", 1);
                }
            }
        }

        if (GameData.GetInt("newAchieve") == 0)
            achieveNew.SetActive(false);
        else
            achieveNew.SetActive(true);

        for (int i = 0; i < 4; i++)
        {
            if (GameData.GetInt("newAchieve" + (i + 1).ToString()) == 1)
                achieveSubNew[i].SetActive(true);
            else
                achieveSubNew[i].SetActive(false);
        }
    }


    //用于主界面提示成就可领
    public void GetMainNewAchieve()
    {
        // Only the overall flag is set here, and the scan stops at the first finished, unclaimed
        // entry. The per-tab flags keep their previous values.
        GameData.SetInt("newAchieve", 0);

        for (int i = 0; i < achieveNum; i++)
        {
            getAchieveXMLData(i);
            taskProgressSave(TaskType.achieveTask);
            int curTaskAmount = GameData.GetInt(keyName);
            int TaskTargetTotalCopy = TaskTargetTotal;
            taskProgressCorrect(ref curTaskAmount, ref TaskTargetTotalCopy);
            if (curTaskAmount >= TaskTargetTotalCopy)
            {
                if (GameData.GetInt(keyName + "Complete") == 0)
                {
                    GameData.SetInt("newAchieve", 1);
                    break;
                }
            }
        }

        if (GameData.GetInt("newAchieve") == 0)
            achieveNew.SetActive(false);
        else
            achieveNew.SetActive(true);
    }


    /// <summary>
    /// Switches the shown grid, swaps which tab's collider is off, plays the tab tweens and
    /// rebuilds the page through achieveSet.
    /// </summary>
    void tabSelectClick(GameObject obj)
    {
        AudioManager.PlaySoundName("Z1_task_04");

        // The tab numbers in the names are 1-based; the field curPageNum is set 0-based below.
        int oldTabNum = int.Parse(curPage.name.Substring(9));
        int newTabNum = int.Parse(obj.name.Substring(9));
        // For example, a tab whose number is 3 shows grid[2] and sets curPageNum to 2.
        grid[oldTabNum - 1].gameObject.SetActive(false);
        grid[newTabNum - 1].gameObject.SetActive(true);

        this.curPageNum = newTabNum - 1;
        achieveScrollBar.value = 0;
        curPage.collider.enabled = true;
        obj.collider.enabled = false;

        // The tab being left plays its tweens forward, and the newly chosen tab plays them in
        // reverse.
        curPage.GetComponent<TweenPosition>().PlayForward();
        curPage.transform.FindChild("black").GetComponent<TweenAlpha>().PlayForward();

        obj.GetComponent<TweenPosition>().PlayReverse();
        obj.transform.FindChild("black").GetComponent<TweenAlpha>().PlayReverse();

        scrollView.UpdatePosition();
        scrollView.UpdateScrollbars(true);
        curPage = obj;

        achieveSet();
    }

     /// <summary>
     /// Seeds the saved key that holds an entry's progress, chosen by EventID. The local keyName
     /// hides the inherited field and is built as ATask plus EventID, for example ATask24.
     /// </summary>
     public override void  taskProgressInit(TaskType tType)
     {
         string keyName = "ATask" + EventID.ToString();

         // When absent, keys for events 10, 24 and 26 start at 100000, 10000 and 100 respectively.
         // Event 26 keys on ScenceID instead of TaskTargetID.
         if (EventID == 10 )  //商店黄金
         {
             if (!GameData.HasKey(keyName + "ID" + TaskTargetID))
             {
                 GameData.SetInt(keyName + "ID" + TaskTargetID, 100000);
             }
         }
         else if (EventID == 24)  //捕虫网
         {
             if (!GameData.HasKey(keyName + "ID" + TaskTargetID))
             {
                 GameData.SetInt(keyName + "ID" + TaskTargetID, 10000);
             }
         }
         else if (EventID == 26)  //进入副本
         {
             if (!GameData.HasKey(keyName + "ID" + ScenceID))
             {
                 GameData.SetInt(keyName + "ID" + ScenceID, 100);
             }
         }
         else if ( EventID == 0 || EventID == 6)  //查看信息 || 请求帮助
         {
             // Events 0 and 6 key on both IDs, in the form ATask0ID, then ScenceID, then ID, then
             // TaskTargetID, and start at 0.
             if (!GameData.HasKey(keyName + "ID" + ScenceID + "ID" + TaskTargetID))
             {
                 GameData.SetInt(keyName + "ID" + ScenceID + "ID" + TaskTargetID, 0);
             }
         }
         else if (EventID == 13 || EventID == 27 )  //清完一个场景的任务 || 进入新世界
         {
             // These two branches test HasKey without negation. On every call an existing key is
             // reset, to 0 here and to 10000 below, and a key that does not exist is not created.
             if (GameData.HasKey(keyName + "ID" + ScenceID))
             {
                 GameData.SetInt(keyName + "ID" + ScenceID, 0);
             }
         }
         else if (EventID == 32 || EventID == 34 || EventID == 37)  //被X级生物杀死 || 掉进水坑 || 死法之互掐小飞虫
         {
             if (GameData.HasKey(keyName + "ID" + ScenceID))
             {
                 GameData.SetInt(keyName + "ID" + ScenceID, 10000);
             }
         }
         else if (EventID == 1 || EventID == 7 || EventID == 15 || EventID == 16 || EventID == 18 ||
             EventID == 25 || EventID == 30 || EventID == 36)
         {
             // These events keep their progress under the bare keyName, with no ID suffix.
             if (!GameData.HasKey(keyName)) 
             {
                 GameData.SetInt(keyName, 0);
             }
         }
         else   //通用成就
         {
             // Any other EventID keys on TaskTargetID and starts at 0.
             if (!GameData.HasKey(keyName + "ID" + TaskTargetID))
             {
                 GameData.SetInt(keyName + "ID" + TaskTargetID, 0);
             }
         }
     }

}
