/*
 * Handles the settings panel. Start shows the stored Music and Sound flags as switch sprites. The
 * toggle handlers flip a sprite, save the flag, and start or stop audio through AudioManager,
 * while the other buttons only log and play a click.
 */
using UnityEngine;

public class SettingClickEvent : MonoBehaviour {

    public GameObject settting;

    public UISprite music;

    public UISprite sound;

    void Start()
    {
        music.spriteName = GameData.GetBool("Music") ? "switchOn" : "switchOff";
        sound.spriteName = GameData.GetBool("Sound") ? "switchOn" : "switchOff";
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void CloseBtnAudio()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
    }

    public void closeBtn()
    {
        // Only hides the panel; the click sound comes from CloseBtnAudio, a separate handler.
        settting.SetActive(false);
    }

    public void musicBtn()
    {
        // The state is read from the pressed button's first child sprite, not from GameData. A
        // sprite named neither switchOn nor switchOff makes the click do nothing.
        UISprite spr = UIButton.current.transform.GetChild(0).GetComponent<UISprite>();
        if (spr.spriteName.Equals("switchOn"))
        {
            spr.spriteName = "switchOff";
            GameData.SetBool("Music", false);
            if (AudioManager.Instance)
            {
                AudioManager.Instance.StopAudio();
            }
        }
        else if (spr.spriteName.Equals("switchOff"))
        {
            spr.spriteName = "switchOn";
            GameData.SetBool("Music", true);
            if (AudioManager.Instance)
            {
                AudioManager.Instance.RePlay();
                // The main background music is started only if it is not already playing after
                // RePlay, so a playing track is not started again.
                if(!AudioManager.Instance.IsPlayingName("Z1_Main_bgmusic_01"))
                {
                    AudioManager.Instance.PlayMusicName("Z1_Main_bgmusic_01",true);
                }
            }
            AudioManager.PlaySoundName("Z1_Bnt_com_02");
        }
    }

    public void soundBtn()
    {
        UISprite spr = UIButton.current.transform.GetChild(0).GetComponent<UISprite>();
        if (spr.spriteName.Equals("switchOn"))
        {
            // Turning sound off plays no click, while turning it on plays one after the flag is
            // saved.
            spr.spriteName = "switchOff";
            //开关音效
            GameData.SetBool("Sound", false);
        }
        else if (spr.spriteName.Equals("switchOff"))
        {
            spr.spriteName = "switchOn";
            //开关音效
            GameData.SetBool("Sound", true);
            AudioManager.PlaySoundName("Z1_Bnt_com_02");
        }
    }

    public void helpBtn()
    {
        Debug.Log("帮助");
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
    }

    public void userBtn()
    {
        Debug.Log("用户协议");
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
    }

    public void aboutBtn()
    {
        Debug.Log("关于");
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
    }

    public void feedbackBtn()
    {
        AudioManager.PlaySoundName("Z1_Bnt_com_02");
        Debug.Log("反馈");
    }
}
