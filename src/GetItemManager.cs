/*
 * A single manager object, kept across scene loads, is built on first use; each scene's InitData
 * loads a hidden item pop-up, and ShowGetItem opens it with the items and the caller's OnOk
 * callback.
 */
using UnityEngine;

/// <summary>
/// Shows what the player received in the scene's Panel_Pop_GetItem.
/// </summary>
public class GetItemManager : MonoBehaviour
{
	public static GetItemManager instance;

	private Panel_Pop_GetItem panel_pop_getItem;

	static GetItemManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("GetItemManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<GetItemManager> ();
		}
	}

	public void InitData ()
	{
		if (panel_pop_getItem == null) {
			panel_pop_getItem = ToolFunc.loadPopPanel ("Panel_Pop_GetItem").GetComponent<Panel_Pop_GetItem> ();
			panel_pop_getItem.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// InitData must run first in this scene, or the panel field is null here.
	/// </summary>
	public void ShowGetItem (GetItemData[] _data, Panel_Pop_GetItem.OnOk ok)
	{
		panel_pop_getItem.gameObject.SetActive (true);
		panel_pop_getItem.InitGetItemData (_data, ok);
	}
}
