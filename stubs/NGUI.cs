// Replacement for the NGUI members the game calls: widgets, tweens, spring panel, scroll view, centring, grid, panel.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion = new Vector4(0, 0, 300, 200);
    public Vector2 clipOffset;
}

public class EventDelegate
{
    public delegate void Callback();
    Callback m_dgCallback;
    public EventDelegate(Callback call) { m_dgCallback = call; }
    public void Execute() { if (m_dgCallback != null) m_dgCallback(); }
    public static void Set(List<EventDelegate> list, Callback call) { list.Clear(); list.Add(new EventDelegate(call)); }
    public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.Execute(); }
}

// Moves its value from -> to over duration in unscaled time; a Once tween calls onFinished and disables itself.
public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// NGUI's tweener also offers Loop, which this stub does not define.
    /// </summary>
    public enum Style { Once, PingPong }
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float m_fAmountPerDelta = 1000f, m_fDuration, m_fFactor;

    public float amountPerDelta
    {
        get
        {
            if (m_fDuration != duration)
            {
                m_fDuration = duration;
                m_fAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(m_fAmountPerDelta);
            }
            return m_fAmountPerDelta;
        }
    }

    void Start() { Update(); }
    void Update()
    {
        // Always advances by unscaled time, while NGUI's tweener chooses scaled or unscaled time
        // by its ignoreTimeScale flag.
        m_fFactor += amountPerDelta * Time.unscaledDeltaTime;
        if (style == Style.PingPong)
        {
            if (m_fFactor > 1f) { m_fFactor = 1f - (m_fFactor - Mathf.Floor(m_fFactor)); m_fAmountPerDelta = -m_fAmountPerDelta; }
            else if (m_fFactor < 0f) { m_fFactor = -m_fFactor; m_fFactor -= Mathf.Floor(m_fFactor); m_fAmountPerDelta = -m_fAmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || m_fFactor > 1f || m_fFactor < 0f))
        {
            m_fFactor = Mathf.Clamp01(m_fFactor);
            Sample(m_fFactor, true);
            EventDelegate.Execute(onFinished);
            if (duration == 0f || (m_fFactor == 1f && m_fAmountPerDelta > 0f) || (m_fFactor == 0f && m_fAmountPerDelta < 0f))
                enabled = false;
        }
        else Sample(m_fFactor, false);
    }
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }
    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
    public void Play(bool forward)
    {
        m_fAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) m_fAmountPerDelta = -m_fAmountPerDelta;
        enabled = true;
        Update();
    }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void ResetToBeginning()
    {
        m_fFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(m_fFactor, false);
    }
    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float f, bool isFinished) { value = from * (1f - f) + to * f; }
}

// Springs a panel's localPosition to a target, shifting its clip offset the other way.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
    void Update()
    {
        Vector3 before = transform.localPosition;
        int ms = Mathf.RoundToInt(Mathf.Min(Time.unscaledDeltaTime, 1f) * 1000f);
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset -= (Vector2)(after - before);
        if (done && onFinished != null) onFinished();
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public Movement movement = Movement.Horizontal;
    Vector3 m_vStartPos;
    Vector2 m_vStartOffset;
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    void Awake()
    {
        m_vStartPos = transform.localPosition;
        if (panel != null) m_vStartOffset = panel.clipOffset;
    }
    // Back to where the view started, springs stopped.
    public void ResetPosition()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        transform.localPosition = m_vStartPos;
        if (panel != null) panel.clipOffset = m_vStartOffset;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
    /// <summary>
    /// Only finds its scroll view and has no press, drag or scroll handlers, so unlike NGUI's
    /// version it never moves the view.
    /// </summary>
    void Start() { if (scrollView == null) scrollView = NGUIFind.InParents<UIScrollView>(transform); }
}

/// <summary>
/// Centres only when CenterOn is called, while NGUI's version also recentres on the nearest child
/// when enabled and after a drag ends.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    public void CenterOn(Transform target)
    {
        UIScrollView sv = NGUIFind.InParents<UIScrollView>(transform);
        if (onCenter != null) onCenter(target.gameObject);
        if (sv == null) { if (onFinished != null) onFinished(); return; }
        // The spring strength is fixed at 8, which is NGUI's default for its springStrength field,
        // a value NGUI lets callers change.
        SpringPanel.Begin(sv.gameObject, sv.transform.localPosition - Offset(sv, target), 8f).onFinished = onFinished;
    }
    // The target's offset from the clip region's centre, in the panel's space, along the scroll axis.
    static Vector3 Offset(UIScrollView sv, Transform target)
    {
        UIPanel p = sv.panel;
        Vector3 cp = sv.transform.InverseTransformPoint(target.position);
        Vector3 cc = p == null ? Vector3.zero : new Vector3(p.baseClipRegion.x + p.clipOffset.x, p.baseClipRegion.y + p.clipOffset.y, 0f);
        Vector3 off = cp - cc;
        if (sv.movement == UIScrollView.Movement.Horizontal) off.y = 0f;
        if (sv.movement == UIScrollView.Movement.Vertical) off.x = 0f;
        off.z = 0f;
        return off;
    }
}

public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        UICenterOnChild center = NGUIFind.InParents<UICenterOnChild>(transform);
        if (center != null) center.CenterOn(transform);
    }
}

// Lays its active children out in one row of 200-wide cells, in name order.
public class UIGrid : MonoBehaviour
{

    void Start() { Reposition(); }
    public void AddChild(Transform trans)
    {
        trans.parent = transform;
        Reposition();
    }
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
        // Always sorts by name, while NGUI's grid sorts only when its sorting option asks for it
        // and otherwise keeps sibling order.
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < list.Count; i++) list[i].localPosition = new Vector3(200f * i, 0f, list[i].localPosition.z);
    }
}

internal static class NGUIFind
{
    internal static T InParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
}
