using UnityEngine;

/// <summary>
/// Game data kept across scenes: the item catalogue, the activities, the daily reward, the table a
/// match starts from, and the mode the game scene opens in.
/// </summary>
public class GameInfoManager : MonoBehaviour
{
	public static GameInfoManager instance;

	/// <summary>
	/// The player on both sides of the tutorial and of an offline game: the default cue, table and
	/// character.
	/// </summary>
	public static PlayerInfo default_player = NewDefaultPlayer();

	public GetAllItemsData gameAllItemsData;
	public ActivityRespData[] info_actData;
	public bool isShowAct;
	public int mainMenuJumpType = -1;
	public DailyRewardResp dailyRewardData;
	public NewSyncTableRespData newSyncTableData;
	public int gameMode;
	public int gameSubMode;

	static GameInfoManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("GameInfoManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<GameInfoManager> ();
		}
	}

	static PlayerInfo NewDefaultPlayer ()
	{
		PlayerInfo player = new PlayerInfo ();
		player.nickname = "玩家";
		player.level = 1;
		player.expup = 100;
		player.image = string.Empty;
		player.face = "0";
		player.cue = new GoodsItem_Cue ();
		player.cue.itemid = 2001;
		player.cue.power = Statics.DEF_CUE_POWER;
		player.cue.spin = Statics.DEF_CUE_SPIN;
		player.cue.line = Statics.DEF_CUE_LINE;
		player.table = new GoodsItem_Table ();
		player.table.itemid = 1001;
		player.character = new GoodsItem_Hero ();
		player.character.itemid = 5001;
		return player;
	}

	/// <summary>
	/// -1 offline, 0 1v1, 1 tournament, 2 practice, 3 tutorial, 4 wager, 6 watching.
	/// </summary>
	public void setGameMode (int _mode)
	{
		gameMode = _mode;
		gameSubMode = 0;
	}

	/// <summary>
	/// True once today's week reward is no longer claimable (isGet 1 means claimable).
	/// </summary>
	public bool IsGetDailyReward ()
	{
		DailyRewardResp7Data week = dailyRewardData.data.weekLoginRewardItem;
		return week.rewardItems [week.weekOfDay - 1].isGet != 1;
	}
}
