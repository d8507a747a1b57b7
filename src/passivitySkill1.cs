/*
 * Sets the text of a scrolling skill label. setString counts NGUI markup, 3 characters for each
 * "[-" and 8 for any other "[", and sizes the tween by the visible length.
 */
using UnityEngine;

public class passivitySkill1 : MonoBehaviour {

    private TweenPosition tp;
    private UILabel skillDes;

    void Awake()
    {
        tp = GetComponent<TweenPosition>();
        skillDes = GetComponent<UILabel>();
    }

    public void setString(string str)
    {
        int length = str.Length;
        int subLength = 0;
        for (int i = 0; i < length; i++)
        {
            if(str.Substring(i,1).Equals("["))
            {
                if (str.Substring(i, 2).Equals("[-"))
                {
                    subLength += 3;
                }
                else
                {
                    subLength += 8;
                }
            }
        }
        int trueLength = length - subLength;

        // Works out to about 21.3 units per visible character. For example, "ab[ff0000]cd[-]" has
        // 15 characters, 11 of them markup, so 4 are visible; that gives distance 85.3, to.x -20.3
        // and duration 2.56 s.
        float distance = 16 * trueLength * 2 * 0.6666f;
        tp.to.x = 65 - distance;
        tp.duration = distance * 0.03f;
        skillDes.text = str;
        tp.ResetToBeginning();
    }
}
