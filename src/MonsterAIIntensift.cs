using UnityEngine;

public class MonsterAIIntensift : MonsterAIA
{
    /// <summary>
    /// The monster.
    /// </summary>
    private Monster monster = null;

    /// <summary>
    /// The monster crit pro.
    /// </summary>
    private float monsterCritPro;

    /// <summary>
    /// The anim time.
    /// </summary>
    private const float _animTime = 0.9f;

    /// <summary>
    /// The anim time.
    /// </summary>
    private float animTime = _animTime;

    /// <summary>
    /// The attack number.
    /// </summary>
    private int attackNum = 1;

    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        base.Init();

        ownAttack = true;
        ownSkill = true;

        monster = GetComponent<Monster>();
        // monsterCritPro keeps the starting crit chance; the boost changes monster.critPro
        // directly.
        monsterCritPro = monster.critPro;
    }

    /// <summary>
    /// 攻击状态.
    /// </summary>
    public override void AttackPosture()
    {
        // Each 0.9 s spent in attack counts as one attack.
        animTime -= Time.deltaTime;

        if (animTime <= 0)
        {
            animTime = _animTime;
            attackNum++;

            // 第3.6.9..次攻击提升暴击率.
            if (attackNum % 3 == 0)
            {
                monster.critPro = monster.critPro * 1.5f;

                if (monster.critPro > 1f)
                {
                    monster.critPro = 1f;
                }
            }
        }

        base.AttackPosture();
    }
}
