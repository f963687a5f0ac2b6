// Stand-in for NGUI (not its code): the widgets, button, panel and tweeners the game's NGUI screens
// use. Nothing is drawn; widgets keep the text, sprite name and alpha they are given, tweeners move
// their value over the engine's frames and call their onFinished delegates when done.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

// A callback held in one of NGUI's delegate lists (UIButton.onClick, UITweener.onFinished).
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    EventDelegate(Callback callback) { this.callback = callback; }

    // Adds the callback to the list unless the same one is already there.
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null) return;
        foreach (EventDelegate d in list)
            if (d.callback == callback) return;
        list.Add(new EventDelegate(callback));
    }

    // Calls every callback in the list, in order (a copy, so callbacks may change the list).
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
            if (d.callback != null) d.callback();
    }
}

// Base of the widgets: what TweenAlpha acts on.
public abstract class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

// Only shown and hidden through its game object.
public class UIPanel : MonoBehaviour
{
}

// A click that reaches the button (the engine's pointer, Host.Touch) runs its onClick list.
public class UIButton : MonoBehaviour, IPointerClickHandler
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnPointerClick(PointerEventData eventData) { EventDelegate.Execute(onClick); }
}

// Held in fields only; nothing is called on it.
public class UIPlayTween : MonoBehaviour
{
}

// Runs a factor from 0 to 1 (or back) over duration seconds after delay, while enabled; the
// subclasses turn the factor into their value. Enabled tweeners play, as in NGUI.
public class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    float direction = 1f;   // +1 playing forward, -1 in reverse
    bool started;
    float startTime;

    void Update()
    {
        if (!started)
        {
            started = true;
            startTime = Time.time + delay;
        }
        if (Time.time < startTime) return;

        factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;

        if (style == Style.Loop)
        {
            factor = Mathf.Repeat(factor, 1f);
        }
        else if (style == Style.PingPong)
        {
            if (factor > 1f || factor < 0f)
            {
                factor = factor > 1f ? 2f - factor : -factor;
                factor = Mathf.Clamp(factor, 0f, 1f);
                direction = -direction;
            }
        }
        else if (duration <= 0f || (direction > 0f && factor >= 1f) || (direction < 0f && factor <= 0f))
        {
            // Once: stop at the end, then tell the listeners.
            factor = Mathf.Clamp(factor, 0f, 1f);
            Sample(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(factor);
    }

    void Sample(float f) { OnUpdate(f); }

    // Sets the tweened value for factor f (0 = from, 1 = to).
    protected virtual void OnUpdate(float f) { }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    // Back to the start of the current direction; the delay counts again.
    public void Reset()
    {
        started = false;
        factor = direction < 0f ? 1f : 0f;
        Sample(factor);
    }

    internal static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
    internal static Vector3 Lerp(Vector3 a, Vector3 b, float f)
    {
        return new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));
    }
}

// Alpha of the widget on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = Lerp(from, to, f);
    }
}

// Local position of the object.
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = Lerp(from, to, f); }
}

// Local rotation of the object, as Euler angles (so a turn past 360 degrees spins).
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Lerp(from, to, f)); }
}
