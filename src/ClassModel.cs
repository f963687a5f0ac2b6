using UnityEngine;

/// <summary>
/// Rule settings for one game mode, as sent by the server.
/// </summary>
public class GameInfo
{
	public int ruleid;
	public int gametype;
	public int entryfee;
	public int winaward;
	public string wincuename;
	public string ruleInfo;
	public int openlevel;
	public int goldlimit;	
	public string description;
	public int size;
}

public class Message
{
	public long uid;
	public string msg;
}


/// <summary>
/// Full profile of a player; SelfInfo saves part of it to PlayerPrefs.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// uid
    /// </summary>
    public long uid;
    /// <summary>
    /// 用户ID
    /// </summary>
    public string userid;
    /// <summary>
    /// 昵称
    /// </summary>
    public string nickname;
    /// <summary>
    /// 签名
    /// </summary>
    public string signature;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public int level;
    /// <summary>
    /// 玩家经验值
    /// </summary>
    public int exp;
    /// <summary>
    /// 升级需要的经验值
    /// </summary>
    public int expup;
    /// <summary>
    /// 玩家性别，男0女1
    /// </summary>
    public int sex;
    /// <summary>
    /// 玩家拥有铜币
    /// </summary>
    public long coins;
    /// <summary>
    /// 玩家拥有钻石
    /// </summary>
    public long golds;
    /// <summary>
    /// 头像地址
    /// </summary>
    public string image;
    /// <summary>
    /// 玩家赢的次数
    /// </summary>
    public int win;
    /// <summary>
    ///玩家总局数
    /// </summary>
    public int total;
    /// <summary>
    /// 最大连胜数
    /// </summary>
    public int winstreak;
    /// <summary>
    /// 玩家赢得的锦标赛次数
    /// </summary>
    public int tournamentwon;
    /// <summary>
    /// 玩家参与的锦标赛次数
    /// </summary>
    public int totaltournament;
    /// <summary>
    /// 玩家赢得的奖金
    /// </summary>
    public long winnings;
    /// <summary>
    /// 玩家击杀的球数
    /// </summary>
    public int totalballs;
    /// <summary>
    /// 是否玩过引导
    /// </summary>
    public int guide;
    /// <summary>
    /// 玩家使用的头像
    /// </summary>
    public string face;
    /// <summary>
    /// 玩家使用的球杆
    /// </summary>
    public GoodsItem_Cue cue;
    /// <summary>
    /// 玩家使用的桌布
    /// </summary>
    public GoodsItem_Table table;
    /// <summary>
    /// 玩家使用的角色
    /// </summary>
    public GoodsItem_Hero character;
    /// <summary>
    /// 玩家相框信息
    /// </summary>
    public GoodsItem_Face[] faces;
}

/// <summary>
/// Server response wrapper: command id, status and payload.
/// </summary>
public class ResultInfo
{
	public int cmdid;
	public int status;
	public Resp data;
}

/// <summary>
/// Count of one item kind in the player's storage.
/// </summary>
public class StorageItem
{
    public int item_id;
    public int num;
}
