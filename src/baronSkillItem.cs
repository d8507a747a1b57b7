/*
 * One delayed blast: once AttributeSet supplies range, damage table, delay and effect names, it
 * sits at a random spot and shows its first child during its last two seconds. Then it spawns its
 * effect, hits monsters in a full circle of range and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class baronSkillItem : MonoBehaviour {

	float range;
	Hashtable hashData;
	public float time;

	string e_TriggerName;		//子弹触发特效 (路径自己拼接Prefabs_Skill/...)
	string a_TriggerName;		//触发音效
	string c_AnimName;		//摄像机动画

	GameObject child;

	void Start () {
		child = transform.GetChild(0).gameObject;

		Vector3 pos = new Vector3(0,0.4f,0);
		// Integer Random.Range excludes its maximum, so x and z are each 0 to 3.
		pos.x = Random.Range(0,4);
		pos.z = Random.Range(0,4);

		transform.position = pos;

	}
	
	void LateUpdate () {
		time -= Time.deltaTime;
		// With time 3.5 the child appears after 1.5 seconds and the blast follows after 3.5; a
		// delay under 2 shows the child on the first frame.
		if(time < 0){
			if( e_TriggerName != string.Empty ){
				Instantiate( Resources.Load("Prefabs_Skill/" + e_TriggerName) , transform.position, transform.rotation);
			}
			TriggerSkill();
		}
		else if(time < 2 &&child.activeInHierarchy == false){
			child.SetActive(true);
		}

	}

	bool TriggerSkill () {
		if(a_TriggerName != string.Empty){
			AudioManager.PlaySoundName(a_TriggerName);
		}
		if(c_AnimName != string.Empty){
			CameraControl.Play(c_AnimName, true);
		}
		
		MonsterManager.MonsterAOETrigger(transform.rotation, transform.position, 360, range, hashData, null,string.Empty);
		
		Destroy(gameObject);
		
		return false;
	}

	public void AttributeSet(float _range, Hashtable _hashData, float _time,string _e_TriggerName, string _a_TriggerName, string _c_AnimName){
		range = _range;
		hashData = _hashData;
		time = _time;
		e_TriggerName = _e_TriggerName;
		a_TriggerName = _a_TriggerName;
		c_AnimName = _c_AnimName;
	}
}
