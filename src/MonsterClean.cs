/*
 * A monster that every cdTime seconds looks for the nearest other monster within checkRange that
 * carries a status effect, and channels a skill that strips all attribute bonuses from it.
 * AIAchieve counts the cooldown down. When it expires, AIAchieve scans MonsterManager.monsterList
 * and, if it finds a target, hands control to the posture system by setting isSkill and skillTime.
 * SkillPosture then counts the channel down and applies the cleanse. If isSkill is cleared
 * elsewhere mid-channel, AIAchieve drops the target and restarts the cooldown.
 */
using UnityEngine;

public class MonsterClean : MonsterAIA
{
    /// <summary>
    /// The scan runs only on the frame this crosses zero; after that the outer check skips until it
    /// is reset to cdTime.
    /// </summary>
    protected float currentCDTime;
    public float cdTime = 5f;

    protected float checkRange = 10f;
    protected float channelTime = 2f;

    bool isChanneling;
    MonsterAI needCleanMonster;

    /// <summary>
    /// Best distance found so far in the nearest-target search; it is set back to infinity after
    /// every scan so each scan starts fresh.
    /// </summary>
    float distance = float.PositiveInfinity;
    float curDistance;

    public string e_Clean = string.Empty;

    public override void Init()
    {
        base.Init();

        ownSkill = true;

        currentCDTime = cdTime;
        if(mAnim["skill"]){
            // The channel lasts one play of the skill clip; a 3 s clip at speed 1.5 gives 2 s,
            // otherwise the default of 2 stays.
            channelTime = mAnim["skill"].length / mAnim["skill"].speed;
        }
    }

    public override void AIAchieve()
    {
        base.AIAchieve();

        if(currentCDTime > 0)
        {
            currentCDTime -= Time.deltaTime;
            if(currentCDTime <= 0)
			{
                for(int i = 0; i < MonsterManager.monsterList.Count; i ++){
                    if(Vector3.Distance(MonsterManager.monsterList[i].transform.position, transform.position) < checkRange){
                        // Any one of the seven status flags makes a monster a candidate.
                        if (MonsterManager.monsterList[i].character.attributesBonus.attributesSummary.isDizzy || MonsterManager.monsterList[i].character.attributesBonus.attributesSummary.isFrozen || MonsterManager.monsterList[i].character.attributesBonus.attributesSummary.isCold
                            || MonsterManager.monsterList[i].character.attributesBonus.attributesSummary.isBurn || MonsterManager.monsterList[i].character.attributesBonus.attributesSummary.isParalysis || MonsterManager.monsterList[i].character.attributesBonus.attributesSummary.isDrunk || MonsterManager.monsterList[i].character.attributesBonus.attributesSummary.isLightning)
                        {
                            // Excludes this monster itself, so it never cleanses itself.
                            if(MonsterManager.monsterList[i].gameObject != gameObject)
                            {
                                curDistance = Vector3.Distance(MonsterManager.monsterList[i].gameObject.transform.position, transform.position);
                                if(curDistance < distance)
                                {
                                    needCleanMonster = MonsterManager.monsterList[i];
                                    distance = curDistance;
                                }
                            }
                        }
                    }
                }

                // Without a target, the cooldown restarts at once and the skill posture is not
                // entered.
                if(needCleanMonster)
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

        // The channel was cut short from outside: forget the target and start a new cooldown.
        if(isChanneling && !controlPosture.isSkill)
        {
            isChanneling = false;
            needCleanMonster = null;
            currentCDTime = cdTime;
            controlPosture.skillTime = 0;
            distance = float.PositiveInfinity;
        }
	}

    public override void SkillPosture()
    {
        // Called while isSkill is set; the cleanse happens only on the frame skillTime is no
        // longer positive.
        if(controlPosture.skillTime > 0)
        {
            controlPosture.skillTime -= Time.deltaTime;
        }else{
            // After clearing the target's bonuses, all state is reset the same way as for an
            // interrupted channel.
            needCleanMonster.character.attributesBonus.RemoveAttributesBonusAll();

            needCleanMonster = null;
            controlPosture.isSkill = false;
            controlPosture.skillTime = 0;
            distance = float.PositiveInfinity;
            isChanneling = false;
            currentCDTime = cdTime;
        }
        // The skill clip is requested on every call, including the final one.
        mAnim.Play("skill");
    }
}
