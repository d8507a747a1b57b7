/*
 * Rescales a clipped UIPanel's position and clip region, plus a child grid's position and scale,
 * whenever the trans object's local scale differs from panel_scale. Init first divides the current
 * values by the last applied scale to recover the unscaled values, then records the new scale. The
 * Update methods then multiply those values by the new scale. ExecuteInEditMode makes this run in
 * the editor as well.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ScreenScaleForUI : MonoBehaviour
{
    public Transform trans;//set the parent object to get the localscale
    public Arrangement arrangement;//enum location number
    public Transform grid;//set the grid object

    private Vector3 init_pos;
    private Vector3 grid_pos;
    private Vector4 init_range;


    private Vector3 init_scale; //Confirm the original size
    /// <summary>
    /// Last applied parent scale; it starts at one, the scale the panel's own values are for.
    /// </summary>
    public Vector3 panel_scale = new Vector3(1, 1, 1);

    void Awake()
    {
        if (panel_scale.x != trans.localScale.x || (panel_scale.y != trans.localScale.y) || panel_scale.z != trans.localScale.z)
        {
            Init();
            UpdatePosition();
            UpdateRange();
            UpdateScale();
        }
    }

    void Update()
    {
        // Outside the Windows editor the component disables itself after one adjustment, so later
        // scale changes are not followed there.
        if (panel_scale.x != trans.localScale.x || (panel_scale.y != trans.localScale.y) || panel_scale.z != trans.localScale.z)
        {
            Init();
            UpdateScale();
            UpdatePosition();
            UpdateRange();
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                this.enabled = false;
            }
        }
    }

    void UpdateScale()
    {
        init_scale.x = init_scale.x * (trans.localScale.x);
        init_scale.y = init_scale.y * (trans.localScale.y);
        init_scale.z = init_scale.z * (trans.localScale.z);
        grid.localScale = init_scale;
    }

    void UpdateRange()
    {
        // x and z of the clip region follow the x scale, and y and w follow the y scale, so both
        // the offset and the size are scaled.
        init_range.x = init_range.x * (trans.localScale.x);
        init_range.y = init_range.y * (trans.localScale.y);
        init_range.z = init_range.z * (trans.localScale.x);
        init_range.w = init_range.w * (trans.localScale.y);
        (transform.GetComponent(typeof(UIPanel)) as UIPanel).baseClipRegion = init_range;
    }

    void UpdatePosition()
    {

        init_pos.y = init_pos.y * (trans.localScale.y);
        init_pos.x = init_pos.x * (trans.localScale.x);
        // Only x and y are scaled; the z of both positions is kept.
        transform.localPosition = init_pos;

        grid_pos.y = grid_pos.y * (trans.localScale.y);
        grid_pos.x = grid_pos.x * (trans.localScale.x);
        grid.localPosition = grid_pos;
    }

    void Init()
    {
        grid_pos = grid.localPosition;
        // For example, with panel_scale 0.5 and trans scale 0.8, a grid x of 100 becomes 200 here
        // and 160 in UpdatePosition. The division assumes no component of panel_scale is zero.
        grid_pos.y = grid_pos.y / panel_scale.y;
        grid_pos.x = grid_pos.x / panel_scale.x;
        init_scale = grid.localScale;
        init_scale.x = init_scale.x / panel_scale.x;
        init_scale.y = init_scale.y / panel_scale.y;
        init_scale.z = init_scale.z / panel_scale.z;
        init_range = (transform.GetComponent(typeof(UIPanel)) as UIPanel).baseClipRegion;
        init_range.x = init_range.x / panel_scale.x;
        init_range.y = init_range.y / panel_scale.y;
        init_range.z = init_range.z / panel_scale.x;
        init_range.w = init_range.w / panel_scale.y;

        init_pos = transform.localPosition;
        init_pos.y = init_pos.y / panel_scale.y;
        init_pos.x = init_pos.x / panel_scale.x;

        panel_scale = trans.localScale;
    }

    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }
}
