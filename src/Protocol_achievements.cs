/*
 * Request and reply shapes for the achievement table, plus AchievementsItemData, which pairs one
 * fetched entry with a has-it flag that its constructor sets.
 */
using Protocols;
public class NewAchievementsReq : Req//获取成就表信息
{

}

public class NewAchievementsResp : Resp
{
	public NewAchievementsRespData data;
}
public class NewAchievementsRespData
{
	public int id;
	public string name;
	public string content;
}
public class AchievementsItemData //获取成就表信息全部添加协议
{
	public NewAchievementsRespData data;
	public bool isHave;

	public AchievementsItemData(NewAchievementsRespData data,bool isHave)
	{
		this.data = data;
		this.isHave = isHave;
	}
}
