/*
 * Sets the scrollbar's value and bar size each frame from the world y of the first item.
 */
using UnityEngine;

public class achieveScroll : MonoBehaviour {

    public Transform achieveItemFirst;

    UIScrollBar myScrollBar;
    float itemY;
    public float sizeScale;
    void Awake()
    {
        myScrollBar = GetComponent<UIScrollBar>();
        myScrollBar.barSize = 0.05f;
       
    }

	void Update () {

        itemY = achieveItemFirst.position.y;


        // Between y 0.2 and 56.7 the value rises linearly; y 28.45 gives 0.5. Beyond either end
        // the value is pinned and the bar shrinks by the overshoot times sizeScale.
        if (itemY > 0.2f && itemY < 56.7f)
        {
            myScrollBar.barSize = 0.05f;
            myScrollBar.value = (itemY - 0.2f) / 56.5f;

        }
        else if (itemY < 0.2f)
        {
            myScrollBar.value = 0;
            myScrollBar.barSize = 0.05f - (0.2f - itemY) * sizeScale;

        }
        else if (itemY > 56.7f)
        {
            myScrollBar.value = 1;
            myScrollBar.barSize = 0.05f - (itemY - 56.7f) * sizeScale;

        }
        	
	}
}
