/*
 * One manager object, kept across scene loads, loads the level-up pop-up inactive whenever it has
 * none.
 */
using UnityEngine;

/// <summary>
/// Keeps the scene's level-up pop-up, Panel_Pop_LvUp, hidden until shown.
/// </summary>
public class LvUpManager : MonoBehaviour
{
	public static LvUpManager instance;

	private Panel_Pop_LvUp panel_pop_lvUp;

	static LvUpManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("LvUpManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<LvUpManager> ();
		}
	}

	public void InitData ()
	{
		// If the panel has been destroyed, Unity's == reports it as null, so a fresh one is
		// loaded.
		if (panel_pop_lvUp == null) {
			panel_pop_lvUp = ToolFunc.loadPopPanel ("Panel_Pop_LvUp").GetComponent<Panel_Pop_LvUp> ();
			panel_pop_lvUp.gameObject.SetActive (false);
		}
	}
}
