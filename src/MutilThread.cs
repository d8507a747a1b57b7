using UnityEngine;
using System.Threading;

/// <summary>
/// Saves GameData on another thread so a tap does not wait for the write; the program does not end before
/// the write does. A failed save sets isThreadException, and callers then flush on the main thread instead.
/// </summary>
public static class MutilThread
{
    public static bool isThreadException = false;

    public static void InitThreadFlush()
    {
        Thread flushThread = new Thread(ThreadFlush);
        flushThread.IsBackground = false;
        flushThread.Start();
    }

    static void ThreadFlush()
    {
        try
        {
            GameData.Flush();
        }
        catch (System.Exception e)
        {
            isThreadException = true;
            Debug.Log("MutilThread flush failed: " + e.Message);
        }
    }
}
