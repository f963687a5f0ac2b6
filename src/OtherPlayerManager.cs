/*
 * One persistent manager keeps a hidden profile pop-up for each scene and acts as a socket
 * callback: OnGetOtherPlayerInfoComplete fills and shows the pop-up when the reply succeeds.
 */
using UnityEngine;

/// <summary>
/// Shows another player's profile, as the reply to GetPlayerInfo (2002) brings it, in the scene's
/// Panel_Pop_OtherPlayer.
/// </summary>
public class OtherPlayerManager : MonoBehaviour
{
	public static OtherPlayerManager instance;

	private Panel_Pop_OtherPlayer panel_pop_otherPlayer;

	static OtherPlayerManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("OtherPlayerManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<OtherPlayerManager> ();
		}
	}

	public void InitData ()
	{
		if (panel_pop_otherPlayer == null) {
			panel_pop_otherPlayer = ToolFunc.loadPopPanel ("Panel_Pop_OtherPlayer").GetComponent<Panel_Pop_OtherPlayer> ();
			panel_pop_otherPlayer.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Has the DelegateSocketCallBack signature; InitData must have run in this scene first.
	/// </summary>
	public void OnGetOtherPlayerInfoComplete (Header header, string s)
	{
		if (header.code == Header.SUCCEED) {
			PlayerInfoResp resp = JsonParser.ToObject<PlayerInfoResp> (s);
			panel_pop_otherPlayer.gameObject.SetActive (true);
			panel_pop_otherPlayer.InitData (resp.data.role);
		} else {
			// On any other code the pop-up stays hidden and the server's description is shown as a
			// warning.
			WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
