/*
 * Scrolls a single marquee text line leftward and replaces its text when a new message arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Message : MonoBehaviour {

	public Text text_message;
	private RectTransform rt_pos;

	void Awake () {
		text_message.text = "欢迎来到《明星台球》！！！";
		rt_pos = text_message.transform.GetComponent<RectTransform>();
	}

	void Start () {
	}

	void Update () {
		float posX = rt_pos.anchoredPosition.x;
		float posY = rt_pos.anchoredPosition.y;
		// Moves one unit per frame, so the speed follows the frame rate.
		posX -= 1;
		if(posX <= -450)
		{
			// Wraps from -450 back to 450, the same start point setDrawMarquee uses.
			posX = 450;
		}
		rt_pos.anchoredPosition = new Vector2 (posX, posY);
	}

	public void setDrawMarquee(string _s){
		text_message.text = _s;
		rt_pos.anchoredPosition = new Vector2 (450, rt_pos.anchoredPosition.y);
	}
}
