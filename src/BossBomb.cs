/*
 * A bomb that bobs around a height of 0.45. On touching a collider tagged Zombie, it spawns an
 * explosion effect, damages that monster with a freshly built hit table, and destroys itself.
 * GetData fills the table from SkillEventManage.baseNbomb stun, freeze, slow, burn and lightning
 * values plus fixed damage fields, in the keyed form passed to MonsterAI.HurtHandle.
 */
using UnityEngine;
using System.Collections;

public class BossBomb : MonoBehaviour
{
    void Update()
    {
        // Moves only on every 100th frame and by a single frame's Time.deltaTime, so the drift is
        // very slow: up while below 0.45, down otherwise.
        if (Time.frameCount % 100 == 0)
        {
            if (transform.position.y < 0.45)
            {
                transform.Translate(Vector3.up * Time.deltaTime);
            }
            else
            {
                transform.Translate(-Vector3.up * Time.deltaTime);
            }
        }
    }

    void OnTriggerEnter(Collider hit)
    {
        // Colliders with any other tag pass through with no effect.
        if (hit.collider.CompareTag("Zombie"))
        {
            Instantiate(Resources.Load("Prefabs_Skill/Z1_NBomb_Effect"), transform.position, Quaternion.Euler(new Vector3(-90, 0, 0)));
            // A new table is built for each hit, so anything the receiver changes in it does not
            // carry over to other hits.
            hit.collider.GetComponent<MonsterAI>().HurtHandle(this.GetData());
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 获取核弹数据
    /// </summary>
    /// <returns></returns>
    private Hashtable GetData()
    {
        // Keys are added with both Add and the indexer; Add throws on a repeated key, so each key
        // must appear only once.
        Hashtable hashtable = new Hashtable();
        //ID
        hashtable.Add("ID", SkillEventManage.baseNbomb.id.ToString());
        //伤害加成方式的掩码0x0001-增加  0x0002-增幅  0x0004-增强  0x0008-增倍 0x0010-不计算暴击倍数
        hashtable.Add("EffectMask", 0x0001);
        //增加伤害值
        hashtable.Add("Damage", (float)0);
        //增幅伤害值
        hashtable["DamageFactor"] = (float)0;
        //增强伤害值
        hashtable["DamageAdd"] = (float)200;
        //增倍伤害值
        hashtable["DamageMultiple"] = (float)1;
        //暴击伤害值
        hashtable["CritValue"] = (float)1;
        //攻击类型
        hashtable.Add("AttackType", ActiveType.None);

        // Crit, strike and splash chances are fixed at zero rather than read from baseNbomb.
        hashtable.Add("CritPro", (float)0);
        hashtable.Add("StrikePro", (float)0);
        hashtable.Add("SplashPro", (float)0);
        //爆炸中心
        hashtable.Add("Position", transform.position);
        //击晕概率
        hashtable.Add("DizzyPro", SkillEventManage.baseNbomb.dizzy_rate);
        //击晕时间
        hashtable.Add("DizzyTime", SkillEventManage.baseNbomb.dizzy_time);
        //冰冻概率
        hashtable.Add("FrozenPro", SkillEventManage.baseNbomb.frozen_rate);
        //冰冻时间
        hashtable.Add("FrozenTime", SkillEventManage.baseNbomb.frozen_time);
        //寒冷概率
        hashtable.Add("ColdPro", SkillEventManage.baseNbomb.slow_rate);
        //寒冷时间
        hashtable.Add("ColdTime", SkillEventManage.baseNbomb.slow_time);
        //寒冷效果
        hashtable.Add("ColdValue", SkillEventManage.baseNbomb.slow_value);
        //灼烧概率
        hashtable.Add("CalcinationPro", SkillEventManage.baseNbomb.burn_rate);
        //灼烧时间
        hashtable.Add("CalcinationTime", SkillEventManage.baseNbomb.burn_time);
        //灼烧效果
        hashtable.Add("CalcinationValue", SkillEventManage.baseNbomb.burn_value);
        //电击概率
        hashtable.Add("LightningPro", SkillEventManage.baseNbomb.current_rate);
        //电击时间
        hashtable.Add("LightningTime", SkillEventManage.baseNbomb.current_time);
        // Paralysis entries are fixed at zero instead of coming from baseNbomb.
        hashtable.Add("Paralysis_time", (float)0);
        hashtable.Add("Paralysis_Pro", (float)0);
        //额外
        hashtable.Add("Paralysis_Addition", (float)0);
        return hashtable;
    }
}
