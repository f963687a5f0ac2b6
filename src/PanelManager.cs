/*
 * Shows one UI panel at a time by index from allPanel, deactivating the previous one. It opens the
 * login panel on Start. ShowMainOrTut keeps a count in PlayerPrefs so that only the first entry
 * goes to the tutorial.
 */
using UnityEngine;
using System;

public class PanelManager : MonoBehaviour {
	
	#region declare
	
	/// <summary>
	/// These constants are indices into allPanel, so the inspector array order must match them.
	/// </summary>
	public const int PANEL_LOGIN = 0;
	
	public const int PANEL_REGISTER = 1;
	
	public const int PANEL_MAIN_MENU = 2;
	
	public const int PANEL_PLAY = 3;
	
	public const int PANEL_TOURNMENTS_LOADING = 4;
	
	public const int PANEL_TOURNMENTS = 5;
	
	public const int PANEL_FINISH = 6;
	
	public const int PANEL_TOUR_SELFWIN = 7;
	
	public const int PANEL_TOUR_OTHERWIN = 8;

	public const int PANEL_TUTORIAL = 9;
	
	private static PanelManager _instance;
	
	public UIPanel[] allPanel;

	/// <summary>
	/// Null until the first Show call. Panels never passed to Show keep whatever active state the
	/// scene gave them.
	/// </summary>
	private UIPanel current;

	#endregion

	#region Unity callbacks

	public static PanelManager Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.Find ("PanelManager").GetComponent<PanelManager> ();
				if (_instance == null) {
					Debug.LogError ("PanelManager does not exsist !!");
				}
			}
			
			return _instance;
		}
	}

	void Start () {
		Show (PANEL_LOGIN);
	}

	#endregion

	#region normal methods

	/// <summary>
	/// Show the specified index.
	/// </summary>
	/// <param name="index">Index.</param>
	public void Show (int index) {
		if (current != null) {
			current.gameObject.SetActive (false);
		}
		
		// An out-of-range index throws here after the old panel is already hidden, and current
		// still refers to that old panel.
		current = allPanel [index];
		current.gameObject.SetActive (true);

		// Runs on every panel switch to free assets and memory the hidden panel no longer uses.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	public void ShowMainOrTut () {
		// GetInt returns 0 for a missing key, so the first call yields 1 and opens the tutorial.
		// Every later call opens the main menu, and the counter keeps growing.
		int playCount = PlayerPrefs.GetInt ("playCount");
		playCount++;
		PlayerPrefs.SetInt ("playCount", playCount);

		Debug.LogWarning (playCount);

		if (playCount == 1) {
			Show (PANEL_TUTORIAL);
		} else {
			Show (PANEL_MAIN_MENU);
		}
	}

	#endregion
}
