/*
 * A MonoBehaviour with no members, so when attached it does nothing each frame.
 */
using UnityEngine;

public class GoToTargetArray : MonoBehaviour
{
}
