/*
 * Loads one level's stats for the weapon equipped in a given bar, or for the fence in bar 5, from
 * an XML resource into this component's public fields. getData reads the equipped id and its level
 * from GameData, turns them into a row index with startNum, and passes it to getWeaponXMLData.
 * getWeaponXMLData parses the XML once into a static root node, then copies that row's attributes
 * into the fields, and for a weapon it also fills weaponSkill. Start must run before any call,
 * because the weapon branch writes into weaponSkill. Each call overwrites the fields, so they hold
 * only the latest item read.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

public class weaponDataInterface : MonoBehaviour {
	/// <summary>
	/// Set in Start, so Instance is null until a component has started and then points to the one
	/// that started last.
	/// </summary>
	private static weaponDataInterface mInstance;
	public static weaponDataInterface Instance {
		get {
			return mInstance;
		}
	}



	public enum equipType{weapon,fence}


	public string ID;//武器ID
	public string Name;//武器名字
	public int Type;//1格挡  232狙击枪  101空气炮  2出奇制胜  

	//武器参数
	public int Attack;//基础攻击
	public float AttackFrequency;//攻击频率
	public float PenetranceRate;//暴击率  (槽子是防弹率)
	public float CritRate;//破盾率     （槽子是暴击率）
	public float SplashRate;//溅射面积      （槽子是溅射面积）

	public int MaxLevel;//基础攻击力上限倍率
	public float WHurtJc;//武器当前伤害的  0.51伤害的关键数 （例如420本技能 伤害0.51 就可以发挥）
	public int PowerAdd;//每次调用的打印基础增长
	public float OtherAddRate;//除了伤害以外的加成万分比
	public int OtherAdd;//除了伤害以外的加成绝对值 （钓竿和暴风的）

	public int Power;
	public int MPower;//电量上限 （其他值读取本技能的 减cost）
	public string skillName;//技能名 例如：双击打标  连击  连击 爆杀 等
	public int shoot_cost;
	public float enrage_rate;//狂暴加成
	//栅栏参数

	public int HP;
	public int MHP;
	public float SlowRate;
	public float FrozenRate;
	public float BurnRate;
	public float DodgeRate;

	//武器技能属性

	public WeaponSkill weaponSkill;	

	public string[] skill = new string[4];

	public int[] unLock = new int[3];

	/// <summary>
	/// Start row of each item id's block, 15 rows per id, indexed by id-1, so only ids 1 to 14 have
	/// an entry. Example: id 3 at level 4 gives 4-1+30 = 33.
	/// </summary>
	int[] startNum = {0,15,30,45,60,75,90,105,120,135,150,165,180,195};

	// Use this for initialization
	void Start () {
		mInstance = this;
		weaponSkill = new WeaponSkill ();
	}

	/// <summary>
	/// Returns false, leaving every field as it was, when the slot holds id 0. The fence branch
	/// ignores weaponBarID and always reads equipBar5.
	/// </summary>
	public bool getData(equipType EType ,int weaponBarID){
		int weaponID = 0;
		int eLevel = 1;

		//武器
		if (EType == equipType.weapon) {
			weaponID = GameData.GetInt("equipBar" + weaponBarID);//武器槽对应的武器编号

			if(weaponID==0){ return false;}
			// Level 1 maps to the first row of the id's block, so a stored level of 0 would reach
			// into the previous id's rows.
			eLevel = GameData.GetInt("weapon" + weaponID + "Level");
			
			// weaponBarID goes along so the skill lookup can read the same equipBar key again.
			getWeaponXMLData(EType, eLevel-1+startNum[weaponID-1],weaponBarID);
		} else {//栅栏

			weaponID = GameData.GetInt("equipBar5");//栅栏槽对应的栅栏编号
			if(weaponID==0){ return false;}
			eLevel = GameData.GetInt("fence" + weaponID + "Level");
			
			getWeaponXMLData(EType, eLevel-1+startNum[weaponID-1],weaponBarID);
		}
		
		return true;
	}

	/// <summary>
	/// Static, so every instance shares one parsed document and the resource is loaded and parsed
	/// only on the first call.
	/// </summary>
	static System.Xml.XmlNode weaponRootNode=null;
	void getWeaponXMLData(equipType EType,int _level,int weaponBarID){
		
		if (weaponRootNode==null) {
			
			
			TextAsset textAsset = Resources.Load("XmlData/weapon/weaponData") as TextAsset;
			
			XmlDocument xmlDoc = new XmlDocument ();
			
			xmlDoc.LoadXml (textAsset.text);
			
			weaponRootNode = xmlDoc.SelectSingleNode ("root");
		}
		
		
		if (EType == equipType.weapon) {
			XmlNode node = weaponRootNode.SelectSingleNode("weaponInfo");
			// Rows are picked by position, so the order of children under weaponInfo sets which
			// row each id and level reads.
			XmlNode nodeTemp = node.ChildNodes.Item(_level);//1格挡  232狙击枪  101空气炮  2出奇制胜  
			
			ID = nodeTemp.Attributes["ID"].InnerXml;//ID不需要保存在json里
			Name = nodeTemp.Attributes["name"].InnerXml.ToString();//武器名字
			Type = int.Parse(nodeTemp.Attributes["type"].InnerXml);
			
			Attack = int.Parse(nodeTemp.Attributes["attack"].InnerXml);//基础攻击
			// InvariantCulture makes a '.' decimal point parse the same on every device locale.
			AttackFrequency = float.Parse(nodeTemp.Attributes["attack_frequency"].InnerXml, CultureInfo.InvariantCulture);//攻击频率
			PenetranceRate = float.Parse(nodeTemp.Attributes["penetrance_rate"].InnerXml, CultureInfo.InvariantCulture);//暴击率
			CritRate = float.Parse(nodeTemp.Attributes["crit_rate"].InnerXml, CultureInfo.InvariantCulture);//破盾率     （暴击率）
			SplashRate = float.Parse(nodeTemp.Attributes["splash_rate"].InnerXml, CultureInfo.InvariantCulture);//溅射面积      
			
			MaxLevel = int.Parse(nodeTemp.Attributes["maxlevel"].InnerXml);//基础攻击力上限倍率
			WHurtJc = float.Parse(nodeTemp.Attributes["w_hurt_jc"].InnerXml, CultureInfo.InvariantCulture);//武器当前伤害的  0.51伤害的关键数 （例如420本技能 伤害0.51 就可以发挥）
			PowerAdd = int.Parse(nodeTemp.Attributes["power_add"].InnerXml);//每次调用的打印基础增长
			OtherAddRate = float.Parse(nodeTemp.Attributes["other_add_rate"].InnerXml, CultureInfo.InvariantCulture);//除了伤害以外的加成万分比
			OtherAdd = int.Parse(nodeTemp.Attributes["other_add"].InnerXml);//除了伤害以外的加成绝对值 
			
			MPower = int.Parse(nodeTemp.Attributes["m_power"].InnerXml);//电量上限 （其他值读取本技能的 减cost）
			shoot_cost = int.Parse(nodeTemp.Attributes["shoot_cost"].InnerXml);
			enrage_rate = float.Parse(nodeTemp.Attributes["enrage_rate"].InnerXml, CultureInfo.InvariantCulture);//狂暴加成
			//技能

			//passivitySkillInfo

			XmlNode nodeS = weaponRootNode.SelectSingleNode("passivitySkillInfo");
			// The skill row depends only on the weapon id, not its level, at (id-1)*4, so each id
			// owns four rows and this reads the first. Example: id 3 gives row 8.
			XmlNode nodeTempS = nodeS.ChildNodes.Item((GameData.GetInt("equipBar" + weaponBarID)-1)*4);
			//天赋技能
			
			weaponSkill.ID = nodeTempS.Attributes["ID"].InnerXml;
			weaponSkill.mName = nodeTempS.Attributes["name"].InnerXml;
			weaponSkill.damageFactor = float.Parse (nodeTempS.Attributes ["w_skill_modules"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.range = float.Parse (nodeTempS.Attributes ["range"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.dizzyPro = float.Parse (nodeTempS.Attributes ["dizzy_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.dizzyTime = float.Parse (nodeTempS.Attributes ["dizzy_time"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.frozenPro = float.Parse (nodeTempS.Attributes ["frozen_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.frozenTime = float.Parse (nodeTempS.Attributes ["frozen_time"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.slowPro = float.Parse (nodeTempS.Attributes ["slow_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.slowTime = float.Parse (nodeTempS.Attributes ["slow_time"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.slowValue = float.Parse (nodeTempS.Attributes ["slow_value"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.burnPro = float.Parse (nodeTempS.Attributes ["burn_rate"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.burnTime = float.Parse (nodeTempS.Attributes ["burn_time"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.burnValue = float.Parse (nodeTempS.Attributes ["burn_value"].InnerXml, CultureInfo.InvariantCulture);
			weaponSkill.powerCost = int.Parse (nodeTempS.Attributes ["power_cost"].InnerXml);
			
			
			
			
		} else {//栅栏
			// Defence attributes go into the same PenetranceRate, CritRate and SplashRate fields
			// that a weapon uses for attack rates. Attack, the power fields and weaponSkill are
			// not written here and keep the values of the last weapon read.
			XmlNode node = weaponRootNode.SelectSingleNode("fenceInfo");
			XmlNode nodeTemp = node.ChildNodes.Item(_level);
			
			ID = nodeTemp.Attributes["ID"].InnerXml;//ID不需要保存在json里
			Name = nodeTemp.Attributes["name"].InnerXml.ToString();//武器名字
			Type = int.Parse(nodeTemp.Attributes["type"].InnerXml);
			
			MaxLevel = int.Parse(nodeTemp.Attributes["maxlevel"].InnerXml);//基础攻击力上限倍率
			// HP and MHP are both read from the file, so HP is whatever the row gives and is not
			// set to MHP here.
			HP=int.Parse(nodeTemp.Attributes["hp"].InnerXml);
			MHP=int.Parse(nodeTemp.Attributes["m_hp"].InnerXml);

			PenetranceRate = float.Parse(nodeTemp.Attributes["penetrance_def"].InnerXml, CultureInfo.InvariantCulture);//被击概率
			CritRate = float.Parse(nodeTemp.Attributes["crit_def"].InnerXml, CultureInfo.InvariantCulture);//暴击率
			SplashRate = float.Parse(nodeTemp.Attributes["splash_def"].InnerXml, CultureInfo.InvariantCulture);//溅射率
			SlowRate = float.Parse(nodeTemp.Attributes["slow_def"].InnerXml, CultureInfo.InvariantCulture);
			FrozenRate = float.Parse(nodeTemp.Attributes["frozen_def"].InnerXml, CultureInfo.InvariantCulture);
			BurnRate = float.Parse(nodeTemp.Attributes["burn_def"].InnerXml, CultureInfo.InvariantCulture);
			DodgeRate = float.Parse(nodeTemp.Attributes["dodge_rate"].InnerXml, CultureInfo.InvariantCulture);
		}
		
		
		
	}	
}
