/*
 * Runs the main menu scene. Awake initialises the achievement, armory, task and skill modules,
 * hides every sub-panel so only the main panel shows, and starts the menu music. If PlayerLevel
 * has risen since the saved prePlayerLevel, Awake also shows what the new level unlocks. Start
 * reads the static levelToMain to jump straight to a page. Page state lives in pageLabel's text:
 * each open handler sets it and hides the "down" bar, and backBtnClick reads it to close the
 * matching panel and return to "Main menu". Page changes also switch the SDK banners and ad box.
 */
using UnityEngine;
using System.Xml;

public class mainEvent : MonoBehaviour {
    public achieveEvent achiEvent; //成就
    public ArmoryEvent weapEvent;  //武器
    public SkillEventManage skillEvent; //技能
    public taskEvent tEvent; //任务
    public BeginClickEvent battleEvent; //战斗
    public EmailClickEvent emailEvent; //邮箱

    public UILabel pageLabel;
    public GameObject mainPanel;
    public GameObject shopPanel;
    public GameObject taskPanel;
    public GameObject settingPanel;
    public GameObject achievePanel;
    public Transform achievePanelUI;
    /// <summary>
    /// The achievement UI is parked far off-screen as well as deactivated; AchieveBtnClick moves it
    /// back to the origin.
    /// </summary>
    Vector3 achieveDeactivePos = new Vector3(4000, 0, 0);
    public GameObject weaponPanel;
    public GameObject skillPanel;
    public GameObject battlePanel;
    public GameObject emailPanel;

    public GameObject down;
    public GameObject quitPanel;
    public GameObject activePanel;
    /// <summary>
    /// Recorded by ActiveChange and read by UnActiveChange to restore the page label and the "down"
    /// bar; null stands for the main page.
    /// </summary>
    GameObject lastOpenPanel;

    public GameObject mainBacfkBtn;
    /// <summary>
    /// Holds the first four UIPlayTween components on the back button; Start fills it and
    /// backBtnClick2 retargets them for whichever panel is open.
    /// </summary>
    UIPlayTween[] mainBackBtnPT;

    public GameObject[] achieveTP;

    public GameObject[] taskTP;
    public GameObject[] skillTP;
    public GameObject[] weaponTP;
    
    public GameObject battleTP;
    /// <summary>
    /// Stage thresholds for BattlePosition. valueMark has one more entry than levelMark, and that
    /// last entry is the progress for stages past the final threshold.
    /// </summary>
    int[] levelMark = {17, 27, 37, 47, 57};
    float[] valueMark = {0, 0.16f, 0.3f, 0.48f, 0.7f, 0.9f};
    public UIProgressBar battleProgress;

    /// <summary>
    /// Static, so it survives scene loads. When this scene starts, 1 opens Battle, 2 opens Skills
    /// and 3 opens Armory, and Start resets it to 0 after use.
    /// </summary>
    public static int levelToMain = 0;

    public GameObject levelUpTipsPanel;
    public UILabel tips1;
    public UILabel tips2;
    public GameObject tipsTitle1;
    public GameObject tipsTitle2;
    string unlockLevel = string.Empty;
    /// <summary>
    /// "无" is the nothing-unlocked marker that Awake checks; GetTipsXMLData overwrites both strings
    /// when it finds a node for the level.
    /// </summary>
    string unlockWeapon = "无";
    string unlockSkill = "无";

    public UITweener quitTween;
    public UIPlayTween quitCancelTween;

    public GameObject emailObj;

