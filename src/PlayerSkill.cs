using UnityEngine;

/// <summary>
/// Skill record with one public field per data column; rates and times are raw values with no
/// validation.
/// </summary>
public class PlayerSkill
{
    #region 技能字段
    /// <summary>
    /// 技能ID
    /// </summary>
    public int id;

    /// <summary>
    /// 技能名称
    /// </summary>
    public string name;

    /// <summary>
    /// 技能等级
    /// </summary>
    public int level;

    /// <summary>
    /// 技能最大等级
    /// </summary>
    public int max_level;

    /// <summary>
    /// 技能升级参数，英雄等级达到多少级后可将技能升级，如果不能升级则不显示
    /// </summary>
    public float c_skill_modules;

    /// <summary>
    /// 技能消耗升级参数，消耗升级参数后可以将技能升级，如果不能升级则不显示
    /// </summary>
    public float c_skill_value;

    /// <summary>
    /// 技能冷却时间
    /// </summary>
    public int cold_time;

    /// <summary>
    /// 技能位置
    /// </summary>
    public int position;

    /// <summary>
    /// 技能范围
    /// </summary>
    public int range;

    /// <summary>
    /// 眩晕触发概率
    /// </summary>
    public float dizzy_rate;

    /// <summary>
    /// 技能眩晕时间
    /// </summary>
    public float dizzy_time;

    /// <summary>
    /// 冰冻触发概率
    /// </summary>
    public float frozen_rate;

    /// <summary>
    /// 冰冻时间
    /// </summary>
    public float frozen_time;

    /// <summary>
    /// 减速触发概率
    /// </summary>
    public float slow_rate;

    /// <summary>
    /// 减速时间
    /// </summary>
    public float slow_time;

    /// <summary>
    /// 减速数值
    /// </summary>
    public float slow_value;

    /// <summary>
    /// 灼烧触发概率
    /// </summary>
    public float burn_rate;

    /// <summary>
    /// 灼烧时间
    /// </summary>
    public float burn_time;

    /// <summary>
    /// 灼烧伤害数值
    /// </summary>
    public float burn_value;

    /// <summary>
    /// 技能消耗类型,技能消耗（0=无；1=怒气；2=钻石）
    /// </summary>
    public int cost_type;

    /// <summary>
    /// 技能消耗,消耗数量
    /// </summary>
    public int cost;

    /// <summary>
    /// 是否已解锁（否0/1）
    /// </summary>
    public int islocked;

    /// <summary>
    /// 技能描述
    /// </summary>
    public string describe;

    /// <summary>
    /// 暴击触发概率
    /// </summary>
    public float hurt_rate;

    /// <summary>
    /// 充能触发概率
    /// </summary>
    public float current_rate;

    /// <summary>
    /// 充能时间
    /// </summary>
    public float current_time;

    /// <summary>
    /// 充能数值
    /// </summary>
    public float current_value;

    /// <summary>
    /// 养生无敌时间（无敌状态持续时间）
    /// </summary>
    public float invincible_time;

    /// <summary>
    /// 生命加成百分比
    /// </summary>
    public float hp_add_rate;

    /// <summary>
    /// 生命加成固定值
    /// </summary>
    public int hp_add_value;

    /// <summary>
    /// 反弹触发概率
    /// </summary>
    public float rebound_rate;

    /// <summary>
    /// 反弹伤害固定值
    /// </summary>
    public int rebound_value;

    /// <summary>
    /// CD刷新概率
    /// </summary>
    public float refresh_rate;

    /// <summary>
    /// CD刷新限制时间
    /// </summary>
    public float refresh_limit_time;

    /// <summary>
    /// 伤害加成百分比
    /// </summary>
    public float extra_hurt_rate;

    /// <summary>
    /// 技能消耗类型2
    /// </summary>
    public int cost_type2;

    /// <summary>
    /// 技能消耗2
    /// </summary>
    public int cost2;


    #endregion
}
