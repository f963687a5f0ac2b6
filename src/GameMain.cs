/*
 * Runs the pool game scene: Awake makes this object the static instance, sets up the shared
 * managers and starts one setup path chosen by GameInfoManager's gameMode. Each setup path writes
 * player, rule and turn state into static holders (PlayerManager, Rules, GameEngine), shows the
 * play UI, waits one frame and then calls panel_play.initPanelPlay. The networked paths read seats
 * from newSyncTableData and register a handler for message 3303, which stores its result in
 * _gameMainFinishData. The class also switches the result panels, keeps per-side win counts and
 * hit counters, and unregisters 3303 when leaving the scene.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

public class GameMain : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so other scripts can reach it only after this object has woken.
	/// </summary>
	public static GameMain instance ;
	public Panel_Play panel_play;																	//玩家與AI對打UI
	public GameObject go_ui;																		//8球台UI
	public PanelTournaments panel_tournaments;														//8球台UI
	public Panel_GameFinish panel_gameFinish;														//8球台比賽UI
	public Panel_TournamentsFinish panel_tournamentsFinish;											//8球台贏得比賽UI

	[System.NonSerialized]
	public Point[] Gambling0_Point;	//小球位置
	[System.NonSerialized]
	public WonInfo tournamentsWonInfo;
	[System.NonSerialized]
	public FinishPlayerStateData _gameMainFinishData;
	[System.NonSerialized]
	public int leftWinCount, rightWinCount;
	[System.NonSerialized]
	public int openDotBallHit = 0;									//開球打到虛線球
	[System.NonSerialized]
	public int openLineBallHit = 0;									//開球打到實線球
	[System.NonSerialized]
	public int myHit = 0;											//我方打擊成功次數
	[System.NonSerialized]
	public int aiHit = 0;											//對手打擊成功次數

	void Awake()
	{
		Debug.Log ("===GameMain Awake!!!===");
		// Set before the manager setup and initGameMain run, so code they call can already reach
		// GameMain.instance.
		instance = this;
		WarningManager.instance.InitData ();
		PopUpManager.instance.InitData ();
		OtherPlayerManager.instance.InitData ();
		GetItemManager.instance.InitData ();
		LvUpManager.instance.InitData ();
		ChangeHeadManager.instance.InitData ();
		LoadingManager.instance.InitData ();
		NetDisconnectionManager.instance.InitData ();
		GameParam.instance.InitData ();
		// Chat data is set up after the mode dispatch; the coroutines started there have not yet
		// run past their first yield.
		initGameMain ();
		panel_play.panel_gameChat.InitChatData ();
	}
	void Start()
	{
		Debug.Log ("===GameMain Start!!!===");
		SoundManager.instance.PlayBackground(1);
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	//初始遊戲
	void initGameMain()
	{
		// All panels are hidden first, so an unmatched gameMode leaves the scene with no UI shown.
		closeAll ();
		Debug.Log ("GameMode : " + GameInfoManager.instance.gameMode);
		switch (GameInfoManager.instance.gameMode)
		{
			case -1:	// offLine重玩遊戲
				StartCoroutine (startOffLineGame ());
				break;
			case 0:		// 1v1對戰
				StartCoroutine (start1V1Game());

				break;
			case 1:		// 比賽場
				startTournaments ();
				break;
			case 2://練習
				StartCoroutine(startPractice());
				break;
			case 3:		//Tutorial
				StartCoroutine(startTut());
				break;
			case 4:
				StartCoroutine(startGambling0());
				break;
			case GameMode.WATCH:
				// Watch mode sets gameMode back to 0 before starting, so later reads treat it as a
				// 1v1 game.
				GameInfoManager.instance.gameMode = 0;
				StartWatchGame ();
				break;
		}
		
	}
	//關閉所有UI
	public void closeAll()
	{		
		showGamePlay (false);
		showTournaments (false);
		showTournamentsFinish (false);
		showGameFinish (false);
	}
	
	public void showGame()
	{
		showGamePlay (true);
		showTournaments (false);
		showTournamentsFinish (false);
		showGameFinish (false);
	}
	
	//----------------------------------Start----------------------------
	public void StartPractice()
	{
		StartCoroutine(startPractice());
	}
	//Tutorial
	IEnumerator startTut()
	{
		PlayerManager.Instance.SelfInfo= GameInfoManager.default_player;
		PlayerManager.Instance.OppenentInfo0= GameInfoManager.default_player;
		GameEngine.smGameMode = 4;
		Rules.smSubRules = (int)Rules.SUBRULES.offline;
		Rules.smAITurn=false;
		
		showGame ();
		// showGame has just activated panel_play; waiting to the end of the frame before
		// initPanelPlay lets the newly active objects finish their own setup.
		yield return new WaitForEndOfFrame();	
		
		panel_play.initPanelPlay();
	}
	
	public void StartOffLineGame()
	{
		StartCoroutine(startOffLineGame());
	}
	
	IEnumerator startOffLineGame()
	{
		GameEngine.smGameMode = 0;
		PlayerManager.Instance.SelfInfo = GameInfoManager.default_player;
		PlayerManager.Instance.OppenentInfo0 = GameInfoManager.default_player;		
		Rules.smSubRules = (int)Rules.SUBRULES.offline;
		Rules.smAITurn=false;
		
		showGame ();
		yield return new WaitForEndOfFrame();
		
		panel_play.initPanelPlay();
	}
	
	public void StartGambling0()
	{
		StartCoroutine(startGambling0());
	}
	
	IEnumerator startGambling0()
	{
		GameEngine.smGameMode = 0;
		
		initGameMainMessage ();
		
		initNetPlayer ();
		
		showGame ();
		
		yield return new WaitForEndOfFrame();
		
		panel_play.initPanelPlay();
	}
	
	IEnumerator startPractice()
	{
		GameEngine.smGameMode = 0;
		
		// Unlike the offline and tutorial paths, SelfInfo is left as it is and only the opponent
		// is replaced with the default player.
		PlayerManager.Instance.OppenentInfo0 = GameInfoManager.default_player;


		Rules.smSubRules = (int)Rules.SUBRULES.offline;
		Rules.smAITurn=false;
		
		showGame ();
		yield return new WaitForEndOfFrame();	
		
		panel_play.initPanelPlay();
	}
	
	// 1v1對戰
	IEnumerator start1V1Game()
	{
		GameEngine.smGameMode = 0;

		initGameMainMessage ();
		
		showGame ();
		
		// Seats are read after showGame here, while startGambling0 reads them before it.
		initNetPlayer ();
		
		yield return new WaitForEndOfFrame();
		// A new 1v1 match clears the score; start1V1ContinueGame skips this, so the counts carry
		// into the next game.
		SetVsCount(0, 0);
		panel_play.initPanelPlay ();
	}

	public void Start1V1ContinueGame()
	{
		StartCoroutine(start1V1ContinueGame());
	}
	IEnumerator start1V1ContinueGame()
	{
		GameEngine.smGameMode = 0;
		Debug.Log ("===== start1V1ContinueGame 1 =====");
		initGameMainMessage ();
		
		showGame ();

		initNetPlayer ();
		
		yield return new WaitForEndOfFrame();
		Debug.Log ("===== start1V1ContinueGame 2 =====");
		panel_play.initPanelPlay();
	}
	


	// 觀戰遊戲
	public void StartWatchGame()
	{
		GameInfoManager.instance.gameSubMode=1;
		panel_tournaments.isPlayGame=true;
		StartCoroutine(startWatchGame());
	}
	
	// 觀戰遊戲
	public IEnumerator startWatchGame()
	{
		GameEngine.smGameMode = 0;
		Debug.Log ("===== startWatchGame 1 =====");
		initGameMainMessage ();
		showGame ();
		
		initWatchPlayer ();
		
		yield return new WaitForEndOfFrame();
		Debug.Log ("===== startWatchGame 2 =====");
		panel_play.initPanelPlay();
	}

	//初始觀戰遊戲玩家資料
	public void initWatchPlayer()
	{
		if (GameInfoManager.instance.newSyncTableData != null)
		{
			// The turn countdown is five seconds shorter than the table's turn time, e.g. turnsSec
			// 30 gives 25.
			Statics.COUNTDOWNTIME = GameInfoManager.instance.newSyncTableData.turnsSec - 5;
			
			PlayerManager.Instance.TableId = GameInfoManager.instance.newSyncTableData.tableId;						//tableid
			// 我方資料
			PlayerManager.Instance.OppenentInfo0 = GameInfoManager.instance.newSyncTableData.roles [0];
			PlayerManager.Instance.UpdateOpponentInfo0 ();
			// 對手資料
			PlayerManager.Instance.OppenentInfo1 = GameInfoManager.instance.newSyncTableData.roles [1];
			PlayerManager.Instance.UpdateOpponentInfo1 ();

			// Role 0 counts as the "AI" side, so smAITurn is true when the table's current index
			// points at role 0.
			if(GameInfoManager.instance.newSyncTableData.roles[GameInfoManager.instance.newSyncTableData.cuIndex].uid == PlayerManager.Instance.OppenentInfo0.uid)
				Rules.smAITurn=true;
			else
				Rules.smAITurn=false;
			Debug.Log("initWatchPlayer "+Rules.smAITurn);
			Rules.smSubRules = (int)Rules.SUBRULES.standard;
		}
	}
	
	//初始遊戲玩家資料
	public void initNetPlayer()
	{
		PlayerInfo _oppenent = null;
		// The first role whose uid differs from SelfInfo becomes the opponent and stops the loop;
		// roles before it match the local uid and refresh SelfInfo from the table copy.
		foreach(PlayerInfo playerInfo in GameInfoManager.instance.newSyncTableData.roles)
		{
			if(playerInfo.uid != PlayerManager.Instance.SelfInfo.uid)
			{
				_oppenent = playerInfo;
				break;
			}
			PlayerManager.Instance.SelfInfo = playerInfo;
			PlayerManager.Instance.UpdatePlayerInfo();
		}

		Statics.COUNTDOWNTIME = GameInfoManager.instance.newSyncTableData.turnsSec - 5;

		PlayerManager.Instance.TableId = GameInfoManager.instance.newSyncTableData.tableId;						//tableid
		// 對手資料
		PlayerManager.Instance.OppenentInfo0 = _oppenent;
		PlayerManager.Instance.UpdateOpponentInfo0 ();

		// Needs a role with a different uid, since _oppenent.uid is read here; smAITurn is true
		// when the current index points at the opponent.
		if(GameInfoManager.instance.newSyncTableData.roles[GameInfoManager.instance.newSyncTableData.cuIndex].uid == _oppenent.uid)
			Rules.smAITurn=true;
		else
			Rules.smAITurn=false;
		Rules.smSubRules = (int)Rules.SUBRULES.standard;
	}
	

	
	//初始比賽遊戲
	public void startTournaments()
	{
		showGamePlay (false);
		showTournaments(true);
		panel_tournaments.initData ();
	}
	//增加初始比賽遊戲結束畫線
	public void startTournamentsFinish(bool isWin)
	{
		Debug.Log ("startTournamentsFinish!!!");
		showGamePlay (false);
		showTournaments(false);
		showTournamentsFinish (true);
		panel_tournamentsFinish.InitData (isWin);
		
	}

	public void showGamePlay(bool _isActive)
	{
		panel_play.gameObject.SetActive (_isActive);
		go_ui.SetActive (_isActive);
	}
	
	
	public void showTournaments(bool _isActive)
	{
		panel_tournaments.gameObject.SetActive (_isActive);
	}

	public void showTournamentsFinish(bool _isActive)
	{
		panel_tournamentsFinish.gameObject.SetActive (_isActive);
	}
	
	public void showGameFinish(bool _isActive)
	{
		panel_gameFinish.gameObject.SetActive (_isActive);
	
	}
	
	//-------------------------------- Other -----------------------------------------------
	public void gotoMainMenu()
	{
		// The 3303 handler is removed before leaving, so a late finish message does not reach this
		// object.
		MessageDispatcher.Instance.RemoveReceiveDelegate(3303);
		instance.closeAll ();
		// The argument picks the loading target; gotoSceneLogo passes 0 instead.
		LoadingManager.instance.ShowPanelLoading (1);
	}

	public void gotoSceneLogo()
	{
		MessageDispatcher.Instance.RemoveReceiveDelegate(3303);
		instance.closeAll ();
		LoadingManager.instance.ShowPanelLoading (0);
	}

	//以GameMain對罕場景的訊息接收
	public void initGameMainMessage()
	{
		// Cleared on each game start so a result from an earlier game cannot be read as the
		// current one.
		_gameMainFinishData = null;
		MessageDispatcher.Instance.AddReceiveDelegate(3303, new DelegateSocketCallBack(GetFinishInfoComplete));

	}



	//3303 個人局數
	private void GetFinishInfoComplete(Header header, string s)
	{
		// The body is parsed before the code is checked; on any code but SUCCEED the stored data
		// stays as it was, which is null after initGameMainMessage.
		FinishPlayerStateResp _data = JsonParser.ToObject<FinishPlayerStateResp> (s);
		if (header.code == Header.SUCCEED)
		{
			_gameMainFinishData = _data.data;
			Debug.LogWarning ("收到3303 : " + _gameMainFinishData.uid + " " + _gameMainFinishData.isContinue);
		}
	}

	public void AddVsCount(int winnerSide)
	{
		// Side 0 adds to the left count; any other value adds to the right.
		if( winnerSide == 0)
			leftWinCount++;
		else 
			rightWinCount++;
	}

	public void SetVsCount(int left, int right)
	{
		leftWinCount = left;
		rightWinCount = right;
	}

	public void ReSetHit()
	{
		ReSetMyHit();
		ReSetAiHit();
	}

	public void ReSetMyHit()
	{
		myHit = 0;
		// Both reset methods clear the shared opening-shot counters, so resetting either side also
		// clears them for the other.
		openDotBallHit = 0;
		openLineBallHit = 0;
	}

	public void ReSetAiHit()
	{
		aiHit = 0;
		openDotBallHit = 0;
		openLineBallHit = 0;
	}
}
