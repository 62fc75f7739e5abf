// Stand-in for NGUI 3.x (as modified by this game): touch dispatch and event components
// (UICamera, UIEventListener, UIEventTrigger, UIToggle, UIToggledObjects, UIPlayTween),
// EventDelegate, UIRoot, NGUITools, NGUIDebug and NGUIText. Written from the game's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using AnimationOrTween;
using UnityEngine;

/// <summary>A callback kept in NGUI's event lists: a plain delegate, or a method found by name on a script.</summary>
public class EventDelegate
{
    public delegate void Callback();

    /// <summary>Removed from its list after it has run once.</summary>
    public bool oneShot;
    Callback mCallback;
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    internal void Execute()
    {
        if (mCallback != null) { mCallback(); return; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) { m.Invoke(mTarget, null); return; }
        }
        Debug.LogError("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType().Name);
    }

    /// <summary>Runs every delegate of the list in order; one-shot ones are taken off after running.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate d = list[i];
            if (d == null) continue;
            d.Execute();
            if (i >= list.Count || list[i] != d) continue;
            if (d.oneShot) list.RemoveAt(i--);
        }
    }

    internal static void Set(List<EventDelegate> list, EventDelegate d) { list.Clear(); list.Add(d); }
    internal static void Add(List<EventDelegate> list, EventDelegate d) { if (!list.Contains(d)) list.Add(d); }
}

/// <summary>
/// NGUI's event camera. The touch statics are filled by the dispatch (the host program); Notify is how
/// a touch reaches the components of the touched object.
/// </summary>
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch { public Vector2 delta; }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    static Camera mMain, mCurrent;
    public static Camera mainCamera { get { return mMain != null ? mMain : Camera.main; } set { mMain = value; } }
    public static Camera currentCamera { get { return mCurrent != null ? mCurrent : mainCamera; } set { mCurrent = value; } }

    /// <summary>Sends a touch message (OnPress, OnClick, OnDrag ...) to the components of an active object.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj);
    }
}

/// <summary>Turns the touch messages an object receives into delegate calls.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go, params object[] _params);

    public VoidDelegate onClick, onDragStart;
    public Action<GameObject, bool> onPress;
    public Action<GameObject, Vector2> onDrag;
    object[] mArgs = new object[0];

    public static UIEventListener Get(Transform t) { return Get(t.gameObject); }
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }

    /// <summary>Makes handler the click handler; a click passes it args.</summary>
    public void SetHande(VoidDelegate handler, params object[] args)
    {
        onClick = handler;
        mArgs = args ?? new object[0];
    }

    void OnClick() { if (onClick != null) onClick(gameObject, mArgs); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
}

/// <summary>Runs its onRelease list when a press on the object ends.</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool isPressed) { if (!isPressed) EventDelegate.Execute(onRelease); }
}

/// <summary>
/// A check box: a click flips it, and every change runs onChange and its object's UIToggledObjects.
/// Turning one of a group on turns the group's other live toggles off (a click cannot turn it off).
/// A state set before Start is kept until Start, which then announces it.
/// </summary>
public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mIsActive, mStarted;

    public bool value { get { return mStarted ? mIsActive : startsActive; } set { if (group == 0 || value || !mStarted) Set(value); } }

    public void Set(bool state)
    {
        if (!mStarted) { mIsActive = startsActive = state; return; }
        if (state == mIsActive) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
        EventDelegate.Execute(onChange);
        foreach (UIToggledObjects o in gameObject.GetComponents<UIToggledObjects>()) o.Toggle(state);
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
    void Start() { mStarted = true; mIsActive = !startsActive; Set(startsActive); }
    void OnClick() { value = !value; }
}

/// <summary>The objects its toggle shows while on (activate) and hides while on (deactivate).</summary>
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    internal void Toggle(bool on)
    {
        if (!enabled) return;
        foreach (GameObject g in activate) if (g != null) g.SetActive(on);
        foreach (GameObject g in deactivate) if (g != null) g.SetActive(!on);
    }
}

/// <summary>
/// Plays the tweens of its target on a click. Its settings are the ones the game's expanding menus use:
/// each play toggles the target's tweens, a hidden target is shown first, and the target is hidden
/// again when a reverse play ends.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    Trigger trigger = Trigger.OnClick;
    Direction playDirection = Direction.Toggle;
    EnableCondition ifDisabledOnPlay = EnableCondition.EnableThenPlay;
    DisableCondition disableWhenFinished = DisableCondition.DisableAfterReverse;
    readonly List<UITweener> mPlaying = new List<UITweener>();

    void OnClick() { if (trigger == Trigger.OnClick) Play(true); }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            go.SetActive(true);
        }
        mPlaying.Clear();
        foreach (UITweener tw in go.GetComponentsInChildren<UITweener>(true))
        {
            if (tw.gameObject != go) continue;
            if (playDirection == Direction.Toggle) tw.Toggle();
            else tw.Play(forward == (playDirection == Direction.Forward));
            mPlaying.Add(tw);
        }
    }

    // When every played tween has stopped, the target is hidden if the direction that ended asks for it.
    void Update()
    {
        if (mPlaying.Count == 0 || mPlaying.Exists(t => t != null && t.enabled)) return;
        int dir = mPlaying[0] != null ? mPlaying[0].direction : 0;
        mPlaying.Clear();
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (disableWhenFinished != DisableCondition.DoNotDisable && (int)disableWhenFinished == dir) go.SetActive(false);
    }
}

/// <summary>The UI Root of a scene.</summary>
public class UIRoot : MonoBehaviour
{
    static readonly List<UIRoot> mList = new List<UIRoot>();

    /// <summary>The live roots; with none, the scene's "UI Root" object gets one (and its UI camera).</summary>
    public static List<UIRoot> list
    {
        get
        {
            mList.RemoveAll(r => r == null);
            if (mList.Count > 0) return mList;
            GameObject go = GameObject.Find("UI Root");
            if (go == null) return mList;
            UIRoot root = go.GetComponent<UIRoot>();
            if (root == null) root = go.AddComponent<UIRoot>();
            if (!mList.Contains(root)) mList.Add(root);
            // A scene's UI Root holds the UI camera (at the root, looking at the UI).
            if (go.GetComponentInChildren<Camera>() == null && go.transform.Find("Camera") != null)
                UICamera.mainCamera = go.transform.Find("Camera").gameObject.GetComponent<Camera>();
            return mList;
        }
    }

    void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }
    void OnDisable() { mList.Remove(this); }
}

public static class NGUITools
{
    /// <summary>A copy of prefab under parent, keeping the prefab's local position, rotation and scale, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Detaches and destroys every child, so the parent is empty at once.</summary>
    public static void DestroyChildren(this Transform t)
    {
        while (t.childCount > 0)
        {
            Transform child = t.GetChild(0);
            child.SetParent(null);
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs) { Debug.Log(string.Join(", ", objs)); }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Center }
}
