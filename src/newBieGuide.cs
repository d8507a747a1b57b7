/*
 * Runs a numbered tutorial whose current step, curProgress, is stored in GameData as
 * guideCompleteNum plus one. ResetGuide shows a step: GetUIShowXmlData loads the step's layout
 * into guideData first, the dialog lines are loaded only if that layout asks for them, and
 * GuideUIShow then applies both to the masks, aim, arrow, dialog and per-step colliders.
 * CurrentGuideComplete saves the step and advances. It either shows the next step at once or, for
 * steps in noResetID, hides the guide and returns the game to RUN. Update counts down per-step
 * timers and the delayed calls from WaitReset, WaitResultReset and WaitComplete, which are the
 * later triggers of ResetGuide or CurrentGuideComplete.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

/// <summary>
/// 新手引导
/// </summary>
public class newBieGuide:MonoBehaviour
{
    ////全局静态变量
    public static newBieGuide INSTANCE;

    ////全局变量
    //UI
    public GameObject dialog;//对话框
    public UILabel dialogText;//任务文本
    public GameObject guideAim;//引导准星
    public GameObject guideDirect;//引导箭头
    public GameObject mask1;//遮挡框1
    public GameObject mask2;//遮挡框2
    public PlayerManager playerManager;
    public GameObject playerName;
    public UILabel inputText;//角色命名输入框（文本）
    public UILabel nameErrorTips;//名字错误提示
    public Transform guiColliderTransform;
    public Camera myCamera;

    /// <summary>
    /// These are found by name under guiColliderTransform in Awake and are switched on or off only
    /// at the step numbers that GuideUIShow, Update and CurrentGuideComplete test.
    /// </summary>
    private GameObject stepCollider;
    private GameObject stepCollider2;
    private GameObject stepCollider3;
    private GameObject stepCollider4;
    private GameObject stepCollider5;
    private GameObject stepCollider6;
    private GameObject stepCollider7;
    private GameObject stepCollider9;

    /// <summary>
    /// When false, ResetGuide, GuideUIShow and CurrentGuideComplete do nothing, and Start does not
    /// open the naming panel.
    /// </summary>
    public static bool guideIsOpen = true;//新手引导是否开启（开发阶段减少引导步骤）
    /// <summary>
    /// curProgress at or below this value means the guide is unfinished. At baseGuideNum + 1, here
    /// 77, Update shows the reward panel, and playerNameSet jumps straight to that value.
    /// </summary>
    public static int baseGuideNum = 76;
    /// <summary>
    /// Static and 1-based. Awake recomputes it from GameData, for example guideCompleteNum 4 gives
    /// step 5.
    /// </summary>
    public static int curProgress;
    /// <summary>
    /// This is the number of step colliders looked up, "step01" to "step10" for the value 10. Steps
    /// above it have no collider to show.
    /// </summary>
    public int guideTotal = 10;//设定的引导步骤总数
    private GuideData guideData = new GuideData();//设定值


    /// <summary>
    /// Completing one of these steps does not show the next one. Instead the guide is hidden and
    /// play resumes, so a later timer, WaitReset or button must call ResetGuide for the next step.
    /// </summary>
    private int[] noResetID = new int[]{4,6,7,8,10,11,14,17,20,23,27,28,56,60,62,64,66,68,69,76,78,79,80,81};//第一次是不被20多行代码重置的ID
    /// <summary>
    /// These countdowns are decremented only while curProgress equals their step. Nothing refills
    /// them, so each one expires once per component lifetime.
    /// </summary>
    private float aimTime = 2.3f;//引导准星自动关闭的时间间隔
    private float aimTime2 = 3f;//引导准星自动关闭的时间间隔2（这里压人才出战准星自动消失时间）
    private float aimTime3 = 3f;//引导准星自动关闭的时间间隔3
    private float aimTime4 = 2f;//引导准星自动关闭的时间间隔4（第9步停顿时间）
    private float aimTime5 = 3.5f;//引导准星自动关闭的时间间隔5（剧情结束过后停留时间）
    private float[] tipsTime = new float[3] { 3f, 3f, 3f };//提示文本(前进，鸟，障碍)
    private bool[] tipsOpen = new bool[3] { false, false, false };//提示文本(前进，鸟，障碍)
    private float invicibleTime = 4f;//2.０(89行处理的时间)
    private float invicibleTime2 = 2f;//3.1
    private float frostTime = 6f;//2.1
    private float frostTime2 = 2f;//4.4
    private float NbombTime = 2f;//3.4

    /// <summary>
    /// This is how long nameErrorTips stays in the error colour. playerNameSet sets it back to 3 s
    /// on every rejected name.
    /// </summary>
    private float nameTipsTime = 3f;

    /// <summary>
    /// tipsColorNormal is a mid grey and tipsColorError a red. nameErrorTips switches between the
    /// two.
    /// </summary>
    private Color tipsColorNormal = new Color(0.4627451f, 0.4627451f, 0.4627451f);
    private Color tipsColorError = new Color(0.77254903f, 0.10980392f, 0.10980392f);

    private bool nameTipsOpen = false;
    public GameObject guideTips;
    public GameObject guideRewardTips;
    /// <summary>
    /// Cached from the "getGuideReward" key. Once true, the reward branch in Update stops matching.
    /// </summary>
    bool isGetReward;

    /// <summary>
    /// Looked up only in scenes whose names start with "Sc"; elsewhere it stays null.
    /// </summary>
    Player player;

    private void Awake()
    {
        INSTANCE = this;
        // The guide camera starts disabled; GuideUIShow, Start or the reward branch enable it when
        // something must be shown.
        myCamera = GetComponent<Camera>();
        if (myCamera != null)
        {
            myCamera.enabled = false;
        }
        
        // Create the defaults so the GetInt calls below have values on a first run.
        if (!GameData.HasKey("guideCompleteNum"))
        {
            GameData.SetInt("guideCompleteNum", 0);
        }

        if (!GameData.HasKey("guideOpen"))
        {
            GameData.SetInt("guideOpen", 1);
        }

        curProgress = GameData.GetInt("guideCompleteNum") + 1;
        // Entering the Login scene with the guide unfinished wipes all GameData and restarts at
        // step 1. The defaults must be written again because DeleteAll removed them.
        if (Application.loadedLevelName.Equals("Login") && curProgress <= baseGuideNum)
        {
            GameData.DeleteAll();
            if (!GameData.HasKey("guideCompleteNum"))
            {
                GameData.SetInt("guideCompleteNum", 0);
            }

            if (!GameData.HasKey("guideOpen"))
            {
                GameData.SetInt("guideOpen", 1);
            }

            curProgress = 1;
        }

        // Index i holds the child named with a two-digit step number, e.g. i = 0 gives "step01".
        // Elsewhere a step's collider is therefore guideCollider[step - 1].
        guideCollider = new GameObject[guideTotal];
        for (int i = 0; i < guideTotal; i++)
        {
            guideCollider[i] = guiColliderTransform.FindChild("step" + (i + 1).ToString("D2")).gameObject;
        }

        if (null != guiColliderTransform)
        {
            stepCollider = guiColliderTransform.FindChild("stepCollider").gameObject;//第5步伤害按钮禁用collider
            stepCollider2 = guiColliderTransform.FindChild("stepCollider2").gameObject;//第61步技能禁用collider
            stepCollider3 = guiColliderTransform.FindChild("stepCollider3").gameObject;//第8，9步碉堡禁用collider
            stepCollider4 = guiColliderTransform.FindChild("stepCollider4").gameObject;//第18步秒杀禁用collider
            stepCollider5 = guiColliderTransform.FindChild("stepCollider5").gameObject;//第21步秒杀禁用collider
            stepCollider6 = guiColliderTransform.FindChild("stepCollider6").gameObject;//第24步秒杀禁用collider
            stepCollider7 = guiColliderTransform.FindChild("stepCollider7").gameObject;//第27步秒杀禁用collider
            stepCollider9 = guiColliderTransform.FindChild("stepCollider9").gameObject;//第78步秒杀禁用collider
        }
        // Substring(0, 2) compares only the first two characters of the scene name.
        if (Application.loadedLevelName.Substring(0, 2).Equals("Sc"))
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }

        if (!GameData.HasKey("getGuideReward"))
        {
            GameData.SetBool("getGuideReward", false);
        }

        // Read once here; afterwards guideRewardGet and playerNameSet keep it and the key in step.
        isGetReward = GameData.GetBool("getGuideReward");
    }

    /// <summary>
    /// This covers the main scene when the guide was skipped (guideOpen 0, set by guideTipsQuitBtn)
    /// but is still unfinished. The naming panel is opened directly so playerNameSet can finish the
    /// guide.
    /// </summary>
    void Start()
    {
        if (Application.loadedLevelName.Equals("main") && guideIsOpen && GameData.GetInt("guideOpen") == 0 && curProgress <= baseGuideNum)
        {
            myCamera.enabled = true;
            playerName.SetActive(true);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            Debug.Log("hhhhhhhqq    " + GameManager.GAMESTATE+ "   timeScale:" + Time.timeScale+  "    curProgress:" + curProgress);
        }

        // Reverts the error colour once nameTipsTime, counted in GameManager.custonDeltaTime, runs
        // out.
        if (nameTipsOpen)
        {
            nameTipsTime -= GameManager.custonDeltaTime;
            if (nameTipsTime < 0)
            {
                nameTipsOpen = false;
                nameErrorTips.color = tipsColorNormal;
            }
        }
        // The delayed calls are ticked before the step branches. ResetWait counts Time.deltaTime,
        // which Unity scales by Time.timeScale, while the other two count
        // GameManager.custonDeltaTime.
        ResetWait();
        ResultResetWait();
        CompleteWait();
        
        // Step 5 calls ResetGuide once 2.3 s of play time have passed.
        if (curProgress == 5)
        {
            aimTime -= Time.deltaTime;
            if (aimTime < 0f)
            {
                ResetGuide();
            }
        }
        else if (curProgress == 8)
        {
            // Step 8 waits 3 s and also requires canSkill to still be false.
            aimTime2 -= Time.deltaTime;
            if (aimTime2 < 0f&&!canSkill)
            {
                ResetGuide();
            }
        }
        else if (curProgress == 9)
        {
            // After 2 s of step 9, the paths are closed each frame until monsterList is empty.
            // Then they reopen and canSkill is set, which sends later frames to the else branch.
            // That branch waits aimTime5 (3.5 s) before ResetGuide.
            aimTime4 -= Time.deltaTime;
            if (aimTime4 < 0f & !canSkill)
            {
                MonsterManager.INSTANTIATE.SetPathIsEndAll(false);
                MonsterManager.INSTANTIATE.SetPathOpenAll(false, true);
                if (MonsterManager.monsterList.Count == 0)
                {
                    MonsterManager.INSTANTIATE.SetPathIsEndAll(true);
                    MonsterManager.INSTANTIATE.SetPathOpenAll(true, true);
                    canSkill = true;
                }
            }
            else if (canSkill)
            {
                aimTime5 -= Time.deltaTime;
                if (aimTime5 < 0f)
                {
                    ResetGuide();
                }
            }

        }
        else if (curProgress == 18)
        {
            // Steps 18, 21 and 24 follow one pattern: after the tip time, stop the paths, wait for
            // an empty field, reopen the paths, then call ResetGuide 0.5 s later (a wait already
            // running is not restarted).
            tipsTime[0] -= Time.deltaTime;
            if (tipsTime[0] < 0f)
            {
               MonsterManager.INSTANTIATE.SetPathIsEndAll(false);
               MonsterManager.INSTANTIATE.SetPathOpenAll(false, true);
               if (MonsterManager.monsterList.Count == 0)
               {
                   MonsterManager.INSTANTIATE.SetPathOpenAll(true, true);
                   if (!isReset)
                   {
                       WaitReset(0.5f);
                   }
                   
               }
            }
        }
        else if (curProgress == 21)
        {
            // Same shape as step 18, except SetPathIsEndAll is not called before waiting for an
            // empty field.
            tipsTime[1] -= Time.deltaTime;
            if (tipsTime[1] < 0f)
            {
                MonsterManager.INSTANTIATE.SetPathOpenAll(false, true);
                if (MonsterManager.monsterList.Count == 0)
                {
                    MonsterManager.INSTANTIATE.SetPathOpenAll(true, true);
                    if (!isReset)
                    {
                        WaitReset(0.5f);
                    }
                }
            }
        }
        else if (curProgress == 24)
        {
            tipsTime[2] -= Time.deltaTime;
            if (tipsTime[2] < 0f)
            {
                // Unlike step 18, SetPathIsEndAll(true) is called once the field is clear.
                MonsterManager.INSTANTIATE.SetPathOpenAll(false, true);
                if (MonsterManager.monsterList.Count == 0)
                {
                    MonsterManager.INSTANTIATE.SetPathIsEndAll(true);
                    MonsterManager.INSTANTIATE.SetPathOpenAll(true, true);
                    if (!isReset)
                    {
                        WaitReset(0.5f);
                    }
                }
            }
        }
        else if (curProgress == 61)
        {//第61步杀僵尸文字提示时间
            // Steps 61, 63, 65 and 67 keep stepCollider2 active while their own timer runs (4 s, 2
            // s, 6 s, 2 s). They then deactivate it and show the step's next part with ResetGuide.
            if (!stepCollider2.activeInHierarchy)
            {
                stepCollider2.SetActive(true);
            }
            invicibleTime -= Time.deltaTime;

            if (invicibleTime < 0f)
            {
                stepCollider2.SetActive(false);
                ResetGuide();
            }
        }
        else if (curProgress == 63)
        {
            if (!stepCollider2.activeInHierarchy)
            {
                stepCollider2.SetActive(true);
            }
            invicibleTime2 -= Time.deltaTime;

            if (invicibleTime2 < 0f)
            {
                stepCollider2.SetActive(false);
                ResetGuide();
            }
        }
        else if (curProgress == 65) 
        {
            if (!stepCollider2.activeInHierarchy)
            {
                stepCollider2.SetActive(true);
            }
            frostTime -= Time.deltaTime;

            if (frostTime < 0f)
            {
                stepCollider2.SetActive(false);
                ResetGuide();
            }
        }
        else if (curProgress == 66)
        {
            // Step 66 only waits frostTime2 (2 s) and does not touch stepCollider2.
            frostTime2 -= Time.deltaTime;

            if (frostTime2 < 0f)
            {
                ResetGuide();
            }
        }
        else if (curProgress == 67)
        {
            if (!stepCollider2.activeInHierarchy)
            {
                stepCollider2.SetActive(true);
            }
            NbombTime -= Time.deltaTime;

            if (NbombTime < 0f)
            {
                stepCollider2.SetActive(false);
                ResetGuide();
            }
        }
        else if (curProgress == baseGuideNum + 1 && !isGetReward)
        {
            if (!GameData.GetBool("getGuideReward"))
            {
                guideRewardTips.SetActive(true);
                myCamera.enabled = true;
            }
            mask1.SetActive(false);
            mask2.SetActive(false);
            guideDirect.SetActive(false);
        }
        
    }
    /// <summary>
    /// 根据步骤显示引导内容(UI与模型)（ResetGuide）
    /// </summary>
    public void ResetGuide()
    {
        if (guideIsOpen)
        {
            // Only a running game is switched to GUIDE; any other state is left as it is.
            if (GameManager.GAMESTATE == GameState.RUN)
            {
                GameManager.SetState(GameState.GUIDE);
            }
            // This must come first: the DialogShow value it loads decides whether dialog lines are
            // read, and GuideUIShow uses both.
            GetUIShowXmlData(curProgress);
            if (guideData.DialogShow == 1)
            {
                GetDialogXMLData();
            }
            
            GuideUIShow();
            GuideZombieShow();
        }

    }

    /// <summary>
    /// dialogNum counts the lines not yet shown. dialogStr holds them in reverse, so
    /// dialogStr[dialogNum - 1] is the next one.
    /// </summary>
    private int dialogNum;
    private String[] dialogStr;
    /// <summary>
    /// 读取对话框信息（XML形式）
    /// </summary>
    private void GetDialogXMLData()
    {
        TextAsset dialogTextAsset = Resources.Load("XmlData/NPCDialog/NPCDialog") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, XmlDocument does not try to fetch external DTDs or entities while
        // parsing.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(dialogTextAsset.text);

        XmlNode xmlInfo = xmlDoc.SelectSingleNode("XmlInfo");
        // For example, step 12 reads the node "guide12". Without such a node dialogNum becomes 0,
        // and GuideUIShow then completes the step at once.
        XmlNode xmlGuide = xmlInfo.SelectSingleNode("guide" + curProgress);

        if (xmlGuide != null)
        {
            dialogNum = xmlGuide.ChildNodes.Count;
            dialogStr = new string[dialogNum];
            for (int i = 0; i < dialogNum; i++)
            {
                // Stored back to front: children a, b, c give {c, b, a} with dialogNum 3, so
                // GuideUIShow shows a first.
                dialogStr[dialogNum - 1 - i] = xmlGuide.ChildNodes[i].InnerXml;
                // The placeholder text is replaced with the name saved under "PlayerName".
                dialogStr[dialogNum - 1 - i] = dialogStr[dialogNum - 1 - i].Replace("Character nickname", GameData.GetString("PlayerName"));
            }
        }
        else
        {
            dialogNum = 0;
        }
     }

    /// <summary>
    /// Set only in step 9 after the field is cleared. It stops the first branches of steps 8 and 9
    /// from matching again.
    /// </summary>
    private bool canSkill = false;//第9步技能栏打开
    /// <summary>
    /// 读取UI控件状态（XML形式）
    /// </summary>
    /// <param name="guideNum">Guide number.对应的引导步骤</param>
    private void GetUIShowXmlData(int guideNum)
    {
        TextAsset guideDataAsset = Resources.Load("XmlData/NPCDialog/GuideData") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(guideDataAsset.text);

        XmlNode xmlInfo = xmlDoc.SelectSingleNode("XmlInfo");
        // Only the first child of guide<N> is read. If the node or any attribute below is missing,
        // the lookup hits null and throws, so every step that reaches ResetGuide needs a complete
        // entry.
        XmlNode xmlguide = xmlInfo.SelectSingleNode("guide" + guideNum).FirstChild;

        // The Show flags are 0 to hide and 1 to show. GuideUIShow leaves an element untouched for
        // any other value.
        guideData.DialogShow = int.Parse(xmlguide.Attributes["DialogShow"].InnerXml);

        guideData.guideAim = int.Parse(xmlguide.Attributes["guideAim"].InnerXml);
        string[] guideAimPosStrlist = xmlguide.Attributes["guideAimPos"].InnerXml.Split(',');
        // Each triple is "x,y,z" parsed with the invariant culture, so "1.5,-2,0" becomes (1.5,
        // -2, 0) whatever the device's decimal separator is.
        guideData.guideAimPos = new Vector3(float.Parse(guideAimPosStrlist[0], CultureInfo.InvariantCulture),
                                            float.Parse(guideAimPosStrlist[1], CultureInfo.InvariantCulture),
                                            float.Parse(guideAimPosStrlist[2], CultureInfo.InvariantCulture));

        guideData.guideDirect = int.Parse(xmlguide.Attributes["guideDirect"].InnerXml);
        string[] guideDirectPosStrlist = xmlguide.Attributes["guideDirectPos"].InnerXml.Split(',');
        guideData.guideDirectPos = new Vector3(float.Parse(guideDirectPosStrlist[0], CultureInfo.InvariantCulture),
                                                float.Parse(guideDirectPosStrlist[1], CultureInfo.InvariantCulture),
                                                float.Parse(guideDirectPosStrlist[2], CultureInfo.InvariantCulture));
        string[] guideDirectRotationStrlist = xmlguide.Attributes["guideDirectRotation"].InnerXml.Split(',');
        guideData.guideDirectRotation = new Vector3(float.Parse(guideDirectRotationStrlist[0], CultureInfo.InvariantCulture),
                                                 float.Parse(guideDirectRotationStrlist[1], CultureInfo.InvariantCulture),
                                                 float.Parse(guideDirectRotationStrlist[2], CultureInfo.InvariantCulture));


        guideData.mask1Show = int.Parse(xmlguide.Attributes["mask1Show"].InnerXml);
        string[] mask1PosPosStrlist = xmlguide.Attributes["mask1Pos"].InnerXml.Split(',');
        guideData.mask1Pos = new Vector3(float.Parse(mask1PosPosStrlist[0], CultureInfo.InvariantCulture),
                                         float.Parse(mask1PosPosStrlist[1], CultureInfo.InvariantCulture),
                                         float.Parse(mask1PosPosStrlist[2], CultureInfo.InvariantCulture));
        string[] mask1ScaleScaleStrlist = xmlguide.Attributes["mask1Scale"].InnerXml.Split(',');
        guideData.mask1Scale = new Vector3(float.Parse(mask1ScaleScaleStrlist[0], CultureInfo.InvariantCulture),
                                 float.Parse(mask1ScaleScaleStrlist[1], CultureInfo.InvariantCulture),
                                 float.Parse(mask1ScaleScaleStrlist[2], CultureInfo.InvariantCulture));

        guideData.mask2Show = int.Parse(xmlguide.Attributes["mask2Show"].InnerXml);
        string[] mask2PosPosStrlist = xmlguide.Attributes["mask2Pos"].InnerXml.Split(',');
        guideData.mask2Pos = new Vector3(float.Parse(mask2PosPosStrlist[0], CultureInfo.InvariantCulture),
                                         float.Parse(mask2PosPosStrlist[1], CultureInfo.InvariantCulture),
                                         float.Parse(mask2PosPosStrlist[2], CultureInfo.InvariantCulture));
        string[] mask2ScaleScaleStrlist = xmlguide.Attributes["mask2Scale"].InnerXml.Split(',');
        guideData.mask2Scale = new Vector3(float.Parse(mask2ScaleScaleStrlist[0], CultureInfo.InvariantCulture),
                                 float.Parse(mask2ScaleScaleStrlist[1], CultureInfo.InvariantCulture),
                                 float.Parse(mask2ScaleScaleStrlist[2], CultureInfo.InvariantCulture));

        

    }

    private GameObject[] guideCollider;
    /// <summary>
    /// UI显示及隐藏
    /// </summary>
    private void GuideUIShow()
    {
        if (guideIsOpen)
        {
            // Step 12 clears the stored name and opens the naming panel; step 13 closes it.
            if (curProgress == 12)
            {
                playerManager.PlayerName = string.Empty;
                playerName.SetActive(true);
            }
            else if (curProgress == 13)
            {
                playerName.SetActive(false);
            }
            // The damage-button blocker stays on for all steps below 12.
            if (curProgress < 12)
            {
                stepCollider.SetActive(true);
            }
            else
            {
                stepCollider.SetActive(false);
            }
            // These blockers are switched off when their step is shown. CurrentGuideComplete
            // switches them on when the step is first reached, so the blocker is active from
            // arrival until the step's own ResetGuide.
            if (curProgress == 9 && null != stepCollider3)
            {
                stepCollider3.SetActive(false);
            }
            if (curProgress == 18 && null != stepCollider4)
            {
                stepCollider4.SetActive(false);
            }
            if (curProgress == 21 && null != stepCollider4)
            {
                stepCollider5.SetActive(false);
            }
            if (curProgress == 24 && null != stepCollider4)
            {
                stepCollider6.SetActive(false);
            }

            // On step 71 the two task keys are set once, guarded by the first key still being 0.
            if (curProgress == 71 && GameData.GetInt("ATask3ID3000001") == 0)
            {
                GameData.SetInt("ATask3ID3000001", 1);
                GameData.SetInt("ATask_0212Complete", 0);
            }

            if (myCamera.enabled == false)
            {
                myCamera.enabled = true;
            }
            // Hide every step collider, then show only the current one if it exists. Step 3 shows
            // index 2, "step03", while step 11 with guideTotal 10 shows none.
            for (int i = 0; i < guideTotal; i++)
            {
                guideCollider[i].SetActive(false);
            }
            if (guideCollider.Length > curProgress - 1)
            {
                guideCollider[curProgress - 1].SetActive(true);
            }
            if (guideData.DialogShow == 0)
            {
                dialog.SetActive(false);
            }
            else if (guideData.DialogShow == 1)
            {
                // Each call shows one line and uses it up. If none remain, or none were loaded,
                // the step completes right away, which in turn may call ResetGuide for the next
                // step.
                if (dialogNum > 0)
                {
                    dialogText.text = dialogStr[dialogNum - 1];
                    dialogNum -= 1;
                    dialog.SetActive(true);
                }
                else
                {
                    CurrentGuideComplete();
                }
            }

            // Filled only in the step 78 branch, where the arrow is placed relative to it.
            Vector3 maskPos = Vector3.zero;

            if (guideData.mask1Show == 0)
            {
                mask1.SetActive(false);
            }
            else if (guideData.mask1Show == 1)
            {

                if (curProgress == 78)
                {
                    mask1.SetActive(true);
                    // A fixed world point is projected to the screen by the main camera, then back
                    // into the guide camera's space, so the mask sits over that point. Local z is
                    // then zeroed to keep it on the UI plane.
                    Vector3 pos = new Vector3(-5.461423f, 0, 2.63413f);
                    Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
                    Vector3 guideWorldPos = myCamera.ScreenToWorldPoint(screenPos);
                    Debug.Log(guideWorldPos);
                    maskPos = guideWorldPos;
                    mask1.transform.position = guideWorldPos;

                    Vector3 P = mask1.transform.localPosition;
                    mask1.transform.localPosition = new Vector3(P.x, P.y, 0);
                    mask1.transform.localScale = guideData.mask1Scale;

                }
                else
                {
                    mask1.SetActive(true);
                    mask1.transform.localPosition = guideData.mask1Pos;
                    mask1.transform.localScale = guideData.mask1Scale;
                }
            }
            if (guideData.mask2Show == 0)
            {
                mask2.SetActive(false);
            }
            else if (guideData.mask2Show == 1)
            {
                mask2.SetActive(true);
                mask2.transform.localPosition = guideData.mask2Pos;
                mask2.transform.localScale = guideData.mask2Scale;
            }
            if (guideData.guideAim == 0)
            {
                guideAim.SetActive(false);
            }
            else if (guideData.guideAim == 1)
            {
                guideAim.SetActive(true);
                guideAim.transform.localPosition = guideData.guideAimPos;
            }
            if (guideData.guideDirect == 0)
            {
                guideDirect.SetActive(false);
            }
            else if (guideData.guideDirect == 1)
            {
                guideDirect.SetActive(true);
                if (curProgress == 78)
                {
                    guideDirect.transform.position = new Vector3(maskPos.x, maskPos.y, 0f);
                    Vector3 P = guideDirect.transform.localPosition;
                    // The arrow starts at the mask and moves 200 local units left per unit of mask
                    // x scale, so a scale of 1.5 gives 300.
                    guideDirect.transform.localPosition = new Vector3(P.x - 200 * guideData.mask1Scale.x, P.y, 0);
                }
                else
                {
                    guideDirect.transform.localPosition = guideData.guideDirectPos;
                   
                }
                // guideDirectRotation holds Euler angles in degrees.
                guideDirect.transform.rotation = Quaternion.Euler(guideData.guideDirectRotation);
            }
        }
    }

    public void GuideUIShowAudio()
    {
    }
    /// <summary>
    /// 引导僵尸
    /// </summary>
    private void GuideZombieShow()
    {
    }
    /// <summary>
    /// 当前引导完成,普通引导步骤可以进行ResetGuide
    /// </summary>
    public void CurrentGuideComplete()
    {
        if (guideIsOpen)
        {
            // The whole noResetID list is scanned; any match turns off the immediate ResetGuide.
            bool needReset = true;
            for (int i = 0; i < noResetID.Length; i++)
            {
                if (curProgress == noResetID[i])
                {
                    needReset = false;
                }
            }
            // Stores the finished step both as its own "guide<N>" flag and as guideCompleteNum, so
            // Awake resumes at N + 1.
            GameData.SetInt("guide" + curProgress, 1);
            GameData.SetInt("guideCompleteNum", curProgress);
            curProgress += 1;
            if (needReset)
            {
                ResetGuide();
            }
            else
            {
                myCamera.enabled = false;
                dialog.SetActive(false);
                // RUN is restored unless the new step is 61, or it is 11 while the game is already
                // in WIN.
                if (curProgress != 11||GameManager.GAMESTATE != GameState.WIN)
                {
                    if (curProgress != 61)
                    {
                        GameManager.SetState(GameState.RUN);
                    }
                }

                // Arriving at steps 79, 81 or 82 reopens all monster paths.
                if (curProgress == 79 || curProgress == 81 || curProgress == 82)
                {
                    MonsterManager.INSTANTIATE.SetPathIsEndAll(true);
                    MonsterManager.INSTANTIATE.SetPathOpenAll(true, true);
                }

                // curProgress - 2 is the index of the step just finished. Finishing step 4 gives
                // curProgress 5 and hides index 3, "step04".
                if (guideCollider.Length > curProgress - 2)
                {
                    guideCollider[curProgress - 2].SetActive(false);
                }
                // Reaching step 8, 18, 21, 24 or 27 turns its blocker on until that step's
                // ResetGuide turns it off again.
                if (null != stepCollider3 && (curProgress == 8))//第8步碉堡是能点的
                {
                    stepCollider3.SetActive(true);
                }
                if (null != stepCollider4 && curProgress == 18)
                {
                    stepCollider4.SetActive(true);
                }
                if (null != stepCollider5 && curProgress == 21)
                {
                    stepCollider5.SetActive(true);
                }
                if (null != stepCollider6 && curProgress == 24)
                {
                    stepCollider6.SetActive(true);
                }
                if (null != stepCollider7 && curProgress == 27)
                {
                    stepCollider7.SetActive(true);
                }
            }
        }
    }
    private float resultTime = 0f;
    private bool isResult = false;
    /// <summary>
    /// 结算界面手动ResetGuide
    /// </summary>
    /// <param name="time"></param>
    public void WaitResultReset(float time)
    {
        this.resultTime = time;
        isResult = true;
    }
    private void ResultResetWait()
    {
        if (isResult)
        {
            resultTime -= GameManager.custonDeltaTime;
            if (resultTime < 0f)
            {
                ResetGuide();
                isResult = false;
            }
        }
    }
    private float resetTime = 0f;
    private bool isReset = false;
    /// <summary>
    /// 手动ResetGuide
    /// </summary>
    /// <param name="time"></param>
    public void WaitReset(float time)
    {
        this.resetTime = time;
        isReset = true;
    }
    private void ResetWait()
    {
        if (isReset)
        {
            resetTime -= Time.deltaTime;
            if (resetTime < 0f)
            {
                ResetGuide();
                isReset = false;
            }
        }
    }
    private float completeTime = 0f;
    private bool isComplete = false;
    /// <summary>
    /// 手动CurrentGuideComplete（使用时判别curProgress一致性）
    /// </summary>
    /// <param name="time"></param>
    public void WaitComplete(float time)
    {
        this.completeTime = time;
        isComplete = true;
    }
    private void CompleteWait()
    {
        if (isComplete)
        {
            completeTime -= GameManager.custonDeltaTime;
            if (completeTime < 0f)
            {
                CurrentGuideComplete();
                isComplete = false;
            }
        }
    }

    /// <summary>
    /// A name of 1 to 8 characters that is not the placeholder text is accepted. An empty or 9+
    /// character name turns the tip red for 3 s instead.
    /// </summary>
    public void playerNameSet()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        string typedName = inputText.text;
        if (!typedName.Equals("Please enter your nickname........") && typedName.Length < 9 && typedName.Length > 0)
        {
            playerManager.PlayerName = typedName;
            // If the guide was skipped, it is marked fully done: progress jumps to 77, the four
            // skills are unlocked and refreshed, and the reward is recorded as taken so it is
            // never offered. Otherwise the naming step completes normally.
            if (GameData.GetInt("guideOpen") == 0)
            {
                GameData.SetInt("guideCompleteNum", baseGuideNum);
                curProgress = baseGuideNum + 1;
                this.playerName.SetActive(false);
                myCamera.enabled = false;
                
                GameData.SetInt("Frostbite",1);
                GameData.SetInt("NBomb",1);
                GameData.SetInt("Lighting",1);
                GameData.SetInt("Invincible", 1);
                SkillEventManage.Instance.ReFlashBaseSkill();
                GameData.SetBool("getGuideReward", true);
                isGetReward = true;
                UCIndiaSDK.isGuideOver = true;
                GameData.SetBool("isGuideOver", true);
                UCIndiaSDK.GetInstance().UCADOpen();
            }
            else
            {
                CurrentGuideComplete();
            }
        }
        else
        {
            nameErrorTips.color = tipsColorError;
            nameTipsOpen = true;
            nameTipsTime = 3f;
        }
    }

    /// <summary>
    /// Skipping sets guideOpen 0 and loads main through the Loading scene, where Start opens the
    /// naming panel. The currency keys are also set to their starting values.
    /// </summary>
    public void guideTipsQuitBtn()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        GameData.SetInt("guideOpen", 0);
        LoadingEvent.toScenceName = "main";
        Application.LoadLevel("Loading");
        GameData.SetInt("gold", 300);
        GameData.SetInt("diamond", 0);
        GameData.SetInt("token", 0);
        GameData.SetInt("achievePoint", 0);
    }

    /// <summary>
    /// Closes the tip and shows the current step again.
    /// </summary>
    public void guideTipsContinueBtn()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        guideTips.SetActive(false);
        ResetGuide();
    }

    /// <summary>
    /// Sets the currencies, closes the panel and records the reward. The data is then flushed
    /// through MutilThread unless it reported an exception, in which case GameData.Flush runs
    /// directly.
    /// </summary>
    public void guideRewardGet()
    {
        GameData.SetInt("gold", 3000);
        GameData.SetInt("diamond", 0);
        GameData.SetInt("token", 0);
        Money.Instance.MoneyRefresh();
        guideRewardTips.SetActive(false);
        myCamera.enabled = false;
        isGetReward = true;
        GameData.SetBool("getGuideReward", true);
        if (!MutilThread.isThreadException)
        {
            MutilThread.InitThreadFlush();
        }
        else
        {
            GameData.Flush();
        }
        UCIndiaSDK.isGuideOver = true;
        GameData.SetBool("isGuideOver", true);
        UCIndiaSDK.GetInstance().UCADOpen();
    }
}
