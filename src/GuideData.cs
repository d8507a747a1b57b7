using UnityEngine;

/// <summary>
/// One guide step's UI settings from XmlData/NPCDialog/GuideData. Show flags: 0 hides, 1 shows,
/// any other value leaves the object as it is.
/// </summary>
public class GuideData
{
    public int DialogShow;
    public int guideAim;
    public Vector3 guideAimPos;
    public int guideDirect;
    public Vector3 guideDirectPos;
    public Vector3 guideDirectRotation;
    public int mask1Show;
    public Vector3 mask1Pos;
    public Vector3 mask1Scale;
    public int mask2Show;
    public Vector3 mask2Pos;
    public Vector3 mask2Scale;
}
