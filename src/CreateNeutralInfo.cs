using UnityEngine;

/// <summary>
/// One group of neutral creatures: which kind, how many, and the spot they gather round.
/// </summary>
[System.Serializable]
public class CreateNeutralInfo
{
    public NeutralMonster neutralMonster;
    public int createNum;
    public Vector3 target;
}
