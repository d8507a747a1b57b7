/*
 * Seeds and maintains player progress in GameData. Awake writes defaults for level, name,
 * experience, a 6 by 7 grid of stage unlock and star values, item counts, bless data and a gift
 * flag, each group only when its key is missing. Start publishes the instance and fills the level
 * and name labels. experienceAdd accumulates experience and levels up against experienceTable, and
 * each level-up refreshes the level label and bar and reports to taskInterface. The static item
 * methods change stored counts without touching the UI.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Start. The Instance property is an instance member, so without an existing
    /// PlayerManager reference the shared object is reachable only through this field.
    /// </summary>
    public static PlayerManager instance = null;
    public PlayerManager Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Cumulative experience needed to leave each level. Entry level-1 is compared against the
    /// stored total, which is never reduced on level-up.
    /// </summary>
    private int[] experienceTable = new int[45] 
    {
        50,102,160,229,316,430,582,785,
        1053,1403,1852,2420,3129,4002,5064,6342,
        7865,9664,11771,14221,17049,20293,23993,28190,
        32927,38249,44203,50838,58204,66354,75341,85221,
        96052,107893,120805,134851,150096,166607,184452,203702,
        224428,246704,270606,296211,323598
    };
    public UILabel playerLevelShow;
    public UILabel playerNameShow;
    public UIProgressBar levelPrograss;
    private int oldLevel;
    public string PlayerName
    {
        get
        {
            return GameData.GetString("PlayerName");
        }
        set
        {
            GameData.SetString("PlayerName", value);

            playerNameShow.text = value;
        }
    }
    void Awake()
    {
        if (!GameData.HasKey("PlayerLevel"))
        {
            GameData.SetInt("PlayerLevel", 1);
            GameData.SetInt("prePlayerLevel", 1);
        }
        if (!GameData.HasKey("PlayerName"))
        {
            GameData.SetString("PlayerName", string.Empty);
        }
        if (!GameData.HasKey("playerExperience"))
        {
            GameData.SetInt("playerExperience",0);
        }
        //通关数据
        if (!GameData.HasKey("BigLevel1SmallLevel1"))
        {
            // Stage 1-1 gets 0 and every other stage in the 6 by 7 grid gets -1; for example,
            // BigLevel1SmallLevel2 starts at -1.
            string key;
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    key = "BigLevel" + (i + 1).ToString() + "SmallLevel" + (j + 1).ToString();
                    if (i == 0 && j == 0)
                    {
                        GameData.SetInt(key, 0);
                        continue;
                    }
                    GameData.SetInt(key, -1);
                }
            }
        }
        //关卡星星数据
        if (!GameData.HasKey("Big1Small1Star"))
        {
            string key;
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    key = "Big" + (i + 1).ToString() + "Small" + (j + 1).ToString() + "Star";
                    GameData.SetInt(key, 0);
                }
            }
        }
        //道具数据
        if (!GameData.HasKey("LightPropNum"))
        {
            GameData.SetInt("LightPropNum", 1);
            GameData.SetInt("InvinciblePropNum", 1);
        }
        //游戏祝福
        if (!GameData.HasKey("BlessName"))
        {
            GameData.SetString("BlessName", "-1");
            GameData.SetFloat("BlessValue",0f);
        }
        //武器礼包
        if (!GameData.HasKey("GetWeaponGiftBag"))
        {
            GameData.SetBool("GetWeaponGiftBag", false);
        }
    }

    // Use this for initialization
	void Start () {
        instance = this;
        oldLevel=GameData.GetInt("PlayerLevel");
        if (playerLevelShow)
        {
            playerLevelShow.text = GameData.GetInt("PlayerLevel").ToString();
        }
        if (playerNameShow)
        {
            playerNameShow.text = GameData.GetString("PlayerName");
        }
        if (levelPrograss)
        {
            // The bar shows the level out of the cap of 45; for example, level 9 fills 0.2.
            levelPrograss.value = GameData.GetInt("PlayerLevel") / 45f;
        }
        ShowPlayerLevel();
	}
	
	// Update is called once per frame
	void Update () {
        if (Application.isEditor && Input.GetKeyDown("a"))
        {
            AddPlayerLevel();
        }
	}

    
    public void ShowPlayerLevel()
    {
        if (playerLevelShow)
        {
            playerLevelShow.text = GameData.GetInt("PlayerLevel").ToString();
        }
        oldLevel = GameData.GetInt("PlayerLevel");

        if (levelPrograss)
        {
            levelPrograss.value = GameData.GetInt("PlayerLevel") / 45f;
        }
    }
    public void experienceAdd(int experience)
    {
        GameData.SetInt("playerExperience", GameData.GetInt("playerExperience") + experience);
        // One call can raise several levels. At level 1 with 0 experience, adding 110 passes 50
        // and 102 to reach level 3, then stops at 160. The level check runs first, so no levels
        // are added at 45.
        do 
        {
            if (GameData.GetInt("PlayerLevel")<45 && GameData.GetInt("playerExperience") >= experienceTable[GameData.GetInt("PlayerLevel") - 1])
            {
                AddPlayerLevel();
            }
       }
        while (GameData.GetInt("PlayerLevel") < 45 && GameData.GetInt("playerExperience") >= experienceTable[GameData.GetInt("PlayerLevel") - 1]);
    }
    public void AddPlayerLevel()
    {
        // Adds exactly one level without checking experience or the cap. The editor's a key calls
        // this directly.
        GameData.SetInt("PlayerLevel", GameData.GetInt("PlayerLevel") + 1);
        ShowPlayerLevel();

        taskInterface.PlayerLevelUpTask(GameData.GetInt("PlayerLevel"));
    }
    /// <summary>
    /// 添加照明弹
    /// </summary>
    /// <param name="num">添加的个数</param>
    public static void LightingPropAdd(int num)
    {
        // Adds num to the stored count with no bounds, so a negative num lowers it.
        int hasNum = GameData.GetInt("LightPropNum");
        GameData.SetInt("LightPropNum", hasNum + num);
    }
    public static void InvinciblePropAdd(int num)
    {
        int hasNum = GameData.GetInt("InvinciblePropNum");
        GameData.SetInt("InvinciblePropNum", hasNum + num);
    }
}
