/*
 * Projectile skill that drifts for survivalTime seconds, then damages monsters in a four-cornered
 * zone built from its Y rotation and width fields, and destroys itself. It matches the Rosefinch
 * skill except that the angle is shifted by +90° and the zone is centred on z = 6.
 */
using UnityEngine;

public class whiteTigerSkill : WeaponSkill {
	
	public float width1;	//前端宽度
	public float width2;	//后端宽度
	public float tall;		//长度
	
	private Vector3 pos1;
	private Vector3 pos2;
	private Vector3 pos3;
	private Vector3 pos4;
	
	public override void SimpleCal () {
		if(survivalTime > 0)
		{
			survivalTime -= Time.deltaTime;
			mTran.position += moveDir * moveSpeed * Time.deltaTime;
		}
		else{
			TriggerSkill();
		}
		
	}
	
	public override bool TriggerSkill () {
		if(a_TriggerName != string.Empty){
			AudioManager.PlaySoundName(a_TriggerName);
		}
		if(c_AnimName != string.Empty){
			CameraControl.Play(c_AnimName, true);
		}
		//伤害监测
		PolygonCalculate();
		
		MonsterManager.MonsterSquareAOETrigger(pos1, pos2, pos4, pos3 , GetData() );
		
		Destroy(gameObject);
		
		return false;
	}
	
	/// <summary>
	/// Corners ignore the object's position. With rot.y = 0 the angle is 90°, so sin is 1 and cos
	/// is 0; width1 1, width2 2 and tall 5 give pos1 (1,0.4,6), pos2 (-1,0.4,6), pos3 (2,0.4,1) and
	/// pos4 (-2,0.4,1). That is a front edge at z = 6 that widens toward z = 1.
	/// </summary>
	void PolygonCalculate(){
		Vector3 rot = transform.localRotation.eulerAngles;
		float circleStart = 0;
		if(rot.y < 0){
			circleStart = -rot.y;
		}
		else{
			circleStart = rot.y;
		}
		Vector3 dPos = new Vector3(0, 0.4f, 0);
		dPos.x = width1 * Mathf.Sin((circleStart +90 ) * Mathf.Deg2Rad);
		dPos.z = width1 * Mathf.Cos((circleStart +90 ) * Mathf.Deg2Rad);
		pos1 = new Vector3(dPos.x, dPos.y, dPos.z + 6);
		pos2 = new Vector3(-dPos.x, dPos.y, -dPos.z +6);
		
		dPos.x = width2 * Mathf.Sin((circleStart + 90 ) * Mathf.Deg2Rad);
		dPos.z = width2 * Mathf.Cos((circleStart + 90 ) * Mathf.Deg2Rad);
		
		pos3 = new Vector3(dPos.x + tall * Mathf.Cos((circleStart + 90 ) * Mathf.Deg2Rad), dPos.y, dPos.z - tall * Mathf.Sin((circleStart + 90 ) * Mathf.Deg2Rad) + 6);
		pos4 = new Vector3(-dPos.x + tall * Mathf.Cos((circleStart + 90 ) * Mathf.Deg2Rad), dPos.y, -dPos.z - tall * Mathf.Sin((circleStart + 90 ) * Mathf.Deg2Rad) + 6);
	}
}
