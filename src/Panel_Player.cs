/*
 * Shows the player's name, level, experience bar and head image, and opens their profile popup.
 * Its animation-event methods move MainMenuMain into the open state or play the back animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Player : MonoBehaviour {
	public Text text_nickName;
	public Image image_lvBar;
	public Text text_lvNum;
	public Image img_head;

	void Start () {
		Debug.Log("Panel_Player start");
	}
	
	void Update () {

	}

	public void UpdatePlayer(){
		text_nickName.text =string.Empty + PlayerManager.Instance.SelfInfo.nickname;
		int _exp = PlayerManager.Instance.SelfInfo.exp;
		int _expUp = PlayerManager.Instance.SelfInfo.expup;
		// The bar fills by exp / expup, for example 30 / 120 gives 0.25.
		image_lvBar.fillAmount = (float)_exp / (float)_expUp;
		text_lvNum.text = string.Empty + PlayerManager.Instance.SelfInfo.level;

		UpdatePlayerHead(PlayerManager.Instance.SelfInfo.face);
	}

	public void UpdatePlayerHead(string _face){
		// The sprite name appends face, for example "3" gives "player_head3".
		string _s = "player_head" + _face;
		img_head.overrideSprite = ToolFunc.loadSprite(_s);
	}

	public void Panel_Player_OnOpenClick ()
	{		
		// Ignored until the menu reaches mmSt_OpenMain.
		if(MainMenuMain.instance.isStateOpen() == false) return;
		// Fetches fresh info before opening, so the popup shows current data.
		Messager.Instance.GetPlayerInfo(PlayerManager.Instance.SelfInfo.uid, OnShowSelfProfileComplete);
	}

	private void OnShowSelfProfileComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			PlayerInfoResp playerInfo = JsonParser.ToObject<PlayerInfoResp>(s);
			PlayerManager.Instance.SelfInfo = playerInfo.data.role;

			MainMenuMain.instance.PopPlayerOpen(true);
			MainMenuMain.instance.panel_pop_player.InitData(0);
			MainMenuMain.instance.panel_pop_player.UpdatePopPlayer(PlayerManager.Instance.SelfInfo);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void Panel_Player_MoveDown ()
	{
		Debug.Log("Panel_Player Panel_Player_MoveDown");
	}
	private void Panel_Player_Event0 ()
	{
		Debug.Log("Panel_Player_Event0");
		// This is the only shown caller of setStateOpen, which unlocks the menu buttons.
		MainMenuMain.instance.setStateOpen ();
	}
	private void Panel_Player_Event1 ()
	{
		//play Animator
		Debug.Log("Panel_Player_Event1");
		MainMenuMain.instance.setStatePlayerBack ();
	}
}
