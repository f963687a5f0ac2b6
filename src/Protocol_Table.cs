using System.Collections.Generic;

public class GetCueInfoReq : Req{//获取杆数信息
	public long tableid;//桌子id
}

public class GetCueInfoResp : Resp{
	public GetCueInfoRespData data; //数据
}

public class GetCueInfoRespData{
	public long cuplayeruid;//当前击球玩家id
	public long tableid;//桌子id
	public List<MoveVector> moveVector; 
	public Message[] message; 
}


public class SendCueInfoReq : Req{//发送杆数信息
	public long tableid;//桌子id
	public int power;//力度
	public NetPoint cue; //瞄准点
	public NetPoint spin; //旋转点
	/// <summary>
	/// The white ball position is sent as the client sees it so server and client agree at the edge
	/// friction angle, even if it is not exact.
	/// </summary>
	public NetPoint white; //白球位置，不一定是真实的，是为防止服务器和客户端临界摩擦角度不同而引起的问题
	public int status; //状态信息
	/// <summary>
	/// The three max fields give the scale that cue, spin and power are measured against, so the
	/// server can normalise them.
	/// </summary>
	public int maxaim; //瞄准点中间值
	public int maxspin; //旋转点中间值
	public int maxpower; //最大力度
	public int pocketindex;//期望击打的袋口
}
public class SendCueInfoResp : Resp{//发送杆数信息
	public bool data;//数据
}

/// <summary>
/// Carries the full shot setup plus the ball inputs and path points; power, cue, spin and white
/// match SendCueInfoReq.
/// </summary>
public class HitBallReq : Req{//击球
	public long tableid;//桌子id
	public int targetBall;//目标球
	public int pocketindex;//期望击打的袋口

	public int power;//力度
	public NetPoint cue; //瞄准点
	public NetPoint spin; //旋转点
	public NetPoint white; //白球位置
	public InputBall[] inputBall;
	public NetPoint[] points;
}
/// <summary>
/// Only acceptance comes back here; the outcome arrives in HitBallRespData.
/// </summary>
public class HitBallResp : Resp{
	public bool data;//数据
}
public class HitBallRespData{//击球
	public long cuplayeruid;//当前击球玩家id
	public long tableid;//桌子id
	public PlayerInfo winner; //赢家信息
	public WonInfo won; //赢奖品信息
}
public class QuitTableReq : Req{//退出牌桌
	public long tableid;//桌子id
}

public class QuitTableResp : Resp{//退出牌桌返回
	public bool data;//数据
}

/// <summary>
/// Points hold the white ball path during slow motion so play can resume from there.
/// </summary>
public class RequestContinueReq : Req{//子弹时间请求
	public long tableid;//桌子id
	public NetPoint[] points;//白球位置集合
}

public class RequestContinueResp : Resp{//子弹时间返回
	public bool data;//数据
}

public class RequestContinueRespData{//子弹时间返回
	public long cuplayeruid;//当前击球玩家id
	public long tableid;//桌子id
	public PlayerInfo winner; //赢家信息
	public WonInfo won; //赢奖品信息
	public MoveVector moveVector;
	public Message message; 
	public int status;
}

public class SyncTableReq : Req{//同步球桌状态
	public long tableid;//桌子id
}

public class SyncTableResp : Resp{
	public RequestContinueRespData data;//数据
}

public class NewSearchOppenentReq : Req//切换匹配搜索接口
{
	public long tableid;
}
public class NewSearchOppenentResp : Resp
{
	public NewSyncTableRespData data;
}

public class NewSyncTableReq : Req{
	public long tableid;//桌子id
}

public class NewSyncTableResp : Resp{
	public NewSyncTableRespData data;//数据
}
/// <summary>
/// tableId is spelled differently from the tableid used elsewhere; keep it as is so it binds to the
/// server key.
/// </summary>
public class NewSyncTableRespData{
	public long cuplayeruid;//当前击球玩家id
	public long tableId;//桌子id
	public int cuIndex;
	public int turnsSec;
	public bool isSync;
	public bool isFree;
	public int status;
	public int voiceRoomId;
	public long endingCoins;
	public int endingTurns;
	public bool endingIsAllin;
	public bool endingIsOver;
	public PlayerInfo winner; //赢家信息
	public PlayerInfo[] roles; //玩家信息
	public NewSyncBallData[] balls; //球信息
	/// <summary>
	/// True when this is a forced sync, so the client should overwrite its own table state with it.
	/// </summary>
	public bool isDiff; //是否是发给强制同步的结构
	public bool isFirstHit; //是不是第一次击球
	/// <summary>
	/// Ball numbers potted in this step, listed apart from each ball's isInPocket flag.
	/// </summary>
	public int[] inPocketNumbers; //落袋信息
	public WonInfo won; //赢奖品信息
}
/// <summary>
/// Coordinates are ints, so positions come in a fixed-point form rather than as floats.
/// </summary>
public class NewSyncBallData{
	public int number;//球号
	public bool isInPocket;//是否落袋
	public long inputUid;//操作球玩家
	public int mXcoord;//移动后坐标x
	public int mYcoord;//移动后坐标y
}
//局结束
public class ContinueGameReq : Req{//gate请求我继续游戏
	public long tableid;//桌子id
}

public class ContinueGameResp : Resp{//返回
	public bool data;//数据
}
public class QuitFinishStatusReq : Req {//请求离开
	public long tableid;//桌子id
}
public class QuitFinishStatusResp : Resp {

}
public class FinishStatusHeartbeatReq : Req {//局结束阶段，请求心跳
	public long tableid;//桌子id
}
public class FinishStatusHeartbeatResp : Resp {
	public FinishStatusHeartbeatRespData data;
}
public class FinishStatusHeartbeatRespData {
	/// <summary>
	/// 0 means the round ended normally and 1 means an error, which is sent after the notice is
	/// shown.
	/// </summary>
	public int flag;//0结束，1异常，在提示之后发送
	public SearchOppenentRespData table;
}
public class FinishPlayerStateReq : Req {//通知继续游戏，玩家状态
	public long tableid;//桌子id
}
public class FinishPlayerStateResp : Resp {
	public FinishPlayerStateData data;
}
public class FinishPlayerStateData {
	public long uid;//UserId
	public bool isContinue;//在线，是否继续
}
//牌桌聊天
public class ChatReq : Req{//发送聊天
	public long tableid;//桌子id
	public string msg;
}

public class ChatResp : Resp{//返回
	public string data;
}

public class GetChatReq : Req{//发送通知接口
}

public class GetChatResp : Resp{
	public GetChatData data;//数据
}
public class GetChatData{
	public long tableid;//桌子id
	public long sendUid;//发送聊天玩家
	public string msg;//消息
}
public class WatchChatReq : Req{//观众发送聊天
	public long tableid;//桌子id
	public string msg;
}

public class WatchChatResp : Resp{//返回
	public string data;
}

/// <summary>
/// Does not extend Resp; it is pushed by the server, not sent as a reply to a request.
/// </summary>
public class WatchChatDispatcherResp{//发送通知接口
	public WatchChatDispatcherData data;
}
public class WatchChatDispatcherData{
	public long tableid;//桌子id
	public long sendUid;//发送聊天玩家
	public string msg;//消息
}

/// <summary>
/// A point on the table in physics units.
/// </summary>
public class NetPoint{
	public int x;
	public int y;
}

/// <summary>
/// A ball pocketed by a shot, and the pocket it fell in.
/// </summary>
public class InputBall{
	public int number;
	public int pocketindex;
}

/// <summary>
/// A cue move as SendCueInfoReq sends it, passed on to the other players at the table.
/// </summary>
public class MoveVector{
	public int power;
	public NetPoint cue;
	public NetPoint spin;
	public NetPoint white;
	public int status;
	public int pocketindex;
}
