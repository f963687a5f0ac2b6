using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A friend in the main menu's side list: head, then name and level, which fold away with the
/// list (state 1) and show with it open (state 0). A press shows the friend's profile.
/// </summary>
public class Pfb_FriendMain_Item : MonoBehaviour
{
	public Image image_head;
	public Text text_rank;
	public GameObject go_info;
	public Text text_name;
	public Text text_Lv;
	public RankPlayerInfo playerInfo;

	public void SetFriendItemInfo (RankPlayerInfo _data, int _index)
	{
		playerInfo = _data;
		image_head.overrideSprite = ToolFunc.loadSprite ("player_head" + _data.face);
		text_rank.text = "" + (_index + 1);
		text_name.text = _data.nickname;
		text_Lv.text = "LV." + _data.level;
	}

	public void ChangeFriendItem (int _state, int _index)
	{
		go_info.SetActive (_state == 0);
	}

	public void OnClick_Head ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON);
		Messager.Instance.GetPlayerInfo (playerInfo.uid, OtherPlayerManager.instance.OnGetOtherPlayerInfoComplete);
	}
}
