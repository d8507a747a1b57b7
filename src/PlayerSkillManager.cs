using UnityEngine;

/// <summary>
/// HUD skill button: cooldown on cdProgress, remaining time on showTime, clicks through skillObj's
/// collider. A skill not learned (isStudy false) stays locked.
/// </summary>
public class PlayerSkillManager : MonoBehaviour
{
    public UISprite cdProgress;
    public UILabel showTime;
    public GameObject skillObj;

    [HideInInspector]
    public GameObject skillCreateObj;
    [HideInInspector]
    public bool isStudy;
    /// <summary>
    /// Set on the other skill buttons when one is used: a ready one is locked for 1 s.
    /// Cleared at the end of the next frame.
    /// </summary>
    [HideInInspector]
    public bool isClickSkill;
    private int clickFrame;
    [HideInInspector]
    public float cdTime;
    [HideInInspector]
    public float currentTime;
    [HideInInspector]
    public float refresh_time;
    [HideInInspector]
    public float refresh_rate;

    public virtual void Start()
    {
        SkillInit();
    }

    public virtual void Update()
    {
        if (!isStudy)
        {
            return;
        }
        if (currentTime >= 0 && cdProgress.fillAmount > 0)
        {
            currentTime -= Time.deltaTime;
            cdProgress.fillAmount = currentTime / cdTime;
            skillObj.collider.enabled = false;
            showTime.gameObject.SetActive(true);
            showTime.text = currentTime.ToString("F1") + " s";
        }
        else if (currentTime < 0 && !skillObj.collider.enabled)
        {
            skillObj.collider.enabled = true;
            showTime.gameObject.SetActive(false);
        }
    }

    void LateUpdate()
    {
        if (isClickSkill && Time.frameCount > clickFrame)
        {
            isClickSkill = false;
        }
    }

    public virtual void SkillInit()
    {
        isClickSkill = false;
        skillCreateObj = null;
        showTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// Casts the skill and starts its cooldown.
    /// </summary>
    public virtual void SkillStateCheck()
    {
        cdProgress.fillAmount = 1;
        currentTime = cdTime;
        skillObj.collider.enabled = false;
    }

    public virtual void OnClick()
    {
        PlayerSkillManager[] skills = FindObjectsOfType<PlayerSkillManager>();
        for (int i = 0; i < skills.Length; i++)
        {
            if (skills[i] != this)
            {
                skills[i].isClickSkill = true;
                skills[i].clickFrame = Time.frameCount;
            }
        }
    }
}
