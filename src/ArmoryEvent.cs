/*
 * Drives an armory screen with five equipment bars: four weapon lists and one fence list, each a
 * set of ArmoryData slots whose level and state live in GameData under the slot's name plus
 * "Level" and "State". Stats come from one XML asset that GetWeaponXMLData loads once and copies
 * row by row into the shared weaponData or fenceData objects, so every caller reads a row's fields
 * before loading another. OnEnable seeds and unlocks states in weaponInit and then opens bar 1.
 * Bar clicks redraw a list; buy, equip and upgrade clicks charge Money, write GameData and redraw
 * the slot or detail panel. Detail-panel upgrade clicks rely on the slot remembered by the
 * preceding UpgradeBtnClick.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;
public class ArmoryEvent : MonoBehaviour
{
	/// <summary>
	/// Only the split between Fence and the other four values matters: GetWeaponXMLData and
	/// GetSkillXMLData branch on it, and the order here is not the bar order used by
	/// selectEquipBar.
	/// </summary>
	private enum EquipType
	{
		JQ,
		HP,
		SD,
		DCP,
		Fence,
		}
	/// <summary>
	/// Cached "root" node of the weapon XML, filled on the first GetWeaponXMLData call and reused
	/// afterwards; GetSkillXMLData reads it without loading, so a row must have been loaded first.
	/// </summary>
	private XmlNode weaponRoot;
	/// <summary>
	/// Index 0 to 4 of this and the other equipBar arrays corresponds to bar 1 to 5, matching
	/// selectEquipBar minus one and weaponData.type minus one.
	/// </summary>
	public GameObject[] equipBar;		//selectEquipBar按钮组
	public UITexture[] equipBarTexture;	//selectEquipBarIcon图片资源组
	public GameObject[] equipBarLock;	//selectEquipBar锁图片组
	public GameObject[] equipBarBG;		//selectEquipBar图标背景组
	public GameObject[] equipBarLight;	//selectEquipBar按钮选中背景指示组
	public GameObject JQGroup;	//武器群
	public GameObject SDGroup;	//武器群
	public GameObject DCPGroup;	//武器群
	public GameObject HPGroup;	//武器群
	public GameObject FenceGroup;	//武器群
	public ArmoryData[] JQInfo;	//武器信息组
	public ArmoryData[] HPInfo;	//武器信息组
	public ArmoryData[] SDInfo;	//武器信息组
	public ArmoryData[] DCPInfo;	//武器信息组
	public ArmoryData[] FenceInfo;	//武器信息组
	public GameObject weaponDetail;	//武器详细信息面板
	public GameObject fenceDetail;	//武器详细信息面板
	public WeaponDetailInfo weaponDetailInfo;//武器详细信息
	public FenceDetailInfo fenceDetailInfo;//武器详细信息
	public UIScrollBar scrollBar;
	/// <summary>
	/// Key prefix of the slot whose upgrade panel is open; set by UpgradeBtnClick and read by the
	/// upgrade button handlers and the detail resets.
	/// </summary>
	string selectWeaponName;
	/// <summary>
	/// List slot of the open upgrade panel, so a level-up can also refresh that slot's level and
	/// attack text.
	/// </summary>
	ArmoryData weaponEquipInfo;
	/// <summary>
	/// Position of the open slot within its list, used to rebuild its XML row as start +
	/// 15*weaponIndex + level - 1.
	/// </summary>
	int weaponIndex;
	GameObject currect;
	GameObject current_dizuo;
	public Transform rootPosition;
	
	//武器数据
	WeaponData weaponData = new WeaponData();
	/// <summary>
	/// Shared scratch records: each GetWeaponXMLData call overwrites one of them, so code that
	/// needs both a current and a maximum value reads the first before loading the second row.
	/// </summary>
	FenceData fenceData = new FenceData();
	/// <summary>
	/// Per-slot GameData key prefixes; position i must match slot i of the ArmoryData array passed
	/// alongside and block i of 15 rows in the XML table.
	/// </summary>
	string[] JQName = {"Z1_JQ_LV1","Z1_JQ_LV2","Z1_JQ_LV3","Z1_JQ_LV4","Z1_JQ_LV5","Z1_JQ_LV6","Z1_JQ_LV7"};
	string[] HPName = {"Z1_HP_LV1","Z1_HP_LV2","Z1_HP_LV3","Z1_HP_LV4","Z1_HP_LV5","Z1_HP_LV6"};
	string[] SDName = {"Z1_SD_LV1","Z1_SD_LV2","Z1_SD_LV3","Z1_SD_LV4","Z1_SD_LV5"};
	string[] DCPName = {"Z1_DCP_LV1","Z1_DCP_LV2","Z1_DCP_LV3","Z1_DCP_LV4","Z1_DCP_LV5"};
	string[] FenceName = {"Z1_Fence1","Z1_Fence2","Z1_Fence3","Z1_Fence4","Z1_Fence5"};
	/// <summary>
	/// First weaponInfo row of each bar in bar order (1 SD is index 1, DCP index 2, HP index 3),
	/// indexed by selectEquipBar - 1; weaponInit uses the same entries for those types.
	/// </summary>
	int[] xmlStartNum = {0,195,270,105};
	/// <summary>
	/// First passivitySkillInfo row for each weapon type, indexed by weaponData.type - 1; each
	/// weapon owns four consecutive skill rows after it.
	/// </summary>
	int[] xmlSkillStartNum = {0,28,48,68};
	/// <summary>
	/// Currently shown list group and selection highlight, hidden before another is shown so only
	/// one is visible at a time.
	/// </summary>
	GameObject preGroup;
	GameObject preLight;
	/// <summary>
	/// One-based number of the open bar; it selects the dispatch branch in every click handler and
	/// the row offsets in xmlStartNum.
	/// </summary>
	int selectEquipBar = 1;
	
	/// <summary>
	/// Display positions indexed by the ownWeapon index chosen in WeaponViewInit.
	/// </summary>
	Vector3[] weaponPositin = {new Vector3(0.64f, 0.56f, 0.3f),
							new Vector3(0.64f, 0.56f, 0.2f),
							new Vector3(0.64f, 0.56f, 1.0f),
							new Vector3(0.64f, 0.56f, 0.5f),
							new Vector3(0.64f, 0.56f, 0.34f),
							new Vector3(0.64f, 0.56f, 0.4f),
							new Vector3(0.64f, 0.56f, 0.38f),
							new Vector3(0.64f, 0.56f, 0.2f)};
	/// <summary>
	/// Prefab names shown by WeaponViewInit; instances are created lazily into ownWeaponObj at the
	/// same index.
	/// </summary>
	string[] ownWeapon = {"Z1_JQ_LV5", "Z1_SD_LV3", "Z1_DCP_LV3", "Z1_HP_LV3"};
	GameObject[] ownWeaponObj = new GameObject[4];
	/// <summary>
	/// Index of the model currently placed by WeaponViewInit; -1 means none has been placed yet.
	/// </summary>
	int preWeaponIndex = -1;
	/// <summary>
	/// Tints applied to skill rows in the upgrade panel: lock colors for skills above the current
	/// level, unlock colors otherwise.
	/// </summary>
	Color skillLockColor = new Color(120f/255f, 120f/255f, 120f/255f, 1f);
	Color skillUnlockColor = new Color(255f/255f, 81f/255f, 0f/255f, 127f/255f);
	Color skillBGLockColor = new Color(0f/255f, 0f/255f, 0f/255f, 127f/255f);
	Color skillBGUnlockColor = new Color(255f/255f, 81f/255f, 0f/255f, 35f/255f);
	/// <summary>
	/// Awake this instance.
	/// 绑定数据
	/// </summary>
	void Awake ()
	{
		// Init is public and guarded, so another component may call it before Awake runs without
		// the listeners being added twice.
		Init();
	}
	bool isAwake;	//控制Awake函数只调用一次
	public void Init ()
	{
		// The flag makes every later call a no-op, keeping UIEventListener delegates and the
		// initial preGroup/preLight from being reassigned.
		if(!isAwake)
		{
			isAwake = true;
			// Assumes exactly five bar buttons; EquipBarBtnClick later tells them apart by their
			// object names "equipBar1" to "equipBar5".
			for(int i=0;i<5;i++)
			{
				// Every list shares the same four handlers; each handler finds its slot by
				// comparing the clicked object with the slots of the bar in selectEquipBar.
				UIEventListener.Get(equipBar[i]).onClick = EquipBarBtnClick;
			}
			for(int i=0;i<JQInfo.Length;i++)
			{
				UIEventListener.Get(JQInfo[i].buyBtn).onClick = BuyBtnClick;
				UIEventListener.Get(JQInfo[i].weapon).onClick = WeaponClick;
				UIEventListener.Get(JQInfo[i].weapon).onPress = weaponBtnPress;
				UIEventListener.Get(JQInfo[i].upgradeBtn).onClick = UpgradeBtnClick;
			}
			for(int i=0;i<HPInfo.Length;i++)
			{
				UIEventListener.Get(HPInfo[i].buyBtn).onClick = BuyBtnClick;
				UIEventListener.Get(HPInfo[i].weapon).onClick = WeaponClick;
				UIEventListener.Get(HPInfo[i].weapon).onPress = weaponBtnPress;
				UIEventListener.Get(HPInfo[i].upgradeBtn).onClick = UpgradeBtnClick;
			}
			for(int i=0;i<SDInfo.Length;i++)
			{
				UIEventListener.Get(SDInfo[i].buyBtn).onClick = BuyBtnClick;
				UIEventListener.Get(SDInfo[i].weapon).onClick = WeaponClick;
				UIEventListener.Get(SDInfo[i].weapon).onPress = weaponBtnPress;
				UIEventListener.Get(SDInfo[i].upgradeBtn).onClick = UpgradeBtnClick;
			}
			for(int i=0;i<DCPInfo.Length;i++)
			{
				UIEventListener.Get(DCPInfo[i].buyBtn).onClick = BuyBtnClick;
				UIEventListener.Get(DCPInfo[i].weapon).onClick = WeaponClick;
				UIEventListener.Get(DCPInfo[i].weapon).onPress = weaponBtnPress;
				UIEventListener.Get(DCPInfo[i].upgradeBtn).onClick = UpgradeBtnClick;
			}
			for(int i=0;i<FenceInfo.Length;i++)
			{
				UIEventListener.Get(FenceInfo[i].buyBtn).onClick = BuyBtnClick;
				UIEventListener.Get(FenceInfo[i].weapon).onClick = WeaponClick;
				UIEventListener.Get(FenceInfo[i].weapon).onPress = weaponBtnPress;
				UIEventListener.Get(FenceInfo[i].upgradeBtn).onClick = UpgradeBtnClick;
			}
			// Gold and diamond upgrade buttons share one handler, which tells them apart by
			// comparing the clicked object.
			UIEventListener.Get(weaponDetailInfo.goldUpgradeBtn).onClick = WeaponUpgradeBtnClick;
			UIEventListener.Get(weaponDetailInfo.diamondUpgradeBtn).onClick = WeaponUpgradeBtnClick;
			
			// Fence upgrades need separate handlers because fenceData carries an upgrade type
			// where 1 means diamond only, shown through diamondUpgradeBtn2.
			UIEventListener.Get(fenceDetailInfo.coinUpgradeBtn).onClick = FenceCoinUpgradeBtnClick;
			UIEventListener.Get(fenceDetailInfo.diamondUpgradeBtn).onClick = FenceDiamondUpgradeBtnClick;
			UIEventListener.Get(fenceDetailInfo.diamondUpgradeBtn2).onClick = FenceDiamondUpgradeBtnClick;
			
			// Starting values for the first EquipBarBtnClick and WeaponClick, which hide the
			// previous group and highlight before showing new ones.
			preGroup = JQGroup;
			preLight = JQInfo[0].selectLight;
			// Draws the five bar icons from the names already stored in GameData.
			EquipBarInit();
		}
	}
	/// <summary>
	/// Raises the enable event.
	/// 1、初始化武器数据
	/// 2、选中武器刷新
	/// 3、默认选装备菜单武器，根据公式刷新数据
	/// </summary>
	void OnEnable()
	{
		// weaponInit must run before the bar click, so states that reach their unlock level are
		// already 0 when the list is drawn, and before the guide's step, whose states its first run
		// would reset.
		weaponInit();
		// Tutorial step 34 forces the rifle bar back to the first JQ weapon: the previously
		// equipped item drops to state -1, JQ level 1 becomes equipped (state 2), and the second
		// JQ weapon becomes buyable (state 0) at level 1.
		if(newBieGuide.guideIsOpen&&newBieGuide.curProgress==34)
		{
			//武器换成lv1
			if(GameData.HasKey("equipBar1Name"))
			{
				// Runs only when bar 1 already has an entry, so a first launch has nothing to
				// demote.
				GameData.SetInt(GameData.GetString("equipBar1Name")+"State",-1);
				
			}
			// Name and ID are written together so later ID checks in the upgrade handlers match
			// the equipped weapon.
			GameData.SetString("equipBar1Name",JQName[0]);
			GameData.SetString("equipBar1ID","2001001");
			GameData.SetInt(JQName[0]+"State",2);
			GameData.SetInt(JQName[0]+"Level",1);
			
			GameData.SetInt(JQName[1]+"State",0);
			GameData.SetInt(JQName[1]+"Level",1);
		}
		
		// Calling the click handler directly reuses its redraw path and leaves bar 1 open with the
		// scroll reset each time the screen is enabled.
		EquipBarBtnClick(equipBar[0]);
	}
	/// <summary>
	/// Equips the bar init.初始化装备栏
	/// </summary>
	void EquipBarInit()
	{
		// With no bar-1 entry, bars 2 to 4 get empty names, which WeaponBuy treats as "nothing
		// equipped" and fills on the first purchase of that type.
		if(!GameData.HasKey("equipBar1Name"))//若果没有原始武器，添加方法在weaponInit方法里面
		{
			// Starts at 1 so the key written is equipBar2Name through equipBar4Name; bar 1 and bar
			// 5 are not touched here.
			for(int i = 1; i < 4; i ++)
			{
				GameData.SetString("equipBar"+(i+1)+"Name",string.Empty);
			}
		}
		//装备栏初始化时，重置武器皮肤
		for(int i=0;i<5;i++)
		{
			// The icon texture path is the equipped slot name, so renaming an entry in the name
			// arrays requires a texture with the same name.
			equipBarTexture[i].mainTexture = Resources.Load("texture_lhj/weaponEquip/"+GameData.GetString("equipBar"+(i+1)+"Name")) as Texture;
			equipBarTexture[i].gameObject.SetActive(true);
			equipBarBG[i].gameObject.SetActive(true);
			equipBarLock[i].SetActive(false);
		}
	}
	/// <summary>
	/// Weapons the init.武器数据初始化
	/// 1、[JQName[2]+"Level"]没有key 则为首次进入游戏 武器全部置为初始状态
	/// 修改装备方案：
	/// 由于策划添加了新武器，需要老版本用户升级一下武器
	/// 但是对于老版用户老武器没必要置1级，因此
	/// 采用新加武器如果有key的方法，没有的新增key为锁定状态，有key的武器则判断是否达到解锁等级（判断当前player等级）
	/// 2、获取武器最大等级(依据长度)
	/// 3、依据ID获得总表数据
	/// 4、若没有武器key 则为未购买，情况区分轻、重、防图片内容
	/// 防御无限级，因此直接修改XML，获取更直接
	/// </summary>
	void weaponInit()
	{
		// The third JQ level key acts as the marker for a first run; when it is missing every slot
		// from index 1 on is seeded at level 1 and state -1, while index 0 of each list is not
		// written here.
		if(!GameData.HasKey(JQName[2]+"Level"))
		{
			//这里要区分全部key和添加key的区别，方法重复
			//除了防守武器，其他武器长度为7，5
			for(int i=1;i<JQName.Length;i++)
			{
				// Level 1 plus state -1 means the slot stays hidden behind the lock until the
				// unlock pass below promotes it.
				GameData.SetInt(JQName[i]+"Level",1);
				GameData.SetInt(JQName[i]+"State",-1);
			}
			for(int i=1;i<HPName.Length;i++)
			{
				GameData.SetInt(HPName[i]+"Level",1);
				GameData.SetInt(HPName[i]+"State",-1);
			}
			for(int i=1;i<SDName.Length;i++)
			{
				GameData.SetInt(SDName[i]+"Level",1);
				GameData.SetInt(SDName[i]+"State",-1);
			}
			for(int i=1;i<DCPName.Length;i++)
			{
				GameData.SetInt(DCPName[i]+"Level",1);
				GameData.SetInt(DCPName[i]+"State",-1);
			}
			for(int i=1;i<FenceName.Length;i++)
			{
				GameData.SetInt(FenceName[i]+"Level",1);
				GameData.SetInt(FenceName[i]+"State",-1);
			}
		}
		
		// The player's level decides which locked slots become buyable in the loops that follow.
		int playerLevel = GameData.GetInt("PlayerLevel");
		Debug.Log("player   "+playerLevel);
		// Each list is checked independently; only slots still at -1 are reconsidered, so bought
		// or equipped items keep their state.
		for(int i=0;i<JQName.Length;i++)
		{
			// Slots at state -1 load their level-1 row (offset 15*i with no level term) because
			// the unlock level is read from that row.
			if(GameData.GetInt(JQName[i]+"State")==-1)
			{
				// Example: JQ slot 3 reads row 0 + 45 = 45; if PlayerLevel 10 meets that row's
				// unlock level, the state becomes 0 and the list shows a buy button.
				GetWeaponXMLData(EquipType.JQ,xmlStartNum[0]+(15*i));
				if(playerLevel>=weaponData.unLockLevel)
				{
					GameData.SetInt(JQName[i]+"State",0);
				}
			}
		}
		for(int i=0;i<HPName.Length;i++)
		{
			if(GameData.GetInt(HPName[i]+"State")==-1)
			{
				GetWeaponXMLData(EquipType.HP,xmlStartNum[3]+(15*i));
				if(playerLevel>=weaponData.unLockLevel)
				{
					GameData.SetInt(HPName[i]+"State",0);
				}
			}
		}
		for(int i=0;i<SDName.Length;i++)
		{
			if(GameData.GetInt(SDName[i]+"State")==-1)
			{
				GetWeaponXMLData(EquipType.SD,xmlStartNum[1]+(15*i));
				if(playerLevel>=weaponData.unLockLevel)
				{
					GameData.SetInt(SDName[i]+"State",0);
				}
			}
		}
		for(int i=0;i<DCPName.Length;i++)
		{
			if(GameData.GetInt(DCPName[i]+"State")==-1)
			{
				GetWeaponXMLData(EquipType.DCP,xmlStartNum[2]+(15*i));
				if(playerLevel>=weaponData.unLockLevel)
				{
					GameData.SetInt(DCPName[i]+"State",0);
				}
			}
		}
		// Fence rows live in a separate table starting at row 0, and the unlock check reads
		// fenceData because the Fence branch fills only that record.
		for(int i=0;i<FenceName.Length;i++)
		{
			if(GameData.GetInt(FenceName[i]+"State")==-1)
			{
				// Fence slot 2 reads fenceInfo row 30, its first-level row.
				GetWeaponXMLData(EquipType.Fence,0+(15*i));
				if(playerLevel>=fenceData.unLockLevel)
				{
					GameData.SetInt(FenceName[i]+"State",0);
				}
			}
		}
	}
	
	/// <summary>
	/// Gets the weapon XML data.获取XML中武器数据
	/// </summary>
	/// <param name="EType">E type.武器类型</param>
	/// <param name="rowIndex">rowIndex.武器ID(XML中对应子节点)</param>
	void GetWeaponXMLData(EquipType EType,int rowIndex)
	{
		// The asset is parsed on the first call only; XmlNode.SelectSingleNode returns null when
		// "root" is absent, and every later lookup then fails.
		if(weaponRoot==null)
		{
			TextAsset textAsset = Resources.Load("XmlData/weapon/weaponData") as TextAsset;
			XmlDocument docs = new XmlDocument();
			docs.LoadXml(textAsset.text);
			weaponRoot = docs.SelectSingleNode("root");
		}
		// Rows are addressed by plain child position, so the XML must keep 15 consecutive rows per
		// item, ordered by level, in the layout xmlStartNum assumes.
		XmlNode table = weaponRoot.SelectSingleNode("weaponInfo");
		// XmlNodeList.Item returns null for an index past the end, so an out-of-range level or
		// slot ends in a NullReferenceException on the next line.
		XmlNode row =table.ChildNodes.Item(rowIndex);
		//根据XML依次获取信息
		if(EType==EquipType.JQ||EType==EquipType.HP||EType==EquipType.SD||EType==EquipType.DCP)
		{
			// A missing attribute makes the indexer return null and the read throw; a non-numeric
			// value makes int.Parse or float.Parse throw, leaving weaponData partly updated.
			weaponData.ID = row.Attributes["ID"].InnerXml;
			weaponData.Name = row.Attributes["name"].InnerXml;
			weaponData.type = int.Parse(row.Attributes["type"].InnerXml);
			weaponData.attack = int.Parse(row.Attributes["attack"].InnerXml);
			// Floats are parsed with the invariant culture so a decimal point in the XML reads the
			// same whatever the device locale is.
			weaponData.attackFrequency = float.Parse(row.Attributes["attack_frequency"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.penetranceRate = float.Parse(row.Attributes["penetrance_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.critRate = float.Parse(row.Attributes["crit_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.splashRate = float.Parse(row.Attributes["splash_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.maxLevel = int.Parse(row.Attributes["maxlevel"].InnerXml);
			weaponData.upgradeType1 = int.Parse(row.Attributes["cost_type_1"].InnerXml);
			weaponData.goldUpgradeCost = int.Parse(row.Attributes["upgrade_cost_1"].InnerXml);
			weaponData.diamondUpgradeCost = int.Parse(row.Attributes["upgrade_cost_2"].InnerXml);
			weaponData.wHurtJc = float.Parse(row.Attributes["w_hurt_jc"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.powerAdd = float.Parse(row.Attributes["power_add"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.otherAddRate = float.Parse(row.Attributes["other_add_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.otherAdd = float.Parse(row.Attributes["other_add"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.MPower = float.Parse(row.Attributes["m_power"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.unLockLevel = int.Parse(row.Attributes["unclock_level"].InnerXml);
			weaponData.purchase_type = int.Parse(row.Attributes["purchase_type"].InnerXml);
			weaponData.purchase_cost = int.Parse(row.Attributes["purchase_cost"].InnerXml);
			weaponData.discount = float.Parse(row.Attributes["discount_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.shootCost = float.Parse(row.Attributes["shoot_cost"].InnerXml, CultureInfo.InvariantCulture);
			weaponData.unlockType = int.Parse(row.Attributes["Unlock_Type"].InnerXml);
			weaponData.unlockSkillName = row.Attributes["Skills_name"].InnerXml;
			weaponData.unlockSkillLevel=int.Parse(row.Attributes["Skills_Unlock_Rating"].InnerXml);
			weaponData.achievePercent = int.Parse(row.Attributes["Achievements_Percentage"].InnerXml);
			//技能信息在技能信息一节获取
		}else if(EType==EquipType.Fence)
		{
			// The Fence branch switches to the fenceInfo table, so the same rowIndex means a
			// different row than in the weapon branch.
			table = weaponRoot.SelectSingleNode("fenceInfo");
			row =table.ChildNodes.Item(rowIndex);
			fenceData.ID = row.Attributes["ID"].InnerXml;
			fenceData.Name = row.Attributes["name"].InnerXml;
			fenceData.maxLevel = int.Parse(row.Attributes["maxlevel"].InnerXml);
			fenceData.MHP = int.Parse(row.Attributes["m_hp"].InnerXml);
			fenceData.penetranceDef = float.Parse(row.Attributes["penetrance_def"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.critDef = float.Parse(row.Attributes["crit_def"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.splashDef = float.Parse(row.Attributes["splash_def"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.slowDef = float.Parse(row.Attributes["slow_def"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.frozenDef = float.Parse(row.Attributes["frozen_def"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.burnDef = float.Parse(row.Attributes["burn_def"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.dizzyDef = float.Parse(row.Attributes["dizzy_def"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.upgradeType = int.Parse(row.Attributes["upgrade_type"].InnerXml);
			fenceData.coinUpgradeCost = int.Parse(row.Attributes["upgrade_cost"].InnerXml);
			fenceData.diamondUpgradeCost = int.Parse(row.Attributes["upgrade_cost2"].InnerXml);
			fenceData.dodgeRate = float.Parse(row.Attributes["dodge_rate"].InnerXml, CultureInfo.InvariantCulture);
			fenceData.unLockLevel = int.Parse(row.Attributes["unclock_level"].InnerXml);
			fenceData.purchase_type = int.Parse(row.Attributes["purchase_type"].InnerXml);
			fenceData.purchase_cost = int.Parse(row.Attributes["purchase_cost"].InnerXml);
			fenceData.skillDes = row.Attributes["describe"].InnerXml;
		}
	}
	/// <summary>
	/// Gets the skill XML data.获取技能XML信息
	/// 1、根据类型查询，由于XML是分类型的
	/// </summary>
	/// <param name="firstRow">First skill row of the weapon.</param>
	void GetSkillXMLData(EquipType EType,int firstRow)
	{
		// Uses weaponRoot without loading it, so a weapon row must already have been read in this
		// session.
		XmlNode table = weaponRoot.SelectSingleNode("passivitySkillInfo");
		XmlNode row =null;
		//根据XML将数据组存到skill组
		if(EType==EquipType.JQ||EType==EquipType.HP||EType==EquipType.SD||EType==EquipType.DCP)
		{
			// Fills skill[0..3] from four consecutive rows starting at firstRow; for the Fence
			// type nothing is read and skill keeps its old contents.
			for(int i=0;i<4;i++)
			{
				row = table.ChildNodes.Item(firstRow+i);
				// Only the description text is taken from each skill row.
				weaponData.skill[i] = row.Attributes["describe"].InnerXml;
			}
		}
	}
	/// <summary>
	/// Raises the button click event.
	/// 配置栏按钮点击后刷新天兵界面数据
	/// </summary>
	/// <param name="obj">Object.</param>
	void EquipBarBtnClick (GameObject obj)
	{
		// Plays for any click, even if the name matches no bar.
		AudioManager.PlaySoundName("Z1_Bnt_com_02");
		// Bars are identified by GameObject name, so renaming a bar object in the scene makes its
		// click do nothing beyond the sound and scroll reset.
		if(obj.name.Equals("equipBar1"))
		{
			// Uses the old selectEquipBar to switch off its light before the new bar number is
			// stored.
			equipBarLight[selectEquipBar-1].SetActive(false);
			preGroup.SetActive(false);
			JQGroup.SetActive(true);
			equipBarLight[0].SetActive(true);
			selectEquipBar=1;
			preGroup = JQGroup;
			WeaponEquipReset(JQName,JQInfo,EquipType.JQ);
		}else if(obj.name.Equals("equipBar2"))
		{
			equipBarLight[selectEquipBar-1].SetActive(false);
			preGroup.SetActive(false);
			SDGroup.SetActive(true);
			equipBarLight[1].SetActive(true);
			selectEquipBar=2;
			preGroup = SDGroup;
			WeaponEquipReset(SDName,SDInfo,EquipType.SD);
		}else if(obj.name.Equals("equipBar3"))
		{
			equipBarLight[selectEquipBar-1].SetActive(false);
			preGroup.SetActive(false);
			DCPGroup.SetActive(true);
			equipBarLight[2].SetActive(true);
			selectEquipBar=3;
			preGroup = DCPGroup;
			WeaponEquipReset(DCPName,DCPInfo,EquipType.DCP);
		}else if(obj.name.Equals("equipBar4"))
		{
			equipBarLight[selectEquipBar-1].SetActive(false);
			preGroup.SetActive(false);
			HPGroup.SetActive(true);
			equipBarLight[3].SetActive(true);
			selectEquipBar=4;
			preGroup = HPGroup;
			WeaponEquipReset(HPName,HPInfo,EquipType.HP);
		}else if(obj.name.Equals("equipBar5"))
		{
			equipBarLight[selectEquipBar-1].SetActive(false);
			preGroup.SetActive(false);
			FenceGroup.SetActive(true);
			equipBarLight[4].SetActive(true);
			selectEquipBar=5;
			preGroup = FenceGroup;
			FenceEquipReset();
		}
		// Returns the list to its top whenever a bar is chosen.
		scrollBar.value=0;
	}
	/// <summary>
	/// Weapons the equip reset.根据ID刷新数据
	/// </summary>
	/// <param name="equipName">Equip name.</param>
	/// <param name="equipInfo">Equip info.</param>
	/// <param name="equipType">Equip type.</param>
	void WeaponEquipReset(string[] equipName,ArmoryData[] equipInfo,EquipType equipType)
	{
		// Loops over the scene slots, so each name array must have at least as many entries as its
		// ArmoryData array.
		for(int i=0;i<equipInfo.Length;i++)
		{
			// GameData returns the stored level; first-run seeding puts it at 1 so the row offset
			// below stays within the item's block.
			int level = GameData.GetInt(equipName[i]+"Level");
			//分别获取XML数据，情况1：XML要分类读取信息（类型为一链信息，直接读取会信息重复，计算行数为 该类型开始行数begin＋（15×X）
			GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+level-1);
			equipInfo[i].weaponName.text = weaponData.Name;
			// Purchase type 0 hides the diamond frame, 1 shows it; any other value leaves the
			// frame as it was.
			if(weaponData.purchase_type==0)
			{
				equipInfo[i].diamondFrame.SetActive(false);
			}else if(weaponData.purchase_type==1)
			{
				equipInfo[i].diamondFrame.SetActive(true);
			}
			int weaponStates = GameData.GetInt(equipName[i]+"State");
			// States -1 and 0 show an attack range from the current row to the row at offset 14,
			// the item's last level.
			if(weaponStates==-1)//未达到解锁等级
			{
				equipInfo[i].equipedMark.SetActive(false);
				equipInfo[i].buyBtn.SetActive(false);
				equipInfo[i].upgradeBtn.SetActive(false);
				equipInfo[i].lockObj.SetActive(true);
				equipInfo[i].lockObjDes.text = "Unlock at level "+weaponData.unLockLevel;
				equipInfo[i].levelInfo.SetActive(false);
				equipInfo[i].attackAbility.SetActive(false);
				equipInfo[i].attackTo.SetActive(true);
				equipInfo[i].attackCur.text = weaponData.attack.ToString();
				// After this call weaponData holds the offset-14 row, so nothing below in this
				// iteration reads the current-level row again.
				GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+14);
				equipInfo[i].attackMax.text = weaponData.attack.ToString();
			}else if(weaponStates==0)//达到解锁等级，但是未购买
			{
				equipInfo[i].equipedMark.SetActive(false);
				equipInfo[i].buyBtn.SetActive(true);
				if(weaponData.purchase_type==0)
				{
					equipInfo[i].buyBtnType.spriteName = "gold";
					// The cost turns red when it exceeds the stored balance; the buy itself still
					// goes through Money and may fail there.
					if(weaponData.purchase_cost>GameData.GetInt("gold"))
					{
						equipInfo[i].buyBtnCost.color = Color.red;
					}else{
						equipInfo[i].buyBtnCost.color = Color.white;
					}
				}else if(weaponData.purchase_type==1)
				{
					equipInfo[i].buyBtnType.spriteName = "diamond";
					if(weaponData.purchase_cost>GameData.GetInt("diamond"))
					{
						equipInfo[i].buyBtnCost.color = Color.red;
					}else{
						equipInfo[i].buyBtnCost.color = Color.white;
					}
				}
				equipInfo[i].buyBtnCost.text = weaponData.purchase_cost.ToString();
				equipInfo[i].upgradeBtn.SetActive(false);
				equipInfo[i].lockObj.SetActive(false);
				equipInfo[i].levelInfo.SetActive(false);
				equipInfo[i].attackAbility.SetActive(false);
				equipInfo[i].attackTo.SetActive(true);
				equipInfo[i].attackCur.text = weaponData.attack.ToString();
				GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+14);
				equipInfo[i].attackMax.text = weaponData.attack.ToString();
			}else if(weaponStates==1)//已购买未装备
			{
				equipInfo[i].equipedMark.SetActive(false);
				equipInfo[i].buyBtn.SetActive(false);
				equipInfo[i].upgradeBtn.SetActive(true);
				equipInfo[i].lockObj.SetActive(false);
				equipInfo[i].levelInfo.SetActive(true);
				equipInfo[i].attackAbility.SetActive(true);
				equipInfo[i].attackTo.SetActive(false);
				equipInfo[i].curLevelText.text = level.ToString();
				equipInfo[i].curAttackText.text = weaponData.attack.ToString();
			}else if(weaponStates==2)//已装备
			{
				equipInfo[i].equipedMark.SetActive(true);
				equipInfo[i].buyBtn.SetActive(false);
				equipInfo[i].upgradeBtn.SetActive(true);
				equipInfo[i].lockObj.SetActive(false);
				equipInfo[i].levelInfo.SetActive(true);
				equipInfo[i].attackAbility.SetActive(true);
				equipInfo[i].attackTo.SetActive(false);
				equipInfo[i].curLevelText.text = level.ToString();
				equipInfo[i].curAttackText.text = weaponData.attack.ToString();
			}
			// Level 15 is the last of the 15 rows per item, so the upgrade button becomes a "View"
			// button that opens the panel without an upgrade option.
			if(level==15)
			{
				equipInfo[i].upgradeBtnLabel.text = "View";
			}
		}
	}
	/// <summary>
	/// Fences the equip reset.
	/// </summary>
	void FenceEquipReset()
	{
		// Same flow as WeaponEquipReset but reading fenceInfo rows starting at 0, and showing MHP
		// where weapons show attack.
		for(int i=0;i<FenceInfo.Length;i++)
		{
			int level = GameData.GetInt(FenceName[i]+"Level");
			// Fence slot 1 at level 4 reads row 15 + 3 = 18.
			GetWeaponXMLData(EquipType.Fence,(15*i)+level-1);
			FenceInfo[i].weaponName.text = fenceData.Name;
			if(fenceData.purchase_type==0)
			{
				FenceInfo[i].diamondFrame.SetActive(false);
			}else if(fenceData.purchase_type==1)
			{
				FenceInfo[i].diamondFrame.SetActive(true);
			}
			int weaponStates = GameData.GetInt(FenceName[i]+"State");
			if(weaponStates==-1)
			{
				FenceInfo[i].equipedMark.SetActive(false);
				FenceInfo[i].buyBtn.SetActive(false);
				FenceInfo[i].upgradeBtn.SetActive(false);
				FenceInfo[i].lockObj.SetActive(true);
				FenceInfo[i].lockObjDes.text = "Unlock at level "+fenceData.unLockLevel;
				FenceInfo[i].levelInfo.SetActive(false);
				FenceInfo[i].attackAbility.SetActive(false);
				FenceInfo[i].attackTo.SetActive(true);
				FenceInfo[i].attackCur.text = fenceData.MHP.ToString();
				// Loads the fence's last row so the range shows current MHP up to the MHP at
				// offset 14.
				GetWeaponXMLData(EquipType.Fence,(15*i)+14);
				FenceInfo[i].attackMax.text = fenceData.MHP.ToString();
			}else if(weaponStates==0)
			{
				FenceInfo[i].equipedMark.SetActive(false);
				FenceInfo[i].buyBtn.SetActive(true);
				if(fenceData.purchase_type==0)
				{
					FenceInfo[i].buyBtnType.spriteName = "gold";
					if(fenceData.purchase_cost>GameData.GetInt("gold"))
					{
						FenceInfo[i].buyBtnCost.color = Color.red;
					}else{
						FenceInfo[i].buyBtnCost.color = Color.white;
					}
				}else if(fenceData.purchase_type==1)
				{
					FenceInfo[i].buyBtnType.spriteName = "diamond";
					if(fenceData.purchase_cost>GameData.GetInt("diamond"))
					{
						FenceInfo[i].buyBtnCost.color = Color.red;
					}else{
						FenceInfo[i].buyBtnCost.color = Color.white;
					}
				}
				FenceInfo[i].buyBtnCost.text = fenceData.purchase_cost.ToString();
				FenceInfo[i].upgradeBtn.SetActive(false);
				FenceInfo[i].lockObj.SetActive(false);
				FenceInfo[i].levelInfo.SetActive(false);
				FenceInfo[i].attackAbility.SetActive(false);
				FenceInfo[i].attackTo.SetActive(true);
				FenceInfo[i].attackCur.text = fenceData.MHP.ToString();
				GetWeaponXMLData(EquipType.Fence,(15*i)+14);
				FenceInfo[i].attackMax.text = fenceData.MHP.ToString();
			}else if(weaponStates==1)
			{
				FenceInfo[i].equipedMark.SetActive(false);
				FenceInfo[i].buyBtn.SetActive(false);
				FenceInfo[i].upgradeBtn.SetActive(true);
				FenceInfo[i].lockObj.SetActive(false);
				FenceInfo[i].levelInfo.SetActive(true);
				FenceInfo[i].attackAbility.SetActive(true);
				FenceInfo[i].attackTo.SetActive(false);
				FenceInfo[i].curLevelText.text = level.ToString();
				FenceInfo[i].curAttackText.text = fenceData.MHP.ToString();
			}else if(weaponStates==2)
			{
				FenceInfo[i].equipedMark.SetActive(true);
				FenceInfo[i].buyBtn.SetActive(false);
				FenceInfo[i].upgradeBtn.SetActive(true);
				FenceInfo[i].lockObj.SetActive(false);
				FenceInfo[i].levelInfo.SetActive(true);
				FenceInfo[i].attackAbility.SetActive(true);
				FenceInfo[i].attackTo.SetActive(false);
				FenceInfo[i].curLevelText.text = level.ToString();
				FenceInfo[i].curAttackText.text = fenceData.MHP.ToString();
			}
			if(level==15)
			{
				FenceInfo[i].upgradeBtnLabel.text = "View";
			}
		}
	}
	/// <summary>
	/// Buies the button click.武器购买，依据类型和按钮ID分类实现及关联
	/// </summary>
	/// <param name="obj">Object.</param>
	void BuyBtnClick (GameObject obj)
	{
		// These two locals serve only the fence branch; the weapon bars delegate the same steps to
		// WeaponBuy.
		int chargeResult = 0;//表示扣费成功或失败
		int itemIndex=-1;
		// Dispatch follows bar order: 1 JQ, 2 SD, 3 DCP, 4 HP, 5 Fence, matching the order used in
		// EquipBarBtnClick.
		if(selectEquipBar==1)
		{
			WeaponBuy(obj,JQName,JQInfo,EquipType.JQ);
		}else if(selectEquipBar==2)
		{
			WeaponBuy(obj,SDName,SDInfo,EquipType.SD);
		}else if(selectEquipBar==3)
		{
			WeaponBuy(obj,DCPName,DCPInfo,EquipType.DCP);
		}else if(selectEquipBar==4)
		{
			WeaponBuy(obj,HPName,HPInfo,EquipType.HP);
		}else if(selectEquipBar==5)
		{
			// Finds the fence slot whose buy button was clicked and loads its current-level row so
			// fenceData holds that fence's price.
			for(int i=0;i<FenceInfo.Length;i++)
			{
				if(FenceInfo[i].buyBtn == obj)
				{
					itemIndex = i;
					int level = GameData.GetInt(FenceName[i]+"Level");
					GetWeaponXMLData(EquipType.Fence,(15*i)+level-1);
					break;
				}
			}
			// If no buy button matched, fenceData still holds whatever was last loaded and itemIndex
			// stays -1, so a successful charge would then index FenceInfo with -1.
			if(fenceData.purchase_type==0)
				{
					// Type 0 charges gold; every other purchase type charges diamonds, and a
					// return value of 1 from Money marks a successful charge.
					chargeResult = Money.Instance.GoldAdd(-fenceData.purchase_cost);
				}else{
					chargeResult = Money.Instance.DiamondAdd(-fenceData.purchase_cost);
				}
			// On success the slot moves to state 1 and its card switches from the buy view to the
			// level/attack view without a full redraw.
			if(chargeResult==1)
			{
				AudioManager.PlaySoundName("Z1_buy_01");
				// The task ID is the fence ID's first five characters followed by "00"; "2001001"
				// would become "2001000".
				taskInterface.DepotBuyTask(fenceData.ID.Substring(0,5)+"00");
				taskInterface.DepotUpgrageTask(fenceData.ID.Substring(0,5)+"00",1);
				GameData.SetInt(FenceName[itemIndex]+"State",1);
				FenceInfo[itemIndex].buyBtn.SetActive(false);
				FenceInfo[itemIndex].upgradeBtn.SetActive(true);
				FenceInfo[itemIndex].levelInfo.SetActive(true);
				FenceInfo[itemIndex].attackAbility.SetActive(true);
				FenceInfo[itemIndex].attackTo.SetActive(false);
				FenceInfo[itemIndex].curLevelText.text = GameData.GetInt(FenceName[itemIndex]+"Level").ToString();
				FenceInfo[itemIndex].curAttackText.text = fenceData.MHP.ToString();
				// An empty bar-5 name means no fence is equipped, so the new purchase is equipped
				// at once and its icon shown.
				if(GameData.GetString("equipBar5Name").Equals(string.Empty))
				{
					GameData.SetString("equipBar5Name",FenceName[itemIndex]);
					GameData.SetInt(FenceName[itemIndex]+"State",2);
					FenceInfo[itemIndex].equipedMark.SetActive(true);
					GameData.SetString("equipBar5ID",fenceData.ID);
					
					equipBarLock[4].SetActive(false);
					equipBarTexture[4].mainTexture = Resources.Load("texture_lhj/weaponEquip/"+GameData.GetString("equipBar5Name")) as Texture;
					equipBarTexture[4].gameObject.SetActive(true);
					equipBarBG[4].SetActive(true);
				}
			}else{
				AudioManager.PlaySoundName("Z1_buy_02");
			}
		}
	}
	/// <summary>
	/// A slot click moves the selection highlight and, for bought items, makes that item the
	/// equipped one of the open bar.
	/// </summary>
	void WeaponClick(GameObject obj)
	{
		AudioManager.PlaySoundName("Z1_Bnt_com_02");
		if(selectEquipBar==1)
		{
			WeaponEquip(obj,JQName,JQInfo,EquipType.JQ);
		}else if(selectEquipBar==2)
		{
			WeaponEquip(obj,SDName,SDInfo,EquipType.SD);
		}else if(selectEquipBar==3)
		{
			WeaponEquip(obj,DCPName,DCPInfo,EquipType.DCP);
		}else if(selectEquipBar==4)
		{
			WeaponEquip(obj,HPName,HPInfo,EquipType.HP);
		}else if(selectEquipBar==5)
		{
			for(int i=0;i<FenceInfo.Length;i++)
			{
				if(FenceInfo[i].weapon == obj)
				{
					
					// The highlight moves even when the clicked fence is locked or not yet bought.
					preLight.SetActive(false);
					FenceInfo[i].selectLight.SetActive(true);
					preLight = FenceInfo[i].selectLight;
					
					int level = GameData.GetInt(FenceName[i]+"Level");
					GetWeaponXMLData(EquipType.Fence,(15*i)+level-1);
					// Equipping happens only for a fence other than the equipped one whose state
					// is above 0, meaning bought.
					if(!GameData.GetString("equipBar5Name").Equals(FenceName[i]) && GameData.GetInt(FenceName[i]+"State")>0)
					{
						// The swap runs inside the search for the currently equipped fence, so it
						// happens only when bar 5's stored name matches a slot in this list.
						for(int j=0;j<FenceInfo.Length;j++)
						{
							// The previous fence drops to state 1, the clicked one rises to 2, and
							// the bar icon and stored ID follow the new fence.
							if(FenceName[j].Equals(GameData.GetString("equipBar5Name")))
							{
								FenceInfo[j].equipedMark.SetActive(false);
								GameData.SetInt(FenceName[j]+"State",1);
								GameData.SetString("equipBar5Name",FenceName[i]);
								GameData.SetInt(FenceName[i]+"State",2);
								FenceInfo[i].equipedMark.SetActive(true);
								equipBarTexture[4].mainTexture = Resources.Load("texture_lhj/weaponEquip/"+GameData.GetString("equipBar5Name")) as Texture;
								GameData.SetString("equipBar5ID",fenceData.ID);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// 武器升级界面数据显示
	/// </summary>
	/// <param name="obj">Object.</param>
	void UpgradeBtnClick(GameObject obj)
	{
		AudioManager.PlaySoundName("Z1_Bnt_com_02");
		// Bars 1 to 4 share the weapon panel; bar 5 uses the fence panel, and each opens with a
		// scale tween.
		if(selectEquipBar<5)//前四个武器的界面
		{
			weaponDetail.SetActive(true);
			weaponDetailInfo.weaponDeatailScale.PlayForward();
		}else if(selectEquipBar==5)//第5个武器界面
		{
			fenceDetail.SetActive(true);
			fenceDetailInfo.fenceDeatailScale.PlayForward();
		}
		// Dispatches to WeaponUpgrade for weapon bars, which fills the panel and records the slot
		// for later upgrade clicks.
		if(selectEquipBar==1)
		{
			WeaponUpgrade(obj,JQName,JQInfo,EquipType.JQ);
		}else if(selectEquipBar==2)
		{
			WeaponUpgrade(obj,SDName,SDInfo,EquipType.SD);
		}else if(selectEquipBar==3)
		{
			WeaponUpgrade(obj,DCPName,DCPInfo,EquipType.DCP);
		}else if(selectEquipBar==4)
		{
			WeaponUpgrade(obj,HPName,HPInfo,EquipType.HP);
		}else if(selectEquipBar==5)
		{
			for(int i=0;i<FenceInfo.Length;i++)
			{
				if(FenceInfo[i].upgradeBtn == obj)
				{
					// The slot, name and index are remembered so FenceCoinUpgradeBtnClick and
					// FenceDiamondUpgradeBtnClick know which fence to raise.
					weaponEquipInfo = FenceInfo[i];
					selectWeaponName = FenceName[i];
					weaponIndex = i;
					int level = GameData.GetInt(FenceName[i]+"Level");
					GetWeaponXMLData(EquipType.Fence,(15*i)+level-1);
					fenceDetailInfo.fenceName.text = fenceData.Name;
					fenceDetailInfo.curLevel.text = level.ToString();
					fenceDetailInfo.curBlood.text = fenceData.MHP.ToString();
					fenceDetailInfo.fenceTexture.mainTexture = Resources.Load("texture_lhj/weapon/"+FenceName[i]) as Texture;//预设改成图片
					fenceDetailInfo.skillDes.text = fenceData.skillDes;
					
					// Below the maximum level the panel shows upgrade buttons; at the maximum it
					// shows the level-full mark instead.
					if(level<fenceData.maxLevel)
					{
						// Upgrade type 0 uses gold and type 2 uses tokens, both through the coin
						// button plus the diamond button; type 1 shows only the diamond-only
						// button.
						if(fenceData.upgradeType==0)
						{
							fenceDetailInfo.coinUpgradeSprite.spriteName = "gold";
							fenceDetailInfo.coinUpgradeBG.spriteName = "armoryUpgradeBtn2";
							if(fenceData.coinUpgradeCost>GameData.GetInt("gold"))
							{
								fenceDetailInfo.coinUpgradeText.color = Color.red;
							}else
							{
								fenceDetailInfo.coinUpgradeText.color = Color.white;
							}
							fenceDetailInfo.coinUpgradeBtn.SetActive(true);
							fenceDetailInfo.diamondUpgradeBtn.SetActive(true);
							fenceDetailInfo.diamondUpgradeBtn2.SetActive(false);
						}else if(fenceData.upgradeType==1)
						{
							fenceDetailInfo.coinUpgradeSprite.spriteName = "diamond";
							fenceDetailInfo.coinUpgradeBG.spriteName = "armoryUpgradeBtn2";
							if(fenceData.diamondUpgradeCost>GameData.GetInt("diamond"))
							{
								fenceDetailInfo.diamondUpgradeText2.color = Color.red;
							}else
							{
								fenceDetailInfo.diamondUpgradeText2.color = Color.white;
							}
							fenceDetailInfo.coinUpgradeBtn.SetActive(false);
							fenceDetailInfo.diamondUpgradeBtn.SetActive(false);
							fenceDetailInfo.diamondUpgradeBtn2.SetActive(true);
						}else if(fenceData.upgradeType==2)
						{
							fenceDetailInfo.coinUpgradeSprite.spriteName = "token";
							fenceDetailInfo.coinUpgradeBG.spriteName = "tokenBG";
							if(fenceData.coinUpgradeCost>GameData.GetInt("token"))
							{
								fenceDetailInfo.coinUpgradeText.color = Color.red;
							}else
							{
								fenceDetailInfo.coinUpgradeText.color = Color.white;
							}
							fenceDetailInfo.coinUpgradeBtn.SetActive(true);
							fenceDetailInfo.diamondUpgradeBtn.SetActive(true);
							fenceDetailInfo.diamondUpgradeBtn2.SetActive(false);
						}
						fenceDetailInfo.coinUpgradeText.text = fenceData.coinUpgradeCost.ToString();
						fenceDetailInfo.diamondUpgradeText.text =  fenceData.diamondUpgradeCost.ToString();
						fenceDetailInfo.diamondUpgradeText2.text =  fenceData.diamondUpgradeCost.ToString();
						// The regular diamond button's price is colored against the diamond
						// balance whatever the upgrade type is.
						if(fenceData.diamondUpgradeCost>GameData.GetInt("diamond"))
						{
							fenceDetailInfo.diamondUpgradeText.color = Color.red;
						}else{
							fenceDetailInfo.diamondUpgradeText.color = Color.white;
						}
						fenceDetailInfo.levelFull.SetActive(false);
					}else
					{
						fenceDetailInfo.coinUpgradeBtn.SetActive(false);
						fenceDetailInfo.diamondUpgradeBtn.SetActive(false);
						fenceDetailInfo.diamondUpgradeBtn2.SetActive(false);
						fenceDetailInfo.levelFull.SetActive(true);
					}
					weaponDetailInfo.skillDes[0].text = fenceData.skillDes;
					if(level<fenceData.maxLevel)
					{
						// Reads the next level's row first, then the last row, so nextBlood and
						// maxBlood take their values before fenceData is overwritten again.
						GetWeaponXMLData(EquipType.Fence,(15*i)+level);
						fenceDetailInfo.nextBlood.text =  fenceData.MHP.ToString();
						GetWeaponXMLData(EquipType.Fence,(15*i)+14);
						fenceDetailInfo.maxBlood.text =  fenceData.MHP.ToString();
					}else{
						fenceDetailInfo.nextBlood.text =  fenceData.MHP.ToString();
						fenceDetailInfo.maxBlood.text =  fenceData.MHP.ToString();
					}
					break;
				}
			}
		}

	}
	/// <summary>
	/// 武器装备操作
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="equipName">Equip name.</param>
	/// <param name="equipInfo">Equip info.</param>
	/// <param name="equipType">Equip type.</param>
	void WeaponEquip(GameObject obj,string[] equipName,ArmoryData[] equipInfo,EquipType equipType)
	{
		// Finds the clicked weapon among the open bar's slots; the swap rules match the fence
		// branch of WeaponClick.
		for(int i=0;i<equipInfo.Length;i++)
		{
			if(equipInfo[i].weapon == obj)
			{
				
				// The highlight moves for any clicked slot, bought or not.
				preLight.SetActive(false);
				equipInfo[i].selectLight.SetActive(true);
				preLight = equipInfo[i].selectLight;
				
				int level = GameData.GetInt(equipName[i]+"Level");
				GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+level-1);
				// Bar keys are built from the row's type, so the XML type of a weapon must equal
				// the number of the bar it is listed under.
				if(!GameData.GetString("equipBar"+weaponData.type+"Name").Equals(equipName[i]) && GameData.GetInt(equipName[i]+"State")>0)
				{
					// The swap only happens when the bar's current weapon is found in this list;
					// the previous weapon goes to state 1 and the clicked one to 2.
					for(int j=0;j<equipInfo.Length;j++)
					{
						if(equipName[j].Equals(GameData.GetString("equipBar"+weaponData.type+"Name")))
						{
							equipInfo[j].equipedMark.SetActive(false);
							GameData.SetInt(equipName[j]+"State",1);
							GameData.SetString("equipBar"+weaponData.type+"Name",equipName[i]);
							GameData.SetInt(equipName[i]+"State",2);
							equipInfo[i].equipedMark.SetActive(true);
							// The icon array is indexed by selectEquipBar while the key uses the
							// type, which agree under the rule above.
							equipBarTexture[selectEquipBar-1].mainTexture = Resources.Load("texture_lhj/weaponEquip/"+GameData.GetString("equipBar"+selectEquipBar+"Name")) as Texture;
							GameData.SetString("equipBar"+weaponData.type+"ID",weaponData.ID);
						}
					}
				}
			}
		}
		// Every slot click, equipping or not, advances the tutorial while it is still within its
		// base steps.
		if(newBieGuide.curProgress <= newBieGuide.baseGuideNum)
		{
			newBieGuide.INSTANCE.CurrentGuideComplete();
		}
	}
	/// <summary>
	/// 武器购买
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="equipName">Equip name.</param>
	/// <param name="equipInfo">Equip info.</param>
	/// <param name="equipType">Equip type.</param>
	void WeaponBuy(GameObject obj,string[] equipName,ArmoryData[] equipInfo,EquipType equipType)
	{
		int chargeResult = 0;//表示钱扣费成功或失败
		int itemIndex=-1;
		// Stops at the first matching buy button; weaponData then holds that slot's current-level
		// row with its price.
		for(int i=0;i<equipInfo.Length;i++)
		{
			if(equipInfo[i].buyBtn == obj)
			{
				itemIndex = i;
				int level = GameData.GetInt(equipName[i]+"Level");
				GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+level-1);
				break;
			}
		}
		// Purchase type 0 takes gold and any other type diamonds; Money returns 1 only when the
		// charge went through.
		if(weaponData.purchase_type==0)
		{
			chargeResult = Money.Instance.GoldAdd(-weaponData.purchase_cost);
		}else{
			chargeResult = Money.Instance.DiamondAdd(-weaponData.purchase_cost);
		}
		// On success the slot becomes bought (state 1) and its card switches to level and attack
		// without redrawing the list.
		if(chargeResult==1)
		{
			AudioManager.PlaySoundName("Z1_buy_01");
			// Task calls use the first five characters of the ID plus "00", and the upgrade task
			// reports level 1 for a fresh purchase.
			taskInterface.DepotBuyTask(weaponData.ID.Substring(0,5)+"00");
			taskInterface.DepotUpgrageTask(weaponData.ID.Substring(0,5)+"00",1);
			
			// Written before the auto-equip check so a purchase into an occupied bar ends at state
			// 1.
			GameData.SetInt(equipName[itemIndex]+"State",1);
			equipInfo[itemIndex].buyBtn.SetActive(false);
			equipInfo[itemIndex].upgradeBtn.SetActive(true);
			equipInfo[itemIndex].levelInfo.SetActive(true);
			equipInfo[itemIndex].attackAbility.SetActive(true);
			equipInfo[itemIndex].attackTo.SetActive(false);
			equipInfo[itemIndex].curLevelText.text = GameData.GetInt(equipName[itemIndex]+"Level").ToString();
			equipInfo[itemIndex].curAttackText.text = weaponData.attack.ToString();
			
			// An empty bar name means nothing of this type is equipped, so the purchase is
			// equipped immediately as state 2.
			if(GameData.GetString("equipBar"+weaponData.type+"Name").Equals(string.Empty))
			{
				GameData.SetString("equipBar"+weaponData.type+"Name",equipName[itemIndex]);
				GameData.SetInt(equipName[itemIndex]+"State",2);
				equipInfo[itemIndex].equipedMark.SetActive(true);
				GameData.SetString("equipBar"+weaponData.type+"ID",weaponData.ID);
				// Bar arrays are zero-based, so type 1 maps to index 0.
				equipBarLock[weaponData.type-1].SetActive(false);
				equipBarTexture[weaponData.type-1].mainTexture = Resources.Load("texture_lhj/weaponEquip/"+GameData.GetString("equipBar"+weaponData.type+"Name")) as Texture;
				equipBarTexture[weaponData.type-1].gameObject.SetActive(true);
				equipBarBG[weaponData.type-1].SetActive(true);
			}
		}else{
			AudioManager.PlaySoundName("Z1_buy_02");
		}
		// Buying, whether charged or not, advances the tutorial while it is within its base steps.
		if(newBieGuide.curProgress <= newBieGuide.baseGuideNum)
		{
			newBieGuide.INSTANCE.CurrentGuideComplete();
		}
	}
	//武器界面数据的赋值
	void WeaponUpgrade(GameObject obj,string[] equipName,ArmoryData[] equipInfo,EquipType equipType)
	{
		// Stays 0 when no slot matches, and the method then changes nothing apart from the
		// tutorial check at the end.
		int level = 0;
		for(int i=0;i<equipInfo.Length;i++)
		{
			if(equipInfo[i].upgradeBtn == obj)
			{
				// These three fields are what WeaponUpgradeBtnClick and WeaponDeatailReset use
				// later to rebuild the same row.
				weaponEquipInfo = equipInfo[i];
				weaponIndex = i;
				selectWeaponName = equipName[i];
				level = GameData.GetInt(equipName[i]+"Level");
				// Example: HP bar (start 105), slot 2 at level 5 reads 105 + 30 + 4 = 139.
				GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+level-1);
				weaponDetailInfo.typeSprite.spriteName = "weaponType"+weaponData.type+"Icon";
				weaponDetailInfo.weaponName.text = weaponData.Name;
				weaponDetailInfo.curLevel.text = level.ToString();
				weaponDetailInfo.curKillAbility.text = weaponData.attack.ToString();
				weaponDetailInfo.fireSpeed.text = weaponData.attackFrequency.ToString();
				weaponDetailInfo.power.text = weaponData.shootCost.ToString();
				weaponDetailInfo.weaponTexture.mainTexture = Resources.Load("texture_lhj/weapon/"+equipName[i]) as Texture;//预设改成图片
				
				// At the maximum level both upgrade buttons are hidden and the level-full mark is
				// shown.
				if(level<weaponData.maxLevel)
				{
					// The gold button pays in gold for type 0 and in tokens for type 2, changing
					// its icon and background; its price field is goldUpgradeCost either way.
					if(weaponData.upgradeType1==0)
					{
						weaponDetailInfo.goldUpgradeSprite.spriteName = "gold";
						weaponDetailInfo.goldUpgradeBG.spriteName = "armoryUpgradeBtn2";
						if(weaponData.goldUpgradeCost>GameData.GetInt("gold"))
						{
							weaponDetailInfo.goldUpgradeText.color = Color.red;
						}else
						{
							weaponDetailInfo.goldUpgradeText.color = Color.white;
						}

					}else if(weaponData.upgradeType1==2)
					{
						weaponDetailInfo.goldUpgradeSprite.spriteName = "token";
						weaponDetailInfo.goldUpgradeBG.spriteName = "tokenBG";
						if(weaponData.goldUpgradeCost>GameData.GetInt("token"))
						{
							weaponDetailInfo.goldUpgradeText.color = Color.red;
						}else
						{
							weaponDetailInfo.goldUpgradeText.color = Color.white;
						}
					}
					weaponDetailInfo.goldUpgradeText.text = weaponData.goldUpgradeCost.ToString();
					weaponDetailInfo.diamondUpgradeText.text =  weaponData.diamondUpgradeCost.ToString();
					if(weaponData.diamondUpgradeCost>GameData.GetInt("diamond"))
					{
						weaponDetailInfo.diamondUpgradeText.color = Color.red;
					}else{
						weaponDetailInfo.diamondUpgradeText.color = Color.white;
					}
					weaponDetailInfo.goldUpgradeBtn.SetActive(true);
					weaponDetailInfo.diamondUpgradeBtn.SetActive(true);
					
					weaponDetailInfo.levelFull.SetActive(false);
				}else
				{
					weaponDetailInfo.goldUpgradeBtn.SetActive(false);
					weaponDetailInfo.diamondUpgradeBtn.SetActive(false);
					weaponDetailInfo.levelFull.SetActive(true);
				}
				// Skill rows are addressed by type and slot: type 2, slot 1 starts at 28 + 4 = 32
				// and covers rows 32 to 35.
				GetSkillXMLData(equipType,xmlSkillStartNum[weaponData.type-1] + i*4);
				// Skill 0 is always shown; skills 1 to 3 appear once the level reaches the
				// matching unLock entry, otherwise they show the lock tint.
				for(int j=0;j<3;j++)
				{
					if(level < weaponData.unLock[j])
					{
						weaponDetailInfo.skillLock[j+1].SetActive(true);
						weaponDetailInfo.skillDes[j+1].gameObject.SetActive(false);
						weaponDetailInfo.skillBG[j+1].color = skillBGLockColor;
						weaponDetailInfo.skillSplit[j+1].color = skillLockColor;
					}else
					{
						weaponDetailInfo.skillLock[j+1].SetActive(false);
						weaponDetailInfo.skillDes[j+1].text = weaponData.skill[j+1];
						weaponDetailInfo.skillDes[j+1].gameObject.SetActive(true);
						weaponDetailInfo.skillBG[j+1].color = skillBGUnlockColor;
						weaponDetailInfo.skillSplit[j+1].color = skillUnlockColor;
					}
				}
				// Read after the loop because the skill texts in weaponData stay valid until the
				// next GetSkillXMLData call.
				weaponDetailInfo.skillDes[0].text = weaponData.skill[0];
				if(level<weaponData.maxLevel)
				{
					// The next-level attack comes from row +level, the maximum from row +14, each
					// read before the following load replaces weaponData.
					GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+level);
					weaponDetailInfo.nextKillAbility.text =  weaponData.attack.ToString();
					GetWeaponXMLData(equipType,xmlStartNum[selectEquipBar-1]+(15*i)+14);
					weaponDetailInfo.maxKillAbility.text =  weaponData.attack.ToString();
				}else{
					weaponDetailInfo.nextKillAbility.text =  weaponData.attack.ToString();
					weaponDetailInfo.maxKillAbility.text =  weaponData.attack.ToString();
				}
				break;
			}
		}
		// Tutorial step 37 waits 0.1 seconds before completing, whichever button opened the panel.
		if(newBieGuide.curProgress==37)
		{
			newBieGuide.INSTANCE.WaitComplete(0.1f);
		}
	}
	/// <summary>
	/// Closes whichever detail panel is active, checking the weapon panel first.
	/// </summary>
	public void DetailInfoClose()//界面关闭按钮调用的方法
	{
		AudioManager.PlaySoundName("Z1_Bnt_com_02");
		// activeInHierarchy is used so a panel under an inactive parent counts as closed.
		if(weaponDetail.activeInHierarchy)
		{
			weaponDetail.SetActive(false);
		}else if(fenceDetail.activeInHierarchy)
		{
			fenceDetail.SetActive(false);
		}
		if(newBieGuide.curProgress <= newBieGuide.baseGuideNum)
		{
			newBieGuide.INSTANCE.CurrentGuideComplete();
		}
	}
	/// <summary>
	/// Handles both gold and diamond upgrade buttons for the remembered weapon slot.
	/// </summary>
	void WeaponUpgradeBtnClick(GameObject obj)
	{
		// The row is reloaded from the remembered slot because the panel's earlier max-level read
		// left weaponData on another row; the JQ type only selects the weapon branch, which reads
		// all four weapon bars the same way.
		GetWeaponXMLData(EquipType.JQ,xmlStartNum[selectEquipBar-1]+(15*weaponIndex)+GameData.GetInt(selectWeaponName+"Level")-1);
		int chargeResult =0;
		// The gold button's currency depends on upgradeType1: 0 gold, 2 tokens; any other type
		// leaves chargeResult at 0 and plays the failure sound.
		if(obj == weaponDetailInfo.goldUpgradeBtn)
		{
			if(weaponData.upgradeType1==0)
			{
				chargeResult = Money.Instance.GoldAdd(-weaponData.goldUpgradeCost);
			}else if(weaponData.upgradeType1==2)
			{
				chargeResult = Money.Instance.tokenAdd(-weaponData.goldUpgradeCost);
			}
			// A result of 1 from Money means the currency was deducted, and only then is the level
			// raised.
			if(chargeResult==1)
			{
				AudioManager.PlaySoundName("Z1_weapon_up_01");
				// The level key is read again and raised by one, so the next reload lands on the
				// following row.
				GameData.SetInt(selectWeaponName+"Level",GameData.GetInt(selectWeaponName+"Level")+1);
				// The bar's stored ID is updated only when its first four characters match this
				// weapon's ID; the stored ID needs at least four characters or Substring throws.
				if(GameData.GetString("equipBar"+weaponData.type+"ID").Substring(0,4).Equals(weaponData.ID.Substring(0,4)))
				{
					// The new ID keeps the first five characters and adds one to the two-digit
					// number at characters 5 and 6: "2001001" becomes "2001002".
					GameData.SetString("equipBar"+weaponData.type+"ID",weaponData.ID.Substring(0,5)+(int.Parse(weaponData.ID.Substring(5,2))+1).ToString("D2"));
				}
				// Reports the raised level to the task system under the base ID ending in "00".
				taskInterface.DepotUpgrageTask(weaponData.ID.Substring(0,5)+"00",int.Parse(weaponData.ID.Substring(5,2))+1);
				WeaponUpgradeTween();
			}else{
				AudioManager.PlaySoundName("Z1_weapon_up_02");
			}
			
		}else if(obj == weaponDetailInfo.diamondUpgradeBtn)
		{
			// Diamond upgrades always pay diamondUpgradeCost regardless of upgradeType1.
			chargeResult = Money.Instance.DiamondAdd(-weaponData.diamondUpgradeCost);
			if(chargeResult==1)
			{
				AudioManager.PlaySoundName("Z1_weapon_up_01");
				GameData.SetInt(selectWeaponName+"Level",GameData.GetInt(selectWeaponName+"Level")+1);
				if(GameData.GetString("equipBar"+weaponData.type+"ID").Substring(0,4).Equals(weaponData.ID.Substring(0,4)))
				{
					GameData.SetString("equipBar"+weaponData.type+"ID",weaponData.ID.Substring(0,5)+(int.Parse(weaponData.ID.Substring(5,2))+1).ToString("D2"));
				}
				taskInterface.DepotUpgrageTask(weaponData.ID.Substring(0,5)+"00",int.Parse(weaponData.ID.Substring(5,2))+1);
				WeaponUpgradeTween();
			}else{
				AudioManager.PlaySoundName("Z1_weapon_up_02");
			}
		}
		// Refreshes the panel and the list slot after every click, charged or not.
		WeaponDeatailReset();
		// Tutorial steps 39 and 41 complete here because this handler is where that step's upgrade
		// click arrives.
		if(newBieGuide.curProgress==39 || newBieGuide.curProgress==41)//跳转5单元说明界面引导的执行
		{
			//跳转执行②的目的是为了能跳回天兵界面，只能放到这
			newBieGuide.INSTANCE.CurrentGuideComplete();
		}

	}
	/// <summary>
	/// Handles the coin-style fence button for upgrade types 0 (gold) and 2 (tokens); type 1 does
	/// nothing here, since FenceDeatailReset hides this button for that type.
	/// </summary>
	void FenceCoinUpgradeBtnClick(GameObject obj)
	{
		// Reloads the remembered fence's current row so the price and ID belong to that fence.
		GetWeaponXMLData(EquipType.Fence,(15*weaponIndex)+GameData.GetInt(selectWeaponName+"Level")-1);
		int chargeResult =0;
		// Both currencies follow the same steps: charge, raise the level, update the bar-5 ID if
		// its prefix matches, report the task, play the tween.
		if(fenceData.upgradeType==0)
		{
			chargeResult = Money.Instance.GoldAdd(-fenceData.coinUpgradeCost);
			if(chargeResult==1)
			{
				AudioManager.PlaySoundName("Z1_weapon_up_01");
				GameData.SetInt(selectWeaponName+"Level",GameData.GetInt(selectWeaponName+"Level")+1);
				// Example: equipBar5ID "2001001" against a matching fence ID becomes "2001002"
				// after a level-up.
				if(GameData.GetString("equipBar5ID").Substring(0,4).Equals(fenceData.ID.Substring(0,4)))
				{
					GameData.SetString("equipBar5ID",fenceData.ID.Substring(0,5)+(int.Parse(fenceData.ID.Substring(5,2))+1).ToString("D2"));
				}
				taskInterface.DepotUpgrageTask(fenceData.ID.Substring(0,5)+"00",int.Parse(fenceData.ID.Substring(5,2))+1);
				FenceUpgradeTween();
			}else{
				AudioManager.PlaySoundName("Z1_weapon_up_02");
			}
		}else if(fenceData.upgradeType==2)
		{
			// Tokens are charged through tokenAdd using the same coinUpgradeCost field as gold.
			chargeResult = Money.Instance.tokenAdd(-fenceData.coinUpgradeCost);
			if(chargeResult==1)
			{
				AudioManager.PlaySoundName("Z1_weapon_up_01");
				GameData.SetInt(selectWeaponName+"Level",GameData.GetInt(selectWeaponName+"Level")+1);
				if(GameData.GetString("equipBar5ID").Substring(0,4).Equals(fenceData.ID.Substring(0,4)))
				{
					GameData.SetString("equipBar5ID",fenceData.ID.Substring(0,5)+(int.Parse(fenceData.ID.Substring(5,2))+1).ToString("D2"));
				}
				taskInterface.DepotUpgrageTask(fenceData.ID.Substring(0,5)+"00",int.Parse(fenceData.ID.Substring(5,2))+1);
				FenceUpgradeTween();
			}else{
				AudioManager.PlaySoundName("Z1_weapon_up_02");
			}
		}
		// Redraws the panel and the list slot from the new or unchanged level.
		FenceDeatailReset();
	}
	/// <summary>
	/// Shared by diamondUpgradeBtn and diamondUpgradeBtn2, so both pay diamondUpgradeCost.
	/// </summary>
	void FenceDiamondUpgradeBtnClick(GameObject obj)
	{
		// The row depends on the level stored now, so a repeated click after a level-up charges
		// the next level's price.
		GetWeaponXMLData(EquipType.Fence,(15*weaponIndex)+GameData.GetInt(selectWeaponName+"Level")-1);
		int chargeResult =0;
		// The charge is attempted without first checking maxLevel; at the maximum level both
		// diamond buttons are hidden by the detail reset.
		chargeResult = Money.Instance.DiamondAdd(-fenceData.diamondUpgradeCost);
		if(chargeResult==1)
		{
			AudioManager.PlaySoundName("Z1_weapon_up_01");
			GameData.SetInt(selectWeaponName+"Level",GameData.GetInt(selectWeaponName+"Level")+1);
			if(GameData.GetString("equipBar5ID").Substring(0,4).Equals(fenceData.ID.Substring(0,4)))
			{
				GameData.SetString("equipBar5ID",fenceData.ID.Substring(0,5)+(int.Parse(fenceData.ID.Substring(5,2))+1).ToString("D2"));
			}
			taskInterface.DepotUpgrageTask(fenceData.ID.Substring(0,5)+"00",int.Parse(fenceData.ID.Substring(5,2))+1);
			FenceUpgradeTween();
		}else{
			AudioManager.PlaySoundName("Z1_weapon_up_02");
		}
		FenceDeatailReset();
	}
	/// <summary>
	/// Rebuilds the weapon panel and its list slot from the remembered slot after an upgrade
	/// attempt.
	/// </summary>
	void WeaponDeatailReset()
	{
		// Level is read fresh, so after a successful upgrade the rows below belong to the new
		// level.
		int level = GameData.GetInt(selectWeaponName+"Level");
		// Same row rule as WeaponUpgrade: start + 15*weaponIndex + level - 1.
		GetWeaponXMLData(EquipType.JQ,xmlStartNum[selectEquipBar-1]+(15*weaponIndex)+level-1);
		weaponDetailInfo.typeSprite.spriteName = "weaponType"+weaponData.type+"Icon";
		weaponDetailInfo.weaponName.text = weaponData.Name;
		weaponDetailInfo.curLevel.text = level.ToString();
		weaponDetailInfo.curKillAbility.text = weaponData.attack.ToString();
		weaponDetailInfo.fireSpeed.text = weaponData.attackFrequency.ToString();
		weaponDetailInfo.power.text = weaponData.shootCost.ToString();
		weaponDetailInfo.weaponTexture.mainTexture = Resources.Load("texture_lhj/weapon/"+selectWeaponName) as Texture;//预设改成图片
		if(level<weaponData.maxLevel)
		{
			if(weaponData.upgradeType1==0)
			{
				weaponDetailInfo.goldUpgradeSprite.spriteName = "gold";
				weaponDetailInfo.goldUpgradeBG.spriteName = "armoryUpgradeBtn2";
				if(weaponData.goldUpgradeCost>GameData.GetInt("gold"))
				{
					weaponDetailInfo.goldUpgradeText.color = Color.red;
				}else
				{
					weaponDetailInfo.goldUpgradeText.color = Color.white;
				}
			}else if(weaponData.upgradeType1==2)
			{
				weaponDetailInfo.goldUpgradeSprite.spriteName = "token";
				weaponDetailInfo.goldUpgradeBG.spriteName = "tokenBG";
				if(weaponData.goldUpgradeCost>GameData.GetInt("token"))
				{
					weaponDetailInfo.goldUpgradeText.color = Color.red;
				}else
				{
					weaponDetailInfo.goldUpgradeText.color = Color.white;
				}
			}
			weaponDetailInfo.goldUpgradeText.text = weaponData.goldUpgradeCost.ToString();
			weaponDetailInfo.diamondUpgradeText.text =  weaponData.diamondUpgradeCost.ToString();
			if(weaponData.diamondUpgradeCost>GameData.GetInt("diamond"))
			{
				weaponDetailInfo.diamondUpgradeText.color = Color.red;
			}else{
				weaponDetailInfo.diamondUpgradeText.color = Color.white;
			}
			weaponDetailInfo.goldUpgradeBtn.SetActive(true);
			weaponDetailInfo.diamondUpgradeBtn.SetActive(true);
			weaponDetailInfo.levelFull.SetActive(false);
		}else
		{
			weaponDetailInfo.goldUpgradeBtn.SetActive(false);
			weaponDetailInfo.diamondUpgradeBtn.SetActive(false);
			weaponDetailInfo.levelFull.SetActive(true);
		}
		// Skill lock state follows the new level, so a level-up can reveal a skill row right away.
		for(int j=0;j<3;j++)
		{
			if(level < weaponData.unLock[j])
			{
				weaponDetailInfo.skillLock[j+1].SetActive(true);
				weaponDetailInfo.skillDes[j+1].gameObject.SetActive(false);
				weaponDetailInfo.skillBG[j+1].color = skillBGLockColor;
				weaponDetailInfo.skillSplit[j+1].color = skillLockColor;
			}else
			{
				weaponDetailInfo.skillLock[j+1].SetActive(false);
				// Skill texts are loaded only when a skill is unlocked; otherwise skill[0] below
				// keeps the texts loaded for this weapon by WeaponUpgrade.
				GetSkillXMLData(EquipType.JQ,xmlSkillStartNum[weaponData.type-1] + weaponIndex*4);
				weaponDetailInfo.skillDes[j+1].text = weaponData.skill[j+1];
				weaponDetailInfo.skillDes[j+1].gameObject.SetActive(true);
				weaponDetailInfo.skillBG[j+1].color = skillBGUnlockColor;
				weaponDetailInfo.skillSplit[j+1].color = skillUnlockColor;
			}
		}
		// Skill 0 has no lock and is written every time.
		weaponDetailInfo.skillDes[0].text = weaponData.skill[0];
		// The list slot is updated while weaponData still holds the current row, before the
		// next-level row replaces it.
		if(level<weaponData.maxLevel)
		{
			// weaponEquipInfo is the slot set by WeaponUpgrade; without a prior UpgradeBtnClick it
			// has not been set.
			weaponEquipInfo.curAttackText.text = weaponData.attack.ToString();
			weaponEquipInfo.curLevelText.text = level.ToString();
			// Below the maximum only the next value is refreshed; the maximum was shown when the
			// panel opened and does not change.
			GetWeaponXMLData(EquipType.JQ,xmlStartNum[selectEquipBar-1]+(15*weaponIndex)+level);
			weaponDetailInfo.nextKillAbility.text =  weaponData.attack.ToString();
		}else{
			weaponDetailInfo.nextKillAbility.text =  weaponData.attack.ToString();
			weaponDetailInfo.maxKillAbility.text =  weaponData.attack.ToString();
			weaponEquipInfo.curAttackText.text = weaponData.attack.ToString();
			weaponEquipInfo.curLevelText.text = level.ToString();
			// At the maximum level the list button switches to "View", matching the level-15 check
			// in WeaponEquipReset.
			weaponEquipInfo.upgradeBtnLabel.text = "View";
		}
	}
	/// <summary>
	/// Fence counterpart of WeaponDeatailReset, indexing FenceName by the remembered weaponIndex.
	/// </summary>
	void FenceDeatailReset()
	{
		// FenceName[weaponIndex] is the same key as selectWeaponName because both are set together
		// in UpgradeBtnClick.
		int level = GameData.GetInt(FenceName[weaponIndex]+"Level");
		GetWeaponXMLData(EquipType.Fence,(15*weaponIndex)+level-1);
		fenceDetailInfo.fenceName.text = fenceData.Name;
		fenceDetailInfo.curLevel.text = level.ToString();
		fenceDetailInfo.curBlood.text =  fenceData.MHP.ToString();
		fenceDetailInfo.fenceTexture.mainTexture = Resources.Load("texture_lhj/weapon/"+FenceName[weaponIndex]) as Texture;//预设改成图片
		if(level<fenceData.maxLevel)
		{
			if(fenceData.upgradeType==0)
			{
				fenceDetailInfo.coinUpgradeSprite.spriteName = "gold";
				fenceDetailInfo.coinUpgradeBG.spriteName = "armoryUpgradeBtn2";
				if(fenceData.coinUpgradeCost>GameData.GetInt("gold"))
				{
					fenceDetailInfo.coinUpgradeText.color = Color.red;
				}else
				{
					fenceDetailInfo.coinUpgradeText.color = Color.white;
				}
				fenceDetailInfo.coinUpgradeBtn.SetActive(true);
				fenceDetailInfo.diamondUpgradeBtn.SetActive(true);
				fenceDetailInfo.diamondUpgradeBtn2.SetActive(false);
			}else if(fenceData.upgradeType==1)
			{
				fenceDetailInfo.coinUpgradeSprite.spriteName = "diamond";
				fenceDetailInfo.coinUpgradeBG.spriteName = "armoryUpgradeBtn2";
				if(fenceData.diamondUpgradeCost>GameData.GetInt("diamond"))
				{
					fenceDetailInfo.diamondUpgradeText2.color = Color.red;
				}else
				{
					fenceDetailInfo.diamondUpgradeText2.color = Color.white;
				}
				fenceDetailInfo.coinUpgradeBtn.SetActive(false);
				fenceDetailInfo.diamondUpgradeBtn.SetActive(false);
				fenceDetailInfo.diamondUpgradeBtn2.SetActive(true);
			}else if(fenceData.upgradeType==2)
			{
				fenceDetailInfo.coinUpgradeSprite.spriteName = "token";
				fenceDetailInfo.coinUpgradeBG.spriteName = "tokenBG";
				if(fenceData.coinUpgradeCost>GameData.GetInt("token"))
				{
					fenceDetailInfo.coinUpgradeText.color = Color.red;
				}else
				{
					fenceDetailInfo.coinUpgradeText.color = Color.white;
				}
				fenceDetailInfo.coinUpgradeBtn.SetActive(true);
				fenceDetailInfo.diamondUpgradeBtn.SetActive(true);
				fenceDetailInfo.diamondUpgradeBtn2.SetActive(false);
			}
			fenceDetailInfo.coinUpgradeText.text = fenceData.coinUpgradeCost.ToString();
			fenceDetailInfo.diamondUpgradeText.text =  fenceData.diamondUpgradeCost.ToString();
			fenceDetailInfo.diamondUpgradeText2.text =  fenceData.diamondUpgradeCost.ToString();
			if(fenceData.diamondUpgradeCost>GameData.GetInt("diamond"))
			{
				fenceDetailInfo.diamondUpgradeText.color = Color.red;
			}else{
				fenceDetailInfo.diamondUpgradeText.color = Color.white;
			}
			fenceDetailInfo.levelFull.SetActive(false);
		}else
		{
			fenceDetailInfo.coinUpgradeBtn.SetActive(false);
			fenceDetailInfo.diamondUpgradeBtn.SetActive(false);
			fenceDetailInfo.diamondUpgradeBtn2.SetActive(false);
			fenceDetailInfo.levelFull.SetActive(true);
		}
		weaponDetailInfo.skillDes[0].text = fenceData.skillDes;
		// Updates the list slot first, then reads the next-level row for nextBlood; maxBlood keeps
		// the value shown when the panel opened.
		if(level<fenceData.maxLevel)
		{
			weaponEquipInfo.curLevelText.text = level.ToString();
			weaponEquipInfo.curAttackText.text = fenceData.MHP.ToString();
			GetWeaponXMLData(EquipType.Fence,(15*weaponIndex)+level);
			fenceDetailInfo.nextBlood.text =  fenceData.MHP.ToString();
		}else{
			weaponEquipInfo.curLevelText.text = level.ToString();
			weaponEquipInfo.curAttackText.text = fenceData.MHP.ToString();
			fenceDetailInfo.nextBlood.text =  fenceData.MHP.ToString();
			fenceDetailInfo.maxBlood.text =  fenceData.MHP.ToString();
			weaponEquipInfo.upgradeBtnLabel.text = "View";
		}
	}
	/// <summary>
	/// True while a slot is held down; tweenScroll checks it so a fade does not start during a new
	/// press.
	/// </summary>
	bool weaponPress;
	/// <summary>
	/// Pressing a slot shows the scrollbar at full alpha; releasing starts its fade-out.
	/// </summary>
	void weaponBtnPress (GameObject obj,bool isPress)
	{
		weaponPress = isPress;
		// On release the fade is started through a coroutine, which waits the given delay before
		// checking the press state.
		if(!weaponPress)
		{
			StartCoroutine(tweenScroll(0));
		}else{
			// Disabling the tween stops a fade in progress, and the alpha is set to 1 so the bar
			// is visible at once.
			scrollBar.GetComponent<TweenAlpha>().enabled = false;
			scrollBar.GetComponent<UIWidget>().alpha = 1f;
		}
	}
	IEnumerator tweenScroll (float t)
	{
		// With t = 0 this still waits until the next frame before the check below.
		yield return new WaitForSeconds(t);
		// A press that began during the wait cancels this fade.
		if(!weaponPress)
		{
			// Resetting before playing restarts the fade from the beginning of the tween each
			// time.
			scrollBar.GetComponent<TweenAlpha>().ResetToBeginning();
			scrollBar.GetComponent<TweenAlpha>().PlayForward();
		}
	}
	/// <summary>
	/// Places one randomly chosen owned-weapon model at its display position, hiding the previous
	/// one.
	/// </summary>
	public void WeaponViewInit()
	{
		// Random.Range with integer bounds excludes the upper bound, so the index is 0 to 3 for
		// four names.
		int shownIndex = UnityEngine.Random.Range(0,ownWeapon.Length);
		if(preWeaponIndex != shownIndex)
		{
			// The previous model is hidden by moving it to y = 1000, so it stays in ownWeaponObj
			// for reuse.
			if(preWeaponIndex != -1)
			{
				// Only runs when a different index was chosen, so picking the same model again
				// leaves it in place.
				ownWeaponObj[preWeaponIndex].transform.position = new Vector3(0,1000,0);
			}
			preWeaponIndex = shownIndex;
		}
		// Models are created once per index and reused on later calls.
		if(ownWeaponObj[shownIndex] == null)
		{
			ownWeaponObj[shownIndex] = Instantiate(Resources.Load("Prefabs_Weapons/"+ownWeapon[shownIndex])) as GameObject;
			// The Weapon and AnimationSpeedControl components are removed so the model is only
			// displayed; Unity's Destroy takes effect at the end of the frame.
			Destroy(ownWeaponObj[shownIndex].GetComponent<Weapon>());
			Destroy(ownWeaponObj[shownIndex].GetComponent<AnimationSpeedControl>());
			// The base model uses the prefab name plus "_dizhuo" and is parented at the model's
			// origin, so it moves with it.
			current_dizuo = Instantiate(Resources.Load("Prefabs_Weapons/"+ownWeapon[shownIndex]+"_dizhuo")) as GameObject;
			current_dizuo.transform.parent = ownWeaponObj[shownIndex].transform;
			current_dizuo.transform.localPosition = new Vector3(0,0,0);
			ownWeaponObj[shownIndex].transform.eulerAngles = new Vector3(0,0,0);
		}
		// Runs for new and reused models alike, bringing the chosen one back from its hidden
		// position.
		ownWeaponObj[shownIndex].transform.position = weaponPositin[shownIndex];
	}
	/// <summary>
	/// Restarts the level-up effects of the weapon panel; every tween is reset before any is played
	/// so all start together.
	/// </summary>
	void WeaponUpgradeTween()
	{
		// Assumes propertyTween2 is at least as long as propertyTween, since both are indexed by
		// the same loop.
		for(int i=0;i<weaponDetailInfo.propertyTween.Length;i++)
		{
			weaponDetailInfo.propertyTween[i].ResetToBeginning();
			weaponDetailInfo.propertyTween2[i].ResetToBeginning();
		}
		// levelUp is switched on so its tweens can play; UpTweenOver hides it again.
		weaponDetailInfo.levelUp1.ResetToBeginning();
		weaponDetailInfo.levelUp2.ResetToBeginning();
		weaponDetailInfo.levelUpFrame.ResetToBeginning();
		weaponDetailInfo.levelUp.SetActive(true);
		
		weaponDetailInfo.levelUp1.PlayForward();
		weaponDetailInfo.levelUp2.PlayForward();
		weaponDetailInfo.levelUpFrame.PlayForward();
		for(int i=0;i<weaponDetailInfo.propertyTween.Length;i++)
		{
			weaponDetailInfo.propertyTween[i].PlayForward();
			weaponDetailInfo.propertyTween2[i].PlayForward();
		}
	}
	/// <summary>
	/// Fence version of the level-up effect, without the property tweens the weapon panel has.
	/// </summary>
	void FenceUpgradeTween()
	{
		fenceDetailInfo.levelUp1.ResetToBeginning();
		fenceDetailInfo.levelUp2.ResetToBeginning();
		fenceDetailInfo.levelUpFrame.ResetToBeginning();
		fenceDetailInfo.levelUp.SetActive(true);
		
		fenceDetailInfo.levelUp1.PlayForward();
		fenceDetailInfo.levelUp2.PlayForward();
		fenceDetailInfo.levelUpFrame.PlayForward();
	}
	/// <summary>
	/// Hides the level-up overlays of both panels, whichever one played.
	/// </summary>
	public void UpTweenOver()
	{
		weaponDetailInfo.levelUp.SetActive(false);
		fenceDetailInfo.levelUp.SetActive(false);
	}
}
