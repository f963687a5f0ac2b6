using UnityEngine;

/// <summary>
/// The end of a game: both players, the winner marked with the prize, and the way back — to the
/// log-in for the offline game and the tutorial, else to the main menu.
/// </summary>
public class Panel_GameFinish : MonoBehaviour
{
	public Pfb_GameFinishPlayer player_left;
	public Pfb_GameFinishPlayer player_right;

	public void InitData (bool _leftWins, WonInfo _won)
	{
		player_left.InitData ();
		player_right.InitData ();
		player_left.UpdatePlayerInfo (PlayerManager.Instance.SelfInfo);
		player_right.UpdatePlayerInfo (PlayerManager.Instance.OppenentInfo0);
		Pfb_GameFinishPlayer winner = _leftWins ? player_left : player_right;
		winner.OpenWinAnimation (true);
		if (_won != null) {
			winner.OpenWinExp (true, _won.winexp);
			winner.OpenWinMoney (true, (int)_won.coins);
		}
	}

	public void OnClick_Back ()
	{
		SoundManager.instance.PlayNewAUD (0);
		int mode = GameInfoManager.instance.gameMode;
		if (mode == -1 || mode == 3) {
			GameMain.instance.gotoSceneLogo ();
		} else {
			GameMain.instance.gotoMainMenu ();
		}
	}
}
