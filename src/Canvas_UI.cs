/*
 * At startup, sets the CanvasScaler to match height on screens at least as wide as 1138:640, and
 * to match width otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_UI : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float i_width = 1138;
		float i_height = 640;
		CanvasScaler cs = transform.GetComponent<CanvasScaler>();
		// For example, 2340x1080 (2.17) is wider than 1.78 and matches height, while 1024x768
		// (1.33) matches width.
		if ((float)Screen.width/(float)Screen.height >= i_width/i_height)
		{
			cs.matchWidthOrHeight = 1f;
		}
		else
		{
			cs.matchWidthOrHeight = 0f;
		}
		Debug.Log("!!!" + Screen.width + " " + Screen.height + " " + (float)Screen.width/(float)Screen.height + " " + i_width/i_height + " " + cs.matchWidthOrHeight);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
