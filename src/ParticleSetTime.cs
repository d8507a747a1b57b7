using UnityEngine;

/// <summary>
/// Makes an effect's particles last as long as the state it shows.
/// </summary>
public class ParticleSetTime : MonoBehaviour
{
    public void SetTime(float _time)
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.startLifetime = _time;
        }
    }
}
