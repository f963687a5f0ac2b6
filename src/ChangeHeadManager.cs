using UnityEngine;

/// <summary>
/// Changing the player's head: the scene's head pop-up shows the heads, and the one chosen is sent
/// to the server (ChangePlayerInfo, 2003), whose reply becomes the player's profile.
/// </summary>
public class ChangeHeadManager : MonoBehaviour
{
	public static ChangeHeadManager instance;

	public const int TYPE_PLAYER = 0;

	private GameObject panel_pop_changeHead;
	private int changeType;
	private int curHeadIndex;

	static ChangeHeadManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("ChangeHeadManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<ChangeHeadManager> ();
		}
	}

	public void InitData ()
	{
		if (panel_pop_changeHead == null) {
			panel_pop_changeHead = ToolFunc.loadPopPanel ("Panel_Pop_ChangeHead");
			panel_pop_changeHead.SetActive (false);
		}
	}

	public void ShowChangeHead (int _type, int _headIndex)
	{
		changeType = _type;
		curHeadIndex = _headIndex;
		panel_pop_changeHead.SetActive (true);
	}

	/// <summary>
	/// The head chosen in the pop-up; choosing the current one only closes it.
	/// </summary>
	public void ChangeHead (int _headIndex)
	{
		panel_pop_changeHead.SetActive (false);
		if (changeType == TYPE_PLAYER && _headIndex != curHeadIndex) {
			Messager.Instance.ChangePlayerInfo (PlayerManager.Instance.SelfInfo.nickname, "" + _headIndex, OnChangeHeadComplete);
		}
	}

	private void OnChangeHeadComplete (Header header, string s)
	{
		if (header.code == Header.SUCCEED) {
			ChangePlayerInfoResp resp = JsonParser.ToObject<ChangePlayerInfoResp> (s);
			PlayerManager.Instance.SelfInfo = resp.data.role;
			MainMenuMain.instance.UpdateMainMenuData ();
			MainMenuMain.instance.panel_pop_player.UpdatePopPlayer (PlayerManager.Instance.SelfInfo);
		} else {
			WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
