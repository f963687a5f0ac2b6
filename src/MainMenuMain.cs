/*
 * Drives the main menu scene: it wires up every panel and popup, keeps a small state machine that
 * decides which buttons respond, and turns server replies into panel updates. Awake shows the base
 * panels, hides every popup, sets each base animator to 0, starts in mmSt_AnimationRun and
 * requests the player's info. The state becomes mmSt_OpenMain only through setStateOpen. After
 * that, pending jumps and the game-mode buttons can act. Opening game mode 0 or 1 moves to the
 * matching state, and the back button returns it to mmSt_AnimationRun. Requests go through
 * Messager with callbacks that check header.code and show header.desc as a warning on failure.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainMenuMain : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the newest instance. The other panels call back into the menu through it.
	/// </summary>
	public static MainMenuMain instance;
	
	private enum MainMenuState {
		mmSt_AnimationRun,
		mmSt_OpenMain,
		mmSt_OpenGameMode0,
		mmSt_OpenGameMode1,
		mmSt_OpenGameMode2,
	};
	/// <summary>
	/// Read by isStateOpen and the button handlers. After Awake it is written only by setStateOpen,
	/// GameMode0/1_ButtonClick and PlayerBack_ButtonClick.
	/// </summary>
	private MainMenuState mainMenuState;
	
	public Panel_Show panel_show;
	public Panel_Player panel_player;
	public GameObject panel_Icon;
	public Panel_Money panel_money;
	public Panel_Message panel_message;
	public Panel_Friend panel_friend;
	public GameObject panel_gameMode;
	public Panel_MainMenu panel_menu;

	public Panel_Pop_Player panel_pop_player;
	public Panel_Pop_Set panel_pop_set;  
	public Panel_Pop_AccountInfo panel_pop_accountInfo;
	public Panel_Pop_Money panel_pop_money;
	public Panel_Pop_GameMode0 panel_pop_gameMode0;
	public Panel_Pop_GameMode1 panel_pop_gameMode1;
	public Panel_Pop_EnrollGame1V1 panel_pop_enrollGame1V1;
	public Panel_Pop_EnrollGame8 panel_pop_enrollGame8;
	public Panel_Pop_EnrollGamBling panel_pop_enrollGambling;
	public Panel_Pop_Shop panel_pop_shop;
	public Panel_Pop_Activities panel_pop_activities;
	public Panel_Pop_Mail panel_pop_mail;
	public Panel_Pop_MailContent panel_pop_mailContent;
	public Panel_Pop_Ranking panel_pop_ranking;
	public Panel_Pop_Achievement panel_pop_achievement;
	public Panel_Pop_AchievementInfo panel_pop_achievementInfo;
	public Panel_Pop_DailyReward panel_pop_dailyReward;
	public Panel_Pop_Mission panel_pop_mission;
	public Panel_Pop_Friend panel_pop_friend;
	public Panel_Pop_Package panel_pop_package;
	public Panel_Pop_CueInfo panel_pop_cueInfo;
	public Panel_Pop_CueMax panel_pop_cueMax;
	public Panel_Pop_CueLvUp panel_pop_cueLvUp;
	public Panel_Pop_TableShow panel_pop_tableShow;
	public Panel_Pop_HeroShow panel_pop_heroShow;
	
	/// <summary>
	/// Cached in Awake from the base panels. PlayGameModeBack sets their integer parameter to 1 and
	/// playGameMode sets it to 2. The money animator is touched only in Awake and
	/// setStatePlayerBack.
	/// </summary>
	private Animator anim_player;
	private Animator anim_icon;
	private Animator anim_money;
	private Animator anim_friend;
	private Animator anim_gameMode;
	private Animator anim_menu;
	
	void Awake () {
		instance = this;
		
		// Base panels are shown and their animator parameter is reset to 0. The message panel
		// stays hidden until setStateOpen activates it.
		panel_show.gameObject.SetActive(true);
		panel_player.gameObject.SetActive(true);
		anim_player = panel_player.GetComponent<Animator>();
		anim_player.SetInteger("PlayerState", 0);
		panel_Icon.SetActive(true);
		anim_icon = panel_Icon.GetComponent<Animator>();
		anim_icon.SetInteger("IconState", 0);
		panel_money.gameObject.SetActive(true);
		anim_money = panel_money.GetComponent<Animator>();
		anim_money.SetInteger("MoneyState", 0);
		panel_message.gameObject.SetActive(false);
		panel_friend.gameObject.SetActive(true);
		anim_friend = panel_friend.GetComponent<Animator>();
		anim_friend.SetInteger("FriendState", 0);
		panel_gameMode.SetActive(true);
		anim_gameMode = panel_gameMode.GetComponent<Animator>();
		anim_gameMode.SetInteger("GameModeState", 0);
		panel_menu.gameObject.SetActive(true);
		anim_menu = panel_menu.GetComponent<Animator>();
		anim_menu.SetInteger("MenuState", 0);

		// Every popup starts hidden. The Pop*Open methods below toggle them one at a time.
		panel_pop_player.gameObject.SetActive(false);
		panel_pop_set.gameObject.SetActive(false);
		panel_pop_accountInfo.gameObject.SetActive(false);
		panel_pop_money.gameObject.SetActive(false);
		panel_pop_gameMode0.gameObject.SetActive(false);
		panel_pop_gameMode1.gameObject.SetActive(false);
		panel_pop_enrollGame1V1.gameObject.SetActive(false);
		panel_pop_enrollGame8.gameObject.SetActive(false);
		panel_pop_enrollGambling.gameObject.SetActive(false);
		panel_pop_shop.gameObject.SetActive(false);
		panel_pop_heroShow.gameObject.SetActive(false);

		panel_pop_activities.gameObject.SetActive(false);
		panel_pop_mail.gameObject.SetActive(false);
		panel_pop_mailContent.gameObject.SetActive(false);
		panel_pop_ranking.gameObject.SetActive(false);
		panel_pop_achievement.gameObject.SetActive(false);
		panel_pop_achievementInfo.gameObject.SetActive(false);
		panel_pop_dailyReward.gameObject.SetActive(false);
		panel_pop_mission.gameObject.SetActive(false);
		panel_pop_friend.gameObject.SetActive(false);
		panel_pop_package.gameObject.SetActive(false);

		panel_pop_cueInfo.gameObject.SetActive(false);
		panel_pop_cueMax.gameObject.SetActive(false);
		panel_pop_cueLvUp.gameObject.SetActive(false);

		panel_pop_tableShow.gameObject.SetActive(false);
		
		// No button that checks for mmSt_OpenMain responds until setStateOpen runs.
		mainMenuState = MainMenuState.mmSt_AnimationRun;

		// Managers are initialised before any request is sent, so a failing reply can already show
		// a warning.
		WarningManager.instance.InitData();
		PopUpManager.instance.InitData();
		OtherPlayerManager.instance.InitData();
		GetItemManager.instance.InitData();
		GetImageManager.instance.InitData();
		ChangeHeadManager.instance.InitData();
		LoadingManager.instance.InitData();
		NetDisconnectionManager.instance.InitData();
		GameParam.instance.InitData();

		// Needs the uid already held in PlayerManager.SelfInfo. The reply replaces SelfInfo and
		// refreshes all base panels.
		Messager.Instance.GetPlayerInfo(PlayerManager.Instance.SelfInfo.uid, OnGetPlayerInfoComplete);

		// A value of -1 means no jump is pending. A pending jump is handled later by MainMenuJump
		// from setStateOpen, not here.
		if(GameInfoManager.instance.mainMenuJumpType != -1){

		}
		else if(GameInfoManager.instance.info_actData != null && GameInfoManager.instance.isShowAct == false){
			// The flag is set before the images load, so once true this branch is skipped on later
			// Awakes.
			GameInfoManager.instance.isShowAct = true;
			GetImageManager.instance.InitImageData();
		}

		// CloseDrawMarquee removes the receiver registered under this same id.
		MessageDispatcher.Instance.AddReceiveDelegate(5202, GetDrawMarqueeComplete);

		SoundManager.instance.PlayBackground((int)BGM_AUD.TYPE_MUSIC);
	}

	public void CloseDrawMarquee ()
	{
		MessageDispatcher.Instance.RemoveReceiveDelegate(5202);
	}

	/// <summary>
	/// On success the content goes to the message panel, which restarts its scroll from the right.
	/// A failed header is dropped with no warning.
	/// </summary>
	private void GetDrawMarqueeComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			DrawMarqueeResp data_ = JsonParser.ToObject<DrawMarqueeResp>(s);

			panel_message.setDrawMarquee(data_.data.content);
		}
	}

	/// <summary>
	/// Case 0 and any unlisted value do nothing. Cases 1 and 2 only take effect in mmSt_OpenMain,
	/// because the handlers they call check that state.
	/// </summary>
	public void MainMenuJump(){
        Debug.Log("MainMenuJump " + GameInfoManager.instance.mainMenuJumpType);
		switch(GameInfoManager.instance.mainMenuJumpType){
		case 0:
			break;
		
		case 1://游戏入口界面
			GameMode0_ButtonClick();
			break;

		case 2://赌场
			GameMode3_ButtonClick();
			break;
		}
		// Reset after every call, so a jump runs at most once.
		GameInfoManager.instance.mainMenuJumpType = -1;
	}

	/// <summary>
	/// If the data isn't cached, it is fetched first and the popup decision moves to
	/// OnGetDailyRewardComplete. If it is cached and already claimed, nothing opens.
	/// </summary>
	public void ShowDailyReward(){
		if(GameInfoManager.instance.dailyRewardData == null){
			Messager.Instance.GetDailyReward(OnGetDailyRewardComplete);
		}
		else if(GameInfoManager.instance.IsGetDailyReward() == false){
			PopDailyRewardOpen(true);
		}
	}

	private void OnGetPlayerInfoComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			PlayerInfoResp playerInfo = JsonParser.ToObject<PlayerInfoResp>(s);
			// The whole role object is replaced, so every panel is redrawn from the fresh data.
			PlayerManager.Instance.SelfInfo = playerInfo.data.role;

			UpdateMainMenuData();
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void OnGetDailyRewardComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			DailyRewardResp res = JsonParser.ToObject<DailyRewardResp>(s);
			// Cached, so later ShowDailyReward calls skip the request.
			GameInfoManager.instance.dailyRewardData = res;

            Debug.Log("IsGetDailyReward " + GameInfoManager.instance.IsGetDailyReward());
            if(GameInfoManager.instance.IsGetDailyReward() == false){
                PopDailyRewardOpen(true);
            }
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void OnGetRedPointComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			RedPointResp res = JsonParser.ToObject<RedPointResp>(s);
			// The menu panel hides all red points before showing those with a positive count.
			panel_menu.InitData(res.data);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	public void UpdateMainMenuData(){
		panel_player.UpdatePlayer();
		// Maps the character item id to a show index, for example itemid 5003 gives 5003 % 5000 -
		// 1 = 2.
		panel_show.UpdatePlayer(PlayerManager.Instance.SelfInfo.character.itemid % 5000 - 1);
		panel_money.UpdateMoney();
		panel_friend.UpdateFriendList();
		panel_pop_shop.UpDateShopMoney();

		// The red-point refresh is asynchronous and completes in OnGetRedPointComplete.
		UpdateRedPoint();
	}

	/// <summary>
	/// Adds deltas to the displayed totals without changing SelfInfo. It relies on the money texts
	/// holding plain integers.
	/// </summary>
	public void UpdateMainMenuMoney(int coin, int diamond){
		panel_money.UpdateMoney(coin, diamond);
	}

	public void UpdateRedPoint(){
		Messager.Instance.GetRedPoint(OnGetRedPointComplete);
	}

	void Start () {
	}
	
	void Update () {
		// Fires once when Escape is released and hands exit handling to Quick_SDK.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Quick_SDK.instance.onExit();
		}
	}

	public void PopEnrollGame1V1Open(bool _isActive){
		panel_pop_enrollGame1V1.gameObject.SetActive(_isActive);
	}

	public void PopEnrollGame8Open(bool _isActive){
		panel_pop_enrollGame8.gameObject.SetActive(_isActive);
	}

	/// <summary>
	/// Each Pop*Open shows or hides one popup. Opening plays the button sound and often initialises
	/// the popup, while closing only hides it.
	/// </summary>
	public void PopPlayerOpen (bool _isActive){

		panel_pop_player.gameObject.SetActive(_isActive);
		if(_isActive == true)
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
	}
	public void PopSetOpen (bool _isActive){
		panel_pop_set.gameObject.SetActive(_isActive);
		if(_isActive == true)
		{
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			
			panel_pop_set.initData (PlayerManager.Instance.SelfInfo);
		}
	}
	public void AccountInfoOpen (bool _isActive){
		panel_pop_accountInfo.gameObject.SetActive(_isActive);
		if(_isActive == true)
		{
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			panel_pop_accountInfo.InitData();
		}
	}
	public void PopMoneyOpen (bool _isActive){
		panel_pop_money.gameObject.SetActive(_isActive);
		if(_isActive == true)
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
	}
	public void PopActivitiesOpen (bool _isActive){
		panel_pop_activities.gameObject.SetActive(_isActive);
		if(_isActive == true){
			panel_pop_activities.InitData(0);
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		}
	}
	public void PopMailOpen (bool _isActive)
	{
		panel_pop_mail.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			panel_pop_mail.PopMailClick();
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		}
	}
	public void PopMailContentOpen (bool _isActive){
		panel_pop_mailContent.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		}
	}
	public void PopRankingOpen (bool _isActive){
		
		panel_pop_ranking.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			panel_pop_ranking.InitData(0);
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		}
	}
	/// <summary>
	/// Here InitData runs before the panel is activated, the reverse of most other popups.
	/// </summary>
	public void PopAchievementOpen (bool _isActive){
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			panel_pop_achievement.InitData(0);
		}
		
		panel_pop_achievement.gameObject.SetActive(_isActive);
	}
	public void PopAchievementInfoOpen (bool _isActive){
		panel_pop_achievementInfo.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		}
	}

	public void PopMissionOpen (bool _isActive)
	{
		panel_pop_mission.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			panel_pop_mission.InitData(0);
		}
	}

	public void PopDailyRewardOpen (bool _isActive){
		panel_pop_dailyReward.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			// Uses the cached dailyRewardData that ShowDailyReward or OnGetDailyRewardComplete
			// checked before calling this.
			panel_pop_dailyReward.InitDailyRewardData(GameInfoManager.instance.dailyRewardData);
		}
	}

	public void PopFriendOpen (bool _isActive){
		panel_pop_friend.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			panel_pop_friend.PopFriendClick();
		}
	}

	public void PopShopOpen (bool _isActive){
		panel_pop_shop.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			panel_pop_shop.InitData(0);
		}
	}

	public void PopPackageOpen (bool _isActive){
		panel_pop_package.gameObject.SetActive(_isActive);
		if(_isActive == true) {
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			panel_pop_package.InitData(0);
		}
	}

	public void PopHeroShowOpen (bool _isActive){
		// The sound plays on both open and close, unlike the other popups.
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		panel_pop_heroShow.gameObject.SetActive(_isActive);
	}

	public void PopTableShowOpen(bool _isActive){
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
		panel_pop_tableShow.gameObject.SetActive(_isActive);
	}

	/// <summary>
	/// The state is set before MainMenuJump runs, because the handlers it calls act only in
	/// mmSt_OpenMain.
	/// </summary>
	public void setStateOpen ()
	{
		mainMenuState = MainMenuState.mmSt_OpenMain;
		
		panel_message.gameObject.SetActive(true);
		MainMenuJump();
		ShowDailyReward();
	}
	
	public bool isStateOpen ()
	{
		if(mainMenuState == MainMenuState.mmSt_OpenMain){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sets the player animator to 3 and the other base animators, money included, back to 0.
	/// </summary>
	public void setStatePlayerBack ()
	{
		//play Animator
		anim_player.SetInteger("PlayerState", 3);
		anim_icon.SetInteger("IconState", 0);
		anim_money.SetInteger("MoneyState", 0);
		anim_friend.SetInteger("FriendState", 0);
		anim_gameMode.SetInteger("GameModeState", 0);
		anim_menu.SetInteger("MenuState", 0);
	}
	
	public void friendPanelClose ()
	{
		// The friend animator takes 3 on close, 7 on open and 6 from friendPanelEvent0.
		anim_friend.SetInteger("FriendState", 3);
	}

	public void friendPanelEvent0 ()
	{
		anim_friend.SetInteger("FriendState", 6);
	}

	public void friendPanelOpen ()
	{
		anim_friend.SetInteger("FriendState", 7);
	}
	
	public void PlayerBack_ButtonClick ()
	{
        Debug.Log("PlayerBack_ButtonClick : " + mainMenuState);
		// Only an open game-mode 0 or 1 popup reacts. In any other state the click is ignored.
		switch (mainMenuState) {
		case MainMenuState.mmSt_OpenGameMode0 :
			
			SoundManager.instance.PlayNewAUD(7);
			playGameMode ();
			panel_pop_gameMode0.PopGameMode0Close ();
			// Returning to mmSt_AnimationRun blocks the game-mode buttons until setStateOpen runs
			// again.
			mainMenuState = MainMenuState.mmSt_AnimationRun;
			break;
			
		case MainMenuState.mmSt_OpenGameMode1 :
			
			SoundManager.instance.PlayNewAUD(7);
			playGameMode ();
			panel_pop_gameMode1.PopGameMode1Close ();
			mainMenuState = MainMenuState.mmSt_AnimationRun;
			break;
				
		default:
			break;
		}
	}
	
	/// <summary>
	/// Leaves the money animator unchanged.
	/// </summary>
	private void playGameMode ()
	{
		//play Animator
		anim_player.SetInteger("PlayerState", 2);
		anim_icon.SetInteger("IconState", 2);
		anim_friend.SetInteger("FriendState", 2);
		anim_gameMode.SetInteger("GameModeState", 2);
		anim_menu.SetInteger("MenuState", 2);
	}
	
	public void GameMode0_ButtonClick ()
	{
		// Only responds in mmSt_OpenMain, so repeated clicks while a popup is open or an animation
		// runs do nothing.
		if (mainMenuState.Equals(MainMenuState.mmSt_OpenMain)){
			PlayGameModeBack ();
			panel_pop_gameMode0.PopGameMode0Open ();
			mainMenuState = MainMenuState.mmSt_OpenGameMode0;
		}
	}
	
	public void GameMode1_ButtonClick ()
	{
		if (mainMenuState.Equals(MainMenuState.mmSt_OpenMain)){
			PlayGameModeBack ();
			panel_pop_gameMode1.PopGameMode1Open ();
			mainMenuState = MainMenuState.mmSt_OpenGameMode1;
		}
	}
	
	private void PlayGameModeBack ()
	{
		//play Animator
		anim_player.SetInteger("PlayerState", 1);
		anim_icon.SetInteger("IconState", 1);
		anim_friend.SetInteger("FriendState", 1);
		anim_gameMode.SetInteger("GameModeState", 1);
		anim_menu.SetInteger("MenuState", 1);
	}
	
	public void GameMode2_ButtonClick ()
	{
		if (mainMenuState.Equals(MainMenuState.mmSt_OpenMain)){
			SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON);
			// Resets the tournament id to 0 and removes the marquee receiver before the loading
			// panel is shown.
			PlayerManager.Instance.TournamentsId = 0;
			CloseDrawMarquee();
			GameInfoManager.instance.setGameMode(2);
			LoadingManager.instance.ShowPanelLoading(2);
		}
	}

	public void GameMode3_ButtonClick ()
	{
		if (mainMenuState.Equals(MainMenuState.mmSt_OpenMain)){
			// Chains two requests: choosing game 6, then enrolling with the rule id it returns.
			Messager.Instance.ChooseGame(6, OnChooseGamBlingComplete);
		}
	}

	private void OnChooseGamBlingComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			ChooseGameResp res = JsonParser.ToObject<ChooseGameResp>(s);
			// Only the first returned game is used. An empty data array makes this index throw.
			GameInfo info = res.data[0];
			int ruleId = info.ruleid;

			PlayerManager.Instance.CurGameInfo = info;
			PlayerManager.Instance.RuleId = ruleId;
			Messager.Instance.EnrollGame(ruleId, OnEnrollGamblingComplete);
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}

	private void OnEnrollGamblingComplete(Header header, string s)
	{
		if(header.code == Header.SUCCEED)
		{
			SoundManager.instance.PlayNewAUD(8, true);
			EnrollGameResp res = JsonParser.ToObject<EnrollGameResp>(s);
			// res.data is a boolean. True opens the enrolment popup, and false shows a fixed
			// failure warning.
			if(res.data)
			{
				panel_pop_enrollGambling.gameObject.SetActive(true);
				panel_pop_enrollGambling.initData();
			}
			else
			{
				WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "报名失败！！！");
			}
		}
		else
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
		}
	}
}