    void Awake()
    {
        achiEvent.GetMainNewAchieve();
        weapEvent.Init();
        tEvent.Init();
        skillEvent.SkillInit();

        // When the SDK is open, the shop data is fetched by a coroutine that runs on this
        // component.
        if (QuataNexSDK.SDKOpen)
        {
            StartCoroutine(shopUIEvent.GetData());
        }

        // Whatever state the scene was saved in, the menu starts with the main panel shown and
        // every listed sub-panel hidden.
        if (!mainPanel.activeSelf)
        {
            mainPanel.SetActive(true);
        }
        
        if (shopPanel.activeSelf)
        {
            shopPanel.SetActive(false);
        }

        if (settingPanel.activeSelf)
        {
            settingPanel.SetActive(false);
        }

        if (achievePanel.activeSelf)
        {
            achievePanel.SetActive(false);
        }
        achievePanelUI.localPosition = achieveDeactivePos;

        if (weaponPanel.activeSelf)
        {
            weaponPanel.SetActive(false);
        }

        if (skillPanel.activeSelf)
        {
            skillPanel.SetActive(false);
        }

        if (battlePanel.activeSelf)
        {
	        battlePanel.SetActive(false);
        }

        if (emailPanel.activeSelf)
        {
            emailPanel.SetActive(false);
        }

        if (taskPanel.activeSelf)
        {
            taskPanel.SetActive(false);
        }

        // The menu track is started only when it is not already playing, so a track already
        // playing is not restarted.
        if (AudioManager.Instance && !AudioManager.Instance.IsPlayingName("Z1_Main_bgmusic_01"))
        {
            AudioManager.Instance.PlayMusicName("Z1_Main_bgmusic_01", true);
            AudioManager.Instance.RePlay();
        }

        // prePlayerLevel is updated first, so the unlock tips appear once per level rise and not
        // on every later visit.
        if (GameData.GetInt("prePlayerLevel") < GameData.GetInt("PlayerLevel"))
        {
            GameData.SetInt("prePlayerLevel", GameData.GetInt("PlayerLevel"));
            GetTipsXMLData();
            // The tips panel opens only if the weapon or the skill differs from the "无" marker. It
            // shows one section, and the weapon section wins whenever a weapon unlocks, so with
            // both set the skill text stays hidden.
            if (!unlockWeapon.Equals("无") || !unlockSkill.Equals("无"))
            {
                tips1.text = unlockWeapon;
                tips2.text = unlockSkill;
                levelUpTipsPanel.SetActive(true);
                if (unlockWeapon.Equals("无"))
                {
                    tipsTitle1.SetActive(false);
                    tips1.gameObject.SetActive(false);
                    tipsTitle2.SetActive(true);
                    tips2.gameObject.SetActive(true);
                }
                else
                {
                    tipsTitle1.SetActive(true);
                    tips1.gameObject.SetActive(true);
                    tipsTitle2.SetActive(false);
                    tips2.gameObject.SetActive(false);
                }
            }
        }
    }

