/*
 * Reports app start, pause, resume and quit to Umeng analytics from an object kept alive across
 * scene loads.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour {
	private bool isRunning = true;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(transform.gameObject);
		Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
	
	void OnApplicationPause () {
		if (isRunning)
		{
			Umeng.Analytics.onPause();
		}
		else
		{
			Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
		// Flipping here makes pause callbacks alternate between onPause and onResume, starting
		// with onPause.
		isRunning = !isRunning;
	}

	void OnApplicationQuit () {
		Umeng.Analytics.onKillProcess();
	}
}
