/*
 * Fills one player's panel from a PlayerInfo or from a name and level. It runs two timers
 * independently: the turn countdown is a coroutine, and the chat bubble uses Invoke.
 * StopAllCoroutines in the countdown methods would also stop any other coroutine on this
 * component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One side at the table: name, level, head, the countdown of its turn and its chat bubble.
/// </summary>
public class PlayingPlayer : MonoBehaviour
{
	public const float CHAT_TIME = 3f;

	public Text lbl_nickname;
	public Text lbl_level;
	public Image img_head;
	public Text lbl_countDown;
	public GameObject go_chat;
	public Text lbl_chat;

	public void UpdateLabels (PlayerInfo _player)
	{
		UpdateLabels (_player.nickname, _player.level);
	}

	public void UpdateLabels (string _nickname, int _level)
	{
		lbl_nickname.text = _nickname;
		lbl_level.text = "" + _level;
	}

	public void UpdateHead (string _face)
	{
		img_head.overrideSprite = ToolFunc.loadSprite ("player_head" + _face);
	}

	/// <summary>
	/// Counts the turn's seconds, Statics.COUNTDOWNTIME, down to 0.
	/// </summary>
	public void StartCountDown ()
	{
		// Stopping first keeps a restarted turn from running two countdowns that both write the
		// label.
		StopAllCoroutines ();
		lbl_countDown.gameObject.SetActive (true);
		StartCoroutine (CountDown ());
	}

	IEnumerator CountDown ()
	{
		// The loop includes 0, so a COUNTDOWNTIME of 15 shows 16 values over 16 seconds. The label
		// then stays on "0" until HideCountDown hides it.
		for (int left = Statics.COUNTDOWNTIME; left >= 0; left--) {
			lbl_countDown.text = "" + left;
			yield return new WaitForSeconds (1);
		}
	}

	public void HideCountDown ()
	{
		StopCountDown ();
		lbl_countDown.gameObject.SetActive (false);
	}

	public void StopCountDown ()
	{
		StopAllCoroutines ();
	}

	public void ShowChatMsg (string _msg)
	{
		go_chat.SetActive (true);
		lbl_chat.text = _msg;
		// Cancelling the pending hide gives each new message its full CHAT_TIME, instead of an
		// earlier message's timer hiding it early.
		CancelInvoke ("HideChatMsg");
		Invoke ("HideChatMsg", CHAT_TIME);
	}

	void HideChatMsg ()
	{
		go_chat.SetActive (false);
	}
}
