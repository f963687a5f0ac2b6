/*
 * Request and reply shapes for the player's character: checking and creating it, looking it up,
 * changing nickname and face, listing achievements and reading red-point counts. The initial
 * check, creation, lookup and info change all reply with PlayerInfoRespData. That bundle holds the
 * role, the ids of achievements gained and the goods held.
 */
using Protocols;
public class InitCharacterReq : Req{//初始化检测
	public long uid;//玩家id
}

public class InitCharacterResp : Resp{
	public PlayerInfoRespData data; //玩家信息集合
}

public class GenerateCharacterReq : Req{//创建角色
	public long uid; //玩家id
	public string userid; //玩家名
	public string nickname; //玩家昵称
	public int sex; //玩家性别
	public string face; //玩家头像
}

public class GenerateCharacterResp : Resp{
	public PlayerInfoRespData data; //玩家信息集合
}

public class PlayerInfoReq : Req{//查询玩家信息
	public long uid; //玩家id
}

public class PlayerInfoResp : Resp{
	public PlayerInfoRespData data; //玩家信息集合
}

public class PlayerInfoRespData{
	public PlayerInfo role; //玩家
	/// <summary>
	/// Each entry carries only an achievementid, with no name or content beside it.
	/// </summary>
	public AchievementsAcquired[] achievement; //成就
	public GoodsItem[] goods; //道具
}

public class AchievementsAcquired{
	public int achievementid; //已获取的成就id
}

public class ChangePlayerInfoReq : Req	//修改玩家信息
{
	public string nickname; //玩家昵称
	public string face; //玩家头像
}

public class ChangePlayerInfoResp : Resp
{
	public PlayerInfoRespData data; //玩家信息集合
}

public class AchievementsListReq : Req
{
}

public class AchievementsListResp : Resp
{
	public NewAchievementsTypeData data; //成就信息集合
}

/// <summary>
/// Achievements arrive split across three arrays, type1 to type3, while each NewOneAchievementsData
/// also carries its own type field.
/// </summary>
public class NewAchievementsTypeData
{
	public NewOneAchievementsData[] type1;
	public NewOneAchievementsData[] type2;
	public NewOneAchievementsData[] type3;
}

public class NewOneAchievementsData
{
	public int id;
	public string name;
	public int type;
	public string content;
	public int value;
	public bool isComplete;
	public int currentValue;
	public int image;

}


public class RedPointReq : Req//主界面红点
{
}
public class RedPointResp : Resp
{
	public RedPointData data;
}
/// <summary>
/// Holds one int per main-screen area (mail, task, bag, achievement, activity) for that area's
/// red-point marker.
/// </summary>
public class RedPointData
{
	public int mail;
	public int task;
	public int bag;
	public int achievement;
	public int activity;
}
