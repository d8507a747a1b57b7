/*
 * Runs the loading screen. Start shows a tip from the LoadingTips XML, zeroes the bar and starts
 * LoadScene. LoadScene falls back to NextLevel when toScenceName is empty and begins the
 * asynchronous load. Update then copies that load's progress to the bar each frame. Other scenes
 * set the static toScenceName before loading this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class LoadingEvent : MonoBehaviour {

    public UIProgressBar progress;
    private AsyncOperation loadAsync;
    public UILabel tipsText;

    /// <summary>
    /// Target scene shared across scenes: "main" and "Login" select a random tip, any other value
    /// selects the tip for the current level, and empty makes LoadScene use NextLevel.
    /// </summary>
    static public string toScenceName = string.Empty;
    /// <summary>
    /// 下个关卡
    /// </summary>
    static public string NextLevel
    {
        get
        {
            // When BigLevel exists and is 0, SmallLevel is ignored and the first scene is
            // returned. Otherwise pairs of SmallLevel values map to one suffix. For example,
            // BigLevel 2 with SmallLevel 5 gives Scene_002_3, SmallLevel 7 gives _4, and any value
            // outside 1 to 7 gives _1.
            if (GameData.HasKey("BigLevel") && GameData.GetInt("BigLevel") == 0)
            {
                return "Scene_001_1";
            }
            switch (GameData.GetInt("SmallLevel"))
            {
                case 1:
                case 2:
                    return "Scene_00" + GameData.GetInt("BigLevel").ToString() + "_1";
                case 3:
                case 4:
                    return "Scene_00" + GameData.GetInt("BigLevel").ToString() + "_2";
                case 5:
                case 6:
                    return "Scene_00" + GameData.GetInt("BigLevel").ToString() + "_3";
                case 7:
                    return "Scene_00" + GameData.GetInt("BigLevel").ToString() + "_4";
                default:
                    return "Scene_00" + GameData.GetInt("BigLevel").ToString() + "_1";
            }
        }
        set
        {
            // The getter never reads this value, so setting NextLevel only changes toScenceName.
            toScenceName = value;
        }
    }

    void Start()
    {
        UCIndiaSDK.Instance.UCADShowBanner(false);
        UCIndiaSDK.GetInstance().ADSetting(UCIndiaSDK.ADTYPE.HideBox);
        TextAsset textAsset = Resources.Load("XmlData/NPCDialog/LoadingTips") as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(textAsset.text);

        if (toScenceName.Equals("main") || toScenceName.Equals("Login")) //回到主界面，随机tips
        {
            XmlNode xmlNode = doc.SelectSingleNode("XmlInfo").SelectSingleNode("Loading2");
            // The int overload of Range excludes its upper bound, so one of the children at
            // indices 0 to 11 is chosen.
            int index = Random.Range(0, 12);
            XmlNode node = xmlNode.ChildNodes.Item(index);
            tipsText.text = node.InnerXml;
        }
        else
        {
            XmlNode xmlNode = doc.SelectSingleNode("XmlInfo").SelectSingleNode("Loading1");
            // The node name joins the stored levels; for example, BigLevel 1 and SmallLevel 3
            // select tips1-3.
            string nodeName = "tips" + GameData.GetInt("BigLevel") + "-" + GameData.GetInt("SmallLevel");
            XmlNode tipsNode = xmlNode.SelectSingleNode(nodeName);
            tipsText.text = tipsNode.InnerXml;
        }

        progress.value = 0;
        StartCoroutine(LoadScene());
    }

    void Update()
    {
        // loadAsync is already set here, because StartCoroutine runs LoadScene up to its first
        // yield inside Start. The factor is about 1/0.9, so a progress of 0.9 fills the bar.
        progress.value = loadAsync.progress * 1.11111112f;
    }

    IEnumerator LoadScene()
    {
        //加载下一场景
        if (toScenceName.Equals(string.Empty))
        {
            toScenceName = NextLevel;
        }

        loadAsync = Application.LoadLevelAsync(toScenceName);

        yield return loadAsync;
    }
}
