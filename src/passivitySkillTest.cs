/*
 * Animates a label by deleting one visible character every half second, after a first one-second
 * wait. It steps over NGUI color tags so they stay intact, and starts over from fullString once
 * fewer than two characters remain.
 */
using UnityEngine;

public class passivitySkillTest : MonoBehaviour {

    public UILabel skillStr;
    string showStr;
    int subStart = 0;
    string fullString =  "技能说明技能说明[ff00ff]技能说明[-]技能说明";
    float upTime = 1f;

	// Use this for initialization
	void Start () {
        showStr = fullString;
	}

    void OnEnable()
    {
        upTime = 1f;
    }

	// Update is called once per frame
	void Update () {
        upTime -= Time.deltaTime;
        if (upTime < 0)
        {
            upTime = 0.5f;
            // At an opening tag, the cursor skips its 8 characters. At a closing "[-", the leading
            // 11 characters (an 8-character opening tag plus "[-]") are removed together and the
            // cursor returns to 0.
            if (showStr.Substring(subStart, 1).Equals("["))
            {
                if (showStr.Substring(subStart, 2).Equals("[-"))
                {
                    showStr = showStr.Remove(0, 11);
                    subStart = 0;
                }
                else
                {
                    subStart += 8;
                }
            }

            if (showStr.Length < 2)
            {
                subStart = 0;
                showStr = fullString;
            }
            else
            {
                showStr = showStr.Remove(subStart, 1);
            }
            
            skillStr.text = showStr;
        }
	}

    public void setFullString(string str)
    {
        fullString = str;
        showStr = fullString;
        subStart = 0;
        upTime = 1f;
    }
}
