using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of the player's tournament: won or out, and the way back to the main menu.
/// </summary>
public class Panel_TournamentsFinish : MonoBehaviour
{
	public GameObject go_win;
	public GameObject go_lose;

	public void InitData (bool isWin)
	{
		go_win.SetActive (isWin);
		go_lose.SetActive (!isWin);
	}

	public void OnClick_Back ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON);
		GameMain.instance.gotoMainMenu ();
	}
}
