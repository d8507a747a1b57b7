/*
 * Base for weapon projectiles: Start runs Init, which caches the transform, and each Update runs
 * SimpleCal. SimpleCal moves the object along moveDir at moveSpeed until survivalTime runs out,
 * then spawns the trigger effect and calls TriggerSkill. Subclasses override these steps, and
 * GetData supplies the damage table passed to MonsterManager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 武器技能(子弹)，对应武器表
/// </summary>
[System.Serializable]
public class WeaponSkill : SkillBase {

	public string e_TriggerName = string.Empty;		//子弹触发特效 (路径自己拼接Prefabs_Skill/...)
	public string a_TriggerName = string.Empty;		//触发音效
	public string c_AnimName = string.Empty;		//摄像机动画

	public float peaNum;		//被攻击方所产生的眼泪数量
	public float peaTime;		//泪数量自动减少时间

	public float poisoningTime;
	public float poisoningValue;
	public float drunkTime;
	public float drunkValue;
	public float shieldTime;
	public float shieldValue;
	public float shieldRebound;
	public float angle;			//劈砍角度

	public bool isSingle;		//False为群体,True为单体

	public float moveSpeed;
	public float survivalTime;		//生存时间


	public float autoTriggerTime;	//自动触发时间

	protected Transform mTran;

	public Vector3 moveDir  = Vector3.zero;			//子弹移动方向

	public Vector3 targetPos;	//锁定的目标点

	public DestroyLater skill1Destroy;
	
	void Start () {
		Init();
	}
	
	void Update () {
		SimpleCal();
	}

	public virtual void Init(){
		mTran = transform;
	}

	/// <summary>
	/// Triggering depends on time, not collision: with survivalTime 0.5, moveSpeed 10 and a unit
	/// moveDir, the object travels about 5 units first.
	/// </summary>
	public virtual void SimpleCal () {
		if(survivalTime > 0)
		{
			survivalTime -= Time.deltaTime;
			mTran.position += moveDir * moveSpeed * Time.deltaTime;
		}
		else{
			if( e_TriggerName != string.Empty ){
				Instantiate( Resources.Load("Prefabs_Skill/" + e_TriggerName) , mTran.position, mTran.rotation);
			}
			TriggerSkill();
		}
	}

	public virtual bool TriggerSkill () {
		if(a_TriggerName != string.Empty){
			AudioManager.PlaySoundName(a_TriggerName);
		}
		if(c_AnimName != string.Empty){
			CameraControl.Play(c_AnimName, true);
		}

		if(isSingle){
		}
		else{
			MonsterManager.MonsterAOETrigger(mTran.rotation, mTran.position, angle, range, GetData() , null,string.Empty);
		}

		Destroy(gameObject);

		return false;
	}

	//不同武器传值不用
	public override Hashtable GetData(){
		// Returns the same damageData instance on every call, so all receivers share it and see
		// later writes.
		damageData["DamageAdd"] = damage;

		return damageData;
	}

	public void SetData(WeaponSkill _weapon){
	}
}
