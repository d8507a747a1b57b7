/*
 * Stores whether a path is open, exposed through SetPathState, alongside the integer array
 * CorrespondPath.
 */
using UnityEngine;

public class PathControl : MonoBehaviour
{
    public bool isOpen;

    public int[] CorrespondPath;

    public bool SetPathState
    {
        get
        {
            return isOpen;
        }
        set
        {
            isOpen = value;
        }
    }
}
