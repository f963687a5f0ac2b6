/*
 * Shows one player's card on the game finish screen. InitData hides the win marker, experience,
 * money and chat bubble, and UpdatePlayerInfo fills the name, level and head. Each Open method
 * toggles one element and fills its text only when showing it. The info and add-friend actions
 * target PlayerManager's OppenentInfo0 rather than the stored playerInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pfb_GameFinishPlayer : MonoBehaviour 
{
	public Text lbl_nickname;
	public Text lbl_level;
	public Image tex_head;
	public Text lbl_exp;
	public GameObject sprite_win;
	public Image img_popBg;
	public Text lbl_stauts;

	public Text text_money;

	public PlayerInfo playerInfo;

	public Pfb_GameFinishPlayer()
	{
	}

	public void InitData()
	{
		this.OpenWinAnimation(false);
		this.OpenWinExp(false, 0);
		this.OpenWinMoney(false, 0);
		this.OpenPlayerChat(false, string.Empty);
	}

	public void UpdatePlayerInfo(PlayerInfo _playerInfo)
	{
		this.playerInfo = _playerInfo;
		this.lbl_nickname.text = _playerInfo.nickname;
		this.lbl_level.text = string.Empty + _playerInfo.level;

		//刷新头像
		string headPath = "player_head" + _playerInfo.face;
		// For example, face 2 loads the sprite "player_head2".
		this.tex_head.overrideSprite = ToolFunc.loadSprite(headPath);
	}

	#region function

	public void OpenWinAnimation(bool _isActive)
	{		
		this.sprite_win.gameObject.SetActive(_isActive);
	}

	public void OpenWinExp(bool _isActive, int exp = 0)
	{
		this.lbl_exp.gameObject.SetActive(_isActive);
		// Text is written only when shown, so a hidden label keeps its old text until it is shown
		// again with a value.
		if (_isActive)
		{
			lbl_exp.text = StaticText.FINISH1V1_GET_EXP + exp;
		}
	}

	public void OpenWinMoney(bool _isActive, int _money = 0)
	{
		this.text_money.gameObject.SetActive(_isActive);
		if (_isActive)
		{
			this.text_money.text = StaticText.FINISH1V1_GET_MONEY + _money;
		}
	}

	public void OpenPlayerChat(bool _isActive, string _chatText = "")
	{
		this.img_popBg.gameObject.SetActive(_isActive);
		if (_isActive)
		{
			this.lbl_stauts.text = _chatText;
		}
	}

	public void ShowPlayerInfo()
	{
		Messager.Instance.GetPlayerInfo(PlayerManager.Instance.OppenentInfo0.uid, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
	}

	public void OnClickAddFriend()
	{
		Messager.Instance.AddFriend(PlayerManager.Instance.OppenentInfo0.uid, OnAddFriendComplete);
	}

	public void OnAddFriendComplete(Header header, string s)
	{
		if (header.code == Header.SUCCEED)
		{
			FriendAddResp resp = JsonParser.ToObject<FriendAddResp>(s);
			// A successful header with false data shows no message.
			if (resp.data)
			{
				WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.TISP_ADDFRIEND_SUCCESS);
			}
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
	#endregion
}
