using Protocols;

public class DailyRewardReq : Req{//每日登陆奖励
}

public class DailyRewardResp : Resp{
	public DailyRewardRespData data;
}

public class DailyRewardRespData{
	public DailyRewardResp30Data totalLoginRewardItem; //累计登陆
	public DailyRewardResp7Data weekLoginRewardItem; //本周登陆
}

public class DailyRewardResp30Data{
	public int totalLoginDays;
	public Reward30Items[] rewardItems;
}

/// <summary>
/// The reward for reaching day total login days.
/// </summary>
public class Reward30Items{
	public int gold;
	public int diamond;
	public string items;
	public int day;
}

/// <summary>
/// weekOfDay is today, from 1; rewardItems holds the seven days.
/// </summary>
public class DailyRewardResp7Data{
	public int weekOfDay;
	public Reward7Items[] rewardItems;
}

/// <summary>
/// isGet 1: the day's reward can be claimed.
/// </summary>
public class Reward7Items{
	public int gold;
	public int diamond;
	public string items;
	public int isGet;
}

public class GetWeekLoginRewardReq : Req{//领取本周登陆奖励
}

public class GetWeekLoginRewardResp : Resp{
	public ItemDraw data;
}

public class GetTotalLoginRewardReq : Req{//领取累计登陆奖励
	public int totalLoginDays;
}
