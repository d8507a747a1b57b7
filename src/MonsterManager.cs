using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Brings the stage's monsters along its paths and keeps the lists monsters fight over. Which monsters
/// come is read from XmlData/Enemy/Monster, node Level{BigLevel}-{SmallLevel}:
/// Monster rows with Name (a Prefabs_Monster prefab), Path (index into paths), Time (seconds after the
/// previous monster on that path, counted only while the path is open and the game runs) and Num
/// (repeats, default 1). The node's Mode, TargetSurvive and CanKillSurvive set up a Survivors level.
/// The level is won when the last monster on the field goes and every path has ended (brought all its
/// monsters, or ended by the guide).
/// </summary>
public class MonsterManager : MonoBehaviour
{
    public delegate void AOE(Quaternion rotation, Vector3 point, float angle, float radius, Hashtable data, GameObject triggerObject, string effectName);
    public delegate void SquareAOE(Vector3 leftUp, Vector3 leftDown, Vector3 rightDown, Vector3 rightUp, Hashtable data);
    public delegate void ActiveObject();

    public static event AOE monsterDelegate;
    public static event SquareAOE monsterSquareDele;
    public static event ActiveObject monsterActive;

    public static MonsterManager INSTANTIATE;
    public static Vector3 PlayerPosition;
    public static List<MonsterAI> monsterList = new List<MonsterAI>();
    public static List<ObjectProperties> otherTargetList = new List<ObjectProperties>();

    public PathNode[] paths;
    public PathNode end;

    [HideInInspector]
    public int targetSurvive;
    [HideInInspector]
    public int canKillSurvive;

    private PlayerAI player;
    private List<XmlElement>[] monsterRows;
    private int[] rowIndex;
    private float[] pathTime;
    private int lastCount;
    private bool monsterLeft;

    void Awake()
    {
        INSTANTIATE = this;
        // A scene change leaves destroyed monsters and targets of the last scene in the lists.
        for (int i = monsterList.Count - 1; i >= 0; i--)
        {
            if (monsterList[i] == null) monsterList.RemoveAt(i);
        }
        for (int i = otherTargetList.Count - 1; i >= 0; i--)
        {
            if (otherTargetList[i] == null) otherTargetList.RemoveAt(i);
        }
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAI>();
        PlayerPosition = player.transform.position;
        LoadStage();
    }

