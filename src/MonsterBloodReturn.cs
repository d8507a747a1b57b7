/*
 * Makes a monster regenerate. Each LateUpdate while below maximum health, it counts a one-second
 * timer down. When the timer expires, it adds bloodAddValue, spawns the heal effect and clamps
 * health at the maximum.
 */
using UnityEngine;

// 怪物一段时间偷血
public class MonsterBloodReturn : MonsterAIA 
{
    /// <summary>
    /// The m monster return.
    /// </summary>
    protected float returnTime = 1f;

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        base.Init();
        ownSkill = true;
    }

    /// <summary>
    /// 特方法.
    /// </summary>
    private void LateUpdate()
    {
        ReturnBlood();
    }

    /// <summary>
    /// 怪物回血.
    /// </summary>
    private void ReturnBlood()
    {
        if (character.attributes.currectHelth < character.attributesImplementor.Health)
        {
            // bloodAddRate is forced to 1, so the roll r ≤ 1 always passes and healing lands once
            // per second. At full health the rate is 0 and the timer is held at 1.
            character.bloodAddRate = 1f;

            // 一般的回血方式是：1秒回血1次.
            returnTime -= Time.deltaTime;
            float r = Random.Range(0f, 1f);

            // 每一秒回血的时候都有一定概率发生.
            if (r <= character.bloodAddRate && returnTime <= 0f)
            {
                character.attributes.currectHelth += character.bloodAddValue;

                Instantiate(
                    Resources.Load("Prefabs_Skill/" + "Z1_addblood"),
                    mTran.position,
                    Quaternion.identity);

                returnTime = 1f;

                // Health 100, current 95 and bloodAddValue 10 give 105, which is clamped to 100.
                if (character.attributes.currectHelth >= character.attributesImplementor.Health)
                {
                    character.attributes.currectHelth = character.attributesImplementor.Health;
                    returnTime = 1f;
                }
            }
        } 
        else 
        {
            character.bloodAddRate = 0f;
            returnTime = 1f;
        }
    }
}
