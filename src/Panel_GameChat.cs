using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat at an online table: a line typed here goes to the other side (Chat, 3400) and shows over
/// this player; the other side's lines arrive as push 3400 and show over the opponent. Both stay
/// in the panel's list, a Pfb_ChatText row each.
/// </summary>
public class Panel_GameChat : MonoBehaviour
{
	public InputField input_chat;
	public Transform add_chatText;
	public GameObject pfb_chatText;

	private void AddLine (string _msg)
	{
		GameObject go = (GameObject)Instantiate (pfb_chatText);
		ToolFunc.AddChild (go.transform, add_chatText);
		go.GetComponent<Pfb_ChatText> ().InitData (_msg);
	}

	public void InitChatData ()
	{
		gameObject.SetActive (GameEngine.IsOnline () && !GameEngine.IsWatching ());
		MessageDispatcher.Instance.AddReceiveDelegate (3400, OnChatPush);
	}

	public void OnClick_Send ()
	{
		if (string.IsNullOrEmpty (input_chat.text)) {
			return;
		}
		Messager.Instance.Chat (PlayerManager.Instance.TableId, input_chat.text, OnChatComplete);
		input_chat.text = string.Empty;
	}

	private void OnChatComplete (Header header, string s)
	{
		if (header.code == Header.SUCCEED) {
			string msg = JsonParser.ToObject<ChatResp> (s).data;
			HUD.Instance.ShowSelfChatMsg (msg);
			AddLine (msg);
		} else {
			WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void OnChatPush (Header header, string s)
	{
		GetChatResp resp = JsonParser.ToObject<GetChatResp> (s);
		if (resp.data != null) {
			HUD.Instance.ShowOpponentChatMsg (resp.data.msg);
			AddLine (resp.data.msg);
		}
	}
}
