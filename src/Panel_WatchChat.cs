/*
 * Spectator chat input: a non-empty message is sent for the current table, and the panel hides
 * itself once the server reply succeeds, or shows the reply's description on failure.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat input for spectators; it closes itself once the server accepts the message.
/// </summary>
public class Panel_WatchChat : MonoBehaviour 
{
	public Button btn_send;
	public InputField input_msg;

	void Start () 
	{
	}

	void Update () 
	{
	}

	public void InitData(long tableID)
	{

	}

	public void OnClick_Close()
	{
		gameObject.SetActive(false);
	}

	public void OnClick_Send()
	{
		// Empty or null text sends nothing, so no reply arrives and the panel stays open.
		if (!string.IsNullOrEmpty(input_msg.text))
		{
			// The table id is read from the current synced table data.
			Messager.Instance.WatchChat(GameInfoManager.instance.newSyncTableData.tableId, input_msg.text, OnWatchChatComplete);
		}
	}

	public void OnWatchChatComplete(Header header, string s)
	{
		if (header.code == Header.SUCCEED)
		{
         	this.OnClick_Close();
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
