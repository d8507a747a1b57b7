/*
 * Moves a point along a list of nodes, one call at a time. GetPathPoint advances nextPos according
 * to moveType and, for path movement, pathType, then returns it. Progress on the curve is kept in
 * precent, from 0 at the first node to 1 at the last, and iTween.PointOnPath turns it into a
 * position. SetPath fills the nodes and runs SpeedSet, which must precede path movement.
 * ReturnToPath, DirectlyToEnd, FissionPath and FollowWithTarget switch modes from outside, and
 * several modes switch themselves once a walk or a stop share is reached.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SinglePathNode
{
    public Vector3 position;
    /// <summary>
    /// Radius of the circle around this node in which random stop points are picked.
    /// </summary>
    public float range;
    public SinglePathNode()
    {
    }

    public SinglePathNode(Vector3 _pos, float _range)
    {
        position = _pos;
        range = _range;
    }
}
[System.Serializable]
public class SinglePath
{
    [HideInInspector]
    public int speedCount;//速度数组长
    [HideInInspector]
    public float pathLength;

    [HideInInspector]
    public float precent = 0;//当前运行百分比
    float prePrecent;//前帧 百分比
    int cSpeedIndex = 0;//当前速度数组索引 
    public bool isEnd = false;//已经运行到终点
    /// <summary>
    /// Once set, the Single stop share no longer fires, so a walker sent back to the path does not
    /// stop again.
    /// </summary>
    bool isActive = false;
    /// <summary>
    /// Share of the curve where a Single path stops, derived from stopNode.
    /// </summary>
    public float stopPrcent;

    public MoveType moveType;
    public PathType pathType;
    [HideInInspector]
    public float randomPathLength;

    public Transform followTran;
    public List<SinglePathNode> path = new List<SinglePathNode>();
    [HideInInspector]
    public List<float> pathSpeed = new List<float>();

    public int stopNode = -1;//暂停的节点

    [HideInInspector]
    public Vector3 stopRandomPos = Vector3.zero;//暂停状态下的随机点
    [HideInInspector]
    public Vector3 moveDir = Vector3.zero;
    public float stopRandomOffset = 0.5f;//暂停状态下的随机偏移范围

    /// <summary>
    /// Last position on the curve, the point ReturnToPath walks back to.
    /// </summary>
    Vector3 cPathPoint = Vector3.zero;//当前所在路径的普通点

    Vector3 preMovePos = Vector3.zero;
    public Vector3 nextPos = Vector3.zero;

    /// <summary>
    /// nextPos doubles as the start, so setting this places the walker before its first step.
    /// </summary>
    public Vector3 StartPosition
    {
        get
        {
            return nextPos;
        }
        set { nextPos = value; }
    }

    public Vector3 GetPathPoint(float moveSpeed, bool _isActive = false)
    {
        switch (moveType)
        {
            case MoveType.Stop:
                break;
            case MoveType.Stop_Random:
                // A new random point is picked only when the previous walk is used up, so the
                // walker wanders from point to point around the stop node.
                if (randomPathLength <= 0)
                {
                    bool isSearching = true;
                    while (isSearching)
                    {
                        float angle = Random.Range(0, 360);
                        stopRandomPos = path[stopNode].position + new Vector3(path[stopNode].range * Mathf.Sin(angle), 0f, path[stopNode].range * Mathf.Cos(angle));

                        moveDir = (stopRandomPos - nextPos).normalized;
                        randomPathLength = Vector3.Distance(stopRandomPos, nextPos);
                        // Retries until the point is more than 0.2 away, or at least the range
                        // away, as the far side of a smaller circle always is.
                        if (randomPathLength > 0.2f || randomPathLength >= path[stopNode].range)
                        {
                            isSearching = false;
                        }
                    }
                }


                // Straight-line modes move 0.1 * moveSpeed per call.
                nextPos += moveDir * moveSpeed * 0.1f;
                randomPathLength -= (moveDir * moveSpeed * 0.1f).magnitude;
                break;
            case MoveType.Move_Path:
            {
                preMovePos = nextPos;
                switch (pathType)
                {
                    case PathType.Single:
                        // Fires only on the step that crosses stopPrcent, comparing the previous
                        // and current share. The switch itself does not move the walker.
                        if (prePrecent < stopPrcent && precent >= stopPrcent && !isActive)
                        {
                            moveType = MoveType.Stop_Random;
                        }
                        else
                        {
                            prePrecent = precent;
                            // pathSpeed holds 1 / (segment length * segment count) and pathLength
                            // 1 / total length. With segments 2 and 6 and total 8, moveSpeed 1
                            // adds 0.25 / 8 = 1/32 per step on the first segment.
                            precent += pathSpeed[cSpeedIndex] * moveSpeed * pathLength;
                            // The segment index splits precent evenly by count, not by length:
                            // with 2 segments, 0.4 gives 0 and 0.6 gives 1.
                            cSpeedIndex = (int)(precent * speedCount);
                            // precent of 1 would give speedCount, one past the last speed.
                            if (cSpeedIndex >= speedCount)
                            {
                                cSpeedIndex = speedCount - 1;
                            }
                            if (precent >= 1)
                            {
                                precent = 1f;
                                isEnd = true;
                            }
                            nextPos = iTween.PointOnPath(path, precent);


                        }
                        break;
                    case PathType.Circle:
                        precent += pathSpeed[cSpeedIndex] * moveSpeed * pathLength;
                        cSpeedIndex = (int)(precent * speedCount);
                        if (cSpeedIndex >= speedCount)
                        {
                            cSpeedIndex = speedCount - 1;
                        }

                        if (precent >= 1)
                        {
                            // Subtracting 1 keeps the overshoot, so 1.02 continues at 0.02.
                            precent--;
                        }
                        nextPos = iTween.PointOnPath(path, precent);
                        break;
                    case PathType.PingPong:
                        // PingPong runs precent from 0 to 2: forward up to 1, then back.
                        precent += pathSpeed[cSpeedIndex] * moveSpeed * pathLength;

                        cSpeedIndex = (int)(precent * speedCount);

                        if (cSpeedIndex < speedCount)//正向回合
                        {
                            nextPos = iTween.PointOnPath(path, precent);
                        }
                        else if (cSpeedIndex >= speedCount && cSpeedIndex < speedCount * 2)//反向回合
                        {
                            // Mirrors the segment index: with 4 segments, index 5 becomes 8 - 1 -
                            // 5 = 2.
                            cSpeedIndex = speedCount * 2 - 1 - cSpeedIndex;
                            // 1 - |1 - precent| maps 1.3 to 0.7, walking back over the curve.
                            nextPos = iTween.PointOnPath(path, 1 - Mathf.Abs(1 - precent));
                        }
                        else//结束回合
                        {
                            cSpeedIndex = 0;
                            // Holding precent at 2 sends each later call back to this branch, so
                            // the walker stays at the start.
                            precent = 2;
                            isEnd = true;
                            nextPos = iTween.PointOnPath(path, 0);
                        }
                        break;
                    case PathType.PingPong_Circle:
                        precent += pathSpeed[cSpeedIndex] * moveSpeed * pathLength;

                        cSpeedIndex = (int)(precent * speedCount);

                        if (cSpeedIndex < speedCount)//正向回合
                        {
                            nextPos = iTween.PointOnPath(path, precent);
                        }
                        else if (cSpeedIndex >= speedCount && cSpeedIndex < speedCount * 2)//反向回合
                        {
                            cSpeedIndex = speedCount * 2 - 1 - cSpeedIndex;
                            nextPos = iTween.PointOnPath(path, 1 - Mathf.Abs(1 - precent));

                        }
                        else
                        {
                            // Subtracting 2 starts the next forward pass with the overshoot kept.
                            precent -= 2;
                            cSpeedIndex -= speedCount * 2;
                            nextPos = iTween.PointOnPath(path, precent);
                        }
                        break;
                }
                cPathPoint = nextPos;
            }
                break;
            case MoveType.Move_StopRandom:
                break;
            case MoveType.StopRandom_Move:
                // Once back on the curve, path movement resumes from the unchanged precent.
                if (randomPathLength <= 0)
                {
                    moveType = MoveType.Move_Path;
                    isActive = true;
                }
                else
                {
                    nextPos += moveDir * moveSpeed * 0.1f;
                    randomPathLength -= (moveDir * moveSpeed * 0.1f).magnitude;
                }
                break;
            case MoveType.WalkEndDirectly:
                nextPos += moveDir * moveSpeed * 0.1f;
                randomPathLength -= (moveDir * moveSpeed * 0.1f).magnitude;
                if (randomPathLength <= 0)
                {
                    // None matches no case, so later calls return nextPos unchanged.
                    moveType = MoveType.None;
                    isEnd = true;
                }
                break;
            case MoveType.FollowTarget:
                // Each call closes in by 0.1 * moveSpeed; this mode never sets isEnd.
                if ((followTran != null) && followTran.gameObject.activeSelf)
                {
                    nextPos += (followTran.position - nextPos).normalized * moveSpeed * 0.1f;
                }
                break;
            case MoveType.WalkToEnd:
                // DirectlyToEnd only switches to WalkEndDirectly, so the walk starts on the next
                // call.
                DirectlyToEnd(MonsterManager.INSTANTIATE.end.GetEndNode());
                break;
        }
        return nextPos;
    }

    /// <summary>
    /// 设置路径
    /// </summary>
    public void SetPath(SinglePathNode[] _path, SinglePathNode _end)
    {
        // Nodes are appended to any already held, not replacing them.
        for (int i = 0; i < _path.Length; i++)
        {
            path.Add(_path[i]);
        }
        // The end node is added last, so it sits at precent 1.
        path.Add(_end);
        SpeedSet();
    }

    public void SetPath(SinglePathNode[] _path)
    {
        for (int i = 0; i < _path.Length; i++)
        {
            path.Add(_path[i]);
        }
        SpeedSet();
    }

    public void SetPath(Vector3[] _path, Vector3 _end)
    {
        for (int i = 0; i < _path.Length; i++)
        {
            // With range 0, a random stop here picks the node itself, and the search ends at once,
            // since any distance is at least 0.
            path.Add(new SinglePathNode(_path[i], 0));
        }
        path.Add(new SinglePathNode(_end, 0));
        SpeedSet();
    }
    public void SetPath(Vector3[] _path)
    {
        for (int i = 0; i < _path.Length; i++)
        {
            path.Add(new SinglePathNode(_path[i], 0));
        }
        SpeedSet();
    }

    public void SetPath(Vector3 _start, Vector3 _end)
    {
    }
    public void ReturnToPath()
    {
        // Ignored during a direct walk to the end, so that walk is not cut short.
        if (moveType != MoveType.WalkEndDirectly)
        {
            moveDir = (cPathPoint - nextPos).normalized;
            randomPathLength = Vector3.Distance(cPathPoint, nextPos);
            moveType = MoveType.StopRandom_Move;
            isActive = true;
        }
    }

    /// <summary>
    /// Starts a straight walk to _end; WalkEndDirectly then sets isEnd when the distance is used
    /// up.
    /// </summary>
    public void DirectlyToEnd(Vector3 _end)
    {
        stopRandomPos = _end;
        moveDir = (stopRandomPos - nextPos).normalized;
        randomPathLength = Vector3.Distance(stopRandomPos, nextPos);
        moveType = MoveType.WalkEndDirectly;
    }

    public void FissionPath()
    {
        // Places progress just short of the last node and resumes path movement with isActive set,
        // so no stop share fires.
        precent = 0.9999f;
        moveType = MoveType.Move_Path;
        isActive = true;
    }

    public void FollowWithTarget(Transform _followTran)
    {
        followTran = _followTran;
        moveType = MoveType.FollowTarget;
    }

    public void SpeedSet()
    {
        pathLength = iTween.PathLength(path);
        // Kept as a reciprocal so GetPathPoint can multiply instead of divide.
        pathLength = 1 / pathLength;

        // Speeds are rebuilt from the nodes, replacing any held before.
        if (pathSpeed == null)
        {
            pathSpeed = new List<float>();
        }
        pathSpeed.Clear();

        // One speed per segment: n nodes give n - 1 entries.
        for (int i = 0; i < path.Count - 1; i++)
        {
            pathSpeed.Add(1 / Vector3.Distance(path[i].position, path[i + 1].position));
        }
        speedCount = pathSpeed.Count;
        for (int i = 0; i < pathSpeed.Count; i++)
        {
            // After this, a segment of length L takes L * total length / moveSpeed steps to cross
            // its share. Segments 2 and 6 with total 8 and moveSpeed 1 take 16 and 48 steps, the
            // same steps per unit of distance.
            pathSpeed[i] /= speedCount;
        }

        SetStopNode();

    }
    /// <summary>
    /// 设置暂停节点的比例位置
    /// </summary>
    private void SetStopNode()
    {
        if (stopNode != -1 && path.Count != 1)
        {
            // stopNode 2 of 5 nodes gives 2 / 4 = 0.5; a one-node path is skipped, since it would
            // divide by zero.
            stopPrcent = (float)stopNode / (path.Count - 1);
        }
    }

    /// <summary>
    /// Shares the source's node objects and appends them to any held, but does not run SpeedSet, so
    /// that must be called before path movement.
    /// </summary>
    public void Copy(SinglePath sources)
    {
        for (int i = 0; i < sources.path.Count; i++)
        {
            path.Add(sources.path[i]);
        }
        stopNode = sources.stopNode;
        moveType = sources.moveType;
        pathType = sources.pathType;
        stopRandomOffset = sources.stopRandomOffset;
    }

}
