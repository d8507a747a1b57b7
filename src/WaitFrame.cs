/*
 * After time seconds, centres the GUITexture in the viewport and shows it for 0.05 seconds, then
 * hides it again.
 */
using UnityEngine;
using System.Collections;

public class WaitFrame : MonoBehaviour {

	public float time;
	public GUITexture texture;

	Color color;

	void Start () {
		StartCoroutine( WaitActive() );
	}
	
	void Update () {
	
	}

	IEnumerator WaitActive(){
		yield return new WaitForSeconds(time);

		texture.transform.position = new Vector3(0.5f, 0.5f,0);
		texture.enabled = true;
		yield return new WaitForSeconds(0.05f);
		texture.enabled = false;
	}
}
