using UnityEngine;

/// <summary>
/// A skill the player casts from the HUD (not from a weapon).
/// </summary>
public class CharacterSkill : SkillBase {

	public string e_Trigger = string.Empty;		//触发特效 (Prefabs_Skill/...)
	public string a_Trigger = string.Empty;		//触发音效

	void Start () {
		Init();
	}

	public virtual void Init(){
		if(player == null){
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAI>();
		}
	}

	/// <summary>
	/// Plays the trigger effect and sound.
	/// </summary>
	public override void SkillBehaviour(){
		if( e_Trigger != string.Empty ){
			Instantiate( Resources.Load("Prefabs_Skill/" + e_Trigger) , transform.position, Quaternion.identity);
		}
		if(a_Trigger != string.Empty){
			AudioManager.PlaySoundName(a_Trigger);
		}
	}
}
