using UnityEngine;
using System.Collections;

/// <summary>
/// Shared settings for weapon and character skills.
/// </summary>
[System.Serializable]
public class SkillBase : MonoBehaviour {

	/// <summary>
	/// TortoiseSkill calls this on its first frame, so it must be assigned before then.
	/// </summary>
	public PlayerAI player;

	/// <summary>
	/// 技能ID
	/// </summary>
	public string ID = string.Empty;

	/// <summary>
	/// 技能名称
	/// </summary>
	public string mName = string.Empty;

	/// <summary>
	/// 伤害因子
	/// </summary>
	public float damageFactor = 1f;

	/// <summary>
	/// 冷却时间
	/// </summary>
	public float CDTime = 2.0f;

	public AttackType activeType;		//触发

	/// <summary>
	/// 伤害
	/// </summary>
	public float damage;

	/// <summary>
	/// 攻击范围
	/// </summary>
	public float range;

	/// <summary>
	/// 眩晕几率
	/// </summary>
	public float dizzyPro;

	/// <summary>
	/// 眩晕时间
	/// </summary>
	public float dizzyTime;

	/// <summary>
	/// 冰冻几率
	/// </summary>
	public float frozenPro;

	/// <summary>
	/// 冰冻时间
	/// </summary>
	public float frozenTime;

	/// <summary>
	/// 冻伤几率
	/// </summary>
	public float coldPro;
	/// <summary>
	/// 冻伤时间
	/// </summary>
	public float coldTime;
	/// <summary>
	/// 冻伤伤害
	/// </summary>
	public float coldValue;

	/// <summary>
	/// 灼烧几率
	/// </summary>
	public float burnPro;

	/// <summary>
	/// 灼烧时间
	/// </summary>
	public float burnTime;

	/// <summary>
	/// 灼烧伤害
	/// </summary>
	public float burnValue;

	/// <summary>
	/// 雷电几率
	/// </summary>
	public float lightningPro;

	/// <summary>
	/// 雷电时间
	/// </summary>
	public float lightningTime;

	/// <summary>
	/// 减速几率
	/// </summary>
	public float slowPro;

	/// <summary>
	/// 减速时间
	/// </summary>
	public float slowTime;

	/// <summary>
	/// 减速值
	/// </summary>
	public float slowValue;

	/// <summary>
	/// skill所耗费的怒气值
	/// </summary>
	public int powerCost;

	/// <summary>
	/// 追加伤害几率
	/// </summary>
	public float extraPro;

	/// <summary>
	/// 追加伤害
	/// </summary>
	public float extraDamage;


	/// <summary>
	/// Paralysis 麻痹时间
	/// </summary>
	public float Paralysis_time;
	
	/// <summary>
	/// Paralysis的几率
	/// </summary>
	public float Paralysis_Probability;
	
	/// <summary>
	/// Paralysis 额外减速
	/// </summary>
	public float Paralysis_Addition;



	/// <summary>
	/// skill受击的那一瞬间的世界屏幕坐标
	/// </summary>
	public Vector3 HitPos;


	//存放伤害数据
	public Hashtable damageData = new Hashtable();

	/// <summary>
	/// Returns null here. WeaponSkill fills and returns the same damageData table on every call, so
	/// holders of that table see later writes.
	/// </summary>
	public virtual Hashtable GetData(){return null;}

	
	/// <summary>
	/// 技能行为
	/// </summary>
	public virtual void SkillBehaviour(){
	}
}
