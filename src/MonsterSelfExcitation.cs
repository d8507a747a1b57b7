/*
 * A monster that, after a 4 s cooldown, channels for 1.167 s and then raises the move speed of
 * nearby non-boss monsters. LateUpdate runs the whole cycle: cooldown, channel through
 * controlPosture.isSkill, then AOEAddSpeed. If isSkill is cleared mid-channel, both timers
 * restart. Once the boost has fired, isAddSpeed stays true, so the skill does not start again.
 */
using UnityEngine;

public class MonsterSelfExcitation : MonsterAIA
{

    const float _skillCDTime = 4f;
    const float _channelTime = 1.167f;
    const float _addSpeedRange = 4f;
    const float _addSpeed = 4f;

    /// <summary>
    /// Working countdowns, reset from the constants only when the channel is interrupted.
    /// </summary>
    float skillCDTime = _skillCDTime;
    float channelTime = _channelTime;

    bool isChanneling = false;
    bool isAddSpeed = false;

    public string e_addSpeed = "Z1_jiasu";

    public override void Init()
    {
        base.Init();

        ownSkill = true;
        ownAttack = true;
    }

    void LateUpdate()
    {
        skillCDTime -= Time.deltaTime;

        if (!isAddSpeed && skillCDTime <= 0 && !isChanneling)
        {
			if(mAnim["skill"]){
				mAnim.Play("skill");
			}

            isChanneling = true;
            controlPosture.isSkill = true;
        }

        // At exactly zero this branch still runs once more, so the boost fires on the next frame,
        // when channelTime is negative.
        if (isChanneling && channelTime >= 0)
        {
            channelTime -= Time.deltaTime;
			if(mAnim["skill"]){
				mAnim.Play("skill");
			}
        } else if (!isAddSpeed && channelTime <= 0) {
            isChanneling = false;
            isAddSpeed = true;
            controlPosture.isSkill = false;

            AOEAddSpeed();
        }

        // An outside change cleared isSkill during the channel, so the cycle starts over with full
        // timers.
        if (isChanneling && !controlPosture.isSkill)
        {
            skillCDTime = _skillCDTime;
            channelTime = _channelTime;
            isChanneling = false;
        }
    }

    void AOEAddSpeed()
    {
        for (int i = 0; i < MonsterManager.monsterList.Count; i ++)
        {
            // Skips bosses, monsters at least 4 units away, monsters whose current path has ended,
            // and monsters already boosted.
            if (!(MonsterManager.monsterList[i] is MonsterBoss) && Vector3.Distance(MonsterManager.monsterList[i].transform.position, transform.position) < _addSpeedRange
                && !MonsterManager.monsterList[i].movePath.path[MonsterManager.monsterList[i].movePath.cPath].isEnd && !MonsterManager.monsterList[i].isSpeedAdd)
            {
                MonsterManager.monsterList[i].character.attributes.moveSpeed += _addSpeed;
                GameObject effectObject = Instantiate(UnityEngine.Resources.Load("Prefabs_Skill/" + e_addSpeed), MonsterManager.monsterList[i].transform.position, Quaternion.identity) as GameObject;
                effectObject.transform.parent = MonsterManager.monsterList[i].mTran;
                effectObject.transform.localPosition = new Vector3(0, 0.6f,0);
                // The flag stops later boosts from stacking on the same monster, and the stored
                // effect object is attached to that monster.
                MonsterManager.monsterList[i].isSpeedAdd = true;
                MonsterManager.monsterList[i].addspeedEffect = effectObject;
            }
        }
    }
}
