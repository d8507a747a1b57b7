/*
 * On an NGUI click, activates every object in the first array and then deactivates every object in
 * the second, so an object listed in both ends up inactive.
 */
using UnityEngine;

public class clickActive : MonoBehaviour {
    public GameObject[] activeGameObject;
    public GameObject[] deActiveGameObject;

    void OnClick()
    {
        int active_num = activeGameObject.Length;
        int deActive_num = deActiveGameObject.Length;
        for (int i = 0; i < active_num; i++)
        {
            activeGameObject[i].SetActive(true);
        }

        for (int i = 0; i < deActive_num; i++)
        {
            deActiveGameObject[i].SetActive(false);
        }
    }
}
