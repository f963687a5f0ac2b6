/*
 * Shows one player slot in a group view. Init runs on every enable and hides the head, level and
 * every result marker. UpdateLabels then fills the slot from a PlayerInfo, and SetWinner or
 * SetLoser reveal the result overlays. Clicking the head asks the server for that player's
 * details, with the other-player manager's handler as callback. SetMessage shows a chat bubble for
 * three seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelPlayersInGroup : MonoBehaviour 
{
	//界面元素
	private Button btn_head;
	public Image sprite_head;
	public GameObject level;
	public Text lbl_level;
	public Image sprite_won;
	public Image sprite_winHighlight;
	public Image image_winBlack;
	public Image sprite_loseBlack;
	public PlayerInfo player;
	public Text text_playerName;

	public GameObject chat;

	void Awake() 
	{
		btn_head = transform.GetComponent<Button> ();
	}
	
	void OnEnable () 
	{
		Init();
	}
	
	public void OnClickHead()
	{
		// player stays null until UpdateLabels runs, so clicking an empty slot sends no request.
		if (player != null)
		{
			Messager.Instance.GetPlayerInfo(player.uid, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
		}
	}
	
	public void Init() 
	{
		sprite_won.gameObject.SetActive(false);
		image_winBlack.gameObject.SetActive(false);
		sprite_winHighlight.gameObject.SetActive(false);
		sprite_loseBlack.gameObject.SetActive(false);
		level.SetActive(false);
		sprite_head.gameObject.SetActive(false);
		lbl_level.text = string.Empty;
	}
	
	public void UpdateLabels(PlayerInfo player)
	{
		this.player = player;
		level.gameObject.SetActive(true);
		lbl_level.text = player.level.ToString();
		// Head sprites are named by face number; for example, face 3 loads "player_head3".
		string path = "player_head" + player.face;
		this.sprite_head.overrideSprite = ToolFunc.loadSprite(path);	
		sprite_head.gameObject.SetActive(true);
		this.text_playerName.text = this.player.nickname;
	}
	
	public void SetWinner(bool _isSelf)
	{
		sprite_won.gameObject.SetActive(true);
		image_winBlack.gameObject.SetActive(_isSelf);
		
		// The highlight depends only on whether this slot's uid is the local player's, not on
		// _isSelf. It needs UpdateLabels to have set player first.
		if (this.player.uid == PlayerManager.Instance.SelfInfo.uid)
		{
			sprite_winHighlight.gameObject.SetActive(true);
		}
	}
	
	public void SetLoser()
	{
		sprite_loseBlack.gameObject.SetActive(true);
	}

	public void SetMessage(string msg)
	{
		// An earlier bubble's timer is stopped, so it does not hide this message early.
		StopAllCoroutines();
		StartCoroutine(ShowChat(msg));
	}

	IEnumerator ShowChat(string msg)
	{
		chat.SetActive(true);
		chat.transform.FindChild("Label").GetComponent<UILabel>().text = msg;
		// After three seconds the bubble hides itself, unless SetMessage has restarted the
		// coroutine.
		yield return new WaitForSeconds(3);
		chat.SetActive(false);
	}
}
