/*
 * Character skill that, on Init, grants the Player-tagged object an "UnMatch" attribute bonus
 * lasting endTime and plays its effect and sound. It then counts endTime down and, at zero,
 * removes the bonus, clears the linked InvincibleSkill's reference and destroys itself.
 */
using UnityEngine;

public class UnMatchSkill : CharacterSkill {

	[HideInInspector]
	public InvincibleSkill invicibleSkill;	//无敌技能是从这个技能派生的，所以当无敌技能生成时要释放其引用
	
	public float endTime;		//技能生存时间

	Player playerCharacter;

	private bool isTrigger;		//是否已经触发

	public override void Init () {
		base.Init();
		SkillBehaviour();
	}
	
	/// <summary>
	/// The countdown runs only once SkillBehaviour has succeeded, and it consumes endTime: with
	/// endTime 8, the bonus is removed about 8 seconds after triggering.
	/// </summary>
	public void Update(){
		if(isTrigger){
			if(endTime > 0){
				endTime -= Time.deltaTime;
			}
			else{
				SKillEnd();
			}
		}
	}

	public override void SkillBehaviour(){

		if(playerCharacter == null){
			playerCharacter = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		if(playerCharacter!=null){
			// Triggers once; an "UnMatch" bonus already on (the tortoise shell's) is replaced below.
			if(isTrigger){
				return;
			}
		}else{
			return;
		}
		if( e_Trigger != string.Empty ){
			Instantiate( Resources.Load("Prefabs_Skill/" + e_Trigger) , this.transform.position, Quaternion.identity);
		}
		if(a_Trigger != string.Empty){
			AudioManager.PlaySoundName(a_Trigger);
		}
		AttributesBonus bonus = new AttributesBonus();
		bonus.bonusKey = "UnMatch";
		bonus.effectTime = endTime;
		playerCharacter.attributesBonus.AddAttributesBonus(bonus, true);
		isTrigger = true;
	}

	private void SKillEnd(){
		playerCharacter.attributesBonus.RemoveAttributesBonus("UnMatch");
		if(invicibleSkill!=null){
			invicibleSkill.skillCreateObj = null;
		}
		Destroy(this.gameObject);
	}
}
