// Stand-in for the NGUI plug-in: panels, scroll views and grids (only what the game scripts call)
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanel : UIRect
{
    [HideInInspector][SerializeField] protected float mAlpha = 1f;
    [HideInInspector][SerializeField] protected Vector4 mClipRange;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
}

/// <summary>No geometry here: the content bounds that NGUI scrolls by are not computed.</summary>
public class UIScrollView : MonoBehaviour
{
    public void UpdatePosition() { }
    public void UpdateScrollbars(bool recalculateBounds) { }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    // As NGUI: lays the children out once on start, and again in the frame after the grid is enabled.
    protected virtual void Start() { Reposition(); enabled = false; }
    protected virtual void Update() { Reposition(); enabled = false; }

    /// <summary>Places the active children in a row or a column of cells from the top left, in child order or highest first.</summary>
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Vertical) list = list.OrderByDescending(t => t.localPosition.y).ToList();
        for (int x = 0; x < list.Count; x++)
        {
            float z = list[x].localPosition.z;
            list[x].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, 0f, z) : new Vector3(0f, -cellHeight * x, z);
        }
    }
}
