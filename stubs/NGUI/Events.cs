// Stand-in for the NGUI plug-in: events, buttons and clicks (only what the game scripts call)
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>An inspector-bound call: a method (no parameters) by name on a target script.</summary>
[Serializable]
public class EventDelegate
{
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public EventDelegate() { }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool Execute()
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        MethodInfo m = null;
        for (Type t = mTarget.GetType(); t != null && m == null; t = t.BaseType)
            m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        if (m == null) return false;
        m.Invoke(mTarget, null);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
    }
}

/// <summary>Turns the OnClick message on its object into an onClick call (nothing here sends OnPress or OnDrag).</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>As NGUI: a button is enabled while its script and its collider (if any) are.</summary>
    public bool isEnabled { get { Collider c = collider; return enabled && (c == null || c.enabled); } }

    protected virtual void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() { EventDelegate.Execute(onClick); }
}

/// <summary>
/// The UI camera. There is no touch input here: the host and the tests deliver the click a touch would,
/// as NGUI's UICamera sends it to the object under the touch.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void OnEnable() { currentCamera = GetComponent<Camera>(); }
    void OnDisable() { if (currentCamera == GetComponent<Camera>()) currentCamera = null; }

    // An object can take a touch when it is active and its collider, if it has one, is enabled.
    static bool Touchable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider c = go.GetComponent<Collider>();
        return c == null || c.enabled;
    }

    /// <summary>A click on go: UIButton.current and UIEventTrigger.current are go's own while OnClick is sent.</summary>
    public static bool Click(GameObject go)
    {
        if (!Touchable(go)) return false;
        UIButton.current = go.GetComponent<UIButton>();
        UIEventTrigger.current = go.GetComponent<UIEventTrigger>();
        try { go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }
        finally { UIButton.current = null; UIEventTrigger.current = null; }
        return true;
    }
}
