/*
 * Shows the friend ranking as a scrollable list and lets the panel be collapsed or expanded.
 * UpdateFriendList destroys the old items, then requests the ranking. The reply builds one prefab
 * item per entry and sizes the scroll content to fit. The toggle button drives MainMenuMain's
 * friend animator and tells each item whether the panel is open or closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Friend : MonoBehaviour {
	private const int ITEM_Y = 0;
	private const int ITEM_HIGHT = 71;

	public Image image_Title;
	public Button button_open;
	public ScrollRect scrollRect_panel;
	public Transform add_friend_item;
	public GameObject pfb_friend_item;
	private Pfb_FriendMain_Item[] go_friend_item = null;

	private int panelFriendState = 0;//0 open 1 close

	void Awake () {
	}
	
	void Start () {
	}

	void Update () {
	}

	public void UpdateFriendList ()
	{
		// Clearing first sets go_friend_item to null, which lets initFriendData rebuild the list.
		clearFriendItem();

		Messager.Instance.GetFriendRanking(0, OnGetFriendRankingComplete);
	}

	private void OnGetFriendRankingComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			FriendRankingResp res = JsonParser.ToObject<FriendRankingResp>(s);
			// A fresh list always starts in the open state.
			panelFriendState = 0;
			initFriendData(res.data);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	public void initFriendData (RankPlayerInfo[] _data)
	{
		int length = _data.Length;
		// Items are built only when the array is null. Otherwise the existing items are kept and
		// only ToolFunc.staticSR is set.
		if (go_friend_item == null) {
			go_friend_item = new Pfb_FriendMain_Item [length];

			RectTransform content = add_friend_item.transform.GetComponent<RectTransform>();
			float _width = content.sizeDelta.x;
			// Reserves one extra row, for example 4 entries give 0 + 71 * 5 = 355.
			float _height = ITEM_Y + ITEM_HIGHT * (_data.Length + 1);
			content.sizeDelta = new Vector2 (_width, _height);
			for (int i = 0; i < go_friend_item.Length; i ++) {
				GameObject obj = Instantiate (pfb_friend_item) as GameObject;
				go_friend_item[i] = obj.GetComponent<Pfb_FriendMain_Item>();
				ToolFunc.AddChild(obj.transform, add_friend_item);
				obj.name = "Pfb_FriendMain_Item" + i;
				go_friend_item[i].SetFriendItemInfo(_data[i], i);
				go_friend_item[i].ChangeFriendItem(0, i);
			}
		} else {
			ToolFunc.staticSR = this.scrollRect_panel;
		}


	}

	public void clearFriendItem(){
		for (int i = 0; i < add_friend_item.transform.childCount; i++) {
			GameObject _obj = add_friend_item.transform.GetChild(i).gameObject;
			// Unity's Destroy removes the children at the end of the frame, so the child count
			// doesn't shrink during this loop.
			Destroy(_obj);
		}
		go_friend_item = null;
	}
	public void OnClosePanelButtonClick(){
		RectTransform _button_open = this.button_open.transform.GetComponent<RectTransform>();

		switch (panelFriendState) {
		case 0 :
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE);
			MainMenuMain.instance.friendPanelClose();
			// A negative x scale mirrors the toggle button to show the collapsed direction.
			_button_open.localScale = new Vector3(-1, 1, 1);
			this.panelFriendState = 1;
			break;

		case 1 :
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_YES);
			MainMenuMain.instance.friendPanelOpen();
			_button_open.localScale = new Vector3(1, 1, 1);
			this.panelFriendState = 0;
			break;
		default:
			break;
		}
		// Every item is told the new state after the toggle.
		if(go_friend_item != null){
			for (int i = 0; i < go_friend_item.Length; i++) {
				go_friend_item[i].ChangeFriendItem(panelFriendState, i);
			}
		}
	}

	public void PanelFriendEvent0 ()
	{
		//play Animator
		MainMenuMain.instance.friendPanelEvent0 ();
	}
	
}
