/*
 * Runs in the editor as well as in play mode; when canExecute is set, Start walks the direct
 * children and checks for names beginning with "level".
 */
using UnityEngine;

[ExecuteInEditMode]
public class labek : MonoBehaviour {

    public GameObject[] game; 
    public bool canExecute;
    public UIAtlas button;
    public Font myFont;
	// Use this for initialization
	void Start () {
        if (canExecute)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.name.StartsWith("level"))
                {
                }
            }
        }
	}
}
