using UnityEngine;
using System.Xml;

/// <summary>
/// Base of the task pages (taskEvent, achieveEvent). The fields hold the task row loaded last by
/// saveData; its progress is the statistic that taskInterface records ("DTask3ID3000001"), copied
/// into the task's own key ("DTask_0212") by taskProgressSave.
/// </summary>
public class TaskSystem : MonoBehaviour
{
    protected string keyName;           // 任务进度存档键
    protected int EventID;              // 事件类型
    protected string ScenceID;          // 场景ID，"0"为全部场景
    protected string TaskTargetID;      // 目标ID，"0"为全部
    protected int TaskTargetTotal;      // 目标数量
    protected string[] TaskRewardsID;
    protected string[] TaskRewardsTotal;
    protected string TaskDescripe;      // 任务说明
    protected string DifficultDescripe; // 任务难度
    protected int levelUnlock;          // 解锁关卡，大关*10+小关

    /// <summary>
    /// 读取任务数据. A null row (an index past the end of its list) leaves the previous task
    /// loaded. Only money tasks carry a difficulty and an unlock stage.
    /// </summary>
    protected void saveData(TaskType tType, XmlNode data)
    {
        if (data == null)
        {
            return;
        }
        keyName = TaskPrefix(tType) + "Task_" + data.Attributes["TaskID"].InnerXml;
        EventID = int.Parse(data.Attributes["EventID"].InnerXml);
        ScenceID = data.Attributes["ScenceID"].InnerXml;
        TaskTargetID = data.Attributes["TaskTargetID"].InnerXml;
        TaskTargetTotal = int.Parse(data.Attributes["TaskTargetTotal"].InnerXml);
        TaskRewardsID = data.Attributes["TaskRewardsID"].InnerXml.Split(',');
        TaskRewardsTotal = data.Attributes["TaskRewardsTotal"].InnerXml.Split(',');
        TaskDescripe = data.Attributes["TaskDescripe"].InnerXml;
        if (tType == TaskType.moneyTask)
        {
            DifficultDescripe = data.Attributes["DifficultDescripe"].InnerXml;
            levelUnlock = int.Parse(data.Attributes["levelUnlock"].InnerXml);
        }
    }

    /// <summary>
    /// 任务进度初始化: a daily or money task counts from the moment it is handed out, so the
    /// statistic of the loaded task starts again from "no record"; a daily task handed out again
    /// on a later day is unclaimed again.
    /// </summary>
    public virtual void taskProgressInit(TaskType tType)
    {
        GameData.SetInt(TaskStatKey(tType), NoRecord());
        if (tType == TaskType.dailyTask)
            GameData.SetInt(keyName + "Complete", 0);
    }

    /// <summary>
    /// 任务进度存档: copies the loaded task's statistic into keyName. A record where lower is
    /// better (cheapest or fastest win) is saved as the full target once it reaches it, else 0.
    /// </summary>
    protected void taskProgressSave(TaskType tType)
    {
        string statKey = TaskStatKey(tType);
        int record = GameData.HasKey(statKey) ? GameData.GetInt(statKey) : NoRecord();
        if (IsLowerBetter())
        {
            record = record <= TaskTargetTotal ? TaskTargetTotal : 0;
        }
        GameData.SetInt(keyName, record);
    }

    /// <summary>
    /// 成就类型矫正: keeps the progress within 0..target, so a finished task reads target/target;
    /// a lower-is-better task reads 1/1 once reached and 0/1 before.
    /// </summary>
    protected void taskProgressCorrect(ref int cur, ref int target)
    {
        if (IsLowerBetter())
        {
            cur = cur >= target ? 1 : 0;
            target = 1;
        }
        else
        {
            cur = Mathf.Clamp(cur, 0, target);
        }
    }

    /// <summary>
    /// 领取奖励: 6000001 experience, 6000002 achievement points, 6000003 gold, 6000004 diamonds,
    /// 6000005 tokens.
    /// </summary>
    protected void GetReward(string id, int amount)
    {
        switch (id)
        {
            case "6000001":
                PlayerManager.instance.experienceAdd(amount);
                break;
            case "6000002":
                Money.Instance.achievePointAdd(amount);
                break;
            case "6000003":
                Money.Instance.GoldAdd(amount);
                break;
            case "6000004":
                Money.Instance.DiamondAdd(amount);
                break;
            case "6000005":
                Money.Instance.tokenAdd(amount);
                break;
        }
    }

    /// <summary>
    /// 奖励图标, by reward id as in GetReward.
    /// </summary>
    protected void rewardSpriteSet(UISprite sprite, string id)
    {
        switch (id)
        {
            case "6000001":
                sprite.spriteName = "award1";
                break;
            case "6000002":
                sprite.spriteName = "award2";
                break;
            case "6000003":
                sprite.spriteName = "award3";
                break;
            case "6000004":
                sprite.spriteName = "token";
                break;
            case "6000005":
                sprite.spriteName = "award5";
                break;
        }
    }

    string TaskPrefix(TaskType tType)
    {
        if (tType == TaskType.dailyTask)
            return "D";
        if (tType == TaskType.moneyTask)
            return "M";
        return "A";
    }

    /// <summary>
    /// The statistic key of the loaded task, shaped as taskInterface writes that event:
    /// "Task"+EventID, then "ID"+scene and/or "ID"+target.
    /// </summary>
    string TaskStatKey(TaskType tType)
    {
        return StatKey(TaskPrefix(tType), EventID, ScenceID, TaskTargetID);
    }

    /// <summary>
    /// A statistic key shaped as taskInterface writes that event: prefix+"Task"+event, then "ID"+scene
    /// and/or "ID"+target.
    /// </summary>
    public static string StatKey(string prefix, int eventID, string scene, string target)
    {
        string key = prefix + "Task" + eventID;
        switch (eventID)
        {
            case 0:
            case 6:
                return key + "ID" + scene + "ID" + target;
            case 5:
            case 9:
            case 13:
            case 21:
            case 26:
            case 27:
            case 29:
            case 32:
            case 37:
                return key + "ID" + scene;
            case 1:
            case 7:
            case 15:
            case 16:
            case 18:
            case 25:
            case 30:
            case 34:
            case 35:
            case 36:
            case 40:
                return key;
            default:
                return key + "ID" + target;
        }
    }

    /// <summary>
    /// Records kept as a minimum: least gold/diamonds spent on a win (10), quickest kill (24),
    /// least blood left (26), quickest win (37).
    /// </summary>
    bool IsLowerBetter()
    {
        return IsLowerBetter(EventID);
    }

    public static bool IsLowerBetter(int eventID)
    {
        return eventID == 10 || eventID == 24 || eventID == 26 || eventID == 37;
    }

    /// <summary>
    /// The value of a statistic with nothing recorded yet, as taskInterface seeds it.
    /// </summary>
    int NoRecord()
    {
        return NoRecord(EventID);
    }

    public static int NoRecord(int eventID)
    {
        switch (eventID)
        {
            case 10:
            case 37:
                return 100000;
            case 24:
                return 10000;
            case 26:
                return 100;
            default:
                return 0;
        }
    }
}
