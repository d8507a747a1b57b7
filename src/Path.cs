using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A monster's route: the paths it was given, walking the current one (cPath). Each SetPath copies the
/// template path, ends it as asked, starts at its first node and makes it the current one.
/// </summary>
[System.Serializable]
public class Path
{
    public List<SinglePath> path = new List<SinglePath>();
    public int cPath;

    public Vector3 GetPathPoint(float _step)
    {
        return path[cPath].GetPathPoint(_step);
    }

    public void SetPath(SinglePath _path, int _stopNode)
    {
        SinglePath single = CopyPath(_path, _stopNode);
        Begin(single);
    }

    public void SetPath(SinglePath _path, SinglePathNode _end)
    {
        SinglePath single = CopyPath(_path, -1);
        single.path.Add(_end);
        Begin(single);
    }

    public void SetPath(SinglePath _path, Vector3 _end, int _stopNode)
    {
        SinglePath single = CopyPath(_path, _stopNode);
        single.path.Add(new SinglePathNode(_end, 0));
        Begin(single);
    }

    private SinglePath CopyPath(SinglePath _path, int _stopNode)
    {
        SinglePath single = new SinglePath();
        single.Copy(_path);
        if (_stopNode != -1)
        {
            single.stopNode = _stopNode;
        }
        return single;
    }

    private void Begin(SinglePath _single)
    {
        _single.StartPosition = _single.path[0].position;
        _single.SpeedSet();
        path.Add(_single);
        cPath = path.Count - 1;
    }
}
