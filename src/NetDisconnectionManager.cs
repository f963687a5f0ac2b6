/*
 * One manager object, kept across scene loads by DontDestroyOnLoad, loads the disconnection pop-up
 * inactive in InitData, and Show later makes it visible without passing it any data.
 */
using UnityEngine;

/// <summary>
/// Shows the scene's Panel_Pop_NetDisconnection when the connection to the server failed.
/// </summary>
public class NetDisconnectionManager : MonoBehaviour
{
	public static NetDisconnectionManager instance;

	private Panel_Pop_NetDisconnection panel_pop_netDisconnection;

	static NetDisconnectionManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("NetDisconnectionManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<NetDisconnectionManager> ();
		}
	}

	public void InitData ()
	{
		if (panel_pop_netDisconnection == null) {
			panel_pop_netDisconnection = ToolFunc.loadPopPanel ("Panel_Pop_NetDisconnection").GetComponent<Panel_Pop_NetDisconnection> ();
			panel_pop_netDisconnection.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Needs InitData in the current scene first, else the panel field is null.
	/// </summary>
	public void Show ()
	{
		panel_pop_netDisconnection.gameObject.SetActive (true);
	}
}
