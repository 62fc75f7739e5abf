// Stand-in for NGUI 3.x (as modified by this game): widgets, panels, scroll views, layout
// containers and progress bars. Nothing is drawn; they hold their state and lay out children.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Anything with an alpha: widgets and panels.</summary>
public abstract class UIRect : MonoBehaviour
{
    float mAlpha = 1f;
    public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public int width = 100, height = 100, depth;
    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;

    public override float alpha { get { return color.a; } set { color.a = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>Snaps the widget to whole pixels (art sizes are not known here, so the size stays).</summary>
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
    }

    // Vertical extent of the widget relative to its own position, from its pivot row.
    internal float Top { get { return height * ((int)pivot / 3) * 0.5f; } }
}

public class UIBasicSprite : UIWidget
{
    float mFill = 1f;
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }

public class UILabel : UIWidget
{
    public enum Effect { None, Outline8 }
    public enum Overflow { ShrinkContent, ResizeFreely, ResizeHeight }

    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Font trueTypeFont;
    public int fontSize = 16, spacingY;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = new Vector2(1f, 1f);
    public Overflow overflowMethod;
    public NGUIText.Alignment alignment;
}

/// <summary>A text field; every change of its value runs onChange.</summary>
public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue = "";
    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (value == mValue) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIPanel : UIRect
{
    public int depth, sortingOrder;
    public Action<UIPanel> onClipMove;
    Vector2 mClipOffset;

    /// <summary>Moving the clip region tells onClipMove.</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (value.x == mClipOffset.x && value.y == mClipOffset.y) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    /// <summary>The visible area: the screen, as these panels have no clip region set.</summary>
    public Vector2 GetViewSize() { return new Vector2(Screen.width, Screen.height); }
}

/// <summary>Drag-scrolling settings and notifications of a scroll view.</summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement;
    public float dampenStrength = 9f, momentumAmount = 35f;
    public Vector3 currentMomentum;
    public Action onDragStarted, onDragFinished, onStoppedMoving;

    /// <summary>Back to the start of the content: the scroll stops (nothing is drawn, so there is no offset to undo).</summary>
    public void ResetPosition() { currentMomentum = Vector3.zero; }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }
}

public class SpringPanel : MonoBehaviour
{
    public Action onFinished;
}

public class UIWidgetContainer : MonoBehaviour { }

/// <summary>Lays its active children out in one row of cells, in sibling order, aligned by pivot.</summary>
public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f, cellHeight = 200f;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public bool repositionNow;

    public Transform GetChild(int index) { return index >= 0 && index < transform.childCount ? transform.GetChild(index) : null; }

    public void Reposition()
    {
        var items = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) items.Add(t);
        float shift = ((int)pivot % 3) * 0.5f * (items.Count - 1) * cellWidth;
        for (int i = 0; i < items.Count; i++)
            items[i].localPosition = new Vector3(i * cellWidth - shift, 0f, items[i].localPosition.z);
    }

    void Start() { Reposition(); }
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }
}

/// <summary>Stacks its active children downwards, each taking the height of the widgets under it.</summary>
public class UITable : UIWidgetContainer
{
    public void Reposition()
    {
        float y = 0f;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            float top = 0f, bottom = 0f;
            bool any = false;
            foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
            {
                float wy = 0f;
                for (Transform p = w.transform; p != t; p = p.parent) wy += p.localPosition.y;
                float wt = wy + w.Top, wb = wt - w.height;
                top = any ? Mathf.Max(top, wt) : wt;
                bottom = any ? Mathf.Min(bottom, wb) : wb;
                any = true;
            }
            t.localPosition = new Vector3(t.localPosition.x, y - top, t.localPosition.z);
            y -= top - bottom;
        }
    }
}

/// <summary>A bar whose value runs from 0 to 1 (in numberOfSteps steps when more than 1); changes run onChange.</summary>
public class UIProgressBar : UIWidgetContainer
{
    public Transform thumb;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get { return Snap(mValue); }
        set
        {
            float old = Snap(mValue);
            mValue = Mathf.Clamp01(value);
            if (Snap(mValue) != old) EventDelegate.Execute(onChange);
        }
    }

    float Snap(float v) { return numberOfSteps > 1 ? Mathf.RoundToInt(v * (numberOfSteps - 1)) / (float)(numberOfSteps - 1) : v; }

    /// <summary>A press on the thumb starts at the current value; letting go settles it on its step.</summary>
    public void OnPressForeground(GameObject go, bool isPressed) { if (!isPressed) mValue = value; }

    /// <summary>Dragging the thumb moves the value by the drag's share of the bar's width.</summary>
    public void OnDragForeground(GameObject go, Vector2 delta)
    {
        UIWidget bar = GetComponent<UIWidget>();
        value = mValue + delta.x / Mathf.Max(1f, bar != null ? bar.width : 100f);
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }
