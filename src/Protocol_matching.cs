/// <summary>
/// Request and reply shapes for choosing a game, enrolling, ordinary matching, watching a table and
/// tournaments. Each Req subclass carries the ids its call needs, and its Resp subclass carries the
/// returned data field. Tables are addressed by a long tableid. EnrollTournamentsRespData returns a
/// long tournamentid, the same kind of id taken by the later tournament requests for waiting-count
/// sync, details, cancelling, quitting and prize lookup. Several shapes serve more than one reply:
/// WatchPlayerData serves both watcher replies, NewSyncTournamentsPlayerRoles serves enrollment and
/// waiting-count sync, and SearchOppenentRespData serves each round of tournament details.
/// </summary>
public class ChooseGameReq : Req{//选择比赛信息返回
	public int gametype; //游戏规则类型
}

public class ChooseGameResp : Resp{
	public GameInfo[] data; //对应游戏信息集合
}

public class EnrollGameReq : Req{//报名
	public int ruleid;//报名规则id
}

public class EnrollGameResp : Resp{
	public bool data;
}

public class SearchOppenentReq : Req{//普通匹配
	public long tableid;
}

public class SearchOppenentResp : Resp{
	public bool data;
}

/// <summary>
/// Unlike SearchOppenentReq, cancelling carries no tableid, so the request names no table.
/// </summary>
public class CancelSearchOppenentReq : Req{//普通匹配取消
}

public class CancelSearchOppenentResp : Resp{
	public bool data;
}

public class OpenWatchReq : Req//开始围观
{
	public long tableid;
}

public class OpenWatchResp : Resp
{
	public bool data;
}

public class ExitWatchReq : Req//结束围观
{
	public long tableid;
}

public class ExitWatchResp : Resp
{
	public bool data;
}

public class GetWatchPlayerReq : Req//获取围观人员数量信息
{
	public long tableid;
}

public class GetWatchPlayerResp : Resp
{
	public WatchPlayerData data;
}

public class WatchPlayerReq : Req//查看围观人员头像列表
{
}
public class WatchPlayerResp : Resp
{
	public WatchPlayerData data;
}
/// <summary>
/// GetWatchPlayerResp and WatchPlayerResp both use this shape, so a change to lookers affects both
/// replies.
/// </summary>
public class WatchPlayerData//请求围观玩家头像返回
{
	public WatchPlayerHeadData[] lookers;

}
public class WatchPlayerHeadData//gate拉取围观玩家头像数据
{
	public long uid;
	public string face;
}

public class EnrollTournamentsReq : Req
{
	public int ruleid; //规则定义编码
}
public class EnrollTournamentsResp : Resp
{
	public EnrollTournamentsRespData data;
}

public class EnrollTournamentsRespData
{
	public long tournamentid;
	public NewSyncTournamentsPlayerRoles[] roles;
}

public class SyncTournamentsPlayerNumberReq : Req//同步比赛中等待的玩家数量
{
	public long tournamentid;
}
public class SyncTournamentsPlayerNumberResp : Resp
{
	public SyncTournamentsPlayerNumberRespData data;
}
public class SyncTournamentsPlayerNumberRespData
{
	public NewSyncTournamentsPlayerRoles[] roles;
}
/// <summary>
/// Both the enrollment reply and the waiting-count reply list their players in this shape, with an
/// itemid beside each uid.
/// </summary>
public class NewSyncTournamentsPlayerRoles
{
	public long uid; //玩家id
	public int itemid;
}

public class TournamentsDetailsReq : Req//锦标赛详情信息
{
	public long tournamentid;
}
public class TournamentsDetailsResp : Resp
{
	public TournamentsRoundData data;
}

public class TournamentsRoundData
{
	public TournamentsDetailsRespData round;
}

public class TournamentsDetailsRespData
{
	/// <summary>
	/// Each round is an array of SearchOppenentRespData, and each entry carries its own tableID,
	/// roles and winnerPlayer.
	/// </summary>
	public SearchOppenentRespData[] Final;//决赛
	public SearchOppenentRespData[] Semi;//半决赛
	public SearchOppenentRespData[] Quarter;//8强赛
}

public class TournamentMsg
{
	public long uid;
	public string msg;
}
/// <summary>
/// FinishStatusHeartbeatRespData.table in the table protocol also uses this shape, so changing it
/// affects both the heartbeat and the tournament rounds; tableStatus is carried as a plain int
/// code.
/// </summary>
public class SearchOppenentRespData
{
	public int tableStatus; //桌子状态
	public long tableID;
	public long winnerPlayer;
	public PlayerInfo[] roles;
}
public class CancelTournamentsReq : Req//锦标赛取消排队
{
	public long tournamentid;
}
public class CancelTournamentsResp : Resp
{
	public bool data;
}

public class TournamentsTimeupReq : Req//锦标赛淘汰赛超时
{
	public long tableid;
}
public class TournamentsTimeupResp : Resp
{
	public TournamentsTimeupRespData data;
}
public class TournamentsTimeupRespData
{
	public long tableid;
	/// <summary>
	/// Unlike the long cuplayeruid in the table replies, this one is an int, so code that copies
	/// between them must convert.
	/// </summary>
	public int cuplayeruid;
	public PlayerInfo winner;
	public WonInfo won;

}

public class QuitTournamentsReq : Req//退出锦标赛
{
	public long tournamentid;
}
public class QuitTournamentsResp : Resp
{
	public bool data;
}

public class TournamentsWonInfoReq : Req//锦标赛获奖信息
{
	public long tournamentid;
}
public class TournamentsWonInfoResp : Resp
{
	public WonInfo data;
}

/// <summary>
/// The prize of a won game or tournament.
/// </summary>
public class WonInfo
{
	public long coins;
	public int winexp;
}
