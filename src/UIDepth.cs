/*
 * Sets the draw order of this object. In UI mode it gives the object a Canvas with overrideSorting
 * and the order, adding the Canvas if missing. Otherwise it sets sortingOrder on every Renderer on
 * it and its children.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    /// <summary>
    /// The order applied in Start; setOreder does not change this field.
    /// </summary>
    public int order;
    /// <summary>
    /// True takes the Canvas path, false the Renderer path.
    /// </summary>
    public bool isUI = true;
    void Start()
    {
        if (isUI)
        {
            Canvas c = GetComponent<Canvas>();
            if (c == null)
            {
                c = gameObject.AddComponent<Canvas>();
            }
            c.overrideSorting = true;
            c.sortingOrder = order;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.sortingOrder = order;
            }
        }
    }

    /// <summary>
    /// Does the same as Start with the given value; renderers added after the call keep their own
    /// order.
    /// </summary>
    public void setOreder(int _oreder)
    {
        if (isUI)
        {
            Canvas c = GetComponent<Canvas>();
            if (c == null)
            {
                c = gameObject.AddComponent<Canvas>();
            }
            c.overrideSorting = true;
            c.sortingOrder = _oreder;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers)
            {
                r.sortingOrder = _oreder;
            }
        }
    }
}
