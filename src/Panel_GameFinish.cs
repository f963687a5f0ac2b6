using UnityEngine;

/// <summary>
/// The end of a game: both players, the winner marked with the prize, and the way back — to the
/// log-in for the offline game and the tutorial, to the bracket from a tournament table, else to
/// the main menu. At an online table the
/// player may continue (ContinueGame, 3300): when both do, the server starts the next game
/// (push 3206); going back leaves the table (QuitFinishStatus, 3301).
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

	public void OnClick_Continue ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON);
		MessageDispatcher.Instance.AddReceiveDelegate (3206, OnNextGame);
		Messager.Instance.ContinueGame (PlayerManager.Instance.TableId, OnContinueComplete);
	}

	private void OnContinueComplete (Header header, string s)
	{
		if (header.code != Header.SUCCEED) {
			WarningManager.instance.ShowWarning (WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void OnNextGame (Header header, string s)
	{
		MessageDispatcher.Instance.RemoveReceiveDelegate (3206);
		GameInfoManager.instance.newSyncTableData = JsonParser.ToObject<NewSearchOppenentResp> (s).data;
		GameMain.instance.showGameFinish (false);
		if (GameInfoManager.instance.gameMode == 4) {
			GameMain.instance.StartGambling0 ();
		} else {
			GameMain.instance.Start1V1ContinueGame ();
		}
	}

	private static void OnQuitComplete (Header header, string s)
	{
	}

	public void OnClick_Back ()
	{
		SoundManager.instance.PlayNewAUD (SoundType.SOUND_IN_UI_BUTTON);
		if (GameEngine.IsOnline () && GameInfoManager.instance.gameMode != 1) {
			Messager.Instance.QuitFinishStatus (PlayerManager.Instance.TableId, OnQuitComplete);
		}
		int mode = GameInfoManager.instance.gameMode;
		if (mode == 1) {
			GameMain.instance.showGameFinish (false);
			GameMain.instance.startTournaments ();
		} else if (mode == -1 || mode == 3) {
			GameMain.instance.gotoSceneLogo ();
		} else {
			GameMain.instance.gotoMainMenu ();
		}
	}
}
