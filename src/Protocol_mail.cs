using Protocols;

public class SyncMailReq : Req{//同步邮件
}

public class SyncMailResp : Resp{
	public SyncMailRespData data;
}

public class SyncMailRespData{
	public MailItem[] maillist;
}

/// <summary>
/// senduid "0" is the system; an attachment is collected once, after which drawisget is 1.
/// </summary>
public class MailItem{
	public long mid; //邮件id
	public int status; //0已读，1未读
	public string senduid; //发件人
	public string title;
	public string createtime;
	public string content;
	public int drawisget; //附件是否已领取
	public ItemDraw itemDraw; //附件
}

/// <summary>
/// A reward: coins, diamonds and items written as "itemid_num|itemid_num".
/// </summary>
public class ItemDraw{
	public int gold;
	public int diamond;
	public string items;
}

public class ReadMailReq : Req{//阅读邮件
	public long mid;
}

public class ReadMailResp : Resp{
	public bool data;
}

public class GetMailItemReq : Req{//领取邮件附件
	public long[] mids;
}

public class GetMailItemResp : Resp{
	public bool data;
}

public class DeleteMailReq : Req{//删除邮件
	public long[] mids;
}

public class DeleteMailResp : Resp{
	public bool data;
}

/// <summary>
/// Sent empty to ask for the system notices (5200), and with content as feedback (5201).
/// </summary>
public class FeedbackReq : Req{//意见反馈
	public string content;
}

public class SystemNotifyResp : Resp{
	public SystemNotifyRespData[] data;
}

public class SystemNotifyRespData{
	public string name;
	public string notice;
}

public class ActivityReq : Req{//获取活动信息
}

public class ActivityResp : Resp{
	public ActivityRespData[] data;
}

/// <summary>
/// click_link: 1 opens the diamond tab of the money pop-up, 2 the shop.
/// </summary>
public class ActivityRespData{
	public string name;
	public string desc;
	public int click_link;
	public string image_name;
	public string image_addr;
}

/// <summary>
/// Pushed by the server (5202): the news ticker text.
/// </summary>
public class DrawMarqueeResp : Resp{
	public DrawMarqueeRespData data;
}

public class DrawMarqueeRespData{
	public string content;
}
