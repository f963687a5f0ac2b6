using Protocols;

public class FriendAddReq : Req{//添加好友
	public long targetUid;
}

public class FriendAddResp : Resp{
	public bool data;
}

public class FriendListReq : Req{//获取好友列表
}

public class FriendListResp : Resp{
	public FriendListData[] data;
}

/// <summary>
/// Times are in milliseconds; tableId is the table the friend plays at, 0 when none.
/// </summary>
public class FriendListData{
	public long friend_id;
	public string friend_nickname;
	public int itemid;
	public int level;
	public long systime;
	public long last_present_time;
	public long tableId;
}

public class FriendRankingReq : Req{//好友排行
	public int type;
}

public class FriendRankingResp : Resp{
	public RankPlayerInfo[] data;
}

public class FriendGiveMoneyReq : Req{//好友赠金
	public long targetUid;
}

public class FriendGiveMoneyResp : Resp{
	public bool data;
}

/// <summary>
/// type: 0 level, 1 coins, 2 balls pocketed, 3 tournament points.
/// </summary>
public class RankReq : Req{//排行榜
	public int type;
}

public class RankResp : Resp{
	public RankPlayerInfo[] data;
}

public class RankPlayerInfo{
	public long uid;
	public int itemid;
	public string face;
	public string nickname;
	public int level;
	public long coins;
	public int inputBalls;
	public int tournamentPoints;
}