    void Start()
    {
        // Puts the time scale back to 1 so tweens and timed calls in this scene run at normal
        // speed.
        Time.timeScale = 1;

        mainBackBtnPT = new UIPlayTween[4];
        // Needs at least four UIPlayTween components on the back button; the order GetComponents
        // returns decides which slot each one fills.
        for (int i = 0; i < mainBackBtnPT.Length; i++)
        {
            mainBackBtnPT[i] = mainBacfkBtn.GetComponents<UIPlayTween>()[i];
        }

        weapEvent.WeaponViewInit();

        // A value set before this scene loads opens that page once; it is cleared so the next
        // visit shows the main menu.
        if (levelToMain == 1)
        {
            battleBtnClick();
            levelToMain = 0;
        }
        else if (levelToMain == 2)
        {
            SkillBtnClick();
            levelToMain = 0;
        }
        else if (levelToMain == 3)
        {
            WeaponBtnClick();
            levelToMain = 0;
        }

        // In the main scene, any recorded bless name is set back to its "-1" marker and its value
        // to 0.
        if (Application.loadedLevelName == "main" && !GameData.GetString("BlessName").Equals("-1"))
        {
            GameData.SetString("BlessName", "-1");
            GameData.SetFloat("BlessValue", 0);
        }

        // At these guide steps, the guide is reset when the menu loads.
        if (newBieGuide.curProgress == 12 || newBieGuide.curProgress == 29 || newBieGuide.curProgress == 70)
        {
            newBieGuide.INSTANCE.ResetGuide();
        }
        if (QuataNexSDK.SDKOpen)
        {
            QuataNexSDK.Instance.ShowBannerAD();
            if (QuataNexSDK.Instance.HaveMoreGame())
            {
                emailObj.SetActive(true);
            }
            else
            {
                emailObj.SetActive(false);
            }
        }

        // As in activeEvent, a zero in slot 0 is read as prices not loaded yet, and the currency
        // is requested.
        if (shopUIEvent.RMBNum[0] == 0)
        {
            UCIndiaSDK.GetInstance().GetCurrencyID();
        }

        UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.ShowBox);
        UCIndiaSDK.Instance.UCADShowBanner(true);
    }

    void Update()
    {
        // Escape toggles the quit panel. When the panel is hidden it opens it with its tween and
        // shows the exit and interstitial ads; when it is shown it plays the cancel tween.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!quitPanel.activeInHierarchy)
            {
                quitPanel.SetActive(true);
                quitTween.PlayForward();
                if (QuataNexSDK.SDKOpen)
                {
                    QuataNexSDK.Instance.GameExit();
                }
                UCIndiaSDK.Instance.UCADShowInterstitial();
            }
            else
            {
                quitCancelTween.Play(true);
            }
        }
    }

    public void changePageLabel()
    {
        // Names the page after the NGUI trigger that fired; any other sender leaves the label as
        // it is.
        switch (UIEventTrigger.current.name)
        {
            case "achieveBtn":
                pageLabel.text = "Achievements";
                break;
            case "weaponBtn":
                pageLabel.text = "Armory";
                break;
            case "skillBtn":
                pageLabel.text = "Skills";
                break;
            case "battleBtn":
                pageLabel.text = "Battle";
                break;
            case "taskBtn":
                pageLabel.text = "Task";
                break;
        }
    }

    public void backBtnClick()
    {
        // The label text is the page state. On the main page, back means quit, which here opens
        // the quit panel without its tween.
        if (pageLabel.text.Equals("Main menu"))
        {
            quitPanel.SetActive(true);
            if (QuataNexSDK.SDKOpen)
            {
                QuataNexSDK.Instance.GameExit();
            }
            UCIndiaSDK.Instance.UCADShowInterstitial();
        }
        else
        {
            // Leaving any sub-page brings back the banner ads and the ad box, which the open
            // handlers hide.
            if (QuataNexSDK.SDKOpen)
            {
                QuataNexSDK.Instance.ShowBannerAD();
            }

            UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.ShowBox);
            UCIndiaSDK.Instance.UCADShowBanner(true);

            if (pageLabel.text.Equals("Achievements"))
            {
                achievePanel.SetActive(false);
                achievePanelUI.localPosition = achieveDeactivePos;
                // While guide progress is at or below baseGuideNum, going back counts as
                // completing the current step.
                if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
                {
                    newBieGuide.INSTANCE.CurrentGuideComplete();
                }
            }
            else if (pageLabel.text.Equals("Armory"))
            {
                weaponPanel.SetActive(false);
                weapEvent.WeaponViewInit();
                if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
                {
                    newBieGuide.INSTANCE.CurrentGuideComplete();
                }
            }
            else if (pageLabel.text.Equals("Skills"))
            {
                skillPanel.SetActive(false);
                if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
                {
                    newBieGuide.INSTANCE.CurrentGuideComplete();
                }
            }
            else if (pageLabel.text.Equals("Battle"))
            {
                battlePanel.SetActive(false);
                if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
                {
                    newBieGuide.INSTANCE.CurrentGuideComplete();
                }
            }
            else if (pageLabel.text.Equals("Task"))
            {
                taskPanel.SetActive(false);
                if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
                {
                    newBieGuide.INSTANCE.CurrentGuideComplete();
                }
            }
            // Runs even when the label matched no page, so an unknown label also returns to the
            // main menu state.
            down.SetActive(true);
            pageLabel.text = "Main menu";
            achiEvent.GetMainNewAchieve();
        }
    }

    public void backBtnClick2()
    {
        AudioManager.PlaySoundName("Z1_Bnt_back_01");

        // Checks the panels in this order and points the four back-button tweens at that panel's
        // targets; unused slots point at the back button itself, so every slot has a target.
        if (achievePanel.activeSelf)
        {
            mainBackBtnPT[0].tweenTarget = achieveTP[0];
            mainBackBtnPT[1].tweenTarget = achieveTP[1];
            mainBackBtnPT[2].tweenTarget = achieveTP[2];
            mainBackBtnPT[3].tweenTarget = achieveTP[3];
        }
        else if (weaponPanel.activeSelf)
        {
            mainBackBtnPT[0].tweenTarget = weaponTP[0];
            mainBackBtnPT[1].tweenTarget = weaponTP[1];
            mainBackBtnPT[2].tweenTarget = weaponTP[2];
            mainBackBtnPT[3].tweenTarget = mainBacfkBtn;
        }
        else if (skillPanel.activeSelf)
        {
            mainBackBtnPT[0].tweenTarget = skillTP[0];
            mainBackBtnPT[1].tweenTarget = skillTP[1];
            mainBackBtnPT[2].tweenTarget = mainBacfkBtn;
            mainBackBtnPT[3].tweenTarget = mainBacfkBtn;
        }
        else if (taskPanel.activeSelf)
        {
            mainBackBtnPT[0].tweenTarget = taskTP[0];
            mainBackBtnPT[1].tweenTarget = taskTP[1];
            mainBackBtnPT[2].tweenTarget = taskTP[2];
            mainBackBtnPT[3].tweenTarget = mainBacfkBtn;
        }
        else if (battlePanel.activeSelf)
        {
            mainBackBtnPT[0].tweenTarget = battleTP;
            mainBackBtnPT[1].tweenTarget = mainBacfkBtn;
            mainBackBtnPT[2].tweenTarget = mainBacfkBtn;
            mainBackBtnPT[3].tweenTarget = mainBacfkBtn;
        }
        else
        {
            mainBackBtnPT[0].tweenTarget = mainBacfkBtn;
            mainBackBtnPT[1].tweenTarget = mainBacfkBtn;
            mainBackBtnPT[2].tweenTarget = mainBacfkBtn;
            mainBackBtnPT[3].tweenTarget = mainBacfkBtn;
        }
    }

    public void battleBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_back_01");

        // In the guide, step 14 skips the panel: it completes the step, sets BigLevel 0 and
        // SmallLevel 2, and loads the Loading scene bound for LoadingEvent.NextLevel.
        if (newBieGuide.guideIsOpen)
        {
            if (newBieGuide.curProgress == 14)
            {
                newBieGuide.INSTANCE.CurrentGuideComplete();
                GameData.SetInt("BigLevel", 0);
                GameData.SetInt("SmallLevel", 2);
                LoadingEvent.toScenceName = LoadingEvent.NextLevel;
                Application.LoadLevel("Loading");
            }
            else
            {
                AudioManager.PlaySoundName("Z1_task_01");
                pageLabel.text = "Battle";
                down.SetActive(false);
                battlePanel.SetActive(true);

                battleTP.GetComponent<TweenPosition>().PlayForward();
                // The progress bar position comes from the saved BigLevel and SmallLevel.
                BattlePosition(GameData.GetInt("BigLevel"), GameData.GetInt("SmallLevel"));
            }
        }
        else
        {
            AudioManager.PlaySoundName("Z1_task_01");
            pageLabel.text = "Battle";
            down.SetActive(false);
            battlePanel.SetActive(true);

            battleTP.GetComponent<TweenPosition>().PlayForward();
            BattlePosition(GameData.GetInt("BigLevel"), GameData.GetInt("SmallLevel"));
        }
       
        // Progress is read again here, after any step completed above. At step 53 or 76, opening
        // the battle page completes the step, and step 76 also saves first.
        if (newBieGuide.guideIsOpen)//极少量的新手引导代码
        { 
            if (newBieGuide.curProgress == 53 || newBieGuide.curProgress == 76)
            {
                if (newBieGuide.curProgress == 76)
                {
                    if (!MutilThread.isThreadException)
                    {
                        MutilThread.InitThreadFlush();
                    }
                    else
                    {
                        GameData.Flush();
                    }
                }
                newBieGuide.INSTANCE.CurrentGuideComplete();
            }
        }

        // Only the ad box is hidden here; the banner is left as it was.
        UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.HideBox);
    }

    public void shopCloseClick()
    {
	    shopPanel.SetActive(false);
	}

    public void AchieveBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_back_01");
        AudioManager.PlaySoundName("Z1_task_01");
        pageLabel.text = "Achievements";
        // Moves the achievement UI back from its parked position before showing the panel.
        achievePanelUI.transform.localPosition = new Vector3(0, 0, 0);
        achievePanel.SetActive(true);
        down.SetActive(false);
        if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            newBieGuide.INSTANCE.CurrentGuideComplete();
        }
        // The achievement page closes the banner ads as well as hiding the ad box.
        if (QuataNexSDK.SDKOpen)
        {
            QuataNexSDK.Instance.CloseBannerAD();
        }
        UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.HideBox);
        UCIndiaSDK.Instance.UCADShowBanner(false);
    }

    /// <summary>
    /// Remembers the first open sub-panel, checked in this order, so UnActiveChange can restore its
    /// label later; it is null when none is open.
    /// </summary>
    private void ActiveChange()
    {
        if (achievePanel.activeSelf)
        {
            lastOpenPanel = achievePanel;
        }
        else if (weaponPanel.activeSelf)
        {
            lastOpenPanel = weaponPanel;
        }
        else if (skillPanel.activeSelf)
        {
            lastOpenPanel = skillPanel;
        }
        else if (battlePanel.activeSelf)
        {
            lastOpenPanel = battlePanel;
        }
        else if (taskPanel.activeSelf)
        {
            lastOpenPanel = taskPanel;
        }
        else
        {
            lastOpenPanel = null;
        }
    }

    /// <summary>
    /// Sets the page label and the "down" bar to match lastOpenPanel, or to the main menu when it
    /// is null.
    /// </summary>
    public void UnActiveChange()
    {
        if (lastOpenPanel == achievePanel)
        {
            pageLabel.text = "Achievements";
            down.SetActive(false);
        }
        else if (lastOpenPanel == weaponPanel)
        {
            pageLabel.text = "Armory";
            down.SetActive(false);
        }
        else if (lastOpenPanel == skillPanel)
        {
            pageLabel.text = "Skills";
            down.SetActive(false);
        }
        else if (lastOpenPanel == battlePanel)
        {
            pageLabel.text = "Battle";
            down.SetActive(false);
        }
        else if (lastOpenPanel == taskPanel)
        {
            pageLabel.text = "Task";
            down.SetActive(false);
        }
        else
        {
            pageLabel.text = "Main menu";
            down.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the SDK's more-games link and the app wall; no email panel is shown.
    /// </summary>
    public void EmailBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        if (QuataNexSDK.SDKOpen)
        {
            QuataNexSDK.Instance.LinkToMoreGame();
        }

        UCIndiaSDK.GetInstance().UCADShowAppwall();
    }

    public void SkillBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        AudioManager.PlaySoundName("Z1_task_01");
        pageLabel.text = "Skills";
        skillPanel.SetActive(true);
        down.SetActive(false);
        for (int i = 0; i < skillTP.Length; i++)
        {
            skillTP[i].GetComponent<TweenPosition>().PlayForward();
        }

        // During the guide, opening Skills sets the saved "Frostbite" value to 1 before completing
        // the step.
        if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            GameData.SetInt("Frostbite", 1);
            newBieGuide.INSTANCE.CurrentGuideComplete();
        }

        UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.HideBox);
    }

    public void WeaponBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        AudioManager.PlaySoundName("Z1_task_01");
        pageLabel.text = "Armory";
        weaponPanel.SetActive(true);
        down.SetActive(false);
        for (int i = 0; i < weaponTP.Length; i++)
        {
            weaponTP[i].GetComponent<TweenPosition>().PlayForward();
        }

        if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            newBieGuide.INSTANCE.CurrentGuideComplete();
        }
        UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.HideBox);
    }

    public void TaskBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        AudioManager.PlaySoundName("Z1_task_01");
        pageLabel.text = "Task";
        if (newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            newBieGuide.INSTANCE.CurrentGuideComplete();
        }
        // Like the achievement page, the task page closes the banner as well as the ad box.
        if (QuataNexSDK.SDKOpen)
        {
            QuataNexSDK.Instance.CloseBannerAD();
        }
        UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.HideBox);
        UCIndiaSDK.Instance.UCADShowBanner(false);
        for (int i = 0; i < taskTP.Length; i++)
        {
            taskTP[i].GetComponent<TweenPosition>().PlayForward();
        }
        taskPanel.SetActive(true);
        down.SetActive(false);
    }

    public void ShopBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        shopPanel.SetActive(true);
    }

    /// <summary>
    /// Plays the click sound only.
    /// </summary>
    public void SettingBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
    }

    public void QuitCanelBtn()
    {
        quitPanel.SetActive(false);
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
    }

    public void QuitSureBtn()
    {
        // Saves on the flush thread unless that thread has failed before, in which case it saves
        // directly.
        if (!MutilThread.isThreadException)
        {
            MutilThread.InitThreadFlush();
        }
        else
        {
            GameData.Flush();
        }
        // Saving starts before Application.Quit; the app ends once the flush thread is done.
        Application.Quit();
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
    }

    void BattlePosition(int bigLevel, int smallLevel)
    {
        // Encodes the stage as bigLevel*10+smallLevel and picks the bar value by threshold. For
        // example, big 2 and small 5 give 25, which is above 17 and at most 27, so 0.16. Big 6 and
        // small 0 give 60, above 57, so 0.9. Anything up to 17 gives 0.
        int stagePos = bigLevel * 10 + smallLevel;

        if (stagePos > levelMark[4])
        {
            battleProgress.value  = valueMark[5];
        }
        else if (stagePos <= levelMark[4] && stagePos > levelMark[3])
        {
            battleProgress.value  = valueMark[4];
        }
        else if (stagePos <= levelMark[3] && stagePos > levelMark[2])
        {
            battleProgress.value  = valueMark[3];
        }
        else if (stagePos <= levelMark[2] && stagePos > levelMark[1])
        {
            battleProgress.value  = valueMark[2];
        }
        else if (stagePos <= levelMark[1] && stagePos > levelMark[0])
        {
            battleProgress.value  = valueMark[1];
        }
        else if (stagePos <= levelMark[0])
        {
            battleProgress.value  = valueMark[0];
        }
    }

    public void ActiveBtnClick()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        activePanel.SetActive(true);
    }

    void GetTipsXMLData()
    {
        TextAsset levelUnlockData = Resources.Load("XmlData/weapon/levelUnlockData") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver set, the parser fetches no external DTDs or entities while loading the
        // text.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(levelUnlockData.text);
        // The unlock entries sit under root/LevelUnLockInfo.
        XmlNode objectNode = xmlDoc.SelectSingleNode("root").SelectSingleNode("LevelUnLockInfo");
        int playerLevel = GameData.GetInt("PlayerLevel");
        // Child n-1 holds player level n; a level past the last child gives null, and nothing is
        // unlocked ("无").
        XmlNode unLockNode = objectNode.ChildNodes.Item(playerLevel - 1);
        if (unLockNode != null)
        {
            // All three attribute values replace the field defaults, and Awake then tests the
            // weapon and skill values against "无".
            unlockLevel = unLockNode.Attributes["level"].InnerXml;
            unlockWeapon = unLockNode.Attributes["weapon"].InnerXml;
            unlockSkill = unLockNode.Attributes["skill"].InnerXml;
        }
    }

    public void LevelUpTipsClose()
    {
        levelUpTipsPanel.SetActive(false);
    }
}
