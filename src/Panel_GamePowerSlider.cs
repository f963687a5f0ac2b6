using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The power of the shot, 0 to 1: letting the slider go shoots with the power it shows.
/// </summary>
public class Panel_GamePowerSlider : MonoBehaviour
{
	public Slider slider;
	public bool isReleasePower;

	void Start ()
	{
		EventTrigger trigger = slider.gameObject.AddComponent<EventTrigger> ();
		EventTrigger.Entry entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;
		entry.callback.AddListener (delegate (BaseEventData data) {
			OnReleasePower ();
		});
		trigger.triggers.Add (entry);
	}

	public void moveIn ()
	{
		gameObject.SetActive (true);
		slider.value = 0;
		isReleasePower = false;
	}

	public void moveOut ()
	{
		gameObject.SetActive (false);
	}

	public void OnReleasePower ()
	{
		isReleasePower = true;
		float power = slider.value;
		slider.value = 0;
		if (power > 0) {
			GameEngine.Instance.Shoot (power);
		}
	}
}
