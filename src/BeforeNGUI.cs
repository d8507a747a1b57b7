/*
 * While enabled, hooks Detection into ClickGUI.cameraDetec. On each detection pass it casts a ray
 * from this object's camera through the mouse position against deteclayer. It sets
 * ClickGUI.isRayGUI to true on a hit and only ever sets it to true.
 */
using UnityEngine;

/// NGUI射线不起作用
public class BeforeNGUI : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    private Camera mCamera;
    /// <summary>
    /// 检测layer
    /// </summary>
    public LayerMask deteclayer;

    void OnEnable()
    {
        mCamera = GetComponent<Camera>();
        ClickGUI.cameraDetec += Detection;
    }

    void OnDisable()
    {
        ClickGUI.cameraDetec -= Detection;
    }

    public void Detection()
    {
        if ((mCamera != null))
        {
            ray = mCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, deteclayer.value))
            {
                ClickGUI.isRayGUI = true;
            }
        }


    }
}
