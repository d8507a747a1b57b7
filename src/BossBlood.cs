using UnityEngine;
/// <summary>
/// BOSS血条脚本
/// </summary>
public class BossBlood : MonoBehaviour {

    /// <summary>
    /// 血条控件
    /// </summary>
    public UIProgressBar bossBlood;
    /// <summary>
    /// 血条标尺对象
    /// </summary>
    private GameObject progressMark;
    /// <summary>
    /// BOSS
    /// </summary>
    public Monster boss;

    private float maxBloodNum = 100;
    private float currentBloodNum = 100;
	// Use this for initialization
	void Start () {
        progressMark = bossBlood.transform.FindChild("progressMark").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
        if (boss != null)
        {
            // Health ratio; bossBlood.value is kept at its last value when no boss is assigned, so
            // the mark state follows whatever was shown last.
            bossBlood.value = boss.attributes.currectHelth / boss.attributesImplementor.Health;
        }
        // The mark is hidden at zero health and shown again above zero; the activeSelf checks
        // avoid calling SetActive every frame.
        if (bossBlood.value <= 0)
        {
            if (progressMark.activeSelf)
            {
                progressMark.SetActive(false);
            }
        }
        else if (bossBlood.value > 0)
        {
            if (!progressMark.activeSelf)
            {
                progressMark.SetActive(true);
            }
        }
	}
}
