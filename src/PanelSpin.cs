/*
 * Lets the player set spin on a large ball. A press or drag places a red marker at the pointer,
 * kept inside a circle of radius bigRadius, and passes the pointer's distance from the centre to
 * SpinBall. Start wires the handlers from code through EventTriggers: PointerDown and PointerUp go
 * on the big ball and Drag goes on the marker. Positions are taken in the local space of the
 * marker's parent, with its origin treated as the circle's centre.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSpin : MonoBehaviour
{
    public SpinBall spinBall;

    public RectTransform rt_bigSpinBall;

    public RectTransform rt_bigRedPoint;

    public int bigRadius;

    private bool canClose = false;

    void OnEnable()
    {
    }

    void Start()
    {
        UnityEngine.EventSystems.EventTrigger trigger = rt_bigSpinBall.transform.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        if (trigger == null)
        {
            trigger = rt_bigSpinBall.transform.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        }

        // Assigning a new list drops any entries already on the trigger, so only the handlers
        // added below respond.
        trigger.triggers = new System.Collections.Generic.List<UnityEngine.EventSystems.EventTrigger.Entry>();

        //PointerDown
        UnityEngine.EventSystems.EventTrigger.Entry entry_pointerDown = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry_pointerDown.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
        UnityEngine.Events.UnityAction<BaseEventData> call_pointerDown = new UnityEngine.Events.UnityAction<BaseEventData>(_PointerDown);
        entry_pointerDown.callback.AddListener(call_pointerDown);
        trigger.triggers.Add(entry_pointerDown);

        //PointerUp
        UnityEngine.EventSystems.EventTrigger.Entry entry_pointerUp = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry_pointerUp.eventID = UnityEngine.EventSystems.EventTriggerType.PointerUp;
        UnityEngine.Events.UnityAction<BaseEventData> call_pointerUp = new UnityEngine.Events.UnityAction<BaseEventData>(_PointerUp);
        entry_pointerUp.callback.AddListener(call_pointerUp);
        trigger.triggers.Add(entry_pointerUp);

        EventTrigger redPointTrigger = rt_bigRedPoint.transform.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        if (redPointTrigger == null)
        {
            redPointTrigger = rt_bigRedPoint.transform.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        }

        // Replaced in the same way; the marker listens only for Drag, while presses and releases
        // go to the big ball.
        redPointTrigger.triggers = new System.Collections.Generic.List<UnityEngine.EventSystems.EventTrigger.Entry>();

        //Drag
        UnityEngine.EventSystems.EventTrigger.Entry entry_drag = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry_drag.eventID = UnityEngine.EventSystems.EventTriggerType.Drag;
        UnityEngine.Events.UnityAction<BaseEventData> call_drag = new UnityEngine.Events.UnityAction<BaseEventData>(_Drag);
        entry_drag.callback.AddListener(call_drag);
        redPointTrigger.triggers.Add(entry_drag);
    }



    public void HideSpinBallPanel()
    {
        gameObject.SetActive(false);
    }

    void _PointerDown(BaseEventData bed)
    {
        PointerEventData eventData = (PointerEventData)bed;

        Vector2 localpoint;
        // Converts the screen point into the parent's local space using the camera that received
        // the press; if the conversion fails, the event is ignored.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rt_bigRedPoint.parent as RectTransform, eventData.position, eventData.pressEventCamera, out localpoint))
        {
            float dis = Vector2.Distance(new Vector2(localpoint.x, localpoint.y), Vector2.zero);
            Debug.Log("_PointerDown ver2_point x : " + localpoint.x + " y : " + localpoint.y);

            // A point outside the circle is pulled onto its edge along the same direction; for
            // example, radius 100 and point (0, 150) become (0, 100).
            if (dis > bigRadius)
            {
                localpoint = CalculatePosOnCircle(bigRadius, localpoint);
            }

            // The marker is moved straight to the local point, clamped or not.
            rt_bigRedPoint.anchoredPosition = localpoint;

            spinBall.UpdateSmallCenterPos(dis);
        }
    }

    void _PointerUp(BaseEventData bed)
    {
        PointerEventData eventData = (PointerEventData)bed;

        Vector2 localpoint;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rt_bigRedPoint.parent as RectTransform, eventData.position, eventData.pressEventCamera, out localpoint))
        {
            float dis = Vector2.Distance(new Vector2(localpoint.x, localpoint.y), Vector2.zero);
            // Releasing within the circle keeps the panel open; releasing outside hides it, just
            // as HideSpinBallPanel does.
            if (dis > bigRadius)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Repeats the steps of _PointerDown for each drag event on the marker, so the marker stays
    /// within the circle while it is dragged.
    /// </summary>
    void _Drag(BaseEventData bed)
    {
        PointerEventData eventData = (PointerEventData)bed;

        Vector2 localpoint;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rt_bigRedPoint.parent as RectTransform, eventData.position, eventData.pressEventCamera, out localpoint))
        {
            float dis = Vector2.Distance(new Vector2(localpoint.x, localpoint.y), Vector2.zero);


            if (dis > bigRadius)
            {
                localpoint = CalculatePosOnCircle(bigRadius, localpoint);
            }

            rt_bigRedPoint.anchoredPosition = localpoint;

            spinBall.UpdateSmallCenterPos(dis);
        }
    }

    /// <summary>
    /// 计算外部坐标投影到半径为radius、圆心为原点的圆上的坐标
    /// </summary>
    /// <param name="radius">Radius.大圆半径</param>
    /// <param name="point">Point.外部坐标</param>
    Vector2 CalculatePosOnCircle(float radius, Vector2 point)
    {
        // Projects the point along its ray from the origin. Example: radius 10, point (6,8) gives
        // k 4/3 and returns (6,8); (3,4) scaled gives the same. A point with x 0 lies straight up
        // or down, where the slope is infinite.
        if (point.x == 0) return new Vector2(0, point.y < 0 ? -radius : radius);
        float _k = point.y / point.x;
        // Mathf.Sqrt drops the sign, so x takes its sign from point.x and y = k times x keeps the
        // quadrant: radius 5 and point (-6, -8) give k 4/3, x -3 and y -4.
        float _x = point.x < 0 ? -radius / Mathf.Sqrt(1 + _k * _k) : radius / Mathf.Sqrt(1 + _k * _k);
        float _y = _k * _x;

        return new Vector2(_x, _y);
    }
}
