// Stand-in for the NGUI plug-in: NGUITools (only what the game scripts call)
using UnityEngine;

public static class NGUITools
{
    // No sound output here: a clip is accepted and nothing plays (NGUI returns the AudioSource it used).
    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

    /// <summary>As NGUI: immediate only in the editor; in the player the object goes at the end of the frame.</summary>
    public static void DestroyImmediate(Object obj)
    {
        if (obj == null) return;
        if (Application.isEditor) Object.DestroyImmediate(obj);
        else Object.Destroy(obj);
    }
}
