using UnityEngine;

/// <summary>
/// One of the stage's monster paths: the route its monsters walk, whether monsters come along it now
/// (isOpen), and whether it has ended (isEnd: MonsterManager sets it once its monsters have all come).
/// </summary>
[System.Serializable]
public class PathNode
{
    public SinglePath path = new SinglePath();
    public bool isOpen = true;
    public bool isEnd = true;

    public PathNode()
    {
        path.moveType = MoveType.Move_Path;
    }

    public Vector3 GetEndNode()
    {
        return path.path[path.path.Count - 1].position;
    }
}
