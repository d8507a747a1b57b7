/*
 * Wraps Unity PlayerPrefs in static calls, each forwarding to the matching PlayerPrefs method.
 * Booleans are stored as the ints 1 and 0. Flush calls PlayerPrefs.Save to write pending changes
 * to disk.
 */
using UnityEngine;

/// <summary>
/// The game's save store over PlayerPrefs: 0, "" and false for a missing key.
/// </summary>
public static class GameData {
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key, "");
    }
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
    public static bool GetBool(string key)
    {
        // Any stored value other than 1, such as 2 or -1, reads as false.
        return PlayerPrefs.GetInt(key, 0) == 1;
    }
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
    public static void Flush()
    {
        PlayerPrefs.Save();
    }
}
