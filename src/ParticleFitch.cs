using UnityEngine;

/// <summary>
/// Fits a state effect to the size of the character it sits on.
/// </summary>
public class ParticleFitch : MonoBehaviour
{
    public void ReSize(float _size)
    {
        transform.localScale *= _size;
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.startSize *= _size;
        }
    }
}
