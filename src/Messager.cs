/*
 * Turns each game action into a request object tagged with a numeric command id and sends it
 * through SendRequest, which can show a loading indicator and hands a NetRequest carrying the
 * callback to UnitySocket. One persistent instance is made by the static constructor. Every frame
 * Update pulls at most one finished request from Pool, hides the loading indicator and gives the
 * response header and body to that request's callback, or to MessageDispatcher when it has none.
 * On frames with nothing pulled it sends a heartbeat once Config.HEART_BEAT_RATE seconds have
 * passed. A pending socket exception opens the disconnection view, and destroying the object
 * closes the socket.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using KSocket;

public class Messager : MonoBehaviour
{
	/// <summary>
	/// Assigned once by the static constructor, so reading Messager.Instance is enough to create
	/// the object; nothing here places it in a scene.
	/// </summary>
	public static Messager Instance;
	/// <summary>
	/// Time.time of the last heartbeat. It starts at 0, so the first heartbeat goes out on the
	/// first idle frame at or after Config.HEART_BEAT_RATE seconds of play.
	/// </summary>
	private float timer;

	/// <summary>
	/// Runs once, on first use of the Messager type, and builds a GameObject with this component.
	/// DontDestroyOnLoad keeps it, and with it the Update loop that delivers responses, alive
	/// across scene loads.
	/// </summary>
	static Messager ()
	{
		if (Instance == null) {
			GameObject gb = new GameObject ("Messager");
			DontDestroyOnLoad (gb);
			Instance = gb.AddComponent<Messager> ();
		}
	}
	    
	public void Awake ()
	{
	}
    
	/// <summary>
	/// Shared by every request method below. The callback is only stored in the NetRequest here;
	/// Update calls the onCompleteDelegate of each NetRequest it takes from Pool.PullOut.
	/// </summary>
	public void SendRequest (RequestMsg msg, DelegateSocketCallBack onComplete, bool isShowLoading)
	{
		// Update hides the indicator again for every NetRequest it pulls, whether or not this flag
		// was set.
		if (isShowLoading) {      
			LoadingManager.instance.ShowLoading ();
		}

		NetRequest req = new NetRequest ();
		req.msg = msg;
		req.isShowLoading = true;
		req.onCompleteDelegate = onComplete;
		UnitySocket.Instance.Send (req);
	}
	#region //====================================服务器接口
    
	/// <summary>
	/// Heart the specified onComplete.
	/// </summary>
	/// <param name="onComplete">On complete.</param> 
	public void Heart (DelegateSocketCallBack onComplete)
	{
		// Passes false so the periodic heartbeat from Update, which calls this with a null
		// callback, never shows the loading indicator.
		HeartReq req = new HeartReq ();
		RequestMsg msg = new RequestMsg (100, req);
		SendRequest (msg, onComplete, false);
	}

	/// <summary>
	/// Register the specified userName, passwd,macid, type and onComplete.
	/// </summary>
	/// <param name="userName">User name.</param>
	/// <param name="passwd">Passwd.</param>
	/// <param name="macid">Macid.</param>
	/// <param name="type">Type.</param>
	/// <param name="onComplete">On complete.</param>

	public void Register (string userName, string passwd, string macid, string type, DelegateSocketCallBack onComplete)
	{
		// The four strings are copied into RegisterReq as given; nothing here checks for null or
		// empty values before they go to the server.
		RegisterReq req = new RegisterReq ();
		req.userid = userName;
		req.passwd = passwd;
		req.macaddr = macid;
		req.type = type;
		RequestMsg msg = new RequestMsg (1000, req);
		SendRequest (msg, onComplete, true);
	}
    
	public void FillAccount (string _userid, string _passwd, string _macaddr, DelegateSocketCallBack onComplete)
	{
		// Same fields as Register except type, sent under command 1001.
		FillAccountReq req = new FillAccountReq ();
		req.userid = _userid;
		req.passwd = _passwd;
		req.macaddr = _macaddr;
		RequestMsg msg = new RequestMsg (1001, req);
		SendRequest (msg, onComplete, true);
	}

	#region user login
	//初始化角色
	//1-1
	public void InitCharacter (long uid, DelegateSocketCallBack onComplete)
	{
		// Only the uid is sent. The loading indicator is shown, as for every call in this login
		// region.
		InitCharacterReq req = new InitCharacterReq ();
		req.uid = uid;
		RequestMsg msg = new RequestMsg (2000, req);
		SendRequest (msg, onComplete, true);
	}

	//生成角色
	//1-2
	public void GenerateCharacter (long uid, string userID, string nickname, int sex, string _face, DelegateSocketCallBack onComplete)
	{
		GenerateCharacterReq req = new GenerateCharacterReq ();
		req.uid = uid;
		req.userid = userID;
		req.nickname = nickname;
		req.sex = sex;
		req.face = _face;
		RequestMsg msg = new RequestMsg (2001, req);
		SendRequest (msg, onComplete, true);
	}

	//登录，获取最新玩家信息
	//2-0
	public void GetPlayerInfo (long uid, DelegateSocketCallBack onComplete)
	{
		PlayerInfoReq req = new PlayerInfoReq ();
		req.uid = uid;
		RequestMsg msg = new RequestMsg (2002, req);
		SendRequest (msg, onComplete, true);
	}

	//设置玩家信息
	//2-1
	public void ChangePlayerInfo (string _nickname, string _face, DelegateSocketCallBack onComplete)
	{
		// Unlike the neighbouring login calls, no uid is sent, only the new nickname and face.
		ChangePlayerInfoReq req = new ChangePlayerInfoReq ();
		req.nickname = _nickname;
		req.face = _face;
		RequestMsg msg = new RequestMsg (2003, req);
		SendRequest (msg, onComplete, true);
	}

	//2-5
	public void GetRedPoint (DelegateSocketCallBack onComplete)
	{
		// RedPointReq gets no fields set here, so only the command id distinguishes this message
		// from the others.
		RedPointReq req = new RedPointReq ();
		RequestMsg msg = new RequestMsg (2005, req);
		SendRequest (msg, onComplete, true);
	}

	#endregion


	#region match
	//　选择/切换游戏类型
	//3-0
	public void ChooseGame (int gameType, DelegateSocketCallBack onComplete)
	{
		// gameType is sent in the field gametype; nothing here restricts its range.
		ChooseGameReq req = new ChooseGameReq ();
		req.gametype = gameType;
		RequestMsg msg = new RequestMsg (3000, req);
		SendRequest (msg, onComplete, true);
	}

	//报名游戏
	//3-1
	public void EnrollGame (int ruleid, DelegateSocketCallBack onComplete)
	{
		EnrollGameReq req = new EnrollGameReq ();
		req.ruleid = ruleid;
		RequestMsg msg = new RequestMsg (3001, req);
		SendRequest (msg, onComplete, true);
	}

	//请求对战
	//3-2
	public void SearchOppenent (long _tableID, DelegateSocketCallBack onComplete)
	{
		SearchOppenentReq req = new SearchOppenentReq ();
		req.tableid = _tableID;
		RequestMsg msg = new RequestMsg (3002, req);
		SendRequest (msg, onComplete, true);
	}

	//观战   3-4
	public void OpenWatch (long _tableID, DelegateSocketCallBack onComplete)
	{
		// OpenWatch, ExitWatch and GetWatchPlayer each send only the table id, under 3004, 3005
		// and 3006.
		OpenWatchReq req = new OpenWatchReq ();
		req.tableid = _tableID;
		RequestMsg msg = new RequestMsg (3004, req);
		SendRequest (msg, onComplete, true);
	}

	//退出观战　3-5
	public void ExitWatch (long _tableID, DelegateSocketCallBack onComplete)
	{
		ExitWatchReq req = new ExitWatchReq ();
		req.tableid = _tableID;
		RequestMsg msg = new RequestMsg (3005, req);
		SendRequest (msg, onComplete, true);
	}

	//获取观战玩家信息　3-6
	public void GetWatchPlayer (long _tableID, DelegateSocketCallBack onComplete)
	{
		GetWatchPlayerReq req = new GetWatchPlayerReq ();
		req.tableid = _tableID;
		RequestMsg msg = new RequestMsg (3006, req);
		SendRequest (msg, onComplete, true);
	}

	// 3-205

	public void TournamentBeginGame (long tableID, DelegateSocketCallBack onComplete)
	{
		// Builds the same NewSearchOppenentReq as NewSearchOppenent and differs only in the
		// command id, 3205 here against 3206 there; 3205 is also the id SyncTable sends.
		NewSearchOppenentReq req = new NewSearchOppenentReq ();
		req.tableid = tableID;
		RequestMsg msg = new RequestMsg (3205, req);
		SendRequest (msg, onComplete, true);
	}

	//查询对手，随机匹配对手
	//3-206
	public void NewSearchOppenent (long tableID, DelegateSocketCallBack onComplete)
	{
		NewSearchOppenentReq req = new NewSearchOppenentReq ();
		req.tableid = tableID;
		RequestMsg msg = new RequestMsg (3206, req);
		SendRequest (msg, onComplete, true);
	}

	//取消查询对手　
	//3-3
	public void CancelSearchOppenent (DelegateSocketCallBack onComplete)
	{
		// An empty request; nothing identifying the search is sent from here.
		CancelSearchOppenentReq req = new CancelSearchOppenentReq ();
		RequestMsg msg = new RequestMsg (3003, req);
		SendRequest (msg, onComplete, true);
	}

	#endregion

	#region tournaments

	//报名比赛
	//3-10
	public void EnrollTournaments (int ruleid, DelegateSocketCallBack onComplete)
	{
		// Enrollment goes by rule id; the later tournament calls identify the tournament by
		// tournamentid, and TournamentsTimeup by table id.
		EnrollTournamentsReq req = new EnrollTournamentsReq ();
		req.ruleid = ruleid;
		RequestMsg msg = new RequestMsg (3100, req);
		SendRequest (msg, onComplete, true);
	}

	//同步比赛人数
	//3-11
	public void SyncTournamentsPlayerNumber (long tournamentid, DelegateSocketCallBack onComplete)
	{
		SyncTournamentsPlayerNumberReq req = new SyncTournamentsPlayerNumberReq ();
		req.tournamentid = tournamentid;
		RequestMsg msg = new RequestMsg (3101, req);
		SendRequest (msg, onComplete, true);
	}

	//比赛详情
	//3-12
	public void GetTournamentsDetail (long tournamentid, DelegateSocketCallBack onComplete)
	{
		TournamentsDetailsReq req = new TournamentsDetailsReq ();
		req.tournamentid = tournamentid;
		RequestMsg msg = new RequestMsg (3102, req);
		SendRequest (msg, onComplete, true);
	}

	//撤消报名
	//3-13
	public void CancelTournaments (long tournamentid, DelegateSocketCallBack onComplete)
	{
		CancelTournamentsReq req = new CancelTournamentsReq ();
		req.tournamentid = tournamentid;
		RequestMsg msg = new RequestMsg (3103, req);
		SendRequest (msg, onComplete, true);
	}

	//请求结束游戏  超时判负示比赛结果
	//3-14
	public void TournamentsTimeup (long tableid, DelegateSocketCallBack onComplete)
	{
		TournamentsTimeupReq req = new TournamentsTimeupReq ();
		req.tableid = tableid;
		RequestMsg msg = new RequestMsg (3104, req);
		SendRequest (msg, onComplete, true);
	}

	//退出比赛     3-15
	public void QuitTournaments (long _tournamentID, DelegateSocketCallBack onComplete)
	{
		QuitTournamentsReq req = new QuitTournamentsReq ();
		req.tournamentid = _tournamentID;
		RequestMsg msg = new RequestMsg (3105, req);
		SendRequest (msg, onComplete, true);
	}

	//领取比赛奖励  3-16
	public void GetTournamentsWonInfo (long _tournamentID, DelegateSocketCallBack onComplete)
	{
		TournamentsWonInfoReq req = new TournamentsWonInfoReq ();
		req.tournamentid = _tournamentID;
		RequestMsg msg = new RequestMsg (3106, req);
		SendRequest (msg, onComplete, true);
	}
	#endregion

	//获取球杆信息
	//3-200
	public void GetCueInfo (long tableid, DelegateSocketCallBack onComplete)
	{
		// This and the shot calls SendCueInfo, HitBall, RequestContinue and SyncTable pass false,
		// so play is not covered by the loading indicator; Update still calls HideLoading when
		// their responses arrive.
		GetCueInfoReq req = new GetCueInfoReq ();
		req.tableid = tableid;

		RequestMsg msg = new RequestMsg (3200, req);
		SendRequest (msg, onComplete, false);
	}

	//运球     
	//3-201
	public void SendCueInfo (long tableid, int power, NetPoint cue, NetPoint spin, NetPoint white, int status, int maxaim, int maxspin, int maxpower, int pocketNumber, DelegateSocketCallBack onComplete)
	{
		// All ten values are copied straight into SendCueInfoReq; pocketNumber lands in the field
		// pocketindex.
		SendCueInfoReq req = new SendCueInfoReq ();
		req.tableid = tableid;
		req.power = power;
		req.cue = cue;
		req.spin = spin;
		req.white = white;
		req.status = status;
		req.maxaim = maxaim;
		req.maxspin = maxspin;
		req.maxpower = maxpower;
		req.pocketindex = pocketNumber;
		RequestMsg msg = new RequestMsg (3201, req);
		SendRequest (msg, onComplete, false);
	}

	//击球　打球结果
	//3-202
	public void HitBall (long tableid, int targetBall, int pocketIndex, int power, NetPoint cue, NetPoint spin, NetPoint white, InputBall[] inputball, NetPoint[] _points, DelegateSocketCallBack onComplete)
	{
		// The inputball and _points arrays are stored in the request as given, with no null or
		// length checks, alongside the same shot values SendCueInfo sends.
		HitBallReq req = new HitBallReq ();
		req.tableid = tableid;
		req.targetBall = targetBall;
		req.pocketindex = pocketIndex;
		req.power = power;
		req.cue = cue;
		req.spin = spin;
		req.white = white;
		req.inputBall = inputball;
		req.points = _points;
		RequestMsg msg = new RequestMsg (3202, req);
		SendRequest (msg, onComplete, false);
	}

	//退出游戏（进行中退出，主动放弃游戏）
	//3-203
	public void QuitTable (long tableid, DelegateSocketCallBack onComplete)
	{
		// Unlike the other table calls around it, quitting shows the loading indicator.
		QuitTableReq req = new QuitTableReq ();
		req.tableid = tableid;
		RequestMsg msg = new RequestMsg (3203, req);
		SendRequest (msg, onComplete, true);
	}

	//请求球台母鸡
	//3-204
	public void RequestContinue (long tableid, NetPoint[] _points, DelegateSocketCallBack onComplete)
	{
		// Sends the table id and an unchecked point array, without the loading indicator.
		RequestContinueReq req = new RequestContinueReq ();
		req.tableid = tableid;
		req.points = _points;
		RequestMsg msg = new RequestMsg (3204, req);
		SendRequest (msg, onComplete, false);
	}

	//重连请求同步球台
	//3-205
	public void SyncTable (long tableid, DelegateSocketCallBack onComplete)
	{
		// Uses command id 3205, the same id TournamentBeginGame sends; Pool.GetNetRequest returns
		// the first pending request whose header carries a given id.
		SyncTableReq req = new SyncTableReq ();
		req.tableid = tableid;
		RequestMsg msg = new RequestMsg (3205, req);
		SendRequest (msg, onComplete, false);
	}

	#region game over
	//结束时继续游戏（花费金钱）
	//3-300
	public void ContinueGame (long tableid, DelegateSocketCallBack onComplete)
	{
		// Like the other end-of-game calls, this shows the loading indicator.
		ContinueGameReq req = new ContinueGameReq ();
		req.tableid = tableid;
		RequestMsg msg = new RequestMsg (3300, req);
		SendRequest (msg, onComplete, true);
	}

	//退出结束状态
	//3-301
	public void QuitFinishStatus (long tableid, DelegateSocketCallBack onComplete)
	{
		QuitFinishStatusReq req = new QuitFinishStatusReq ();
		req.tableid = tableid;
		RequestMsg msg = new RequestMsg (3301, req);
		SendRequest (msg, onComplete, true);
	}

	//游戏结束，继续游戏倒计时心跳
	//3-302
	public void FinishHeartbeat (long tableid, DelegateSocketCallBack onComplete)
	{
		// Unlike Heart, this table heartbeat shows the loading indicator each time it is sent.
		FinishStatusHeartbeatReq req = new FinishStatusHeartbeatReq ();
		req.tableid = tableid;
		RequestMsg msg = new RequestMsg (3302, req);
		SendRequest (msg, onComplete, true);
	}
	#endregion

	#region chat

	//聊天
	//3-400
	public void Chat (long tableid, string message, DelegateSocketCallBack onComplete)
	{
		// Chat and WatchChat pass false, so sending a message never shows the loading indicator;
		// the text goes out unchecked in the msg field.
		ChatReq req = new ChatReq ();
		req.tableid = tableid;
		req.msg = message;
		RequestMsg msg = new RequestMsg (3400, req);
		SendRequest (msg, onComplete, false);
	}

	//观战聊天
	//3-403
	public void WatchChat (long tableid, string message, DelegateSocketCallBack onComplete)
	{
		WatchChatReq req = new WatchChatReq ();
		req.tableid = tableid;
		req.msg = message;
		RequestMsg msg = new RequestMsg (3403, req);
		SendRequest (msg, onComplete, false);
	}

	#endregion

	#region achievements   获取成就列表

	//成就
	public void GetAllAchievements (DelegateSocketCallBack onComplete)
	{
		// Sent under 2004, an id from the login range, though it sits in its own region.
		AchievementsListReq req = new AchievementsListReq ();
		RequestMsg msg = new RequestMsg (2004, req);

		SendRequest (msg, onComplete, true);
	}

	#endregion

	#region task

	//获取所有任务信息　3-600
	public void GetAllTaskInfo (DelegateSocketCallBack onComplete)
	{
		TaskInfoReq req = new TaskInfoReq ();
		RequestMsg msg = new RequestMsg (3600, req);
		SendRequest (msg, onComplete, true);
	}

	//获取用户任务情况　3-601
	public void GetPlayerTaskInfo (DelegateSocketCallBack onComplete)
	{
		PlayerTaskInfoReq req = new PlayerTaskInfoReq ();
		RequestMsg msg = new RequestMsg (3601, req);
		SendRequest (msg, onComplete, true);
	}

	//领取任务　3-602
	public void GetMissionComplete (long _id, DelegateSocketCallBack onComplete)
	{
		MissionCompleteReq req = new MissionCompleteReq ();
		req.id = _id;
		RequestMsg msg = new RequestMsg (3602, req);
		SendRequest (msg, onComplete, true);
	}

	#endregion

	#region golden_mall  金币商城

	// 获取礼包  //3-700
	public void GetPackageType (int packagetype, DelegateSocketCallBack onComplete)
	{
		// packagetype is sent in a field named shoptype, the same name GetShopType uses, but under
		// command 3700 instead of 4000.
		GetPackageContentReq req = new GetPackageContentReq ();
		req.shoptype = packagetype;
		RequestMsg msg = new RequestMsg (3700, req);
		SendRequest (msg, onComplete, true);
	}

	//获取商城列表  4-0
	public void GetShopType (int shoptype, DelegateSocketCallBack onComplete)
	{
		GetShopContentReq req = new GetShopContentReq ();
		req.shoptype = shoptype;
		RequestMsg msg = new RequestMsg (4000, req);
		SendRequest (msg, onComplete, true);
	}

	//获取充值价格列表  4-1
	public void GetChargeInfo (DelegateSocketCallBack onComplete)
	{
		GetChargeInfoReq req = new GetChargeInfoReq ();
		RequestMsg msg = new RequestMsg (4001, req);
		SendRequest (msg, onComplete, true);
	}

	//购买  4-2
	public void BuyGoods (int shopid, int itemid, DelegateSocketCallBack onComplete)
	{
		BuyGoodsReq req = new BuyGoodsReq ();
		req.shopid = shopid;
		req.itemid = itemid;
		RequestMsg msg = new RequestMsg (4002, req);
		SendRequest (msg, onComplete, true);
	}

	//使用  4-3
	public void UseGoods (long _gid, int _itemID, DelegateSocketCallBack onComplete)
	{
		UseGoodsReq req = new UseGoodsReq ();
		req.gid = _gid;
		req.itemid = _itemID;
		RequestMsg msg = new RequestMsg (4003, req);
		SendRequest (msg, onComplete, true);
	}

	//得到球杆信息  4-4
	public void CheckGoods (DelegateSocketCallBack onComplete)
	{
		CheckGoodsReq req = new CheckGoodsReq ();
		RequestMsg msg = new RequestMsg (4004, req);
		SendRequest (msg, onComplete, true);
	}

	//充值
	public void Charge (int rechargeid, DelegateSocketCallBack onComplete)
	{
		// Sends only the recharge id under 4005; no payment data goes with it.
		ChargeReq req = new ChargeReq ();
		req.rechargeid = rechargeid;
		RequestMsg msg = new RequestMsg (4005, req);
		SendRequest (msg, onComplete, true);
	}

	//由某个类型升星　4-6 //宝石镶嵌
	public void CueStarUp (long _gid, DelegateSocketCallBack onComplete)
	{
		CueStarUpReq req = new CueStarUpReq ();
		req.gid = _gid;
		RequestMsg msg = new RequestMsg (4006, req);
		SendRequest (msg, onComplete, true);
	}

	//由某个类型升级　4-8   //宝石升级
	public void CueGradeUp (long _gid, DelegateSocketCallBack onComplete)
	{
		CueGradeUpReq req = new CueGradeUpReq ();
		req.gid = _gid;
		RequestMsg msg = new RequestMsg (4008, req);
		SendRequest (msg, onComplete, true);
	}

	//获取所有物品情况
	public void GetAllItems (DelegateSocketCallBack onComplete)
	{
		// Uses 4007, the id between CueStarUp's 4006 and CueGradeUp's 4008.
		GetAllItemsReq req = new GetAllItemsReq ();
		RequestMsg msg = new RequestMsg (4007, req);
		SendRequest (msg, onComplete, true);
	}

	#endregion

	#region login_reward

	//　每日登陆领取奖励
	//4-103
	public void GetDailyReward (DelegateSocketCallBack onComplete)
	{
		// Empty request; the reward is asked for by command id alone.
		DailyRewardReq req = new DailyRewardReq ();
		RequestMsg msg = new RequestMsg (4103, req);
		SendRequest (msg, onComplete, true);
	}

	//连续登陆某周7天领取礼包
	//4-104
	public void GetWeekLoginReward (DelegateSocketCallBack onComplete)
	{
		GetWeekLoginRewardReq req = new GetWeekLoginRewardReq ();
		RequestMsg msg = new RequestMsg (4104, req);
		SendRequest (msg, onComplete, true);
	}

	//召回礼包领取
	//4-105
	public void GetTotalLoginReward (int _day, DelegateSocketCallBack onComplete)
	{
		// _day is sent as totalLoginDays, unchecked.
		GetTotalLoginRewardReq req = new GetTotalLoginRewardReq ();
		req.totalLoginDays = _day;
		RequestMsg msg = new RequestMsg (4105, req);
		SendRequest (msg, onComplete, true);
	}

	#endregion

	//排行榜
	public void GetRankInfo (int type, DelegateSocketCallBack onComplete)
	{
		// type is the only field set on RankReq.
		RankReq req = new RankReq ();
		req.type = type;
		RequestMsg msg = new RequestMsg (5000, req);
		SendRequest (msg, onComplete, true);
	}

	#region mailbox

	//同步邮件  
	//5-100   
	public void SyncMail (DelegateSocketCallBack onComplete)
	{
		SyncMailReq req = new SyncMailReq ();
		RequestMsg msg = new RequestMsg (5100, req);
		SendRequest (msg, onComplete, true);
	}

	//阅读邮件
	//5-101
	public void ReadMail (long mid, DelegateSocketCallBack onComplete)
	{
		ReadMailReq req = new ReadMailReq ();
		req.mid = mid;
		RequestMsg msg = new RequestMsg (5101, req);
		SendRequest (msg, onComplete, true);
	}

	//领取邮件附件
	//5-102
	public void GetMailItem (long[] _mids, DelegateSocketCallBack onComplete)
	{
		GetMailItemReq req = new GetMailItemReq ();
		// The mail id array is stored as given, so a null or empty array reaches the request
		// unchanged.
		req.mids = _mids;
		RequestMsg msg = new RequestMsg (5102, req);
		SendRequest (msg, onComplete, true);
	}

	//删除邮件
	//5-103
	public void DeleteMail (long[] _mids, DelegateSocketCallBack onComplete)
	{
		DeleteMailReq req = new DeleteMailReq ();
		req.mids = _mids;
		RequestMsg msg = new RequestMsg (5103, req);
		SendRequest (msg, onComplete, true);
	}

	//获取系统通知
	public void SystemNotify (DelegateSocketCallBack onComplete)
	{
		// Sends a FeedbackReq with content left unset under 5200, while Feedback fills content and
		// sends the same class under 5201.
		FeedbackReq req = new FeedbackReq ();
		RequestMsg msg = new RequestMsg (5200, req);
		SendRequest (msg, onComplete, true);
	}

	#endregion

	#region service

	//意见反馈
	public void Feedback (string content, DelegateSocketCallBack onComplete)
	{
		FeedbackReq req = new FeedbackReq ();
		req.content = content;
		RequestMsg msg = new RequestMsg (5201, req);
		SendRequest (msg, onComplete, true);
	}

	//获取活动信息
	public void GetActivity (DelegateSocketCallBack onComplete)
	{
		ActivityReq req = new ActivityReq ();
		RequestMsg msg = new RequestMsg (5203, req);
		SendRequest (msg, onComplete, true);
	}
			
	#endregion			

	#region friend

	//添加好友　6-0
	public void AddFriend (long _uid, DelegateSocketCallBack onComplete)
	{
		FriendAddReq req = new FriendAddReq ();
		// The friend's uid goes into targetUid, as in FriendGiveMoney.
		req.targetUid = _uid;
		RequestMsg msg = new RequestMsg (6000, req);
		SendRequest (msg, onComplete, true);
	}

	//获取好友列表　6-4
	public void GetFriendList (DelegateSocketCallBack onComplete)
	{
		FriendListReq req = new FriendListReq ();
		RequestMsg msg = new RequestMsg (6004, req);
		SendRequest (msg, onComplete, true);
	}

	//好友排行　6-5
	public void GetFriendRanking (int _type, DelegateSocketCallBack onComplete)
	{
		FriendRankingReq req = new FriendRankingReq ();
		req.type = _type;
		RequestMsg msg = new RequestMsg (6005, req);
		SendRequest (msg, onComplete, true);
	}

	//好友赠金  6-6
	public void FriendGiveMoney (long _uid, DelegateSocketCallBack onComplete)
	{
		FriendGiveMoneyReq req = new FriendGiveMoneyReq ();
		req.targetUid = _uid;
		RequestMsg msg = new RequestMsg (6006, req);
		SendRequest (msg, onComplete, true);
	}

	#endregion

	#region pay

	//发送苹果支付返回的数据
	//7-000
	public void GetApplePayResult (string receipt,string money,string status,string environment,string code,DelegateSocketCallBack onComplete){
		// The five receipt values are forwarded unchanged as strings under 7000; nothing is
		// checked or parsed here.
		GetApplePayReq req = new GetApplePayReq ();
		req.receipt = receipt;
		req.money = money;
		req.status = status;
		req.environment = environment;
		req.code = code;
		RequestMsg msg = new RequestMsg (7000, req);
		SendRequest (msg, onComplete, true);
	}
	#endregion

	#endregion

	#region socket

	/// <summary>
	/// Runs once per frame and handles at most one response, so several queued responses are spread
	/// over consecutive frames in the order Pool holds them.
	/// </summary>
	void Update ()
	{			  
		//其它消息转发
		NetRequest req = Pool.PullOut ();
		// PullOut returns null when no response is queued, which is the only case that lets the
		// heartbeat run.
		if (req != null) {
			Debug.Log ("Messager Update : " + req.msg.header.cmd);

			// Hidden for every pulled response, including those of requests that never showed the
			// indicator.
			LoadingManager.instance.HideLoading ();
			// A NetRequest with a callback gets the response header and body directly; one without
			// goes to MessageDispatcher.Instance.Invoke with the same two values.
			if (req.onCompleteDelegate != null) {				
				req.onCompleteDelegate (req.respHeader, req.resp);
			} else {
				MessageDispatcher.Instance.Invoke (req.respHeader, req.resp);
			}
			Debug.Log ("Messager Update End " + req.respHeader.cmd);
			
		} else {
			// Heartbeats are only sent on frames with no response to deliver. With a rate of 5, a
			// first idle frame at Time.time 5.2 sends one and sets timer to 5.2, so the next goes
			// out at 10.2 or later.
			if (Time.time - timer >= Config.HEART_BEAT_RATE) {
				Heart (null);
				timer = Time.time;
			}
		}
		// Checked every frame, so while getException keeps returning an exception, Show is called
		// again on each frame.
		if (UnitySocket.getException() != null) {
			NetDisconnectionManager.instance.Show ();
		}
	}
    
	#endregion

	/// <summary>
	/// Because the object survives scene loads, this runs when it is destroyed explicitly or the
	/// application quits, closing the shared socket.
	/// </summary>
	void OnDestroy ()
	{
		Debug.Log ("unity socket closed ");
		UnitySocket.Instance.Closed ();
	}
}
