/*
 * Equips the turret from saved game data. Awake marks the player's camp, loads the fence into the
 * attributes, then takes up equip bar 1. ChangeWeapon builds each bar's weapon and base once and
 * caches them, then copies the active weapon's stats into the shared attributes. GetRow loads the
 * weapon data XML once into a static root that every Player shares, and both the fence and the
 * weapons read their rows from it.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

/// <summary>
/// The player's turret: the weapons of equip bars 1-4 (one in use) and the fence of bar 5, each with the
/// data row of its saved ID from XmlData/weapon/weaponData.
/// </summary>
public class Player : Character
{
    /// <summary>
    /// True for a moment after a shot; monsters that wake on fire check it.
    /// </summary>
    public static bool isStartShoot;
    public Weapon weapon;
    public GameObject diZuo;
    public Defense defense = new Defense();
    public LayerMask inputLayer;
    public string a_heart = string.Empty;

    /// <summary>
    /// These are indexed by equip bar minus one (0-3) and filled the first time a bar is taken up.
    /// Hidden weapons stay alive here, so each one keeps its state between switches.
    /// </summary>
    private Weapon[] weapons = new Weapon[4];
    private GameObject[] diZuos = new GameObject[4];
    /// <summary>
    /// This is static, so the data file is parsed once and shared by all players. It stays null
    /// while the asset is missing, so every later call tries to load it again.
    /// </summary>
    private static XmlNode weaponRoot;

    protected override void Awake()
    {
        attributes.camp = Camp.PlayerCamp;
        attributes.effectMask = (int)Camp.EnemyCamp;
        // The fence's health and resistances go into the attributes before base.Awake runs.
        SetDefense();
        base.Awake();
        ChangeWeapon(0);
    }

    /// <summary>
    /// Takes up the weapon of equip bar index+1; an empty bar is ignored. A weapon keeps its energy
    /// while put away.
    /// </summary>
    public void ChangeWeapon(int index)
    {
        string weaponName = GameData.GetString("equipBar" + (index + 1) + "Name");
        // This check comes before anything is hidden, so switching to an empty bar leaves the
        // current weapon and base showing.
        if (weaponName == string.Empty)
        {
            return;
        }
        if (weapon)
        {
            weapon.gameObject.SetActive(false);
        }
        if (diZuo)
        {
            diZuo.SetActive(false);
        }
        // The first take-up of a bar creates the weapon and its "_dizhuo" base as children of the
        // turret. Later switches only reuse them.
        if (weapons[index] == null)
        {
            GameObject weaponObj = Instantiate(Resources.Load("Prefabs_Weapons/" + weaponName), transform.position, transform.rotation) as GameObject;
            weaponObj.transform.parent = transform;
            weapons[index] = weaponObj.GetComponent<Weapon>();
            diZuos[index] = Instantiate(Resources.Load("Prefabs_Weapons/" + weaponName + "_dizhuo"), transform.position, transform.rotation) as GameObject;
            diZuos[index].transform.parent = transform;

            XmlNode row = GetRow("weaponInfo", GameData.GetString("equipBar" + (index + 1) + "ID"));
            // With no row for the saved ID, the weapon keeps the values set on its prefab.
            if (row != null)
            {
                weapons[index].ID = row.Attributes["ID"].InnerXml;
                weapons[index].mName = row.Attributes["name"].InnerXml;
                weapons[index].damage = int.Parse(row.Attributes["attack"].InnerXml);
                weapons[index].shootRate = float.Parse(row.Attributes["attack_frequency"].InnerXml, CultureInfo.InvariantCulture);
                // shoot_cost and m_power are read as floats and cut toward zero, so "2.7" becomes
                // 2.
                weapons[index].shootCost = (int)float.Parse(row.Attributes["shoot_cost"].InnerXml, CultureInfo.InvariantCulture);
                weapons[index].critPro = float.Parse(row.Attributes["crit_rate"].InnerXml, CultureInfo.InvariantCulture);
                weapons[index].strikePro = float.Parse(row.Attributes["penetrance_rate"].InnerXml, CultureInfo.InvariantCulture);
                weapons[index].splashPro = float.Parse(row.Attributes["splash_rate"].InnerXml, CultureInfo.InvariantCulture);
                weapons[index].maxEnergy = (int)float.Parse(row.Attributes["m_power"].InnerXml, CultureInfo.InvariantCulture);
            }
        }
        weapon = weapons[index];
        diZuo = diZuos[index];
        weapon.gameObject.SetActive(true);
        diZuo.SetActive(true);
        // Init runs on every switch, not only when the weapon is first created.
        weapon.Init();

        // Every switch overwrites these attributes with the active weapon's values.
        attributes.damage = weapon.damage;
        attributes.attackSpeed = weapon.shootRate;
        attributes.strikePro = weapon.strikePro;
        attributes.splashPro = weapon.splashPro;
        attributes.maxEnergy = weapon.maxEnergy;
        critPro = weapon.critPro;
    }

    /// <summary>
    /// The fence's health is the player's health; its dodge rate is the chance to dodge a hit.
    /// </summary>
    void SetDefense()
    {
        defense.ID = GameData.GetString("equipBar5ID");
        XmlNode row = GetRow("fenceInfo", defense.ID);
        if (row != null)
        {
            defense.maxHealth = float.Parse(row.Attributes["m_hp"].InnerXml, CultureInfo.InvariantCulture);
            attributes.health = defense.maxHealth;
            attributes.missPro = float.Parse(row.Attributes["dodge_rate"].InnerXml, CultureInfo.InvariantCulture);
            attributes.rDizzyPro = float.Parse(row.Attributes["dizzy_def"].InnerXml, CultureInfo.InvariantCulture);
            attributes.rFrozenPro = float.Parse(row.Attributes["frozen_def"].InnerXml, CultureInfo.InvariantCulture);
            attributes.rColdPro = float.Parse(row.Attributes["slow_def"].InnerXml, CultureInfo.InvariantCulture);
            attributes.rCalcinationPro = float.Parse(row.Attributes["burn_def"].InnerXml, CultureInfo.InvariantCulture);
        }
        // Health starts full. Without a fence row, maxHealth keeps its existing value.
        defense.health = defense.maxHealth;
    }

    public void BloodAdd(int value)
    {
        // Health is capped at attributesImplementor.Health. For example, 90 plus 20 with a maximum
        // of 100 gives 100.
        attributes.currectHelth += value;
        if (attributes.currectHelth > attributesImplementor.Health)
        {
            attributes.currectHelth = attributesImplementor.Health;
        }
    }

    XmlNode GetRow(string table, string id)
    {
        if (weaponRoot == null)
        {
            TextAsset textAsset = Resources.Load("XmlData/weapon/weaponData") as TextAsset;
            if (textAsset == null)
            {
                // Nothing is cached here, so the next call tries to load the asset again.
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(textAsset.text);
            weaponRoot = doc.SelectSingleNode("root");
        }
        return weaponRoot.SelectSingleNode(table + "/*[@ID='" + id + "']");
    }
}
