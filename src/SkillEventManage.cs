using UnityEngine;
using System.Xml;
using System.Globalization;

/// <summary>
/// The skill page of the main menu. It keeps the records of the four base skills, read from
/// XmlData/skill/skillData at the level GameData holds for each (0, not learned yet, reads
/// level 1). The records are static, so the battle scenes use them after the scene change.
/// </summary>
public class SkillEventManage : MonoBehaviour
{
    public static SkillEventManage Instance;

    public static PlayerSkill baseFrostbite;   // 冰冻
    public static PlayerSkill baseInvincible;  // 无敌
    public static PlayerSkill baseNbomb;       // 核弹
    public static PlayerSkill baseLighting;    // 照明弹

    /// <summary>
    /// Loaded on first use as well, so a battle entered before the main menu (the guide's first
    /// stages) has the records too.
    /// </summary>
    static SkillEventManage()
    {
        LoadBaseSkill();
    }

    public void SkillInit()
    {
        Instance = this;
        ReFlashBaseSkill();
    }

    /// <summary>
    /// Re-reads the four records after their levels in GameData changed.
    /// </summary>
    public void ReFlashBaseSkill()
    {
        LoadBaseSkill();
    }

    static void LoadBaseSkill()
    {
        TextAsset textAsset = Resources.Load("XmlData/skill/skillData") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);
        XmlNode root = xmlDoc.SelectSingleNode("root");
        baseFrostbite = GetSkill(root, "Frostbite");
        baseInvincible = GetSkill(root, "Invincible");
        baseNbomb = GetSkill(root, "NBomb");
        baseLighting = GetSkill(root, "Lighting");
    }

    /// <summary>
    /// The skill's rows are its levels in order, under an element named as its GameData key.
    /// </summary>
    static PlayerSkill GetSkill(XmlNode root, string skillName)
    {
        int level = Mathf.Max(1, GameData.GetInt(skillName));
        XmlNode node = root.SelectSingleNode(skillName).ChildNodes.Item(level - 1);
        PlayerSkill skill = new PlayerSkill();
        skill.level = level;
        skill.id = int.Parse(node.Attributes["id"].InnerXml);
        skill.name = node.Attributes["name"].InnerXml;
        skill.c_skill_value = float.Parse(node.Attributes["c_skill_value"].InnerXml, CultureInfo.InvariantCulture);
        skill.c_skill_modules = float.Parse(node.Attributes["c_skill_modules"].InnerXml, CultureInfo.InvariantCulture);
        skill.cold_time = int.Parse(node.Attributes["cold_time"].InnerXml);
        skill.range = int.Parse(node.Attributes["range"].InnerXml);
        skill.dizzy_rate = float.Parse(node.Attributes["dizzy_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.dizzy_time = float.Parse(node.Attributes["dizzy_time"].InnerXml, CultureInfo.InvariantCulture);
        skill.frozen_rate = float.Parse(node.Attributes["frozen_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.frozen_time = float.Parse(node.Attributes["frozen_time"].InnerXml, CultureInfo.InvariantCulture);
        skill.slow_rate = float.Parse(node.Attributes["slow_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.slow_time = float.Parse(node.Attributes["slow_time"].InnerXml, CultureInfo.InvariantCulture);
        skill.slow_value = float.Parse(node.Attributes["slow_value"].InnerXml, CultureInfo.InvariantCulture);
        skill.burn_rate = float.Parse(node.Attributes["burn_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.burn_time = float.Parse(node.Attributes["burn_time"].InnerXml, CultureInfo.InvariantCulture);
        skill.burn_value = float.Parse(node.Attributes["burn_value"].InnerXml, CultureInfo.InvariantCulture);
        skill.current_rate = float.Parse(node.Attributes["current_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.current_time = float.Parse(node.Attributes["current_time"].InnerXml, CultureInfo.InvariantCulture);
        skill.current_value = float.Parse(node.Attributes["current_value"].InnerXml, CultureInfo.InvariantCulture);
        skill.invincible_time = float.Parse(node.Attributes["invincible_time"].InnerXml, CultureInfo.InvariantCulture);
        skill.hp_add_rate = float.Parse(node.Attributes["hp_add_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.hp_add_value = int.Parse(node.Attributes["hp_add_value"].InnerXml);
        skill.rebound_rate = float.Parse(node.Attributes["rebound_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.rebound_value = int.Parse(node.Attributes["rebound_value"].InnerXml);
        skill.refresh_rate = float.Parse(node.Attributes["refresh_rate"].InnerXml, CultureInfo.InvariantCulture);
        skill.refresh_limit_time = float.Parse(node.Attributes["refresh_limit_time"].InnerXml, CultureInfo.InvariantCulture);
        return skill;
    }
}