    private void LoadStage()
    {
        monsterRows = new List<XmlElement>[paths.Length];
        rowIndex = new int[paths.Length];
        pathTime = new float[paths.Length];
        for (int i = 0; i < paths.Length; i++)
        {
            monsterRows[i] = new List<XmlElement>();
        }

        TextAsset textAsset = Resources.Load("XmlData/Enemy/Monster") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textAsset.text);
        XmlElement stage = xmlDoc.SelectSingleNode("XmlInfo/Level" + GameData.GetInt("BigLevel") + "-" + GameData.GetInt("SmallLevel")) as XmlElement;
        GameManager.GAMEMODE = GameMode.Normal;
        if (stage == null)
        {
            return;
        }
        if (stage.GetAttribute("Mode") != string.Empty)
        {
            GameManager.GAMEMODE = (GameMode)System.Enum.Parse(typeof(GameMode), stage.GetAttribute("Mode"));
        }
        int.TryParse(stage.GetAttribute("TargetSurvive"), out targetSurvive);
        int.TryParse(stage.GetAttribute("CanKillSurvive"), out canKillSurvive);
        foreach (XmlNode node in stage.ChildNodes)
        {
            XmlElement row = node as XmlElement;
            if (row == null)
            {
                continue;
            }
            int repeats = row.GetAttribute("Num") == string.Empty ? 1 : int.Parse(row.GetAttribute("Num"));
            for (int i = 0; i < repeats; i++)
            {
                monsterRows[int.Parse(row.GetAttribute("Path"))].Add(row);
            }
        }
        for (int i = 0; i < paths.Length; i++)
        {
            paths[i].isEnd = monsterRows[i].Count == 0;
        }
    }

    void Update()
    {
        PlayerPosition = player.transform.position;
        EndCheck();
        if (GameManager.GAMESTATE != GameState.RUN)
        {
            return;
        }
        for (int i = 0; i < paths.Length; i++)
        {
            if (paths[i].isOpen && rowIndex[i] < monsterRows[i].Count)
            {
                pathTime[i] += Time.deltaTime;
                XmlElement row = monsterRows[i][rowIndex[i]];
                float time = float.Parse(row.GetAttribute("Time"), CultureInfo.InvariantCulture);
                if (pathTime[i] >= time)
                {
                    pathTime[i] -= time;
                    rowIndex[i]++;
                    InstantiateZombie(row.GetAttribute("Name"), i, paths[i].path.path[0].position);
                    paths[i].isEnd |= rowIndex[i] == monsterRows[i].Count;
                }
            }
        }
    }

    /// <summary>
    /// At the start of the frame, before the guide (which ends or holds the paths in its Update) looks
    /// at the field: whether the field was cleared with every path ended.
    /// </summary>
    private void EndCheck()
    {
        monsterLeft |= lastCount > 0 && monsterList.Count == 0;
        lastCount = monsterList.Count;
        if (GameManager.GAMESTATE != GameState.RUN || !monsterLeft || lastCount > 0)
        {
            return;
        }
        monsterLeft = false;
        for (int i = 0; i < paths.Length; i++)
        {
            if (!paths[i].isEnd)
            {
                return;
            }
        }
        if (GameManager.GAMEMODE == GameMode.Survivors && GameManager.INSTANCE.SurvivorsStatistics < targetSurvive)
        {
            GameManager.SetState(GameState.LOSE);
        }
        else
        {
            GameManager.SetState(GameState.WIN);
        }
    }

    /// <summary>
    /// Makes a monster from Prefabs_Monster/{name} at the position, hands it the player, sets it on the
    /// path (an index of -1 gives it no path: the caller sets one) and counts it in monsterList.
    /// </summary>
    public GameObject InstantiateZombie(string _name, int _pathIndex, Vector3 _position)
    {
        GameObject monster = Instantiate(Resources.Load("Prefabs_Monster/" + _name), _position, Quaternion.identity) as GameObject;
        MonsterAI monsterAI = monster.GetComponent<MonsterAI>();
        monsterAI.player = player;
        if (_pathIndex >= 0)
        {
            monsterAI.SetPath(paths[_pathIndex].path, PlayerPosition);
        }
        Add(monsterAI);
        return monster;
    }

    /// <summary>
    /// Opens or closes the path; with _resetTime its next monster comes as soon as the path is open
    /// (the guide clears the field, then opens the paths and waits for the next monster).
    /// </summary>
    public void SetPathOpen(int _index, bool _isOpen, bool _resetTime)
    {
        paths[_index].isOpen = _isOpen;
        if (_resetTime && rowIndex[_index] < monsterRows[_index].Count)
        {
            pathTime[_index] = float.Parse(monsterRows[_index][rowIndex[_index]].GetAttribute("Time"), CultureInfo.InvariantCulture);
        }
    }

    public void SetPathOpenAll(bool _isOpen, bool _resetTime)
    {
        for (int i = 0; i < paths.Length; i++)
        {
            SetPathOpen(i, _isOpen, _resetTime);
        }
    }

    /// <summary>
    /// With false no path counts as finished, so the level cannot be won while it holds; with true every
    /// path counts as finished, so the level is won when the field is next cleared.
    /// </summary>
    public void SetPathIsEndAll(bool _isEnd)
    {
        for (int i = 0; i < paths.Length; i++)
        {
            paths[i].isEnd = _isEnd;
        }
    }

    public static void Add(MonsterAI _monster)
    {
        if (!monsterList.Contains(_monster))
        {
            monsterList.Add(_monster);
        }
    }

    public static void Remove(MonsterAI _monster)
    {
        monsterList.Remove(_monster);
    }

    public static void MonsterAOETrigger(Quaternion rotation, Vector3 point, float angle, float radius, Hashtable data, GameObject triggerObject = null, string effectName = "")
    {
        if (monsterDelegate != null)
        {
            monsterDelegate(rotation, point, angle, radius, data, triggerObject, effectName);
        }
    }

    public static void MonsterSquareAOETrigger(Vector3 leftUp, Vector3 leftDown, Vector3 rightDown, Vector3 rightUp, Hashtable data)
    {
        if (monsterSquareDele != null)
        {
            monsterSquareDele(leftUp, leftDown, rightDown, rightUp, data);
        }
    }
}
