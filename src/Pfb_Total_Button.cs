/*
 * Shows one day's total-login reward and enables its claim button once totalLoginDays reaches that
 * day. A claim sends the day to the server. On success the button is disabled, and the received
 * items appear with the coins and diamonds first, then the parsed items. Pressing OK there adds
 * the coins and diamonds to the menu's money. On failure the server's description is shown as a
 * warning.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward on the track of total login days: reached ones can be claimed (GetTotalLoginReward,
/// 4105), and the reward is shown as received.
/// </summary>
public class Pfb_Total_Button : MonoBehaviour
{
	public Text text_day;
	public Button button_get;

	private Reward30Items rewardData;

	public void InitTotalButtonData (Reward30Items _data, int _index)
	{
		rewardData = _data;
		text_day.text = "" + _data.day;
		DailyRewardResp30Data total = GameInfoManager.instance.dailyRewardData.data.totalLoginRewardItem;
		// For example, with totalLoginDays 7, the rewards for days 1 to 7 are claimable and day 10
		// stays disabled.
		button_get.interactable = total.totalLoginDays >= _data.day;
	}

	public void OnClick_Get ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON);
		Messager.Instance.GetTotalLoginReward (rewardData.day, OnGetTotalLoginRewardComplete);
	}

	private void OnGetTotalLoginRewardComplete (Header header, string s)
	{
		if (header.code == Header.SUCCEED) {
			button_get.interactable = false;
			GetItemManager.instance.ShowGetItem (ToolFunc.getItemData (rewardData.gold, rewardData.diamond, rewardData.items), OnOKButtonClick);
		} else {
			WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void OnOKButtonClick ()
	{
		MainMenuMain.instance.UpdateMainMenuMoney (rewardData.gold, rewardData.diamond);
	}
}
