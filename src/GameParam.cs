using UnityEngine;

/// <summary>
/// Settings of the player for every scene: the frame rate, and the screen kept awake.
/// </summary>
public class GameParam : MonoBehaviour
{
	public static GameParam instance;

	public const int FRAME_RATE = 30;

	static GameParam ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("GameParam");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<GameParam> ();
		}
	}

	public void InitData ()
	{
		Application.targetFrameRate = FRAME_RATE;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
