using UnityEngine;

/// <summary>
/// The battle camera: its shake clips are played by name from weapons, skills and bosses.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public static Camera mainCam;
    public static Animation mAnin;

    void Awake()
    {
        mainCam = camera;
        mAnin = animation;
    }

    /// <summary>
    /// A forced clip starts over at once; otherwise it waits for no other clip to be playing.
    /// </summary>
    public static void Play(string _name, bool _isForce)
    {
        if (mAnin == null || mAnin[_name] == null)
        {
            return;
        }
        if (_isForce || !mAnin.isPlaying)
        {
            mAnin.Stop();
            mAnin.Play(_name);
        }
    }
}
