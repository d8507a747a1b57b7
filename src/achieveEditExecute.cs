/*
 * An editor-time tool that fills a grid of achievement items from the achieveInfo entries of an
 * XML resource, keeping only entries whose event type matches the selected achieveType. Setting
 * isStart in the inspector triggers one pass, because the component runs in edit mode and Update
 * clears the flag at once. Update walks the grid's children in order and, for each one, scans
 * forward through the XML for the next matching entry. It then passes the item index and node to
 * fillItem, which writes the title, description and icon and shows one to three reward slots.
 */
using UnityEngine;
using System.Xml;

[ExecuteInEditMode]
public class achieveEditExecute : MonoBehaviour
{
    /// <summary>
    /// Number of XML entries scanned. The achieveInfo node needs at least this many children,
    /// because Item(j) returns null past the end and the attribute read on it then throws.
    /// </summary>
    private const int achieveNum = 166;
    public achieveEvent achEvent;//事件的ID类型
    public UIAtlas atlasTest;
    public Font fontTest;
    public Transform grid;

    public bool isStart;

    public enum achieveEventType
    {
        eventType1,
        eventType2,
        eventType3,
        eventType4,
    }
    public achieveEventType achieveType;

    private string keyName;
    private int TaskTArgetTotal;
    private int EventID;
    private string[] TaskRewardsID;
    private string[] TaskRewardsTotal;
    private GameObject[] achieveItem;


    /// <summary>
    /// Event type per EventID: entry k is compared with the ordinal of achieveType, so values 0 to
    /// 3 select eventType1 to eventType4. EventID indexes this table directly, so it must be below
    /// its 39 entries.
    /// </summary>
    private int[]achieveTypeNum = {
    1, 0, 2, 0, 0, 1, 3, 3, 2, 1, 1, 3, 2,
    1, 2, 2, 2, 3, 3, 3, 0, 1, 0, 0, 0, 2,
    1, 1, 0, 0, 1, 1, 3, 2, 0, 3, 2, 0, 2
    };

