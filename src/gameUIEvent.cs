/*
 * Registers a click handler on the pause button that loads the "main" scene.
 */
using UnityEngine;

public class gameUIEvent : MonoBehaviour {
    public GameObject pauseBtn;

    void Start()
    {
        UIEventListener.Get(pauseBtn).onClick = pauseBtnClick;
    }

    void pauseBtnClick(GameObject obj)
    {
        Application.LoadLevel("main");
    }
}
