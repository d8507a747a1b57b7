/*
 * Escape opens the quit panel with its scale tween, or plays the cancel tween when the panel is
 * already open. Confirming saves data and quits.
 */
using UnityEngine;

public class QuitPanelEvent : MonoBehaviour {
    public GameObject QuitPanel;
    public TweenScale quitScale;
    public UIPlayTween cancelTween;
    void Awake()
    {
        if (QuitPanel.activeSelf)
        {
            QuitPanel.SetActive(false);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!QuitPanel.activeInHierarchy)
            {
                QuitPanel.SetActive(true);
                quitScale.PlayForward();
            }
            else
            {
                cancelTween.Play(true);
            }
        }
    }

    public void QuitPanelSure()
    {
        // Data is saved through MutilThread unless its isThreadException flag is set, otherwise
        // through GameData.Flush directly, and only then does Application.Quit run.
        if (!MutilThread.isThreadException)
        {
            MutilThread.InitThreadFlush();
        }
        else
        {
            GameData.Flush();
        }

        Application.Quit();
    }

    public void QuitPanelCanel()
    {
        QuitPanel.SetActive(false);
    }
}