    //奖励部分
    private GameObject[] achieveReward = new GameObject[3];
    /// <summary>
    /// Lookups for the three reward slots of the item being filled. fillItem reassigns them for
    /// each item before they are used.
    /// </summary>
    private UISprite[] rewardSprite = new UISprite[3];
    private UILabel[] rewardLabel = new UILabel[3];
    void Update()
    {
        if (isStart)
        {
        	for (int k = 0; k < achieveTypeNum.Length; k++)
        	{
        		UnityEngine.Debug.Log("     " + k + "       " + achieveTypeNum[k]);
        	}
            // The array is sized by entry count, but only the grid's items are filled.
            achieveItem = new GameObject[achieveNum];
            // The flag is cleared before loading, so the pass runs once per toggle while Update
            // keeps firing in the editor, and an exception below does not repeat every frame.
            isStart = false;
			TextAsset textAsset = Resources.Load("XmlData/task/taskData") as TextAsset;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(textAsset.text);
            XmlNode root = xmlDocument.SelectSingleNode("root");
            XmlNode taskInfoNode = root.SelectSingleNode("achieveInfo");
            XmlNode node;
			// index is the first XML entry not yet used. It carries across grid items, so entries
			// are consumed in document order and none is shown twice.
			int index = 0;
            for (int i = 0; i < grid.childCount; i++)
            {
                print(i);
                // Children are looked up by name, not by position: i = 0 finds "achieve001" and i
                // = 11 finds "achieve012".
                achieveItem[i] = grid.FindChild("achieve" + (i+1).ToString("D3")).gameObject;
                // The scan resumes at index. For example, if item 0 matched entry 4, index becomes
                // 5 and item 1 starts there. If no later entry matches, the item keeps its old
                // content and index stays where it was.
                for(int j = index; j < achieveNum; j++)
                {
                	node = taskInfoNode.ChildNodes.Item(j);
                    EventID = int.Parse(node.Attributes["EventID"].InnerXml);
                    UnityEngine.Debug.Log(achieveTypeNum[EventID] + "       " + ((int)achieveType));
                    if(achieveTypeNum[EventID] == (int)achieveType)
                    {
                        print("j: " + j + "   EventID:" + EventID +"    类型:" + achieveTypeNum[EventID] + "        " + node.Attributes["TaskName"].InnerXml);
                        fillItem(i, j, node);
                        index = j+1;
                        break;
                    }
                }
            }
        }
    }
    private void fillItem(int i, int j, XmlNode data)
    {
        // Reward IDs and totals are parallel comma-separated lists. The totals list needs at least
        // as many entries as the IDs list, because the switch reads both by slot.
        TaskRewardsID = data.Attributes["TaskRewardsID"].InnerXml.Split(',');
        TaskRewardsTotal = data.Attributes["TaskRewardsTotal"].InnerXml.Split(',');
        achieveItem[i].transform.FindChild("achieveTitle").GetComponent<UILabel>().text = data.Attributes["TaskName"].InnerXml;
        achieveItem[i].transform.FindChild("achieveDes").GetComponent<UILabel>().text = data.Attributes["TaskDescripe"].InnerXml;
        achieveItem[i].transform.FindChild("achieveIcon").GetComponent<UISprite>().spriteName = data.Attributes["iconName"].InnerXml;

        // Slots are found under rightAward as reward1 to reward3 of the current item, before the
        // switch decides which of them stay visible.
        for (int i1 = 0; i1 < 3; i1++)
        {
            achieveReward[i1] = achieveItem[i].transform.FindChild("rightAward").FindChild("reward" + (i1 + 1)).gameObject;
            rewardSprite[i1] = achieveReward[i1].transform.FindChild("Sprite").GetComponent<UISprite>();
            rewardLabel[i1] = achieveReward[i1].transform.FindChild("Label").GetComponent<UILabel>();

        }
        // Slots beyond the ID count are hidden. A count other than 1, 2 or 3 matches no case and
        // leaves each slot's visibility, label and sprite as they were.
        switch (TaskRewardsID.Length)
        {
            case 1:
                achieveReward[0].SetActive(true);
                achieveReward[1].SetActive(false);
                achieveReward[2].SetActive(false);
                rewardLabel[0].text = "x" + TaskRewardsTotal[0];
                // An ID outside the five listed leaves the sprite name the slot already had.
                switch (TaskRewardsID[0])
                {
                    case "6000001":
                        rewardSprite[0].spriteName = "award1";
                        break;
                    case "6000002":
                        rewardSprite[0].spriteName = "award2";
                        break;
                    case "6000003":
                        rewardSprite[0].spriteName = "award3";
                        break;
                    case "6000004":
                        rewardSprite[0].spriteName = "token";
                        break;
                    case "6000005":
                        rewardSprite[0].spriteName = "award5";
                        break;
                }
                break;
            case 2:
                achieveReward[0].SetActive(true);
                achieveReward[1].SetActive(true);
                achieveReward[2].SetActive(false);
                for (int i1 = 0; i1 < 2; i1++)
                {
                    rewardLabel[i1].text = "x" + TaskRewardsTotal[i1];
                    switch (TaskRewardsID[i1])
                    {
                        case "6000001":
                            rewardSprite[i1].spriteName = "award1";
                            break;
                        case "6000002":
                            rewardSprite[i1].spriteName = "award2";
                            break;
                        case "6000003":
                            rewardSprite[i1].spriteName = "award3";
                            break;
                        case "6000004":
                            rewardSprite[i1].spriteName = "token";
                            break;
                        case "6000005":
                            rewardSprite[i1].spriteName = "award5";
                            break;
                    }
                }
                break;
            case 3:
                achieveReward[0].gameObject.SetActive(true);
                achieveReward[1].gameObject.SetActive(true);
                achieveReward[2].gameObject.SetActive(true);
                for (int i1 = 0; i1 < 3; i1++)
                {
                    rewardLabel[i1].text = "x" + TaskRewardsTotal[i1];
                    switch (TaskRewardsID[i1])
                    {
                        case "6000001":
                            rewardSprite[i1].spriteName = "award1";
                            break;
                        case "6000002":
                            rewardSprite[i1].spriteName = "award2";
                            break;
                        case "6000003":
                            rewardSprite[i1].spriteName = "award3";
                            break;
                        case "6000004":
                            rewardSprite[i1].spriteName = "token";
                            break;
                        case "6000005":
                            rewardSprite[i1].spriteName = "award5";
                            break;
                    }
                }
                break;
        }

    }
}
