/// <summary>
/// Texts shown by the screens: tips, tab labels, and the pieces that prefix or follow a number.
/// </summary>
public class StaticText
{
	//登陆
	public const string LOGIN_USERAGREEMENT_TEXT = "我已阅读并同意《用户协议》";
	/// <summary>
	/// Shown when login is tried before the agreement is ticked; the next text is shown while a
	/// login is still under way.
	/// </summary>
	public const string LOGIN_USERAGREEMENT_TISP = "请先阅读并同意用户协议";
	public const string LOGIN_SDK_TISP = "正在登录，请稍候再试";

	//提示
	public const string TISP_ACTIVITY_CLOSE = "活动暂未开启";
	public const string TISP_BUY_OK = "购买成功";
	public const string TISP_RECHARGE_OK = "充值成功";
	public const string TISP_GIVEMONEY = "赠送成功";
	public const string TISP_ADDFRIEND_SUCCESS = "添加好友成功";

	//标签
	public static string[] ACHIEVEMENT_LABLE = { "对战", "技巧", "锦标赛" };
	/// <summary>
	/// Label arrays are read by position, so their order must match the tab order of their screen;
	/// SHOP_LABLE is indexed by Panel_Pop_Shop's tab index, 0 to 4, alongside its SHOP_TYPE.
	/// </summary>
	public static string[] MISSION_LABLE = { "每日", "每周", "成长", "活动" };
	public static string[] MONEY_LABLE = { "金币", "钻石" };
	public static string[] PLAYER_LABLE = { "我的", "球杆", "成就" };
	public static string[] RANKING_LABLE = { "等级", "金币", "进球", "积分" };
	public static string[] SHOP_LABLE = { "球杆", "球桌", "角色", "道具", "头像框" };

	//信息
	public static string[] ACTIVITY_INFO = { "暂无公告", "暂无活动", "敬请期待" };
	/// <summary>
	/// These pieces are joined around numbers in order, so reordering them scrambles the text; the
	/// last entry here is empty.
	/// </summary>
	public static string[] DAILY_TOTAL_INFO = { "已累计登陆", "天，累计登陆", "天可获得", "" };
	public static string[] MAIL_INFO = { "系统", "玩家" };
	public static string[] MODE0_INFO = { "报名费：", "金币", "开放等级：", "级" };
	public static string[] PACKAGE_ITEM_INFO = { "数量：", "个" };
	public static string[] PLAYER_INFO = { "总局数：", "胜利场：", "胜率：", "连胜：", "参赛次数：", "获奖次数：" };
	public static string[] PLAYER_SET_INFO = { "昵称：", "ID：" };
	public static string[] RANKING_INFO = { "等级：", "金币：", "进球：", "积分：" };
	public static string[] SHOP_CUE_INFO = { "力度", "旋转", "瞄准" };
	public static string[] SHOP_FACE_INFO = { "头像框：", "银色", "金色" };
	public static string[] SHOP_ITEM_INFO = { "力度加成+", "瞄准线加长+", "观战喇叭" };

	//角色
	public static string[] heroName = { "阿杰", "小雪", "老王", "阿美", "大熊", "小林" };
	/// <summary>
	/// heroName and heroInfo run in parallel by character; ToolFunc.getItemName maps item id 5000 +
	/// n to heroName[n - 1], so 5001 gives the first name, and each character id needs an entry.
	/// </summary>
	public static string[] heroInfo = { "出杆稳定", "瞄准线更长", "开球更有力", "加塞更准", "力量更大", "走位更好" };

	//游戏
	public const string playerWin = "获胜";
	public const string tourBegin = "比赛开始";
	public const string tourWaitBegin = "等待开始";
	public const string yourTurn = "轮到你了";
	public const string opponentTurn = "对手回合";
	public const string playerOneTurn = "玩家一回合";
	public const string playerTwoTurn = "玩家二回合";
	/// <summary>
	/// Both are prefixes, with the amount gained written after them.
	/// </summary>
	public const string FINISH1V1_GET_EXP = "经验+";
	public const string FINISH1V1_GET_MONEY = "金币+";

	//弹窗
	public static string[] POPUP_TISP = { "确定要退出吗？", "网络异常，请重试" };
}
