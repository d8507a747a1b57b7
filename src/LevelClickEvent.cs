/*
 * Drives one battle level from loading to its result. Awake reads the chosen stage from the save,
 * builds the scene ID, finds the player and resets the level's task counters. Each frame, Update
 * adds to the level time only while the game runs, closes timed HUD notices, follows the kill
 * combo, and calls LevelEnd once on the first frame of an end state. LevelEnd grades stars from
 * the player's remaining health, reports to taskInterface, writes the win keys and reward, shows a
 * panel and flushes the save. Other code reaches the instance through Instance and raises its
 * public counters.
 */
using System.Xml;
using UnityEngine;

/// <summary>
/// The battle level's controller: the HUD's shows (hurt, no money, combo), the counters the monsters and
/// skills keep, the level's three tasks, and the end of the level. A win (GameState WIN) records the
/// stage as cleared (BigLevel{B}SmallLevel{S} = 1), its stars (Big{B}Small{S}Star, kept at the best),
/// the level tasks done (LevelTask{ID}Complete = 1), the statistics and the stage's XP and gold; a loss
/// (LOSE or PLAYERDIE) records the statistics only; a revive from the lose panel (PlayerAI.ReLife) lets the
/// level go on. backBtn goes back to main, to the battle panel.
/// </summary>
public class LevelClickEvent : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the last LevelClickEvent to wake.
    /// </summary>
    public static LevelClickEvent Instance;

    public GameObject[] weapon;
    public GameObject hurtShow;
    public GameObject moneyEmpty;
    public UILabel doubleHitLabel;
    public GameObject winPanel;
    public GameObject losePanel;
    public UISprite[] starSprite;
    public UISprite[] taskSprite;
    public UILabel expLabel;
    public UILabel goldLabel;
    public GameObject backBtn;
    public PlayerManager playerManager;
    /// <summary>
    /// Seconds the no-money notice stays up; the hurt notice always uses 0.3 seconds instead.
    /// </summary>
    public float showTime = 1f;
    /// <summary>
    /// Seconds allowed without a new kill before a combo ends; each change to doubleHitNum starts
    /// this count again.
    /// </summary>
    public float doubleHitInterval = 2f;

    [HideInInspector]
    public PlayerAIA playerAiA;
    [HideInInspector]
    public string useWeaponID = string.Empty;
    [HideInInspector]
    public int useWeaponNum;
    [HideInInspector]
    public int nBombHitNum;
    [HideInInspector]
    public int frostHitNum;
    [HideInInspector]
    public int lightingHitNum;
    /// <summary>
    /// Raised by other code on kills. DoubleHitCheck notices a change by comparing it with
    /// lastDoubleHit, and sets it back to zero when the combo ends.
    /// </summary>
    [HideInInspector]
    public int doubleHitNum;
    [HideInInspector]
    public int canKillSurvive;
    [HideInInspector]
    public int targetSurvive;
    [HideInInspector]
    public int levelGoldCost;
    [HideInInspector]
    public int levelDiamondCost;

    private int bigLevel;
    private int smallLevel;
    private string sceneID;
    private float passTime;
    private float hurtTime;
    private float moneyEmptyTime;
    private float doubleHitTime;
    private int lastDoubleHit;
    /// <summary>
    /// Limits LevelEnd to one call per ending; only a revive clears it again.
    /// </summary>
    private bool isOver;

    /// <summary>
    /// A slot whose task row is missing or has no EventID keeps a null taskKey, so TaskUpdate and
    /// LevelEnd pass it by.
    /// </summary>
    private string[] taskID = new string[3];
    private string[] taskKey = new string[3];
    private int[] taskEvent = new int[3];
    private int[] taskTarget = new int[3];
    private bool[] taskDone = new bool[3];

    void Awake()
    {
        Instance = this;
        // A missing key reads as 0, which LoadTasks and LevelReward handle as the tutorial stage.
        bigLevel = GameData.GetInt("BigLevel");
        smallLevel = GameData.GetInt("SmallLevel");
        // Example: bigLevel 2 and smallLevel 3 give "50" + 1 + "000" + 3 = "5010003".
        sceneID = "50" + (bigLevel - 1) + "000" + smallLevel;
        // Needs an object tagged Player that has a PlayerAIA; without one this throws and Awake
        // stops before the tasks are loaded.
        playerAiA = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAIA>();
        LoadTasks();
        if (backBtn)
        {
            // Assignment replaces any click handler already on backBtn rather than adding to it.
            UIEventListener.Get(backBtn).onClick = BackClick;
        }
    }

    void Start()
    {
        // Read in Start, after every Awake of the objects loaded with the scene has run.
        targetSurvive = MonsterManager.INSTANTIATE.targetSurvive;
        canKillSurvive = MonsterManager.INSTANTIATE.canKillSurvive;
        if (newBieGuide.guideIsOpen && newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            newBieGuide.INSTANCE.ResetGuide();
        }
    }

    void Update()
    {
        // Uses scaled time and counts only while the state is RUN, so guide steps and end panels
        // add nothing to the reported pass time.
        if (GameManager.GAMESTATE == GameState.RUN)
        {
            passTime += Time.deltaTime;
        }
        // These timers run in every state, so a notice still closes after the level has ended.
        HideLater(ref hurtTime, hurtShow);
        HideLater(ref moneyEmptyTime, moneyEmpty);
        DoubleHitCheck();

        // isOver stays set after the first end frame, so staying in WIN or LOSE does not repeat
        // the rewards or reports.
        if (!isOver)
        {
            if (GameManager.GAMESTATE == GameState.WIN)
            {
                LevelEnd(true);
            }
            else if (GameManager.GAMESTATE == GameState.LOSE || GameManager.GAMESTATE == GameState.PLAYERDIE)
            {
                LevelEnd(false);
            }
        }
        else if (GameManager.GAMESTATE == GameState.RUN && losePanel && losePanel.activeSelf)
        {
            // Revived (PlayerAI.ReLife from the lose panel): the level goes on.
            isOver = false;
            losePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Counts a timer down and hides the object on the frame the timer crosses zero. A timer
    /// already at or below zero does nothing, so each show is hidden only once.
    /// </summary>
    private void HideLater(ref float _time, GameObject _show)
    {
        if (_time > 0)
        {
            _time -= Time.deltaTime;
            if (_time <= 0 && _show)
            {
                _show.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Restarts the timer even while the object is already showing, so repeated calls extend the
    /// display: two hurts 0.2 seconds apart keep it up for 0.5 seconds in all.
    /// </summary>
    private void ShowFor(ref float _time, GameObject _show, float _showTime)
    {
        _time = _showTime;
        if (_show)
        {
            _show.SetActive(true);
        }
    }

    public void WeaponEnable(bool _enable)
    {
        for (int i = 0; i < weapon.Length; i++)
        {
            // Each entry and its collider must exist, or this throws partway through the array.
            weapon[i].collider.enabled = _enable;
        }
    }

    public void PlayerHurtShow()
    {
        ShowFor(ref hurtTime, hurtShow, 0.3f);
    }

    public void MoneyEmptyShow()
    {
        ShowFor(ref moneyEmptyTime, moneyEmpty, showTime);
    }

    /// <summary>
    /// The player cannot be hurt for the time (the tortoise shield).
    /// </summary>
    public void InvicibleSkillTime(float _time)
    {
        AttributesBonus bonus = new AttributesBonus();
        bonus.bonusKey = "UnMatch";
        bonus.effectTime = _time;
        playerAiA.character.attributesBonus.AddAttributesBonus(bonus, true);
    }

    public void DoubleHitShow(int _num)
    {
        if (doubleHitLabel)
        {
            doubleHitLabel.gameObject.SetActive(true);
            // Shows the count as, for example, x3; DoubleHitCheck hides it again when the combo
            // ends.
            doubleHitLabel.text = "x" + _num;
        }
    }

    /// <summary>
    /// Kills within doubleHitInterval of each other make one combo; when it ends, a combo of two or
    /// more is recorded.
    /// </summary>
    private void DoubleHitCheck()
    {
        // Example with an interval of 2: kills at 0 s and 1.5 s bring doubleHitNum to 2. If no
        // kill follows, the timer runs out at 3.5 s, DoubleHitTask(2) is called and the combo
        // resets.
        if (doubleHitNum != lastDoubleHit)
        {
            lastDoubleHit = doubleHitNum;
            doubleHitTime = doubleHitInterval;
        }
        else if (doubleHitNum > 0)
        {
            doubleHitTime -= Time.deltaTime;
            if (doubleHitTime <= 0)
            {
                // A combo of a single kill ends without being reported.
                if (doubleHitNum >= 2)
                {
                    taskInterface.DoubleHitTask(doubleHitNum);
                }
                doubleHitNum = 0;
                lastDoubleHit = 0;
                if (doubleHitLabel)
                {
                    doubleHitLabel.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The stage's three rows of levelTaskInfo (as BeginClickEvent shows them). Each counts on the
    /// level copy (L) of its statistic, which starts again from no record at the level's start.
    /// </summary>
    private void LoadTasks()
    {
        TextAsset textAsset = Resources.Load("XmlData/task/taskData") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);
        XmlNode levelInfoNode = xmlDoc.SelectSingleNode("root/levelTaskInfo");
        // The rows run three per stage and seven stages per big level, after an offset of nine.
        // Example: big 2, small 3 gives ((1 * 7) + 2) * 3 + 9 = 36, so rows 36 to 38 are read;
        // bigLevel 0 counts from the first row instead.
        int taskField = ((bigLevel - 1) * 7 + (smallLevel - 1)) * 3 + 9;
        if (bigLevel == 0)
        {
            taskField = (smallLevel - 1) * 3;
        }
        for (int i = 0; i < 3; i++)
        {
            // Item returns null past the end of the list, so a stage with fewer rows leaves those
            // slots empty.
            XmlElement task = levelInfoNode.ChildNodes.Item(taskField + i) as XmlElement;
            if (task == null || task.GetAttribute("EventID") == string.Empty)
            {
                continue;
            }
            taskID[i] = task.GetAttribute("TaskID");
            taskEvent[i] = int.Parse(task.GetAttribute("EventID"));
            taskTarget[i] = int.Parse(task.GetAttribute("TaskTargetTotal"));
            taskKey[i] = TaskSystem.StatKey("L", taskEvent[i], task.GetAttribute("ScenceID"), task.GetAttribute("TaskTargetID"));
            // Resets the level copy of the statistic at load, so a task counts only what happens
            // in this attempt.
            GameData.SetInt(taskKey[i], TaskSystem.NoRecord(taskEvent[i]));
        }
    }

    /// <summary>
    /// A statistic has changed (eventID, or -1 for any): marks the level tasks now reached.
    /// </summary>
    public void TaskUpdate(int eventID)
    {
        for (int i = 0; i < 3; i++)
        {
            // Once done, a task stays done for the rest of the level even if its statistic later
            // moves back.
            if (taskKey[i] == null || taskDone[i] || (eventID != -1 && eventID != taskEvent[i]))
            {
                continue;
            }
            int current = GameData.GetInt(taskKey[i]);
            // Example with a target of 3: a count of 2 passes for a lower-is-better event and
            // fails for any other.
            taskDone[i] = TaskSystem.IsLowerBetter(taskEvent[i]) ? current <= taskTarget[i] : current >= taskTarget[i];
            if (taskDone[i] && taskSprite.Length > i)
            {
                taskSprite[i].spriteName = "TaskAchieve";
            }
        }
    }

    private void LevelEnd(bool _isWin)
    {
        isOver = true;
        if (newBieGuide.curProgress > newBieGuide.baseGuideNum)
        {
            mainEvent.levelToMain = 1;
        }

        Character player = playerAiA.character;
        // Example: 45 of 120 health is 37 percent (integer cut), one star; 96 of 120 is 80, three
        // stars; zero health still gives one star.
        int bloodPercent = (int)(player.attributes.currectHelth * 100 / player.attributesImplementor.Health);
        int star = bloodPercent >= 80 ? 3 : (bloodPercent >= 50 ? 2 : 1);
        // A weapon is reported only when exactly one was used: its first four characters plus 000,
        // so 1203045 becomes 1203000; otherwise -1 is sent.
        string weaponID = (useWeaponNum == 1 && useWeaponID.Length >= 4) ? useWeaponID.Substring(0, 4) + "000" : "-1";

        // Runs for wins and losses alike, before any win key is written.
        taskInterface.PassLevelTask(sceneID, _isWin, weaponID, GameData.GetString("equipBar5ID"), star, bloodPercent, levelGoldCost, levelDiamondCost, passTime);
        taskInterface.PassLevelAppraiseTask(sceneID, _isWin, star);

        if (_isWin)
        {
            GameData.SetInt("BigLevel" + bigLevel + "SmallLevel" + smallLevel, 1);
            string starKey = "Big" + bigLevel + "Small" + smallLevel + "Star";
            // The saved star count only rises, so a replay with fewer stars keeps the best.
            if (GameData.GetInt(starKey) < star)
            {
                GameData.SetInt(starKey, star);
            }
            for (int i = 0; i < 3; i++)
            {
                if (taskDone[i])
                {
                    GameData.SetInt("LevelTask" + taskID[i] + "Complete", 1);
                }
            }
            for (int i = 0; i < starSprite.Length; i++)
            {
                // Example: with two stars the first two sprites are yellow and the rest black.
                starSprite[i].spriteName = i < star ? "yellowStar" : "blackStar";
            }
            LevelReward();
        }

        if (winPanel)
        {
            winPanel.SetActive(_isWin);
        }
        if (losePanel)
        {
            losePanel.SetActive(!_isWin);
        }
        if (newBieGuide.guideIsOpen && newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            newBieGuide.INSTANCE.WaitResultReset(1f);
        }

        // Either path ends with the keys written above saved to disk at the level's end.
        if (!MutilThread.isThreadException)
        {
            MutilThread.InitThreadFlush();
        }
        else
        {
            GameData.Flush();
        }
    }

    /// <summary>
    /// The stage's levelXP and levelReward gold from the level tips (none for the tutorial stages).
    /// </summary>
    private void LevelReward()
    {
        if (bigLevel < 1)
        {
            return;
        }
        TextAsset textAsset = Resources.Load("XmlData/Bless/BlessData") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);
        // Uses the same stage index as the task rows but without the offset of nine, so big 2,
        // small 3 reads row 9.
        XmlNode tipNode = xmlDoc.SelectSingleNode("BattleInfo/LevelTipInfo").ChildNodes.Item((bigLevel - 1) * 7 + (smallLevel - 1));
        int experience = int.Parse(tipNode.Attributes["levelXP"].InnerXml);
        int gold = int.Parse(tipNode.Attributes["levelReward"].InnerXml);

        if (playerManager == null)
        {
            // If no PlayerManager is assigned, one is added here so the experience can still be
            // given.
            playerManager = gameObject.AddComponent<PlayerManager>();
        }
        playerManager.experienceAdd(experience);
        Money.Instance.LevelGoldChange(gold);

        if (expLabel)
        {
            expLabel.text = experience.ToString();
        }
        if (goldLabel)
        {
            goldLabel.text = gold.ToString();
        }
    }

    private void BackClick(GameObject _button)
    {
        if (newBieGuide.guideIsOpen && newBieGuide.curProgress <= newBieGuide.baseGuideNum)
        {
            newBieGuide.INSTANCE.CurrentGuideComplete();
        }
        // Loads the main scene whatever the current game state is.
        Application.LoadLevel("main");
    }
}
