/*
 * Opens groups of monster paths for a limited time. SetCrossing opens each path index of one
 * crossing through MonsterManager.INSTANTIATE.SetPathOpen and starts its countdown. Update then
 * ticks each active crossing by the frame time until the countdown runs out, and the same paths
 * are closed again.
 */
using UnityEngine;

[System.Serializable]
public class Crossing
{
    [HideInInspector]
    public bool isActive = false;
    public int[] managerPathIndex;//与之连接MonsterManager中的 PathNode 的 序列
    /// <summary>
    /// Seconds left before the paths close.
    /// </summary>
    float openTime;
    public void SetPathState(float _openTime, bool pathState = true)
    {
        // Called with pathState false, this closes the paths at once and turns off isActive, so
        // Update stops ticking it.
        isActive = pathState;
        openTime = _openTime;
        for (int i = 0; i < managerPathIndex.Length; i++)
        {
            MonsterManager.INSTANTIATE.SetPathOpen(managerPathIndex[i], pathState, true);
        }
    }

    public void Refresh(float _time)
    {
        openTime -= _time;
        // With 2 s open and 0.5 s frames, the paths close on the fourth tick.
        if (openTime <= 0)
        {
            isActive = false;
            for (int i = 0; i < managerPathIndex.Length; i++)
            {
                MonsterManager.INSTANTIATE.SetPathOpen(managerPathIndex[i], false, true);
            }
        }
    }
}

[System.Serializable]
public class BossControlCrossing
{
    public Vector3 crossingPos;
    public int crossingIndex = -1;
}
public class CrossingManager : MonoBehaviour {
    public Crossing[] crossings;

    void Update()
    {
        for (int i = 0; i < crossings.Length; i++)
        {
            if(crossings[i].isActive)
            {
                crossings[i].Refresh(Time.deltaTime);
            }
        }
    }

    public void SetCrossing(int _index, float _time)
    {
        // An index past the end of the array is ignored.
        if (_index >= crossings.Length) return;
        // Calling this on a crossing that is already open restarts its countdown with the new
        // time.
        crossings[_index].SetPathState(_time, true);
    }
}
