/*
 * Drives the consumable invincibility skill. Each click spends one InvinciblePropNum from
 * GameData, spawns the invincibility effect and sets temporary rebound and lightning values on the
 * player. The countdown that follows lasts invincible_time, and when it passes zero Update clears
 * those values, so they last as long as the countdown. The button is re-enabled only once the
 * spawned effect object is gone and props remain. SkillInit reads whether the skill is learned,
 * the prop count and the cooldown.
 */
using UnityEngine;

/// <summary>
/// 无敌技能
/// </summary>
public class InvincibleSkill : PlayerSkillManager
{
    /// <summary>
    /// Shows the prop count as "x N" and is refreshed in SkillInit and after each use.
    /// </summary>
    public UILabel propNumLabel;

    public override void Start()
    {
        SkillInit();
    }

    public override void Update()
    {
        if (isStudy)
        {
            if (currentTime >= 0 && cdProgress.fillAmount > 0)
            {
                currentTime -= Time.deltaTime;
                // With cdTime 5 and 2 seconds left, the fill is 2 / 5 = 0.4.
                cdProgress.fillAmount = currentTime / cdTime;
                if (skillObj.collider.enabled)
                {
                    skillObj.collider.enabled = false;
                }
                if (!showTime.gameObject.activeSelf)
                {
                    showTime.gameObject.SetActive(true);
                }
                showTime.text = currentTime.ToString("F1") + " s";
            }
            else if (currentTime < 0 && !skillObj.collider.enabled)
            {
                if (showTime.gameObject.activeSelf)
                {
                    showTime.gameObject.SetActive(false);
                }

                // Runs every frame while the button stays disabled after the countdown, clearing
                // the values SkillStateCheck set.
                if (LevelClickEvent.Instance.playerAiA)
                {
                    LevelClickEvent.Instance.playerAiA.tempReboundRate = 0;
                    LevelClickEvent.Instance.playerAiA.tempReboundValue = 0;
                    LevelClickEvent.Instance.playerAiA.tempLightingRate = 0;
                }

                // skillCreateObj compares equal to null once the spawned effect has been
                // destroyed, following Unity's object comparison.
                if (skillCreateObj == null && GameData.GetInt("InvinciblePropNum") > 0)
                {
                    skillObj.collider.enabled = true;
                    AudioManager.PlaySoundName("Z1_skill_cd");
                }
            }

            if (skillCreateObj != null && skillObj.collider.enabled)
            {
                skillObj.collider.enabled = false;
            }
        }

        // Unlike the branch above, this check runs even when the skill is not learned.
        if (isClickSkill == true && GameData.GetInt("InvinciblePropNum") > 0 && cdProgress.fillAmount <= 0 && currentTime < 0 && skillCreateObj == null)
        {
            cdProgress.fillAmount = 1;
            cdTime = 1;
            currentTime = cdTime;
        }

    }

    public override void SkillInit()
    {
        base.SkillInit();
        cdTime = SkillEventManage.baseInvincible.cold_time;
        // A zero or negative cooldown becomes 1, so currentTime / cdTime in Update never divides
        // by zero.
        if (cdTime <= 0)
        {
            cdTime = 1;
        }
        if (GameData.GetInt("Invincible") > 0)
        {
            isStudy = true;
            skillObj.transform.FindChild("Suo").gameObject.SetActive(false);
            cdProgress.fillAmount = 1;
            //道具数量的显示
            int propNum = GameData.GetInt("InvinciblePropNum");
            propNumLabel.text = "x " + propNum.ToString();
            // Without props the button stays unclickable even though the skill is learned.
            skillObj.collider.enabled = propNum > 0 ? true : false;
            currentTime = cdTime;
        }
        else
        {
            isStudy = false;
            skillObj.transform.FindChild("Suo").gameObject.SetActive(true);
            cdProgress.fillAmount = 1;
            propNumLabel.text = "x 0";
            skillObj.collider.enabled = false;
            currentTime = 0;
        }
    }

    public override void SkillStateCheck()
    {
        skillCreateObj = Instantiate(Resources.Load("Prefabs_Skill/Z1_UnMatch")) as GameObject;
        UnMatchSkill skill = skillCreateObj.GetComponent<UnMatchSkill>();
        skill.invicibleSkill = this;
        skill.ID = SkillEventManage.baseInvincible.id.ToString();
        skill.mName = SkillEventManage.baseInvincible.name;
        skill.damage = SkillEventManage.baseInvincible.c_skill_value;
        skill.damageFactor = SkillEventManage.baseInvincible.c_skill_modules;
        skill.CDTime = SkillEventManage.baseInvincible.cold_time;
        skill.range = SkillEventManage.baseInvincible.range;
        skill.dizzyPro = SkillEventManage.baseInvincible.dizzy_rate;
        skill.dizzyTime = SkillEventManage.baseInvincible.dizzy_time;
        skill.frozenPro = SkillEventManage.baseInvincible.frozen_rate;
        skill.frozenTime = SkillEventManage.baseInvincible.frozen_time;
        skill.coldPro = SkillEventManage.baseInvincible.slow_rate;
        skill.coldTime = SkillEventManage.baseInvincible.slow_time;
        skill.coldValue = SkillEventManage.baseInvincible.slow_value;
        skill.burnPro = SkillEventManage.baseInvincible.burn_rate;
        skill.burnTime = SkillEventManage.baseInvincible.burn_time;
        skill.burnValue = SkillEventManage.baseInvincible.burn_value;
        skill.lightningPro = SkillEventManage.baseInvincible.current_rate;
        skill.lightningTime = SkillEventManage.baseInvincible.current_time;
        skill.endTime = SkillEventManage.baseInvincible.invincible_time;

        taskInterface.SkillHitZombieTask("4040100", "000000", 1);
        //道具数量的显示
        int propNum = GameData.GetInt("InvinciblePropNum");
        propNumLabel.text = "x " + propNum.ToString();
        // After use, the countdown length is the invincibility duration rather than cold_time.
        cdTime = SkillEventManage.baseInvincible.invincible_time;
        cdProgress.fillAmount = 1;
        currentTime = cdTime;
        skillObj.collider.enabled = false;

        if (!skill.ID.Equals("0"))
        {
            taskInterface.UseSkillTask(skill.ID.Substring(0, 5) + "00");
        }

        // On a successful roll, the health bonus is added directly to the player's current health.
        if (StaticFunction.GetRandom(SkillEventManage.baseInvincible.hp_add_rate))
        {
            LevelClickEvent.Instance.playerAiA.character.attributes.currectHelth += SkillEventManage.baseInvincible.hp_add_value;
        }

        LevelClickEvent.Instance.playerAiA.tempReboundRate = SkillEventManage.baseInvincible.rebound_rate;
        LevelClickEvent.Instance.playerAiA.tempReboundValue = SkillEventManage.baseInvincible.rebound_value;
        LevelClickEvent.Instance.playerAiA.tempLightingRate = SkillEventManage.baseInvincible.current_rate;
    }

    public override void OnClick()
    {
        // The prop is spent before SkillStateCheck, so the label set there already shows the
        // reduced count.
        GameData.SetInt("InvinciblePropNum", GameData.GetInt("InvinciblePropNum") - 1);
        SkillStateCheck();
        AudioManager.PlaySoundName("Z1_skill_wudi");
        base.OnClick();
        if (newBieGuide.curProgress == 62)
        {
            newBieGuide.INSTANCE.CurrentGuideComplete();
        }
    }
}
