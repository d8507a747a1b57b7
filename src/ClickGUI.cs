/*
 * IsTriggerGUI clears isRayGUI, runs the registered cameraDetec callback if any, and returns
 * whatever flag the callback left set.
 */
using UnityEngine;

public class ClickGUI : MonoBehaviour {
	public delegate void CameraDetec();
	public static CameraDetec cameraDetec = null;
	public static bool isRayGUI = false;

	public static bool IsTriggerGUI () {
		isRayGUI = false;
		if (cameraDetec != null) {
            cameraDetec();
		}
		return isRayGUI;
	}

    public bool CheckGUI(Vector3 _pos){ return false;}

}
