using Protocols;
public class TaskInfoReq : Req{//获取全部任务表信息
	
}

public class TaskInfoResp : Resp{
	public TaskInfoRespData data;//全部任务表信息
}

public class TaskInfoRespData
{
	public AllTasksData[] DAY;
	public AllTasksData[] WEEK;
	public AllTasksData[] GROWTH;
	public AllTasksData[] ACT;
}



public class PlayerTaskInfoReq : Req{//获取玩家任务信息
	
}

public class PlayerTaskInfoResp : Resp{
	public PlayerTaskInfoRespData data;//玩家的任务信息
}

/// <summary>
/// Same four groups as TaskInfoRespData; the names must stay upper-case to match the server keys.
/// </summary>
public class PlayerTaskInfoRespData
{
	public PlayerTasksData[] DAY;
	public PlayerTasksData[] WEEK;
	public PlayerTasksData[] GROWTH;
	public PlayerTasksData[] ACT;
}
/// <summary>
/// id identifies this player's task instance and is what MissionCompleteReq sends; tid points to
/// the task table.
/// </summary>
public class PlayerTasksData{//具体的
	public long id;
	public int tid;//任务id
	public int ttype;//任务类型
	public int cuvalue;//当前进度
	public int isaward;//是否可完成
	public AllTasksData taskInfo;//具体信息
}

public class MissionCompleteReq : Req{//完成任务
	public long id;//玩家任务实例id
}

public class MissionCompleteResp : Resp{
	public bool data;//完成任务返回
}

/// <summary>
/// A task from the task table: done when the player's cuvalue reaches t_value.
/// </summary>
public class AllTasksData{
	public string name;
	public string desc;
	public int t_value;
	public ItemDraw itemDraw;
}
