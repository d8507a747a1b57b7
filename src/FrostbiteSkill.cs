/*
 * Drives the frost skill button. SkillInit reads the configured cooldown and whether the skill is
 * learned. Update counts the cooldown down on the progress sprite and timer label, and OnClick
 * spawns the frost effect through SkillStateCheck and restarts the cooldown. While the cooldown
 * runs, a random roll every refresh_limit_time seconds may end it early. The button's collider
 * gates clicks: Update keeps it off while counting and turns it back on once the fill reaches
 * zero.
 */
using UnityEngine;

public class FrostbiteSkill : PlayerSkillManager
{
    public override void Start()
    {
        SkillInit();
    }

    public override void Update()
    {
        if (isStudy)
        {
            if (refresh_time > 0)
            {
                refresh_time -= Time.deltaTime;
            }
            // When the refresh roll succeeds, currentTime drops below zero in the same frame and
            // the fill goes negative. It is clamped to 0 below, so the next frame takes the ready
            // branch.
            if (cdProgress.fillAmount > 0 && currentTime >= 0)
            {
                if (refresh_time <= 0)
                {
                    if (StaticFunction.GetRandom(refresh_rate))
                    {
                        cdProgress.fillAmount = 0;
                        currentTime = 0;
                        skillObj.collider.enabled = false;
                    }
                    refresh_time = SkillEventManage.baseFrostbite.refresh_limit_time;
                }
                currentTime -= Time.deltaTime;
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
                // This also catches cdTime being zero, where the division gives negative infinity
                // once currentTime goes below zero.
                if (cdProgress.fillAmount < 0 || cdProgress.fillAmount > 1)
                {
                    cdProgress.fillAmount = 0;
                }

            }
            else if (cdProgress.fillAmount <= 0 && !skillObj.collider.enabled)
            {
                skillObj.collider.enabled = true;
                showTime.gameObject.SetActive(false);
                AudioManager.PlaySoundName("Z1_skill_cd");
            }

            // Starts a one-second cooldown when isClickSkill is set while the button is ready and
            // the countdown has passed zero.
            if (isClickSkill == true && cdProgress.fillAmount <= 0 && currentTime < 0)
            {
                cdProgress.fillAmount = 1;
                cdTime = 1;
                currentTime = cdTime;
                skillObj.collider.enabled = false;
            }
        }
    }
    /// <summary>
    /// 构造
    /// </summary>
    public override void SkillInit()
    {
        base.SkillInit();
        cdTime = SkillEventManage.baseFrostbite.cold_time;
        refresh_rate = SkillEventManage.baseFrostbite.refresh_rate;
        refresh_time = SkillEventManage.baseFrostbite.refresh_limit_time;
        // Negative configured cooldowns are clamped to 0. Guide step 57 also forces 0, so the
        // button becomes ready right away.
        if (cdTime < 0)
        {
            cdTime = 0;
        }
        if (newBieGuide.curProgress == 57)
        {
            cdTime = 0;
        }
        if (GameData.GetInt("Frostbite") > 0)
        {
            isStudy = true;
            skillObj.transform.FindChild("Suo").gameObject.SetActive(false);
            skillObj.collider.enabled = true;
            // A learned skill starts with a full cooldown, and Update switches the collider off
            // again until that cooldown ends.
            cdProgress.fillAmount = 1;
            currentTime = cdTime;
            
        }
        else
        {
            isStudy = false;
            skillObj.transform.FindChild("Suo").gameObject.SetActive(true);
            skillObj.collider.enabled = false;
            cdProgress.fillAmount = 1;
            currentTime = 0;
        }
    }

    public override void SkillStateCheck()
    {
        // The frost effect is created from a Resources prefab and given all of its stats from
        // SkillEventManage.baseFrostbite.
        skillCreateObj = Instantiate(Resources.Load("Prefabs_Skill/Z1_Frost")) as GameObject;
        FrostSkill skill = skillCreateObj.GetComponent<FrostSkill>();
        LevelClickEvent.Instance.frostHitNum = 0;
        skill.ID = SkillEventManage.baseFrostbite.id.ToString();
        skill.mName = SkillEventManage.baseFrostbite.name;
        skill.damage = SkillEventManage.baseFrostbite.c_skill_value;
        skill.damageFactor = SkillEventManage.baseFrostbite.c_skill_modules;
        skill.CDTime = SkillEventManage.baseFrostbite.cold_time;
        skill.range = SkillEventManage.baseFrostbite.range;
        skill.dizzyPro = SkillEventManage.baseFrostbite.dizzy_rate;
        skill.dizzyTime = SkillEventManage.baseFrostbite.dizzy_time;
        skill.frozenPro = SkillEventManage.baseFrostbite.frozen_rate;
        skill.frozenTime = SkillEventManage.baseFrostbite.frozen_time;
        skill.coldPro = SkillEventManage.baseFrostbite.slow_rate;
        skill.coldTime = SkillEventManage.baseFrostbite.slow_time;
        skill.coldValue = SkillEventManage.baseFrostbite.slow_value;
        skill.burnPro = SkillEventManage.baseFrostbite.burn_rate;
        skill.burnTime = SkillEventManage.baseFrostbite.burn_time;
        skill.burnValue = SkillEventManage.baseFrostbite.burn_value;
        skill.lightningPro = SkillEventManage.baseFrostbite.current_rate;
        skill.lightningTime = SkillEventManage.baseFrostbite.current_time;
        cdTime = SkillEventManage.baseFrostbite.cold_time;
        cdProgress.fillAmount = 1;
        currentTime = cdTime;
        skillObj.collider.enabled = false;

        // The task key is the ID's first five characters plus "00", so "1234567" becomes
        // "1234500". An ID of "0" reports nothing.
        if (!skill.ID.Equals("0"))
        {
            taskInterface.UseSkillTask(skill.ID.Substring(0, 5) + "00");
        }
    }

    public override void OnClick()
    {
        // SkillStateCheck runs before base.OnClick, so the effect and the new cooldown are set up
        // first.
        SkillStateCheck();
        AudioManager.PlaySoundName("Z1_skill_ice");
        base.OnClick();
        if (newBieGuide.curProgress == 66)
        {
            newBieGuide.INSTANCE.CurrentGuideComplete();
            cdTime = SkillEventManage.baseFrostbite.cold_time;
        }
    }
}
