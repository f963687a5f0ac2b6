/*
 * Hides its own GameObject when CloseThis is called; the Unity hooks are empty.
 */
using UnityEngine;

public class CloseEvent : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void CloseThis()
    {
        gameObject.SetActive(false);
    }
}
