/*
 * Shows a short message on showLabel and replays the TweenScale on the same GameObject each time.
 * Start hides the label and publishes a static instance.
 */
using UnityEngine;

public class Prompt : MonoBehaviour {

    private static Prompt instance = null;
    public static Prompt Instance
    {
        get
        {
            return instance;
        }
    }

    public UILabel showLabel;
	
	void Start () {
        instance = this;
        if (showLabel.gameObject.activeSelf)
        {
            showLabel.gameObject.SetActive(false); 
        }
	}
	void Update () {
	    
	}

    public void OpenPrompt(string tips)
    {
        showLabel.gameObject.SetActive(true);
        showLabel.text = tips;

        //刷新tween
        TweenScale t = base.gameObject.GetComponent<TweenScale>();
        t.enabled = true;
        // ResetToBeginning restarts the tween, so a repeated prompt animates again instead of
        // staying at its end state.
        t.ResetToBeginning();
    }
    public void OpenPrompt1(int n)
    {
        showLabel.gameObject.SetActive(true);
        // 0, 1 and 2 choose the gold, diamond or token text. Any other n shows the label with its
        // previous text.
        if (n == 0)
        {
            showLabel.text = "金币不足";
        }
        else if (n == 1)
        {
            showLabel.text = "钻石不足";
        }
        else if (n == 2)
        {
            showLabel.text = "代币不足";
        }
        //刷新tween
        TweenScale t = base.gameObject.GetComponent<TweenScale>();
        t.enabled = true;
        t.ResetToBeginning();
    }

    public void Disappear()
    {
        showLabel.gameObject.SetActive(false);
    }
}
