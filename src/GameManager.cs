using UnityEngine;

public enum GameState
{
    RUN,
    GUIDE,
    WIN,
    LOSE,
    PLAYERDIE
}

public enum GameMode
{
    Normal,
    Survivors
}

public enum StatisticsType
{
    Transport,
    Cancer,
    Survivors
}

/// <summary>
/// The battle's state, mode and per-level statistics. A level starts running; WIN, LOSE and PLAYERDIE
/// end it (LevelClickEvent records the result).
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager INSTANCE;
    public static GameState GAMESTATE = GameState.RUN;
    public static GameMode GAMEMODE = GameMode.Normal;

    /// <summary>
    /// The frame's time unaffected by Time.timeScale, for timers that run on during slow motion.
    /// </summary>
    public static float custonDeltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }

    private int[] statistics = new int[3];

    public int SurvivorsStatistics
    {
        get { return statistics[(int)StatisticsType.Survivors]; }
    }

    void Awake()
    {
        INSTANCE = this;
        GAMESTATE = GameState.RUN;
        Time.timeScale = 1;
    }

    public static void SetState(GameState _state)
    {
        GAMESTATE = _state;
    }

    public void AddStatistics(StatisticsType _type, int _num)
    {
        statistics[(int)_type] += _num;
    }
}
