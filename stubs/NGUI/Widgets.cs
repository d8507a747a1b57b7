// Stand-in for the NGUI plug-in: widgets and progress bars (only what the game scripts call)
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

/// <summary>
/// Widgets here only store their values: nothing is drawn, and a change of color, alpha or size
/// marks nothing for rebuilding as NGUI does.
/// </summary>
public class UIWidget : UIRect
{
    [HideInInspector][SerializeField] protected Color mColor = Color.white;
    [HideInInspector][SerializeField] protected int mWidth = 100;
    [HideInInspector][SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }
}

public class UILabel : UIWidget
{
    [HideInInspector][SerializeField] protected string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    [HideInInspector][SerializeField] protected string mSpriteName = "";
    [HideInInspector][SerializeField] protected float mFillAmount = 1f;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    [HideInInspector][SerializeField] protected Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIProgressBar : MonoBehaviour
{
    [HideInInspector][SerializeField] protected float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
    [HideInInspector][SerializeField] protected float mSize = 1f;

    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
