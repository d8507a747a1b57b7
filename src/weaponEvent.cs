/*
 * Runs an NGUI depot screen where the player browses fourteen weapons and five walls, buys or
 * upgrades them with gold or diamonds, and places them in five equip-bar slots. Each item's state
 * and level, and the contents of each bar, are saved in GameData under string keys such as
 * weapon3State, fence2Level and equipBar5; stats, costs and skill texts come from one XML asset
 * that Init reads once. getWeaponXMLData copies one XML row into a large set of shared fields, so
 * each caller must read those fields right after its own load, before another method reloads them.
 * Clicks go through weaponClick or fenceClick, which move the highlight, call equipInfoShow to
 * fill the level panel and, for a player click while an equip bar is selected, swap the item into
 * that bar. equipReset then redraws locks, dark overlays and corner marks from the saved states.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
public class weaponEvent : MonoBehaviour
{
    /// <summary>
    /// Tells the shared handlers which list they work on. curPage holds weapon or fence, and the
    /// buy, level-info and equip-bar handlers branch on it.
    /// </summary>
    private enum equipType
    {
        none, 
        weapon, 
        fence
    }

    /// <summary>
    /// Numbers 1 to 4, matching the integer type read from each weapon row. That type also picks
    /// the equip bar a weapon goes into: bar 1 to bar 4.
    /// </summary>
    private enum weaponType
    {
        Gun = 1, 
        Cannon, 
        Grapeshot, 
        Ion
    }

    /// <summary>
    /// Sets the size of every per-weapon array and the number of weapon buttons wired in Init. The
    /// saved keys run from weapon1 to weapon14.
    /// </summary>
    private const int weaponNum = 14;
    /// <summary>
    /// Sets the size of the per-wall arrays. The first-run loop in Init uses a literal bound of 6
    /// for walls 2 to 5, so that bound has to change along with this one.
    /// </summary>
    private const int fenceNum = 5;

    /// <summary>
    /// Only one of these two panels is active at a time; the tab handlers toggle them.
    /// </summary>
    public GameObject weaponPanel;
    public GameObject fencePanel;

    /// <summary>
    /// Holds the detail panel that levelInfoBtnClick fills and shows and levelInfoCloseBtnClose
    /// hides. depotName is its title label.
    /// </summary>
    public GameObject levelInfoPanel;
    public GameObject levelInfoClose;
    public UILabel depotName;

    /// <summary>
    /// Holds the weapon buttons in index order. weaponClick takes the 1-based weapon number from
    /// each object's name, starting at character 6, so the names and the array positions must
    /// agree.
    /// </summary>
    public GameObject[] weapon;
    /// <summary>
    /// Holds the wall buttons in index order. fenceClick reads the wall number from character 6 of
    /// each name in the same way.
    /// </summary>
    public GameObject[] fence;
    /// <summary>
    /// Holds five slots: indexes 0 to 3 are the weapon bars for types 1 to 4, and index 4 is the
    /// wall bar. Init and equipBarInit find children named light, operate, operate1, operate2,
    /// Texture, add, weaponLock and tips on them.
    /// </summary>
    public GameObject[] equipBar;

    public GameObject levelInfo1;
    public GameObject levelInfo2;

    /// <summary>
    /// Holds the row captions of the current-level column. Entries 1 to 3 are rewritten whenever
    /// the page changes, because weapons and walls show different stats.
    /// </summary>
    public UILabel[] levelInfoDes = new UILabel[8];

    /// <summary>
    /// Holds the captions and values of the panel shown for unowned or maxed items (levelInfo2),
    /// while levelInfo1 is the panel for owned items that can still be upgraded.
    /// </summary>
    public UILabel[] levelInfo2Des;
    public UILabel[] levelInfo2Value;

    public GameObject levelFull;

    public GameObject weaponBtn;
    private UISprite weaponBtnBG;
    private UISprite weaponBtnCornerMark;
    private UILabel weaponBtnLabel;
    public GameObject fenceBtn;
    private UISprite fenceBtnBG;
    private UISprite fenceBtnCornerMark;
    private UILabel fenceBtnLabel;

    /// <summary>
    /// Holds the tab being shown. It starts on weapons to match Start, which selects weapon 1.
    /// </summary>
    private equipType curPage = equipType.weapon;

    public GameObject coinUpBtn;
    public GameObject diamondUpBtn;
    public GameObject buyBtn;
    public GameObject fenceUpBtn;


    /// <summary>
    /// Holds child objects cached by Init for each weapon button. In all of these arrays the index
    /// is the weapon number minus one.
    /// </summary>
    private GameObject[] weaponLight = new GameObject[weaponNum];
    private List<GameObject> equipBarLight = new List<GameObject>();

    /// <summary>
    /// Holds the glow that marks owned weapons fitting the selected equip bar. equipReset turns it
    /// on or off.
    /// </summary>
    private GameObject[] equipLight = new GameObject[weaponNum];

    private GameObject[] weaponLock = new GameObject[weaponNum];
    private GameObject[] weaponBlackBG = new GameObject[weaponNum];
    private GameObject[] weaponCorner = new GameObject[weaponNum];
    private UISprite[] cornerSprite = new UISprite[weaponNum];
    private UILabel[] cornerLabel = new UILabel[weaponNum];
    private UILabel[] weaponDescibe = new UILabel[weaponNum];

    /// <summary>
    /// Holds a copy of each weaponNState key, refreshed by equipReset. The codes are: -1 locked by
    /// player level, 0 unlocked but not bought, 1 owned, 2 owned and placed in an equip bar.
    /// </summary>
    private int[] weaponState = new int[weaponNum];
    private int[] weaponLevel = new int[weaponNum];
    /// <summary>
    /// Gives the first row of each weapon in the XML weaponInfo list. The starts are 15 rows apart
    /// and each level adds one row, so weapon i at level lv is row startNum[i-1] + lv - 1. For
    /// example, weapon 3 at level 4 is row 30 + 3 = 33.
    /// </summary>
    private 
        int[] startNum = new int[weaponNum] { 0, 15, 30, 45, 60, 75, 90, 105, 120, 135, 150, 165, 180, 195 };

    private GameObject[] weaponDiamond = new GameObject[weaponNum];

    /// <summary>
    /// Holds the four passive skill texts of one weapon, filled by getSkillXMLData.
    /// </summary>
    private string[] skill = new string[4];
    public UILabel[] passivetySkillDes;
    public GameObject[] passivetySkillLock;

    public UILabel[] currentLevelInfo;

    public UILabel[] nextLevelInfo;

    public GameObject levelInfoMax;

    public GameObject levelInfoBtn;

    /// <summary>
    /// Gives the weapon levels at which passive skills 2, 3 and 4 unlock. Skill 1 is never locked.
    /// </summary>
    private int[] unLock = new int[3] { 5, 10, 15 };

    public GameObject[] grid;


    /// <summary>
    /// Holds the highlight of the currently selected tile on either page, so the next click can
    /// turn it off before lighting its own.
    /// </summary>
    private GameObject lightPre;
    /// <summary>
    /// Holds the diamond frame hidden on the selected tile. diamondPreActice keeps that frame's
    /// visibility from before it was hidden, so the frame can be restored when the selection moves
    /// on.
    /// </summary>
    private GameObject diamondPre;
    private bool diamondPreActice;

    /// <summary>
    /// Holds the image and the add/selection sprite of each equip bar, in equipBar order, so bar n
    /// is at index n - 1.
    /// </summary>
    private List<UITexture> equipBarTexture = new List<UITexture>();

    private List<UISprite> equipBarAdd=new List<UISprite>();

    /// <summary>
    /// Holds the selected weapon and wall as 1-based numbers. selectEquipBar is 0 when no bar is
    /// selected, 1 to 4 for a weapon bar and 5 for the wall bar.
    /// </summary>
    private int selectWeapon;
    private int selectFence;
    private int selectEquipBar;

    /// <summary>
    /// Holds the wall counterparts of the weapon child caches, again indexed by wall number minus
    /// one.
    /// </summary>
    private GameObject[] fenceLight = new GameObject[fenceNum];
    private List<GameObject> equipBarOperate = new List<GameObject>();
    private List<GameObject> equipBarOperateExchange = new List<GameObject>();
    private List<GameObject> equipBarOperateUnistall = new List<GameObject>();
    private GameObject[] fenceEquipLight = new GameObject[fenceNum];

    private GameObject[] fenceLock = new GameObject[fenceNum];
    private GameObject[] fenceBlackBG = new GameObject[fenceNum];
    private GameObject[] fenceCorner = new GameObject[fenceNum];
    private UISprite[] fenceCornerSprite = new UISprite[fenceNum];
    private UILabel[] fenceCornerLabel = new UILabel[fenceNum];
    private UILabel[] fenceDescibe = new UILabel[fenceNum];

    /// <summary>
    /// Uses the same state codes as weaponState, read from the fenceNState keys.
    /// </summary>
    private int[] fenceState = new int[fenceNum];
    private int[] fenceLevel = new int[fenceNum];
    /// <summary>
    /// Gives the first row of each wall in the XML fenceInfo list, 15 rows per wall. Wall k at
    /// level lv is row fenceStartNum[k-1] + lv - 1.
    /// </summary>
    private int[] fenceStartNum = new int[fenceNum] { 0, 15, 30, 45, 60 };

    private GameObject[] fenceDiamond = new GameObject[fenceNum];

    /// <summary>
    /// Only index 0 is ever filled, with the wall's describe text. The other three wall skills are
    /// shown as locked.
    /// </summary>
    private string[] fenceSkill = new string[4];
    private int[] fenceUnLock = new int[3];

    /// <summary>
    /// Holds tab label colours captured in Init from the scene's starting look. The weapon tab's
    /// colour becomes the selected colour and the wall tab's becomes the released one.
    /// </summary>
    private UnityEngine.Color selectColor, releaseColor;
    public UIProgressBar weaponScroll;

    /// <summary>
    /// Holds the detail panel's property rows. Each one has property, value and progress children
    /// that levelInfoBtnClick fills.
    /// </summary>
    public GameObject[] detailProperty;
    public Transform[] levelSkill;
    /// <summary>
    /// Holds the level of the item last shown by equipInfoShow. levelInfoBtnClick uses it to pick
    /// the row for the detail panel.
    /// </summary>
    private int curLevel;

    /// <summary>
    /// The weapon fields from here down are written only by getWeaponXMLData and describe whatever
    /// weapon row it loaded last.
    /// </summary>
    private string weaponID;
    private string weaponName;
    private int type;
    private int attack;
    private float attackFrequency;
    private float penetranceRate;
    private float critRate;
    private float splashRate;
    private int maxLevel;
    private int coinUpgradeCost;
    private int diamondUpgradeCost;
    private float wHurtJc;
    private float powerAdd;
    private float otherAddRate;
    private float otherAdd;
    private float weaponMPower;
    private int weaponPurchase_type;
    private int weaponPurchase_cost;
    private int weaponUnclock_level;

    /// <summary>
    /// The wall fields from here down are written by getWeaponXMLData when it loads a wall row, and
    /// describe the wall row loaded last.
    /// </summary>
    private string fenceID;
    private string fenceName;
    private int fenceMaxLevel;
    private int fenceHP;
    private int fenceMHP;
    private float fencePenetranceRate;
    private float fenceCritRate;
    private float fenceSplashRate;
    private float fenceSlowRate;
    private float fenceFrozenRate;
    private float fenceBurnRate;
    private string fenceDescribe;
    private float fenceDodgeRate;
    private int fenceUpgradeType;
    private int fenceUpgradeCost;
    private int fencePurchase_type;
    private int fencePurchase_cost;
    private int fenceUnclock_level;

    /// <summary>
    /// These are gold and diamond labels; none of the methods shown sets their text.
    /// </summary>
    public UILabel goldText;
    public UILabel diamondText;

    /// <summary>
    /// Set to true just before each code-driven weaponClick, so that click only refreshes the
    /// panel. weaponClick clears it only when the shown weapon is owned (state 1 or 2), so later
    /// player clicks on owned weapons can move them into the selected bar.
    /// </summary>
    private bool weaponIsBuyNow;
    /// <summary>
    /// Plays the same role for fenceClick and the wall bar.
    /// </summary>
    private bool fenceIsBuyNow;

    #region weapon.xml
    private string[] weaponToName = new string[] { "Z1_JQ_LV1", "Z1_JQ_LV2", "Z1_JQ_LV3", "Z1_JQ_LV4", "Z1_JQ_LV5", "Z1_HP_LV1", "Z1_HP_LV2", "Z1_HP_LV3", "Z1_SD_LV1", "Z1_SD_LV2", "Z1_SD_LV3", "Z1_DCP_LV1", "Z1_DCP_LV2", "Z1_DCP_LV3" };
    /// <summary>
    /// The name saved as equipBar5Name when a wall is placed in the bar, indexed by wall number
    /// minus one.
    /// </summary>
    private string[] fenceToName = new string[] { "Z1_Fence1", "Z1_Fence2", "Z1_Fence3", "Z1_Fence4", "Z1_Fence5" };

    /// <summary>
    /// Root element of the XML asset. Each load looks up the weaponInfo, fenceInfo and
    /// passivitySkillInfo sections under it again.
    /// </summary>
    private XmlNode weaponRoot;


    /// <summary>
    /// Set by Init so that Awake skips a second initialisation when Init has already been called
    /// from outside.
    /// </summary>
    private bool isAwake;
    #endregion

    /// <summary>
    /// Unity calls Awake before OnEnable and Start. So Init has cached every child reference and
    /// wired every handler before OnEnable runs weaponInit and fenceInit.
    /// </summary>
    void Awake()
    {
        if (!isAwake)
        {
            Init();
            weaponScroll.value = 0;
        }

    }

    /// <summary>
    /// Loads the data, wires the click handlers, caches child objects, writes first-run defaults to
    /// GameData and draws the equip bars. The later methods all depend on the references it stores.
    /// </summary>
    public void Init()
    {
        isAwake = true;

        // Resources.Load gives null if the asset is missing, and then reading asset.text throws
        // before anything else is set up.
        TextAsset asset = Resources.Load("XmlData/weapon/weaponData") as TextAsset;
        XmlDocument doc = new XmlDocument();
        // Without a resolver, the parser does not fetch external DTDs or entities that the text
        // refers to.
        doc.XmlResolver = null;
        doc.LoadXml(asset.text);
        weaponRoot = doc.SelectSingleNode("root");

        // The lists are filled in equipBar order, so later code can index them with a bar number
        // minus one.
        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(equipBar[i]).onClick = equipBarBtnClick;

            equipBarLight.Add(equipBar[i].transform.FindChild("light").gameObject);
            equipBarOperate.Add(equipBar[i].transform.FindChild("operate").gameObject);
            equipBarOperateExchange.Add(equipBar[i].transform.FindChild("operate1").gameObject);
            equipBarOperateUnistall.Add(equipBar[i].transform.FindChild("operate2").gameObject);

            equipBarTexture.Add(equipBar[i].transform.FindChild("Texture").GetComponent<UITexture>());
            equipBarAdd.Add(equipBar[i].transform.FindChild("add").GetComponent<UISprite>());

        }

        // The tab, buy, upgrade and detail buttons each get a single click handler.
        UIEventListener.Get(weaponBtn).onClick = weaponBtnClick;
        UIEventListener.Get(fenceBtn).onClick = fenceBtnClick;



        UIEventListener.Get(buyBtn).onClick = buyBtnClick;
        UIEventListener.Get(fenceUpBtn).onClick = fenceUpBtnClick;
        UIEventListener.Get(coinUpBtn).onClick = coinUpBtnClick;
        UIEventListener.Get(diamondUpBtn).onClick = diamondUpBtnClick;

        UIEventListener.Get(levelInfoBtn).onClick = levelInfoBtnClick;



        // Every weapon tile gets the same click and press handlers. The handler works out which
        // tile was hit from the object's name.
        for (int i = 0; i < weaponNum; i++)
        {
            UIEventListener.Get(weapon[i]).onClick = weaponClick;
            UIEventListener.Get(weapon[i]).onPress = weaponBtnPress;

            weaponLight[i] = weapon[i].transform.FindChild("light").gameObject;

            equipLight[i] = weapon[i].transform.FindChild("equipLight").gameObject;

            weaponLock[i] = weapon[i].transform.FindChild("lock").gameObject;
            weaponBlackBG[i] = weapon[i].transform.FindChild("BG").gameObject;
            weaponCorner[i] = weapon[i].transform.FindChild("cornerMark").gameObject;
            cornerSprite[i] = weaponCorner[i].GetComponent<UISprite>();
            // The corner label is taken as the first child of the cornerMark object, not looked up
            // by name.
            cornerLabel[i] = weaponCorner[i].transform.GetChild(0).GetComponent<UILabel>();

            weaponDescibe[i] = weapon[i].transform.FindChild("propValue").GetComponent<UILabel>();

            weaponDiamond[i] = weapon[i].transform.FindChild("diamondFrame").gameObject;
        }

        for (int i = 0; i < fenceNum; i++)
        {
            UIEventListener.Get(fence[i]).onClick = fenceClick;
            UIEventListener.Get(fence[i]).onPress = fenceBtnPress;


            fenceLight[i] = fence[i].transform.FindChild("light").gameObject;

            fenceEquipLight[i] = fence[i].transform.FindChild("equipLight").gameObject;

            fenceLock[i] = fence[i].transform.FindChild("lock").gameObject;
            fenceBlackBG[i] = fence[i].transform.FindChild("BG").gameObject;
            fenceCorner[i] = fence[i].transform.FindChild("cornerMark").gameObject;
            fenceCornerSprite[i] = fenceCorner[i].GetComponent<UISprite>();
            fenceCornerLabel[i] = fenceCorner[i].transform.GetChild(0).GetComponent<UILabel>();

            fenceDescibe[i] = fence[i].transform.FindChild("propValue").GetComponent<UILabel>();

            fenceDiamond[i] = fence[i].transform.FindChild("diamondFrame").gameObject;
        }

        // Caches the tab parts that weaponBtnClick and fenceBtnClick restyle.
        weaponBtnBG = weaponBtn.transform.FindChild("BG").GetComponent<UISprite>();
        weaponBtnCornerMark = weaponBtn.transform.FindChild("cornerMark").GetComponent<UISprite>();
        weaponBtnLabel = weaponBtn.transform.FindChild("Label").GetComponent<UILabel>();
        // Captured before any tab click, so the scene must start with the weapon tab styled as
        // selected.
        selectColor = weaponBtnLabel.color;
        fenceBtnBG = fenceBtn.transform.FindChild("BG").GetComponent<UISprite>();
        fenceBtnCornerMark = fenceBtn.transform.FindChild("cornerMark").GetComponent<UISprite>();
        fenceBtnLabel = fenceBtn.transform.FindChild("Label").GetComponent<UILabel>();
        releaseColor = fenceBtnLabel.color;


        string s = string.Empty;
        // Only the presence of weapon1State decides whether this is a first run. Weapon 1 starts
        // unlocked but not bought (state 0), and weapons 2 to 14 start locked (state -1); every
        // weapon starts at level 1.
        if (!GameData.HasKey("weapon1State"))
        {
            GameData.SetInt("weapon1State", 0);
            GameData.SetInt("weapon1Level", 1);
            // The bound weaponNum + 1 covers keys weapon2 to weapon14.
            for (int i = 2; i < weaponNum + 1; i++) {
                s = "weapon" + i + "State";
                GameData.SetInt(s, -1);
                s = "weapon" + i + "Level";
                GameData.SetInt(s, 1);
            }
        }
        // Walls follow the same first-run rule: wall 1 gets state 0, and walls 2 to 5 get state -1
        // at level 1.
        if (!GameData.HasKey("fence1State"))
        {
            GameData.SetInt("fence1State", 0);
            GameData.SetInt("fence1Level", 1);
            for (int i = 2; i < 6; i++) {
                s = "fence" + i + "State";
                GameData.SetInt(s, -1);
                s = "fence" + i + "Level";
                GameData.SetInt(s, 1);
            }
        }

        // Runs after the defaults above, so the equipBar keys it reads or creates sit alongside a
        // full set of item keys.
        equipBarInit();
    }

    /// <summary>
    /// Runs after OnEnable, so states and lightPre are already set. Weapon 1 is selected with
    /// weaponIsBuyNow set, so this automatic click can never move it into a bar.
    /// </summary>
    void Start()
    {
        weaponIsBuyNow = true;
        weaponClick(weapon[0]);
    }

    /// <summary>
    /// Runs each time the screen is shown, so items whose unlock level the player has reached since
    /// then switch from -1 to 0 before being drawn.
    /// </summary>
    void OnEnable()
    {
        weaponInit();
        fenceInit();
    }

    /// <summary>
    /// Unlocks weapons by player level, redraws the weapon tiles, and writes each tile's headline
    /// stat. It also supplies the default highlight and diamond frame for the first selection.
    /// </summary>
    private void weaponInit()
    {
        // Unity's null test is also true for destroyed objects, so a missing previous highlight
        // falls back to weapon 1's.
        if (!lightPre)
        {
            lightPre = weaponLight[0];
        }
        if (!diamondPre)
        {
            diamondPre = weaponDiamond[0];
            // Records the frame's visibility before weaponClick hides it, so it can be restored
            // later.
            diamondPreActice = diamondPre.activeSelf;
        }

        string s = string.Empty;

        // Loops over saved keys numbered from 1, so array slots are i - 1.
        for (int i = 1; i < weaponNum + 1; i++)
        {
            s = "weapon" + i + "Level";
            weaponLevel[i - 1] = GameData.GetInt(s);
            s = "weapon" + i.ToString() + "State";
            if (GameData.GetInt(s) == -1)
            {
                // Loads the locked weapon's row at its saved level to read that row's
                // unclock_level. For example, weapon 5 at level 1 is row 60.
                getWeaponXMLData(equipType.weapon, weaponLevel[i - 1] + startNum[i - 1] - 1);

                // Once the player's level reaches the row's unlock level, the weapon becomes
                // buyable (state 0). The row used depends on the weapon's saved level.
                if (GameData.GetInt("PlayerLevel") >= weaponUnclock_level)
                {
                    GameData.SetInt(s, 0);
                }
            }
        }

        // Must run before the loop below: equipReset overwrites the shared row fields while
        // reading each weapon's type, and the loop then reloads each weapon's current row.
        equipReset(equipType.weapon);
        for (int i = 0; i < weaponNum; i++)
        {

            // Reloads the row for the weapon's saved level, so the tile shows the stat at that
            // level.
            getWeaponXMLData(equipType.weapon, weaponLevel[i] + startNum[i] - 1);
            // The stat shown depends on the weapon type: 1 crit rate, 2 splash rate, 3 attack
            // captioned as area damage, 4 penetration rate. Any other type leaves the label as it
            // was.
            switch (type){
                case 1:
                    weaponDescibe[i].text = "暴击率" + critRate;
                    break;
                case 2:
                    weaponDescibe[i].text = "溅射率" + splashRate;
                    break;
                case 3:
                    weaponDescibe[i].text = "范围伤害" + attack;
                    break;
                case 4:
                    weaponDescibe[i].text = "穿透率" + penetranceRate;
                    break;
            }
        }

        // Restores the weapon captions in the current-level column, since the wall view replaces
        // entries 1 to 3.
        levelInfoDes[1].text = "最大能量";
        levelInfoDes[2].text = "杀伤力";
        levelInfoDes[3].text = "射速";

    }

    /// <summary>
    /// Does the same for walls as weaponInit does for weapons, with two differences: wall 1 is left
    /// out of the unlock pass, because Init already gives it state 0, and tile texts are not
    /// written.
    /// </summary>
    private void fenceInit()
    {
        // OnEnable and fenceBtnClick both run after weaponInit has set these, so the wall
        // fallbacks apply only if the stored objects are missing or destroyed.
        if (!lightPre)
        {
            lightPre = fenceLight[0];
        }
        if (!diamondPre)
        {
            diamondPre = fenceDiamond[0];
            diamondPreActice = diamondPre.activeSelf;
        }

        string s = string.Empty;

        // Keys run from fence2 to fence5, so the wall's start row is fenceStartNum[i - 1].
        for (int i = 2; i < fenceNum + 1; i++)
        {
            s = "fence" + i + "State";
            // The row is loaded for every wall in the loop, locked or not. Only the unlock level
            // of the row for that wall's saved level is then compared.
            getWeaponXMLData(equipType.fence, GameData.GetInt("fence" + i + "Level") + fenceStartNum[i - 1] - 1);
            if (GameData.GetInt(s) == -1 && GameData.GetInt("PlayerLevel")>=fenceUnclock_level)
            {
                GameData.SetInt(s, 0);
            }
        }
        // Redraws the wall tiles before the level loop, which does not touch tile objects.
        equipReset(equipType.fence);

        // Fills fenceLevel from GameData. When the loop ends, the shared wall fields hold wall 5's
        // row.
        for (int i = 0; i < fenceNum; i++)
        {
            s = "fence" + (i + 1) + "Level";

            fenceLevel[i] = GameData.GetInt(s);
            getWeaponXMLData(equipType.fence, fenceLevel[i] + fenceStartNum[i] - 1);
        }
    }

    /// <summary>
    /// Draws the five bars from the equipBarN keys. Each key holds the number of the item placed in
    /// that bar, or 0 if the bar is empty.
    /// </summary>
    private void equipBarInit()
    {
        // Only equipBar1 is checked. If it is missing, all five keys are created as empty.
        if (!GameData.HasKey("equipBar1"))
        {
            GameData.SetInt("equipBar1", 0);
            GameData.SetInt("equipBar2", 0);
            GameData.SetInt("equipBar3", 0);
            GameData.SetInt("equipBar4", 0);
            GameData.SetInt("equipBar5", 0);
        }
        // An empty weapon bar shows its weaponLock child. equipBarBtnClick treats that child being
        // visible as the bar being unusable.
        for (int i = 0; i < 4; i++)
        {
            equipBarLight[i].SetActive(false);
            if (GameData.GetInt("equipBar" + (i + 1)) == 0)
            {
                equipBar[i].transform.FindChild("weaponLock").gameObject.SetActive(true);
                equipBarTexture[i].gameObject.SetActive(false);
            }
            else
            {
                
                // The image is chosen by bar number, not by which weapon is in the bar, so every
                // weapon of one type shows the same bar image.
                Texture texture = Resources.Load("texture_lhj/weaponEquip/weapon" + (i+1)) as Texture;
                equipBarTexture[i].gameObject.SetActive(true);
                equipBarTexture[i].mainTexture = texture;
                equipBar[i].transform.FindChild("weaponLock").gameObject.SetActive(false);

            }
        }
        // The wall bar is handled on its own because its image and empty-state sprite differ from
        // the weapon bars.
        equipBarLight[4].SetActive(false);

        // The image name joins fence with the stored wall number; for example, equipBar5 = 3 loads
        // fence3.
        if (GameData.GetInt("equipBar5") != 0)
        {
            Texture texture = Resources.Load("texture_lhj/weaponEquip/" + "fence"+GameData.GetInt("equipBar5")) as Texture;
            equipBarTexture[4].mainTexture = texture;
        }
        else
        {
            // With no wall placed, the bar shows its add sprite instead of an image.
            equipBarAdd[4].spriteName = "equipBar1";
            equipBarAdd[4].gameObject.SetActive(true);
            equipBarTexture[4].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Fills the level panel for one item; equipID is a 1-based item number. It loads the
    /// current-level row for the current column, then loads another row for the next column. So
    /// when it returns, the shared fields no longer hold the current level, and weaponClick and
    /// fenceClick reload them afterwards. The buttons depend on the saved state: -1 shows a grey
    /// buy button with its collider off, 0 an active buy button, and owned items the upgrade
    /// buttons. At max level all of them are hidden.
    /// </summary>
    private void equipInfoShow(equipType type, int equipID)
    {
        if (type == equipType.weapon)
        {
            fenceUpBtn.SetActive(false);
            // curLevel keeps this level for levelInfoBtnClick, which opens the detail panel for
            // the same level.
            int lv = GameData.GetInt("weapon" + equipID + "Level");
            curLevel = lv;
            // For example, weapon 2 at level 3 loads row 2 + 15 = 17.
            getWeaponXMLData(equipType.weapon, (lv - 1) + startNum[equipID - 1]);

            currentLevelInfo[0].text = lv.ToString();
            currentLevelInfo[1].text = weaponMPower.ToString();
            currentLevelInfo[2].text = attack.ToString();
            currentLevelInfo[3].text = attackFrequency.ToString();


            // The check is for equality with the maxlevel value in the current row. Both columns
            // and the alternate panel then show the same values.
            if (lv == maxLevel)
            {
                levelInfoMax.SetActive(true);
                nextLevelInfo[0].gameObject.SetActive(false);
                nextLevelInfo[1].text = weaponMPower.ToString();
                nextLevelInfo[2].text = attack.ToString();
                nextLevelInfo[3].text = attackFrequency.ToString();
                levelInfo2Value[1].text = weaponMPower.ToString();
                levelInfo2Value[2].text = attack.ToString();
                levelInfo2Value[3].text = attackFrequency.ToString();
                buyBtn.SetActive(false);
                coinUpBtn.SetActive(false);
                diamondUpBtn.SetActive(false);

                levelInfo1.SetActive(false);
                levelInfo2.SetActive(true);
                levelFull.SetActive(true);
            }
            else
            {
                // Below max level, the next column depends on ownership and the buttons depend on
                // the exact state.
                levelFull.SetActive(false);

                // An unowned item shows the next column without a level number, and shows the max
                // marker instead.
                if (GameData.GetInt("weapon" + equipID + "State") == -1 || GameData.GetInt("weapon" + equipID + "State") == 0)
                {
                    nextLevelInfo[0].gameObject.SetActive(false);
                    levelInfoMax.SetActive(true);
                    getWeaponXMLData(equipType.weapon, (lv - 1) + startNum[equipID - 1] + weaponNum);

                    nextLevelInfo[1].text = weaponMPower.ToString();
                    nextLevelInfo[2].text = attack.ToString();
                    nextLevelInfo[3].text = attackFrequency.ToString();
                    levelInfo2Value[1].text = weaponMPower.ToString();
                    levelInfo2Value[2].text = attack.ToString();
                    levelInfo2Value[3].text =attackFrequency.ToString();


                }
                else
                {
                    nextLevelInfo[0].gameObject.SetActive(true);
                    levelInfoMax.SetActive(false);
                    // Loads the next level's row. For weapon 2 at level 3 that is row 18. This
                    // also leaves the next row's upgrade costs in the shared fields for the
                    // buttons below. coinUpBtnClick and diamondUpBtnClick charge from that same
                    // next-level row.
                    getWeaponXMLData(equipType.weapon, (lv - 1) + 1 + startNum[equipID - 1]);

                    nextLevelInfo[0].text = (lv + 1).ToString();
                    nextLevelInfo[1].text = weaponMPower.ToString();
                    nextLevelInfo[2].text = attack.ToString();
                    nextLevelInfo[3].text = attackFrequency.ToString();

                }

                // A locked weapon still shows its price, but the buy button cannot be pressed.
                if (GameData.GetInt("weapon" + equipID + "State") == -1)
                {
                    levelInfo1.SetActive(false);
                    levelInfo2.SetActive(true);
                    if (weaponPurchase_type == 1)
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "gold";
                    }
                    else
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "diamond";
                    }
                    buyBtn.SetActive(true);
                    // With the collider off, NGUI sends no click, so buyBtnClick cannot run for a
                    // weapon that is still locked.
                    buyBtn.collider.enabled = false;
                    buyBtn.transform.FindChild("gold").GetComponent<UILabel>().text = weaponPurchase_cost.ToString();
                    buyBtn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "buttonGray";
                    coinUpBtn.SetActive(false);
                    diamondUpBtn.SetActive(false);
                }
                else if (GameData.GetInt("weapon" + equipID + "State") == 0)
                {
                    levelInfo1.SetActive(false);
                    levelInfo2.SetActive(true);
                    if (weaponPurchase_type == 1)
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "gold";
                    }
                    else
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "diamond";
                    }
                    buyBtn.SetActive(true);
                    // A buyable weapon gets a pressable buy button. Its icon shows gold for
                    // purchase type 1 and diamonds for any other type.
                    buyBtn.collider.enabled = true;
                    buyBtn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "reflesh";
                    buyBtn.transform.FindChild("gold").GetComponent<UILabel>().text = weaponPurchase_cost.ToString();
                    coinUpBtn.SetActive(false);
                    diamondUpBtn.SetActive(false);
                }
                else
                {
                    // An owned weapon below max level switches to the upgrade panel, with separate
                    // gold and diamond upgrade prices.
                    levelInfo1.SetActive(true);
                    levelInfo2.SetActive(false);
                    if (weaponPurchase_type == 1)
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "gold";
                    }
                    else
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "diamond";
                    }
                    buyBtn.SetActive(false);

                    coinUpBtn.SetActive(true);
                    diamondUpBtn.SetActive(true);
                    coinUpBtn.collider.enabled = true;
                    diamondUpBtn.collider.enabled = true;

                    coinUpBtn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "reflesh";
                    diamondUpBtn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "reflesh";

                    coinUpBtn.transform.FindChild("gold").GetComponent<UILabel>().text = coinUpgradeCost.ToString();
                    diamondUpBtn.transform.FindChild("gold").GetComponent<UILabel>().text = diamondUpgradeCost.ToString();
                }

            }

            // Each weapon has four consecutive rows in passivitySkillInfo, starting at (weapon -
            // 1) * 4. For example, weapon 3 reads rows 8 to 11.
            getSkillXMLData(equipType.weapon, (equipID - 1) * 4);

            passivetySkillDes[0].text = skill[0];
            passivetySkillDes[1].text = skill[1];
            passivetySkillDes[2].text = skill[2];
            passivetySkillDes[3].text = skill[3];

            // The first passive skill is never locked.
            passivetySkillLock[0].SetActive(false);

            // Skill i + 1 unlocks when the level reaches unLock[i]. For example, at level 7 skill
            // 2 is shown, while skills 3 and 4 show unlock texts naming levels 10 and 15.
            for (int i = 0; i < 3; i++)
            {
                if (lv >= unLock[i])
                {
                    passivetySkillLock[i + 1].gameObject.SetActive(false);
                    passivetySkillDes[i + 1].gameObject.SetActive(true);
                }
                else
                {
                    passivetySkillLock[i + 1].transform.FindChild("Label").GetComponent<UILabel>().text = "炮台等级" + unLock[i] + "解锁";
                    passivetySkillLock[i + 1].gameObject.SetActive(true);
                    passivetySkillDes[i + 1].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // The wall view uses different captions. Walls have only a single upgrade button, so
            // both weapon upgrade buttons are hidden first.
            levelInfoDes[1].text = "生命值";
            levelInfoDes[2].text = "回血";
            levelInfo2Des[1].text = "生命值";
            levelInfo2Des[2].text = "回血";
            levelInfo2Des[3].text = "闪避抗性";
            coinUpBtn.SetActive(false);
            diamondUpBtn.SetActive(false);

            // curLevel is set here as in the weapon branch, for the detail panel.
            int lv = GameData.GetInt("fence" + equipID + "Level");
            curLevel = lv;
            // For example, wall 3 at level 2 loads row 1 + 30 = 31.
            getWeaponXMLData(equipType.fence, (lv - 1) + fenceStartNum[equipID - 1]);

            currentLevelInfo[0].text = lv.ToString();
            currentLevelInfo[1].text = fenceHP.ToString();
            currentLevelInfo[2].text = fenceMHP.ToString();
            levelInfoDes[3].text = "闪避抗性";
            currentLevelInfo[3].text = fenceDodgeRate.ToString();


            // At the wall's max level, the panel shows its final values and hides both the buy and
            // upgrade buttons.
            if (lv == fenceMaxLevel)
            {
                levelInfoMax.SetActive(true);
                nextLevelInfo[0].gameObject.SetActive(false);
                nextLevelInfo[1].text = fenceHP.ToString();
                nextLevelInfo[2].text = fenceMHP.ToString();
                levelInfo2Value[1].text = fenceHP.ToString();
                levelInfo2Value[2].text = fenceMHP.ToString();
                buyBtn.SetActive(false);
                fenceUpBtn.SetActive(false);
                levelFull.SetActive(true);

                levelInfo1.SetActive(false);
                levelInfo2.SetActive(true);
            }
            else
            {
                // Unowned walls (state -1 or 0) get the same buy-button handling as weapons. Owned
                // walls get the single fenceUpBtn.
                levelFull.SetActive(false);
                // Unowned walls show no next level number, as with weapons.
                if (GameData.GetInt("fence" + equipID + "State") == -1 ||
                    GameData.GetInt("fence" + equipID + "State") == 0)
                {
                    nextLevelInfo[0].gameObject.SetActive(false);
                    levelInfoMax.SetActive(true);
                    getWeaponXMLData(equipType.fence, (lv - 1) + startNum[equipID - 1] + weaponNum);

                    nextLevelInfo[1].text = fenceHP.ToString();
                    nextLevelInfo[2].text = fenceMHP.ToString();
                    nextLevelInfo[3].text =fenceDodgeRate.ToString();
                    levelInfo2Value[1].text = fenceHP.ToString();
                    levelInfo2Value[2].text = fenceMHP.ToString();
                    levelInfo2Value[3].text = fenceDodgeRate.ToString();
                }
                else
                {
                    nextLevelInfo[0].gameObject.SetActive(true);
                    levelInfoMax.SetActive(false);
                    getWeaponXMLData(equipType.fence, (lv - 1) + 1 + startNum[equipID - 1]);
                    nextLevelInfo[0].text =(lv + 1).ToString();
                    nextLevelInfo[1].text = fenceHP.ToString();
                    nextLevelInfo[2].text = fenceMHP.ToString();
                    nextLevelInfo[3].text = fenceDodgeRate.ToString();

                }

                if (GameData.GetInt("fence" + equipID + "State") == -1)
                {
                    levelInfo1.SetActive(false);
                    levelInfo2.SetActive(true);
                    if (fencePurchase_type == 1)
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "gold";
                    }
                    else
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "diamond";
                    }
                    buyBtn.SetActive(true);
                    buyBtn.collider.enabled = false;
                    buyBtn.transform.FindChild("gold").GetComponent<UILabel>().text = fencePurchase_cost.ToString();
                    buyBtn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "buttonGray";
                    fenceUpBtn.SetActive(false);
                }
                else if (GameData.GetInt("fence" + equipID + "State") == 0)
                {
                    levelInfo1.SetActive(false);
                    levelInfo2.SetActive(true);
                    if (fencePurchase_type == 1)
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "gold";
                    }
                    else
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "diamond";
                    }

                    buyBtn.SetActive(true);
                    buyBtn.collider.enabled = true;

                    buyBtn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "reflesh";
                    buyBtn.transform.FindChild("gold").GetComponent<UILabel>().text = fencePurchase_cost.ToString();
                    fenceUpBtn.SetActive(false);
                }
                else
                {
                    levelInfo1.SetActive(true);
                    levelInfo2.SetActive(false);
                    if (fencePurchase_type == 1)
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "gold";
                    }
                    else
                    {
                        buyBtn.transform.FindChild("goldSprite").GetComponent<UISprite>().spriteName = "diamond";
                    }
                    buyBtn.SetActive(false);

                    // fenceUpBtn shows the upgrade cost from the wall row loaded in the branch
                    // above.
                    fenceUpBtn.SetActive(true);
                
                    fenceUpBtn.collider.enabled = true;

                    fenceUpBtn.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "reflesh";

                    fenceUpBtn.transform.FindChild("gold").GetComponent<UILabel>().text = fenceUpgradeCost.ToString();
                }

            }

            // Loads the wall's first-level row to read its description. This overwrites every
            // shared wall field again.
            getSkillXMLData(equipType.fence, equipID);

            passivetySkillDes[0].text = fenceSkill[0];

            // Walls have a single skill, so slots 2 to 4 are always shown as locked with a fixed
            // caption.
            for (int i = 1; i < 4; i++)
            {
                passivetySkillLock[i].gameObject.SetActive(true);
                passivetySkillDes[i].gameObject.SetActive(false);
                passivetySkillLock[i].transform.FindChild("Label").GetComponent<UILabel>().text = "围墙技能被锁定";
            }
            passivetySkillLock[0].SetActive(false);
        }
    }

    /// <summary>
    /// Switches to the weapon page, rebuilds the weapon tiles, and selects weapon 1 without
    /// equipping it.
    /// </summary>
    private void weaponBtnClick(GameObject obj)
    {
        // Clears a wall-bar selection, so weapon clicks never see selectEquipBar at 5.
        if (curPage == equipType.fence && selectEquipBar==5)
        {
            equipBarLight[4].SetActive(false);
            equipBarAdd[4].spriteName = "equipBar1";
            selectEquipBar = 0;
        }
        curPage = equipType.weapon;

        // Turns off the highlight left on the other page; weaponClick then sets lightPre to a
        // weapon tile.
        lightPre.SetActive(false);

        weaponBtnBG.spriteName = "tab2";
        weaponBtnCornerMark.spriteName = "cornerMark3";
        // Turning off the shown tab's collider stops it from being clicked again.
        weaponBtn.collider.enabled = false;
        fenceBtn.collider.enabled = true;
        fenceBtnBG.spriteName = "tab1";
        fenceBtnCornerMark.spriteName = "cornerMark2";

        weaponBtnLabel.color = selectColor;
        fenceBtnLabel.color = releaseColor;

        levelInfoDes[1].text = "最大能量";
        levelInfoDes[2].text = "杀伤力";
        levelInfoDes[3].text = "射速";

        levelInfo2Des[1].text = "最大能量";
        levelInfo2Des[2].text = "杀伤力";
        levelInfo2Des[3].text = "射速";

        weaponPanel.SetActive(true);
        fencePanel.SetActive(false);
        // weaponInit runs before the click so unlocks and tile states are current. The flag keeps
        // this click from swapping anything into a bar.
        weaponInit();
        weaponIsBuyNow = true;
        weaponClick(weapon[0]);
    }

    /// <summary>
    /// Switches to the wall page, rebuilds the wall tiles, and selects wall 1 without equipping it.
    /// </summary>
    private void fenceBtnClick(GameObject obj)
    {
        // Clears a weapon-bar selection and sets the bar back to its unselected sprite, named
        // equipBar plus the bar number.
        if (curPage == equipType.weapon && selectEquipBar != 0)
        {
            equipBarLight[selectEquipBar - 1].SetActive(false);
            equipBarAdd[selectEquipBar - 1].spriteName = "equipBar" + selectEquipBar;
            selectEquipBar = 0;
        }
        for (int i = 0; i < 3; i++)
        {
            equipBarOperate[i].gameObject.SetActive(false);
        }
        // Scrolls the list back to its zero position when the wall page opens.
        weaponScroll.value = 0;
        curPage = equipType.fence;

        // Turns off the weapon highlight so only the wall tile selected below is lit.
        lightPre.SetActive(false);

        fenceBtnBG.spriteName = "tab2";
        fenceBtnCornerMark.spriteName = "cornerMark3";
        fenceBtn.GetComponent<BoxCollider>().enabled = false;
        weaponBtn.GetComponent<BoxCollider>().enabled = true;
        weaponBtnBG.spriteName = "tab1";
        weaponBtnCornerMark.spriteName = "cornerMark2";

        fenceBtnLabel.color = selectColor;
        weaponBtnLabel.color = releaseColor;

        weaponPanel.SetActive(false);
        fencePanel.SetActive(true);
        fenceInit();
        fenceIsBuyNow = true;
        fenceClick(fence[0]);
    }

    /// <summary>
    /// Buys the selected item on the shown page. It uses the purchase type and cost left in the
    /// shared fields by the last row load; weaponClick and fenceClick end by loading the selected
    /// item's current-level row. Only a payment result of 1 counts as paid, and nothing is saved
    /// otherwise.
    /// </summary>
    private void buyBtnClick(GameObject obj)
    {
        int state = 0;
        if (curPage == equipType.weapon)
        {
            // Purchase type 1 is paid in gold and any other type in diamonds. The cost is negated
            // because GoldAdd and DiamondAdd take a signed change.
            if (weaponPurchase_type == 1)
            {
                state = Money.Instance.GoldAdd(-weaponPurchase_cost);
            }
            else
            {
                state = Money.Instance.DiamondAdd(-weaponPurchase_cost);
            }
            if (state == 1)
            {
                // Reports the purchase with the first five characters of the row ID followed by
                // 00.
                taskInterface.DepotBuyTask(weaponID.Substring(0, 5) + "00");
                GameData.SetInt("weapon" + selectWeapon + "State", 1);
                weaponLock[selectWeapon - 1].SetActive(false);
                weaponCorner[selectWeapon - 1].SetActive(true);
                cornerSprite[selectWeapon - 1].spriteName = "cornerMark5";
                cornerLabel[selectWeapon - 1].text = "未装备";
                // If the bar for this weapon's type is empty, the weapon goes straight into it.
                // For example, buying a type-3 weapon while equipBar3 is 0 stores its number in
                // equipBar3, gives it state 2 and saves its ID.
                if (GameData.GetInt("equipBar" + type) == 0)
                {
                    GameData.SetInt("equipBar" + type, selectWeapon);
                    GameData.SetInt("weapon" + selectWeapon + "State", 2);
                    GameData.SetString("equipBar" + type+"ID", weaponID);
                    equipBar[type - 1].transform.FindChild("weaponLock").gameObject.SetActive(false);
                    Texture texture = Resources.Load("texture_lhj/weaponEquip/weapon" + (type)) as Texture;

                    equipBarTexture[type - 1].mainTexture = texture;
                    equipBarTexture[type - 1].gameObject.SetActive(true);

                }
                // Tiles are redrawn before the reselect. The reselect runs with the flag set, so
                // it only refreshes the panel.
                equipReset(equipType.weapon);
                weaponIsBuyNow = true;
                weaponClick(weapon[selectWeapon - 1]);
            }
        }
        else
        {
            // Walls are paid for by the same gold-or-diamond rule, using the wall's purchase
            // fields.
            if (fencePurchase_type == 1)
            {
                state = Money.Instance.GoldAdd(-fencePurchase_cost);
            }
            else
            {
                state = Money.Instance.DiamondAdd(-fencePurchase_cost);
            }

            if (state == 1)
            {
                GameData.SetInt("fence" + selectFence + "State", 1);
                taskInterface.DepotBuyTask(fenceID.Substring(0, 5) + "00");
                // With no wall in bar 5, the new wall is placed there at once.
                if (GameData.GetInt("equipBar5") == 0)
                {
                    GameData.SetInt("equipBar5", selectFence);
                    GameData.SetInt("fence" + selectFence + "State", 2);
                    GameData.SetString("equipBar5ID", fenceID);
                    equipBar[4].transform.FindChild("weaponLock").gameObject.SetActive(false);
                    // This path shows the bar image named weapon2, not the fence-numbered image
                    // that equipBarInit loads.
                    Texture texture = Resources.Load("texture_lhj/weaponEquip/weapon2") as Texture;

                    equipBarTexture[4].mainTexture = texture;
                    equipBarTexture[4].gameObject.SetActive(true);

                }
                // Redraws the wall tiles, then reselects the bought wall with the flag set.
                equipReset(equipType.fence);
                fenceIsBuyNow = true;
                fenceClick(fence[selectFence - 1]);
            }
        }
    }

    /// <summary>
    /// Raises the selected wall one level after payment. The type and cost come from the wall
    /// fields as last loaded; fenceClick ends by loading the wall's current-level row.
    /// </summary>
    private void fenceUpBtnClick(GameObject obj)
    {
        int state = 0;

        // Upgrade type 1 is paid in gold and any other type in diamonds.
        if (fenceUpgradeType == 1)
        {
            state = Money.Instance.GoldAdd(-fenceUpgradeCost);
            if (state == 1)
            {
                GameData.SetInt("fence" + selectFence + "Level", GameData.GetInt("fence" + selectFence + "Level") + 1);
                // The ID saved for bar 5 is replaced by the fenceID loaded at this moment only
                // when the two share their first four characters.
                if (GameData.GetString("equipBar5ID").Substring(0, 4).Equals(fenceID.Substring(0, 4)))
                {
                    GameData.SetString("equipBar5ID", fenceID);
                }
                // The reselect with the flag set redraws the panel at the new level and reloads
                // the wall's row.
                fenceIsBuyNow = true;
                fenceClick(fence[selectFence - 1]);

                // The upgrade report sends the ID's first five characters followed by 00, plus
                // characters 5 and 6 parsed as an integer. int.Parse throws if those two
                // characters are not digits.
                taskInterface.DepotUpgrageTask(fenceID.Substring(0, 5) + "00", int.Parse(fenceID.Substring(5, 2)));
            }
        }
        else
        {
            state = Money.Instance.DiamondAdd(-fenceUpgradeCost);
            if (state == 1)
            {
                GameData.SetInt("fence" + selectFence + "Level", GameData.GetInt("fence" + selectFence + "Level") + 1);
                if (GameData.GetString("equipBar5ID").Substring(0, 4).Equals(fenceID.Substring(0, 4)))
                {
                    GameData.SetString("equipBar5ID", fenceID);
                }
                fenceIsBuyNow = true;
                fenceClick(fence[selectFence - 1]);

                taskInterface.DepotUpgrageTask(fenceID.Substring(0, 5) + "00", int.Parse(fenceID.Substring(5, 2)));
            }
        }
    }

    /// <summary>
    /// Loads the row one past the current level. For example, weapon 1 at level 2 loads row 2, the
    /// level-3 row. That row gives the gold cost shown by equipInfoShow, and on payment the saved
    /// level goes up by one.
    /// </summary>
    private void coinUpBtnClick(GameObject obj)
    {
        int state = 0;
        // This load also sets weaponID and type to the new level's row. The bar-ID update below
        // depends on that.
        getWeaponXMLData(equipType.weapon, GameData.GetInt("weapon" + selectWeapon + "Level") + startNum[selectWeapon - 1]);
        state = Money.Instance.GoldAdd(-coinUpgradeCost);
        // Only a return of 1 counts as paid. Otherwise level and IDs stay as they were.
        if (state == 1)
        {
            GameData.SetInt("weapon" + selectWeapon + "Level", GameData.GetInt("weapon" + selectWeapon + "Level") + 1);
            // The bar is picked by weapon type. Its saved ID is replaced when its first four
            // characters match the new level's ID.
            if (GameData.GetString("equipBar" + type + "ID").Substring(0, 4).Equals(weaponID.Substring(0, 4)))
            {
                GameData.SetString("equipBar" + type + "ID", weaponID);
            }
            weaponIsBuyNow = true;
            // Reselecting reloads the current row at the new level, so the weaponID used in the
            // report below belongs to that row.
            weaponClick(weapon[selectWeapon - 1]);

            // Same report format as for walls: the ID prefix followed by 00, plus the two
            // characters after it parsed as an integer.
            taskInterface.DepotUpgrageTask(weaponID.Substring(0, 5) + "00",
                int.Parse(weaponID.Substring(5, 2)));
        }
    }

    /// <summary>
    /// Works like coinUpBtnClick but charges the diamond upgrade cost from the same next-level row.
    /// </summary>
    private void diamondUpBtnClick(GameObject obj)
    {
        int state = 0;
        // Loads the next level's row for its diamond cost, weaponID and type, as the gold path
        // does.
        getWeaponXMLData(equipType.weapon, GameData.GetInt("weapon" + selectWeapon + "Level") + startNum[selectWeapon - 1]);
        state = Money.Instance.DiamondAdd(-diamondUpgradeCost);
        if (state == 1)
        {
            GameData.SetInt("weapon" + selectWeapon + "Level", GameData.GetInt("weapon" + selectWeapon + "Level") + 1);
            if (GameData.GetString("equipBar" + type + "ID").Substring(0, 4).Equals(weaponID.Substring(0, 4)))
            {
                GameData.SetString("equipBar" + type + "ID", weaponID);
            }
            weaponIsBuyNow = true;
            weaponClick(weapon[selectWeapon - 1]);

            taskInterface.DepotUpgrageTask(weaponID.Substring(0, 5) + "00",
                int.Parse(weaponID.Substring(5, 2)));
        }
    }

    /// <summary>
    /// Selects a weapon tile. It moves the highlight and diamond frame, fills the level panel and
    /// reloads the weapon's current row. For an owned weapon clicked by the player while a weapon
    /// bar is selected, it also moves the weapon into that bar.
    /// </summary>
    private void weaponClick(GameObject obj)
    {
        // The number is everything after the first six characters of the object name; for example,
        // weapon12 gives 12. A name without digits there makes int.Parse throw.
        int num = int.Parse(obj.name.Substring(6));

        // Lights only the clicked tile, then stores it as lightPre for the next click.
        lightPre.SetActive(false);
        weaponLight[num - 1].SetActive(true);

        // Restores the previous frame to its saved visibility, saves this tile's visibility, then
        // hides this tile's frame while it is selected.
        diamondPre.SetActive(diamondPreActice);
        diamondPreActice = weaponDiamond[num - 1].activeSelf;
        weaponDiamond[num - 1].SetActive(false);

        lightPre = weaponLight[num - 1];
        diamondPre = weaponDiamond[num - 1];

        // The panel gets num directly, so it is correct even though selectWeapon is set only
        // afterwards.
        equipInfoShow(equipType.weapon, num);

        // selectWeapon feeds the buy, upgrade and detail handlers, which all read it as a 1-based
        // number.
        selectWeapon = num;

        for (int i = 0; i < 3; i++)
        {
            equipBarOperate[i].gameObject.SetActive(false);
        }


        // Reloads the current-level row, since equipInfoShow left another row in the fields.
        // buyBtnClick relies on the type, weaponID and purchase fields describing the selected
        // weapon.
        int lv = GameData.GetInt("weapon" + num + "Level");
        getWeaponXMLData(equipType.weapon, (lv - 1) + startNum[num - 1]);
        // Only owned weapons can be equipped, and only for them is the code-driven flag cleared.
        if ((GameData.GetInt("weapon" + num + "State") == 1) || (GameData.GetInt("weapon" + num + "State") == 2))
        {
            // A swap needs a player click (flag clear) on an undimmed tile. After a bar is
            // selected, equipReset dims owned weapons whose type differs from the bar.
            if (!weaponIsBuyNow && !weaponBlackBG[selectWeapon - 1].activeInHierarchy)
            {
                if (selectEquipBar != 0)
                {
                    equipBarLight[selectEquipBar - 1].SetActive(false);
                    equipBarAdd[selectEquipBar - 1].spriteName = "equipBar" + selectEquipBar;

                    Texture texture = new Texture();
                    texture = Resources.Load("texture_lhj/weaponEquip/weapon" + type) as Texture;
                    equipBarTexture[type - 1].gameObject.SetActive(true);
                    equipBarTexture[type - 1].mainTexture = texture;
                    // The bar's previous weapon goes back to state 1 before the new one becomes 2.
                    // If the bar already held this weapon, the later write sets it back to 2.
                    GameData.SetInt("weapon" + GameData.GetInt("equipBar" + selectEquipBar) + "State", 1);
                    GameData.SetString("equipBar" + type + "ID", weaponID);
                    equipLight[selectWeapon - 1].SetActive(false);
                    GameData.SetInt("weapon" + selectWeapon + "State", 2);
                    // The bar stores the weapon number. The selection is then cleared and the
                    // tiles redrawn without highlights.
                    GameData.SetInt("equipBar" + selectEquipBar, selectWeapon);
                    selectEquipBar = 0;
                    
                    equipReset(equipType.weapon);
                }
            }

            // Clearing the flag makes the next click on an owned weapon count as a player click.
            weaponIsBuyNow = false;
        }
    }



    /// <summary>
    /// Works like weaponClick for walls. A swap needs the player to click an owned wall while the
    /// wall bar (5) is selected.
    /// </summary>
    private void fenceClick(GameObject obj)
    {
        int num = int.Parse(obj.name.Substring(6));


        lightPre.SetActive(false);
        fenceLight[num - 1].SetActive(true);

        diamondPre.SetActive(diamondPreActice);
        diamondPreActice = fenceDiamond[num - 1].activeSelf;
        fenceDiamond[num - 1].SetActive(false);

        lightPre = fenceLight[num - 1];
        diamondPre = fenceDiamond[num - 1];

        // The wall's number goes to equipInfoShow before selectFence is updated, which the panel
        // does not read.
        equipInfoShow(equipType.fence, num);

        selectFence = num;

        int lv = GameData.GetInt("fence" + num + "Level");
        getWeaponXMLData(equipType.fence, (lv - 1) + fenceStartNum[num - 1]);
        // Only owned walls (state 1 or 2) can be swapped, and only for them is fenceIsBuyNow
        // cleared.
        if ((GameData.GetInt("fence" + num + "State") == 1) || (GameData.GetInt("fence" + num + "State") == 2))
        {
            equipBarLightOperate(num);
            print("fenceIsBuyNow"+fenceIsBuyNow + "   "+ fenceBlackBG[selectFence - 1].activeInHierarchy);
            // selectEquipBar must be 5. Weapon-bar selections are cleared when the wall page
            // opens.
            if (!fenceIsBuyNow && !fenceBlackBG[selectFence - 1].activeInHierarchy && selectEquipBar==5)
            {
                // The wall that was in the bar goes back to state 1 before the clicked wall
                // becomes 2 and is stored in equipBar5, with its name and row ID.
                GameData.SetInt("fence" + GameData.GetInt("equipBar5") + "State", 1);
                GameData.SetInt("equipBar5", selectFence);
                GameData.SetInt("fence" + selectFence + "State", 2);
                // The wall name and row ID are saved with the bar, beside the wall number.
                GameData.SetString("equipBar5Name", fenceToName[selectFence - 1]);
                GameData.SetString("equipBar5ID", fenceID);
                equipBarLight[4].SetActive(false);
                equipBarAdd[4].spriteName = "equipBar1";
                equipBarAdd[4].gameObject.SetActive(false);
                selectEquipBar = 0;
                fenceEquipLight[selectFence - 1].SetActive(false);

                Texture texture = new Texture();
                texture = Resources.Load("texture_lhj/weaponEquip/weapon2") as Texture;

                // Bar 5 shows the image named weapon2 after a swap, as it does after a purchase.
                equipBarTexture[4].mainTexture = texture;

                equipBarTexture[4].gameObject.SetActive(true);
                equipBarAdd[4].gameObject.SetActive(false);

                equipReset(equipType.fence);
            }

            fenceIsBuyNow = false;
        }

    }

    private void equipBarLightOperate(int equipNum)
    {
    }

    /// <summary>
    /// Handles clicks on the equip bars. The weapon page responds only to bars 1 to 4 and the wall
    /// page only to bar 5; other clicks do nothing. Clicking a bar toggles its selection, and the
    /// tiles are then redrawn to show which owned items fit it.
    /// </summary>
    private void equipBarBtnClick(GameObject obj)
    {
        // Reads one digit at index 8 of the object name; for example, equipBar3 gives 3.
        int num = int.Parse(obj.name.Substring(8, 1));

        // Bar 5 is left out on the weapon page by its full name, not by the parsed digit.
        if (curPage == equipType.weapon && !obj.name.Equals("equipBar5"))
        {
            int weaponID = GameData.GetInt("equipBar" + num);

            // A visible weaponLock child means the bar is empty. Clicking it replays the tip
            // animation instead.
            if (!obj.transform.FindChild("weaponLock").gameObject.activeSelf)
            {
                // Toggle example: with bar 2 selected, clicking bar 3 unlights bar 2, lights bar 3
                // and sets selectEquipBar to 3. Clicking bar 3 again sets it to 0.
                if (selectEquipBar != 0)
                {
                    equipBarLight[selectEquipBar - 1].SetActive(false);
                    equipBarAdd[selectEquipBar - 1].spriteName = "equipBar"+selectEquipBar;

                    // Clicking the selected bar again clears the selection instead of moving it.
                    if (selectEquipBar != num)
                    {
                        equipBarLight[num - 1].SetActive(true);
                        equipBarAdd[num - 1].spriteName = "equipBar" +num+ "Select";
                        selectEquipBar = num;
                    }
                    else
                    {
                        selectEquipBar = 0;
                    }
                    // The redraw dims owned weapons whose type does not match the newly selected
                    // bar.
                    equipReset(equipType.weapon);

                }
                else
                {
                    equipBarLight[num - 1].SetActive(true);
                    equipBarAdd[num - 1].spriteName = "equipBar" + num + "Select";
                    selectEquipBar = num;
                    equipReset(equipType.weapon);
                }
            }
            else
            {
                // The tip is replayed on an empty bar.
                print("装备栏已锁定！");
                // Both tweens are reset before playing, so repeated clicks replay the tip from its
                // start.
                obj.transform.FindChild("tips").GetComponent<TweenPosition>().ResetToBeginning();
                obj.transform.FindChild("tips").GetComponent<TweenAlpha>().ResetToBeginning();
                obj.transform.FindChild("tips").GetComponent<TweenPosition>().PlayForward();
                obj.transform.FindChild("tips").GetComponent<TweenAlpha>().PlayForward();
            }
        }
        else if(curPage==equipType.fence && obj.name.Equals("equipBar5"))
        {
            // The wall bar can be selected only once a wall has been placed in it. Otherwise the
            // tip plays.
            if (GameData.GetInt("equipBar5") != 0)
            {
                int fenceID = GameData.GetInt("equipBar5");
                // Clicking the selected wall bar again clears the selection.
                if (selectEquipBar == 5)
                {
                    equipBarLight[4].SetActive(false);
                    equipBarAdd[4].spriteName = "equipBar2";

                    selectEquipBar = 0;
                    equipReset(equipType.fence);
                }
                else
                {
                    equipBarLight[4].SetActive(true);
                    equipBarAdd[4].spriteName = "equipBar2Select";
                    
                    selectEquipBar = 5;
                    equipReset(equipType.fence);
                }
            }
            else
            {
                obj.transform.FindChild("tips").GetComponent<TweenPosition>().ResetToBeginning();
                obj.transform.FindChild("tips").GetComponent<TweenAlpha>().ResetToBeginning();
                obj.transform.FindChild("tips").GetComponent<TweenPosition>().PlayForward();
                obj.transform.FindChild("tips").GetComponent<TweenAlpha>().PlayForward();
            }
        }


    }

    /// <summary>
    /// Copies the attributes of the _level-th child (0-based) of weaponInfo or fenceInfo into the
    /// weapon or wall field group. Every child node counts, so comments inside a section shift the
    /// indexes. An index past the end gives a null item, and reading its attributes then throws.
    /// The decimals are parsed with the invariant culture, so the dot is the separator whatever the
    /// device locale.
    /// </summary>
    private void getWeaponXMLData(equipType EType, int _level)
    {
        // The weapon section is looked up first. The wall branch does its own lookup below.
        XmlNode tmp = weaponRoot.SelectSingleNode("weaponInfo");
        XmlNode item = tmp.ChildNodes.Item(_level);
        if (EType == equipType.weapon)
        {
            // InnerXml of an attribute gives its value text. An attribute missing from a row makes
            // this access throw.
            weaponID = item.Attributes["ID"].InnerXml;
            weaponName = item.Attributes["name"].InnerXml;
            type = int.Parse(item.Attributes["type"].InnerXml);
            attack = int.Parse(item.Attributes["attack"].InnerXml);
            attackFrequency = float.Parse(item.Attributes["attack_frequency"].InnerXml, CultureInfo.InvariantCulture);
            penetranceRate = float.Parse(item.Attributes["penetrance_rate"].InnerXml, CultureInfo.InvariantCulture);
            critRate = float.Parse(item.Attributes["crit_rate"].InnerXml, CultureInfo.InvariantCulture);
            splashRate = float.Parse(item.Attributes["splash_rate"].InnerXml, CultureInfo.InvariantCulture);
            maxLevel = int.Parse(item.Attributes["maxlevel"].InnerXml);
            coinUpgradeCost = int.Parse(item.Attributes["upgrade_cost_1"].InnerXml);
            diamondUpgradeCost = int.Parse(item.Attributes["upgrade_cost_2"].InnerXml);
            wHurtJc = float.Parse(item.Attributes["w_hurt_jc"].InnerXml, CultureInfo.InvariantCulture);
            powerAdd = float.Parse(item.Attributes["power_add"].InnerXml, CultureInfo.InvariantCulture);
            otherAddRate = float.Parse(item.Attributes["other_add_rate"].InnerXml, CultureInfo.InvariantCulture);
            otherAdd = float.Parse(item.Attributes["other_add"].InnerXml, CultureInfo.InvariantCulture);
            weaponMPower = float.Parse(item.Attributes["m_power"].InnerXml, CultureInfo.InvariantCulture);
            weaponUnclock_level = int.Parse(item.Attributes["unclock_level"].InnerXml);
            weaponPurchase_type = int.Parse(item.Attributes["purchase_type"].InnerXml);
            weaponPurchase_cost = int.Parse(item.Attributes["purchase_cost"].InnerXml);
        }
        else
        {
            // The wall branch looks up fenceInfo and takes its own _level-th child. The same row
            // index means something different in each section.
            tmp = weaponRoot.SelectSingleNode("fenceInfo");
            item = tmp.ChildNodes.Item(_level);
            fenceID = item.Attributes["ID"].InnerXml;
            fenceName = item.Attributes["name"].InnerXml;
            fenceMaxLevel = int.Parse(item.Attributes["maxlevel"].InnerXml);
            fenceHP = int.Parse(item.Attributes["hp"].InnerXml);
            fenceMHP = int.Parse(item.Attributes["m_hp"].InnerXml);
            fencePenetranceRate = float.Parse(item.Attributes["penetrance_def"].InnerXml, CultureInfo.InvariantCulture);
            fenceCritRate = float.Parse(item.Attributes["crit_def"].InnerXml, CultureInfo.InvariantCulture);
            fenceSplashRate = float.Parse(item.Attributes["splash_def"].InnerXml, CultureInfo.InvariantCulture);
            fenceSlowRate = float.Parse(item.Attributes["slow_def"].InnerXml, CultureInfo.InvariantCulture);
            fenceFrozenRate = float.Parse(item.Attributes["frozen_def"].InnerXml, CultureInfo.InvariantCulture);
            fenceBurnRate = float.Parse(item.Attributes["burn_def"].InnerXml, CultureInfo.InvariantCulture);
            fenceDescribe = item.Attributes["describe"].InnerXml;
            fenceUpgradeType = int.Parse(item.Attributes["upgrade_type"].InnerXml);
            fenceUpgradeCost = int.Parse(item.Attributes["upgrade_cost"].InnerXml);
            fenceDodgeRate = float.Parse(item.Attributes["dodge_rate"].InnerXml, CultureInfo.InvariantCulture);
            fenceUnclock_level = int.Parse(item.Attributes["unclock_level"].InnerXml);
            fencePurchase_type = int.Parse(item.Attributes["purchase_type"].InnerXml);
            fencePurchase_cost = int.Parse(item.Attributes["purchase_cost"].InnerXml);
        }

    }

    /// <summary>
    /// Holds the name of the first passive skill row, which the detail panel shows as the weapon's
    /// skill title.
    /// </summary>
    private string skillName;

    /// <summary>
    /// For weapons, equipID is a starting row, not an item number: callers pass (weapon - 1) * 4
    /// and four rows are read. For walls it is the wall number. The wall's description comes from
    /// its first-level row, and loading that row overwrites the shared wall fields.
    /// </summary>
    private void getSkillXMLData(equipType EType, int equipID)
    {
        XmlNode tmp = weaponRoot.SelectSingleNode("passivitySkillInfo");
        XmlNode item = null;

        if (EType == equipType.weapon)
        {
            for (int i = 0; i < 4; i++)
            {
                // The four rows are consecutive, and only the first supplies skillName.
                item = tmp.ChildNodes.Item(equipID + i);
                if (i == 0)
                {
                    skillName = item.Attributes["name"].InnerXml;
                }
                skill[i] = item.Attributes["describe"].InnerXml;
            }
        }
        else
        {
            // For example, wall 2 loads row 15, its level-1 row.
            getWeaponXMLData(equipType.fence, (equipID - 1) * 15);
            fenceSkill[0] = fenceDescribe;
        }
    }

    /// <summary>
    /// Opens the detail panel for the selected item at curLevel, the level last shown by
    /// equipInfoShow. Each progress bar is a stat divided by a fixed scale.
    /// </summary>
    private void levelInfoBtnClick(GameObject obj)
    {

        if (curPage == equipType.weapon)
        {
            // Loads the weapon's row at the shown level, for example row 17 for weapon 2 at level
            // 3.
            getWeaponXMLData(equipType.weapon, curLevel - 1 + startNum[selectWeapon - 1]);
            depotName.text = weaponName;
            // The type icon's sprite name is built from the weapon type, for example
            // weaponType3Icon.
            depotName.transform.parent.FindChild("property").GetComponent<UISprite>().spriteName = "weaponType" + type + "Icon";

            // Walls hide the fifth property row, so it is switched back on for weapons.
            detailProperty[4].gameObject.SetActive(true);
            detailProperty[0].transform.FindChild("property").GetComponent<UILabel>().text = "克制效率";
            detailProperty[0].transform.FindChild("value").GetComponent<UILabel>().text = wHurtJc.ToString();
            // Each bar uses its own scale: 100 here and for the extra charge rate, 10 for both
            // charge values, and 200 for energy.
            detailProperty[0].transform.FindChild("progress").GetComponent<UISlider>().value = wHurtJc / 100;

            detailProperty[1].transform.FindChild("property").GetComponent<UILabel>().text = "充能值";
            detailProperty[1].transform.FindChild("value").GetComponent<UILabel>().text = powerAdd.ToString();
            detailProperty[1].transform.FindChild("progress").GetComponent<UISlider>().value = powerAdd / 10;

            detailProperty[2].transform.FindChild("property").GetComponent<UILabel>().text = "额外充能值";
            detailProperty[2].transform.FindChild("value").GetComponent<UILabel>().text = otherAdd.ToString();
            detailProperty[2].transform.FindChild("progress").GetComponent<UISlider>().value = otherAdd / 10;

            detailProperty[3].transform.FindChild("property").GetComponent<UILabel>().text = "额外充能率";
            detailProperty[3].transform.FindChild("value").GetComponent<UILabel>().text = otherAddRate.ToString();
            detailProperty[3].transform.FindChild("progress").GetComponent<UISlider>().value = otherAddRate / 100;

            detailProperty[4].transform.FindChild("property").GetComponent<UILabel>().text = "能量值";
            detailProperty[4].transform.FindChild("value").GetComponent<UILabel>().text = weaponMPower.ToString();
            // For example, an energy of 150 fills 150 / 200 = 0.75 of the bar.
            detailProperty[4].transform.FindChild("progress").GetComponent<UISlider>().value =weaponMPower/200;

            // Loads the four skill rows of the selected weapon, as equipInfoShow does.
            getSkillXMLData(equipType.weapon, (selectWeapon - 1) * 4);
            levelSkill[0].FindChild("skillName").gameObject.SetActive(true);
            levelSkill[0].FindChild("skillName").GetComponent<UILabel>().text =  skillName;
            levelSkill[0].FindChild("describe").GetComponent<UILabel>().text = skill[0];
            // The description moves aside to make room for the skill name. The wall view hides the
            // name and uses a different position.
            levelSkill[0].FindChild("describe").transform.localPosition = new Vector3(-165, -115, 0);

            for (int i = 1; i < 4; i++)
            {
                // Locked skills still get their text set, so it is already in place when the lock
                // is lifted.
                if (curLevel < unLock[i-1])
                {
                    levelSkill[i].FindChild("lock").gameObject.SetActive(true);
                    levelSkill[i].FindChild("describe").gameObject.SetActive(false);
                    levelSkill[i].FindChild("lock").FindChild("Label").GetComponent<UILabel>().text = "炮台等级" + unLock[i-1] + "解锁";
                    levelSkill[i].FindChild("describe").GetComponent<UILabel>().text = skill[i];
                }
                else
                {
                    levelSkill[i].FindChild("lock").gameObject.SetActive(false);
                    levelSkill[i].FindChild("describe").gameObject.SetActive(true);
                    levelSkill[i].FindChild("describe").GetComponent<UILabel>().text = skill[i];
                }
            }
        }
        else
        {
            // The shared wall fields are filled here for the captions and values below.
            getWeaponXMLData(equipType.fence, curLevel - 1 + startNum[selectFence - 1]);
            depotName.text = fenceName;

            // Walls use four property rows, not five.
            detailProperty[4].gameObject.SetActive(false);
            detailProperty[0].transform.FindChild("property").GetComponent<UILabel>().text = "等级";
            detailProperty[0].transform.FindChild("value").GetComponent<UILabel>().text = curLevel.ToString();
            // Dividing by 15f keeps the result fractional; for example, level 6 fills 0.4 of the
            // bar. Integer division would give 0.
            detailProperty[0].transform.FindChild("progress").GetComponent<UISlider>().value = curLevel / 15f;

            detailProperty[1].transform.FindChild("property").GetComponent<UILabel>().text = "生命值";
            detailProperty[1].transform.FindChild("value").GetComponent<UILabel>().text = fenceHP.ToString();
            

            detailProperty[2].transform.FindChild("property").GetComponent<UILabel>().text = "回血";
            detailProperty[2].transform.FindChild("value").GetComponent<UILabel>().text = fenceMHP.ToString();
            // For example, a regeneration value of 25 fills 0.25 of the bar.
            detailProperty[2].transform.FindChild("progress").GetComponent<UISlider>().value = fenceMHP / 100f;


            detailProperty[3].transform.FindChild("property").GetComponent<UILabel>().text = "闪避抗性";
            detailProperty[3].transform.FindChild("value").GetComponent<UILabel>().text = fenceDodgeRate.ToString();
            detailProperty[3].transform.FindChild("progress").GetComponent<UISlider>().value = fenceDodgeRate / 100;

            // The health bar is filled after this reload of the wall's row at the shown level.
            getWeaponXMLData(equipType.fence, curLevel - 1 + fenceStartNum[selectFence - 1]);
            detailProperty[1].transform.FindChild("progress").GetComponent<UISlider>().value = fenceHP / 10f;

            // Loads the wall's first-level row for its description. This happens after every wall
            // field above has been used.
            getSkillXMLData(equipType.fence, selectFence);
            levelSkill[0].FindChild("skillName").gameObject.SetActive(false);
            levelSkill[0].FindChild("describe").GetComponent<UILabel>().text = fenceSkill[0];
            // No skill name is shown for walls, so the description moves to a different position.
            levelSkill[0].FindChild("describe").transform.localPosition = new Vector3(-250, -115, 0);

            // The other three skill slots are always locked for walls, as in the level panel.
            for (int i = 1; i < 4; i++)
            {
                levelSkill[i].FindChild("lock").FindChild("Label").GetComponent<UILabel>().text = "围墙技能被锁定";
                levelSkill[i].FindChild("lock").gameObject.SetActive(true);
                levelSkill[i].FindChild("describe").gameObject.SetActive(false);
            }
        }

        // The panel is shown only after all rows are filled.
        levelInfoPanel.SetActive(true);
    }

    /// <summary>
    /// Hides the detail panel. Init does not wire it to any button.
    /// </summary>
    public void levelInfoCloseBtnClose()
    {
        levelInfoPanel.SetActive(false);
    }

    /// <summary>
    /// Records whether a weapon tile is held down. tweenScroll checks it again after its delay.
    /// </summary>
    private bool weaponPress;

    /// <summary>
    /// Pressing a tile stops the scroll bar's fade and makes it fully opaque. Releasing starts the
    /// fade coroutine.
    /// </summary>
    private void weaponBtnPress(GameObject obj, bool isPress)
    {
        weaponPress = isPress;
        if (!weaponPress)
        {
            StartCoroutine(tweenScroll(0));
        }
        else
        {
            // The tween is turned off before the alpha is set, so it cannot overwrite the value.
            weaponScroll.GetComponent<TweenAlpha>().enabled = false;
            weaponScroll.GetComponent<UIWidget>().alpha = 1;
        }
    }

    private void fenceBtnPress(GameObject obj, bool isPress)
    {
    }

    /// <summary>
    /// Waits t seconds, then starts the fade from its beginning, unless a tile has been pressed
    /// again in the meantime.
    /// </summary>
    private IEnumerator tweenScroll(float t)
    {
        // Even with t = 0, the coroutine yields before checking, and the check reads weaponPress
        // at that later moment.
        yield return new WaitForSeconds(t);
        if (!weaponPress)
        {
            weaponScroll.GetComponent<TweenAlpha>().ResetToBeginning();
            weaponScroll.GetComponent<TweenAlpha>().PlayForward();
        }
    }
    /// <summary>
    /// Redraws every tile on one page from its saved state. On the weapon page, each weapon's first
    /// row is loaded to learn its type. That leaves the shared weapon fields at weapon 14's first
    /// row, so callers that need the selected weapon's fields reload them afterwards.
    /// </summary>
    private void equipReset(equipType Etype)
    {
        string s = string.Empty;
        if (Etype == equipType.weapon)
        {
            bool[] isEquipBar = new bool[4];

            if (GameData.GetInt("equipBar1")==0)
            {
                isEquipBar[0] = true;
            }
            if (GameData.GetInt("equipBar2") == 0)
            {
                isEquipBar[1] = true;
            }
            if (GameData.GetInt("equipBar3") == 0)
            {
                isEquipBar[2] = true;
            }
            if (GameData.GetInt("equipBar4") == 0)
            {
                isEquipBar[3] = true;
            }

            // The state array is refreshed from GameData for each weapon before it is drawn.
            for (int i = 0; i < weaponNum; i++)
            {
                s = "weapon" + (i + 1).ToString() + "State";
                weaponState[i] = GameData.GetInt(s);

                // Only the type is needed here. Weapon type is taken from the first row, so all
                // levels of a weapon are assumed to share it.
                getWeaponXMLData(equipType.weapon, startNum[i]);

                // States -1 and 0 are dimmed whatever the bar selection, and states 1 and 2 differ
                // only in their corner mark.
                switch (weaponState[i])
                {
                    case -1:
                        weaponLock[i].SetActive(true);
                        weaponBlackBG[i].SetActive(true);
                        weaponCorner[i].SetActive(false);
                        break;
                    case 0:
                        weaponLock[i].SetActive(false);
                        weaponBlackBG[i].SetActive(true);
                        weaponCorner[i].SetActive(true);
                        cornerSprite[i].spriteName = "cornerMark4";
                        cornerLabel[i].text = "未获得";
                        break;
                    // For example, with bar 3 selected, owned type-3 weapons stay undimmed with
                    // their equipLight on, and other owned weapons are dimmed. With no bar
                    // selected, all owned weapons are undimmed and unlit.
                    case 1:
                        weaponLock[i].SetActive(false);
                        weaponCorner[i].SetActive(true);
                        cornerSprite[i].spriteName = "cornerMark5";
                        cornerLabel[i].text = "未装备";
                        if (selectEquipBar == 0)
                        {
                            weaponBlackBG[i].SetActive(false);
                            equipLight[i].SetActive(false);
                        }
                        else if (type == selectEquipBar)
                        {
                            weaponBlackBG[i].SetActive(false);
                            equipLight[i].SetActive(true);

                        }
                        else
                        {
                            weaponBlackBG[i].SetActive(true);
                            equipLight[i].SetActive(false);
                        }
                        break;
                    // An equipped weapon follows the same dimming rule as state 1, but carries the
                    // equipped corner label.
                    case 2:
                        weaponLock[i].SetActive(false);
                        if (selectEquipBar == 0)
                        {
                            weaponBlackBG[i].SetActive(false);
                            equipLight[i].SetActive(false);
                        }
                        else if (type == selectEquipBar)
                        {
                            weaponBlackBG[i].SetActive(false);
                            equipLight[i].SetActive(true);

                        }
                        else
                        {
                            weaponBlackBG[i].SetActive(true);
                            equipLight[i].SetActive(false);
                        }
                        weaponCorner[i].SetActive(true);
                        cornerSprite[i].spriteName = "cornerMark6";
                        cornerLabel[i].text = "已装备";

                        break;
                }
            }
        }
        else
        {
            // Walls load no XML here, so the shared wall fields are left as they were.
            for (int i = 0; i < fenceNum; i++)
            {
                s = "fence" + (i + 1) + "State";
                fenceState[i] = GameData.GetInt(s);

                // States -1 and 0 are drawn as for weapons.
                switch (fenceState[i])
                {
                    case -1:
                        fenceLock[i].SetActive(true);
                        fenceBlackBG[i].SetActive(true);
                        fenceCorner[i].SetActive(false);
                        break;
                    case 0:
                        fenceLock[i].SetActive(false);
                        fenceBlackBG[i].SetActive(true);
                        fenceCorner[i].SetActive(true);
                        fenceCornerSprite[i].spriteName = "cornerMark4";
                        fenceCornerLabel[i].text = "未获得";
                        break;
                    case 1:
                        fenceLock[i].SetActive(false);
                        // There is a single wall bar, so any selection lights every owned wall and
                        // none is dimmed.
                        if (selectEquipBar == 0)
                        {
                            fenceBlackBG[i].SetActive(false);
                            fenceEquipLight[i].SetActive(false);
                        }
                        else
                        {
                            fenceBlackBG[i].SetActive(false);
                            fenceEquipLight[i].SetActive(true);
                        }
                        fenceCorner[i].SetActive(true);
                        fenceCornerSprite[i].spriteName = "cornerMark5";
                        fenceCornerLabel[i].text = "未装备";
                        break;
                    case 2:
                        fenceLock[i].SetActive(false);
                        if (selectEquipBar == 0)
                        {
                            fenceBlackBG[i].SetActive(false);
                            fenceEquipLight[i].SetActive(false);
                        }
                        else
                        {
                            fenceBlackBG[i].SetActive(false);
                            fenceEquipLight[i].SetActive(true);
                        }
                        fenceCorner[i].SetActive(true);
                        fenceCornerSprite[i].spriteName = "cornerMark6";
                        fenceCornerLabel[i].text = "已装备";
                        break;
                }
            }
        }
    }
}
