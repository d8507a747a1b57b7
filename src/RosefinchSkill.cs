/*
 * Projectile skill that drifts for survivalTime seconds, then damages monsters inside a
 * four-cornered zone built from its Y rotation, width1, width2 and tall, and destroys itself; the
 * same corner math also draws that zone as editor gizmos.
 */
using UnityEngine;

public class RosefinchSkill : WeaponSkill {
	
	public float width1;	//前端宽度
	public float width2;	//后端宽度
	public float tall;		//长度

	private Vector3 pos1;
	private Vector3 pos2;
	private Vector3 pos3;
	private Vector3 pos4;

	/// <summary>
	/// Unlike the base, no e_TriggerName effect is spawned on expiry; TriggerSkill destroys the
	/// object, so it fires only once.
	/// </summary>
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

		// Corners are passed as 1, 2, 4, 3, which walks the outline: front pair, then the back
		// pair in reverse.
		MonsterManager.MonsterSquareAOETrigger(pos1, pos2, pos4, pos3 , GetData() );

		Destroy(gameObject);

		return false;
	}

	/// <summary>
	/// Corners depend only on the local Y rotation and the width fields, not on the object's
	/// position, and sit around z = 7.1. With rot.y = 0 the angle is -180°, so sin is 0 and cos is
	/// -1; width1 1, width2 2 and tall 5 give pos1 (0,0.4,6.1), pos2 (0,0.4,8.1), pos3 (-5,0.4,5.1)
	/// and pos4 (-5,0.4,9.1).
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
		dPos.x = width1 * Mathf.Sin((circleStart - 180 ) * Mathf.Deg2Rad);
		dPos.z = width1 * Mathf.Cos((circleStart - 180 ) * Mathf.Deg2Rad);
		pos1 = new Vector3(dPos.x, dPos.y, dPos.z + 7.1f);
		pos2 = new Vector3(-dPos.x, dPos.y, -dPos.z +7.1f);

		dPos.x = width2 * Mathf.Sin((circleStart - 180 ) * Mathf.Deg2Rad);
		dPos.z = width2 * Mathf.Cos((circleStart - 180 ) * Mathf.Deg2Rad);

		pos3 = new Vector3(dPos.x + tall * Mathf.Cos((circleStart - 180 ) * Mathf.Deg2Rad), dPos.y, dPos.z - tall * Mathf.Sin((circleStart - 180 ) * Mathf.Deg2Rad) + 7.1f);
		pos4 = new Vector3(-dPos.x + tall * Mathf.Cos((circleStart - 180 ) * Mathf.Deg2Rad), dPos.y, -dPos.z - tall * Mathf.Sin((circleStart - 180 ) * Mathf.Deg2Rad) + 7.1f);
	}

	/// <summary>
	/// Recomputes the corners on every editor draw, so the outline follows rotation and field
	/// edits.
	/// </summary>
	void OnDrawGizmos(){
		PolygonCalculate();

		Gizmos.color = Color.red;
		
		Gizmos.DrawWireCube(pos1,new Vector3(1,1,1));
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube(pos2,new Vector3(1,2,1));
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(pos3,new Vector3(1,3,1));
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(pos4,new Vector3(1,4,1));
		Gizmos.color = Color.red;
		
		Gizmos.DrawLine(pos1,pos2);
		Gizmos.DrawLine(pos2,pos4);
		Gizmos.color = Color.green;
		Gizmos.DrawLine(pos4,pos3);
		Gizmos.DrawLine(pos3,pos1);
	}

}
