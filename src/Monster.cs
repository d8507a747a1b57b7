using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A monster's values: its attack, the states its hits cause, rage, drops, and its sounds and death
/// effects.
/// </summary>
public class Monster : Character
{
    /// <summary>
    /// Seconds of one attack cycle.
    /// </summary>
    public float shootTime = 1;
    public float z_skill_cd;
    public float skillValue;
    public float skillFactor = 1;
    public float reBoundRate;
    public float frozenRate;
    public float frozenTime;
    public float burnRate;
    public float burnTime;
    public float burnValue;
    public float slowRate;
    public float slowTime;
    public float slowValue;
    public float dizzyRate;
    public float dizzytime;
    public float bloodAddRate;
    public float bloodAddValue;
    /// <summary>
    /// Move speed and health are multiplied by these when the rage ends.
    /// </summary>
    public float TranslateSpeedFactor = 1;
    public float intensifyBloodPercent = 1;
    public int dropGold;
    public int dropEnergy;

    public string a_die = string.Empty;
    public string a_fission = string.Empty;
    public string a_teleport = string.Empty;
    public string e_CommonDeath = string.Empty;
    public string e_SeriousDeath = string.Empty;
    public string e_CorpseBoom = string.Empty;

    /// <summary>
    /// Gives the "die" clip one of this monster's death clips at random.
    /// </summary>
    public void RandomDieAnimation()
    {
        Animation anim = GetComponentInChildren<Animation>();
        if (anim == null)
        {
            return;
        }
        List<string> dies = new List<string>();
        foreach (string clip in new string[] { "die", "die01", "die02", "die03" })
        {
            if (anim[clip])
            {
                dies.Add(clip);
            }
        }
        if (dies.Count > 0)
        {
            string die = dies[Random.Range(0, dies.Count)];
            if (die != "die")
            {
                anim.AddClip(anim[die].clip, "die");
            }
        }
    }
}
