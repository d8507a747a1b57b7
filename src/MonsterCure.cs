/*
 * A healer monster that every cdTime seconds picks the nearest other monster within checkRange
 * that is below 80% health, channels for the skill clip's length, then heals it by addBlood,
 * capped at full health. AIAchieve runs the cooldown and the target scan over
 * MonsterManager.monsterList, and starts the channel through controlPosture.isSkill and skillTime.
 * SkillPosture counts the channel down and applies the heal and the effect. Clearing isSkill from
 * outside mid-channel makes AIAchieve drop the target and restart the cooldown.
 */
using UnityEngine;

public class MonsterCure : MonsterAIA 
{
	protected float currentCDTime;
    public float cdTime = 5f;

    protected float checkRange = 10f;
    protected float channelTime = 2f;
    /// <summary>
    /// Flat health added per heal, before the cap.
    /// </summary>
    protected int addBlood = 30;
    public string e_AddBlood = "Z1_addblood";

    bool isChanneling;
    MonsterAI needCureMonster;

    /// <summary>
    /// Running best distance for the nearest-target search, set back to infinity after each scan
    /// and each heal.
    /// </summary>
    float distance = float.PositiveInfinity;
    float curDistance;

    public override void Init()
    {
        base.Init();

        ownSkill = true;

        currentCDTime = cdTime;
        if(mAnim["skill"]){
            // Channel time equals one play of the skill clip, clip length divided by playback
            // speed.
            channelTime = mAnim["skill"].length / mAnim["skill"].speed;
        }
    }

    public override void AIAchieve()
    {
        base.AIAchieve();

        if(currentCDTime > 0)
        {
			currentCDTime -= Time.deltaTime;

            // The scan happens once per cooldown expiry, since currentCDTime stays at or below
            // zero until it is reset.
            if(currentCDTime <= 0)
			{
                for(int i = 0; i < MonsterManager.monsterList.Count; i ++)
                {
                    // Example: 60 of 100 health gives 0.6, under 0.8, so that monster qualifies if
                    // it is also within range.
                    if(Vector3.Distance(MonsterManager.monsterList[i].transform.position, transform.position) < checkRange
                        &&  MonsterManager.monsterList[i].character.attributes.currectHelth / MonsterManager.monsterList[i].character.attributesImplementor.Health < 0.8f){

                        if(MonsterManager.monsterList[i].gameObject != gameObject)
                        {
                            curDistance = Vector3.Distance(MonsterManager.monsterList[i].gameObject.transform.position, transform.position);
                            if(curDistance < distance)
                            {
                                needCureMonster = MonsterManager.monsterList[i];
                                distance = curDistance;
                            }
                        }
                    }
                }

                // With no injured monster nearby, the cooldown restarts without entering the skill
                // posture.
                if(needCureMonster)
                {
                    isChanneling = true;
                    controlPosture.isSkill = true;
                    controlPosture.skillTime = channelTime;
                    distance = float.PositiveInfinity;
                }else{
                    isChanneling = false;
                    controlPosture.isSkill = false;
                    currentCDTime = cdTime;
                    distance = float.PositiveInfinity;
                }
            }
        }

        // The channel was interrupted from outside: clear the target and restart the cooldown.
        if(isChanneling && !controlPosture.isSkill)
        {
            isChanneling = false;
            needCureMonster = null;
            currentCDTime = cdTime;
            controlPosture.skillTime = 0;
            distance = float.PositiveInfinity;
        }
    }

    public override void SkillPosture()
    {
        if(controlPosture.skillTime > 0)
        {
            controlPosture.skillTime -= Time.deltaTime;
        }else{
            // Example: 90 of 100 health plus 30 gives 120, which is clamped back to 100.
            needCureMonster.character.attributes.currectHelth += addBlood;
            if(needCureMonster.character.attributes.currectHelth > needCureMonster.character.attributesImplementor.Health)
            {
                needCureMonster.character.attributes.currectHelth = needCureMonster.character.attributesImplementor.Health;
            }

            // An empty effect name skips spawning the effect.
            if (e_AddBlood != string.Empty)
            {
                Instantiate(UnityEngine.Resources.Load("Prefabs_Skill/" + e_AddBlood), needCureMonster.transform.position, Quaternion.identity);
            }

            needCureMonster = null;
            controlPosture.isSkill = false;
            controlPosture.skillTime = 0;
            distance = float.PositiveInfinity;
            isChanneling = false;
            currentCDTime = cdTime;
        }
        // The skill clip is requested on every call, including the frame the heal lands.
        mAnim.Play("skill");
    }
}
