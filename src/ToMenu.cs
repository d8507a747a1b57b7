/*
 * Loads the scene named main when NGUI sends OnClick to this object.
 */
using UnityEngine;

public class ToMenu : MonoBehaviour {

	void OnClick () {
        Application.LoadLevel("main");
	}
	
}
