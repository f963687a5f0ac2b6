// Stand-in for the Unity engine (not Unity's code): UnityEngine.UI, UnityEngine.Events and
// UnityEngine.EventSystems. Nothing is drawn; a pointer typed by the host reaches the handlers
// and EventTrigger entries of the object it touches, as Unity's event system would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1;

        // Nothing is drawn, so there is no native size to take: the size stays.
        public void SetNativeSize() { }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        // The Image the button draws with: the one on its object.
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
    }

    // A drag moves the content.
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>
        /// Unity's ScrollRect also bounds the content by movement type, honours horizontal and
        /// vertical and adds inertia; here the delta is added as is.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { content.anchoredPosition = content.anchoredPosition + eventData.delta; }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class Slider : Selectable
    {
        float m_value;

        // Kept between 0 and 1.
        public float value { get { return m_value; } set { m_value = Mathf.Clamp(value, 0, 1); } }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        public GameObject pointerPress;
        /// <summary>
        /// Always null here; Unity gives the camera of the raycaster that hit the press, which is
        /// null for a Screen Space Overlay canvas.
        /// </summary>
        public Camera pressEventCamera { get { return null; } }
    }

    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5,
        BeginDrag = 13, EndDrag = 14
    }

    /// <summary>
    /// Unity's EventTrigger also handles enter, exit, scroll, drop and select; here PointerEnter
    /// and PointerExit entries never fire.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }

        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
    }

    // One pointer, driven by the host: down, drag and up on an object. Each event goes to the
    // nearest object, from the touched one up through its parents, that has a handler for it.
    internal static class Pointer
    {
        static PointerEventData data;
        static bool dragging;

        public static void Touch(GameObject target, string phase, Vector2 position)
        {
            Input.mousePosition = position;
            if (phase == "down" || data == null)
            {
                data = new PointerEventData { position = position, pressPosition = position, pointerPress = target };
                dragging = false;
                Input.mouseHeld = Input.mouseDown = true;
            }
            data.delta = position - data.position;
            data.position = position;
            if (phase == "down")
            {
                Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            }
            else if (phase == "drag")
            {
                if (!dragging) Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
                dragging = true;
                Send<IDragHandler>(target, h => h.OnDrag(data));
            }
            else if (phase == "up")
            {
                Input.mouseHeld = false;
                Input.mouseUp = true;
                Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
                if (dragging) Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
                else Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
                data = null;
            }
            else throw new ArgumentException("phase is down, drag or up: " + phase);
        }

        static void Send<T>(GameObject target, Action<T> call) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                    if (!(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled)
                    {
                        try { call(h); }
                        catch (Exception e) { Debug.LogException(e); }
                    }
                return;
            }
        }
    }
}
