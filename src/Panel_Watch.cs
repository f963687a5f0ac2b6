/*
 * Runs the spectator screen for one table. InitData stores the table and watch type, registers
 * dispatcher handlers for codes 3007, 3402 and 3206, and requests the watcher list and the package
 * type 3 items; OnDestroy removes those handlers. Watcher replies rebuild the row of head prefabs,
 * chat pushes go to the scrolling chat display, and a 3206 push with role data switches into the
 * tournament. Leaving asks the server to exit watching and, on a true reply, unloads the game and
 * returns according to watchType.
 */
using UnityEngine;
using UnityEngine.UI;
using gotye;

public class Panel_Watch : MonoBehaviour 
{
	public Button btn_back;

	public Text text_itemNum;
	/// <summary>
	/// Count of the item with id 3003; it stays 0 until a package reply carries that item.
	/// </summary>
	private int itemNum;

	public ScrollRect sr_player;
	public Transform add_player;
	public GameObject pfb_player;
	private Pfb_WatchPlayer[] data_watchPlayer;

	private const int ITEM_Y = 0;
	/// <summary>
	/// Row height used to size the scroll content, which is ITEM_Y plus 88 per watcher; for
	/// example, 5 watchers give 440.
	/// </summary>
	private const int ITEM_HIGHT = 88;

	public long tableID;
	public int watchType;		//0锦标赛 1单挑

	public Panel_WatchChat panel_watchChat;
	public Panel_WatchChatShow panel_watchChatShow;

	private PackageItemInfo itemData;

    void Start () 
	{
		panel_watchChat.gameObject.SetActive(false);
		panel_watchChatShow.gameObject.SetActive(true);
	}

	void Update () 
	{
	}

	/// <summary>
	/// The handlers InitData added go with the panel, so later pushes do not reach it.
	/// </summary>
	void OnDestroy ()
	{
		MessageDispatcher.Instance.RemoveReceiveDelegate(3007);
		MessageDispatcher.Instance.RemoveReceiveDelegate(3402);
		MessageDispatcher.Instance.RemoveReceiveDelegate(3206);
	}

	/// <summary>
	/// Registers listeners for message codes 3007, 3402 and 3206, until the panel is destroyed,
	/// then asks for the watcher list and package type 3 items.
	/// </summary>
	public void InitData(long _tableID, int _watchType)
	{
		this.tableID = _tableID;
		this.watchType = _watchType;
		GotyeRoom room = new GotyeRoom(GameInfoManager.instance.newSyncTableData.voiceRoomId);
		MessageDispatcher.Instance.AddReceiveDelegate(3007, GetWatchPlayerComplete);
		MessageDispatcher.Instance.AddReceiveDelegate(3402, GetWatchChatComplete);
		// GetWatchPlayerComplete is both this request's callback and the 3007 push handler, so
		// either path rebuilds the list.
		Messager.Instance.GetWatchPlayer(tableID, GetWatchPlayerComplete);

		Messager.Instance.GetPackageType(3, OnGetItemComplete);

		MessageDispatcher.Instance.AddReceiveDelegate(3206, OnGotoPlayComplete);
	}

	private void OnGotoPlayComplete(Header header, string s)
	{
		Debug.Log("OnGotoPlayComplete!!!");

		// Failed pushes are dropped silently here, while the other handlers show header.desc.
		if(header.code != Header.SUCCEED)
			return;
		NewSearchOppenentResp resp = JsonParser.ToObject<NewSearchOppenentResp>(s);
		// Responses without data or roles leave the spectator screen unchanged.
		if (resp.data != null 
		    && resp.data.roles != null)
		{	
			GameInfoManager.instance.newSyncTableData = resp.data; 
			
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "您的比赛开始了！");
			
			GameEngine.Instance.unloadGame();
			GameMain.instance.startTournaments();	
		}
	}

	private void OnGetItemComplete(Header header, string s)
	{
		GetPackageItemResp resp = JsonParser.ToObject<GetPackageItemResp>(s);

		if (header.code == Header.SUCCEED)
		{
			this.itemData = new PackageItemInfo();
			// If no entry has item id 3003, the count label keeps its previous text.
			for (int i = 0; i < resp.data.Length; i++)
			{
				if (resp.data[i].itemid == 3003)
				{
					this.itemData = resp.data[i];
					
					this.itemNum = itemData.num;
					this.text_itemNum.text = string.Empty + this.itemNum;
				}
			}
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void GetWatchPlayerComplete(Header header, string s)
	{
		if (header.code == Header.SUCCEED)
		{
			WatchPlayerResp wpr = JsonParser.ToObject<WatchPlayerResp>(s);
			
			// The array is dropped first, so UpdateWatchHeadData rebuilds every row for the new
			// length.
			ClearWatchPlayerData();
			UpdateWatchHeadData(wpr.data.lookers);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void GetWatchChatComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			WatchChatDispatcherResp resp = JsonParser.ToObject<WatchChatDispatcherResp>(s);
			panel_watchChatShow.AddWatchChat(resp.data.msg);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	public void UpdateWatchHeadData(WatchPlayerHeadData[] _data)
	{
		int length = _data.Length;
		// Rows are built only when no array exists; otherwise only the shared static scroll rect
		// reference is set.
		if (data_watchPlayer == null) 
		{
			data_watchPlayer = new Pfb_WatchPlayer[length];
			RectTransform rts = add_player.transform.GetComponent<RectTransform>();
			float rectX = rts.sizeDelta.x;
			float rectY = ITEM_Y + ITEM_HIGHT*length;
			rts.sizeDelta = new Vector2(rectX, rectY);
			for (int i = 0; i < data_watchPlayer.Length; i++)
			{
				GameObject go = (GameObject)Instantiate(this.pfb_player);
				data_watchPlayer [i] = go.GetComponent<Pfb_WatchPlayer>();
				ToolFunc.AddChild(go.transform, add_player);
				go.name = "Pfb_WatchPlayer" + i;
				
				data_watchPlayer[i].SetWatchPlayer(_data[i]);
				
				ToolFunc.setScrollRectItem(go, this.sr_player, i, new ToolFunc.ScrollRectClick(WatchPlayerClick));
			}
		} 
		else
		{
			ToolFunc.staticSR = this.sr_player;
		}
	}
	
	public void WatchPlayerClick(int _index)
	{
		
	}

	private void ClearWatchPlayerData()
	{
		Debug.Log("ClearWatchPlayerData");
		// Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
		// and every child is visited.
		for (int i = 0; i < this.add_player.transform.childCount; i++)
		{
			GameObject go = this.add_player.transform.GetChild(i).gameObject;
			Destroy(go);
		}
		data_watchPlayer = null;
	}

	public void OnClick_WatchChat()
	{
		panel_watchChat.gameObject.SetActive(true);
	}

	public void OnClick_ExitWatch()
	{
		Messager.Instance.ExitWatch(tableID, OnExitComplete);
	}

	public void OnPointDown_Talk()
	{

	}

	public void OnPointUp_Talk()
	{

	}

	public void OnExitComplete(Header header, string s)
	{
		if (header.code == Header.SUCCEED)
		{
			ExitWatchResp resp = JsonParser.ToObject<ExitWatchResp>(s);
			// The client leaves only when the server's boolean data is true; a false reply keeps
			// the player watching.
			if (resp.data)
			{
				GameEngine.Instance.unloadGame();
				switch (watchType)
				{
				case 0:
					GameMain.instance.startTournaments();
					break;
				case 1:
					GameMain.instance.gotoMainMenu();
					break;
				}
			}
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
