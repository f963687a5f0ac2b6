using Protocols;
/// <summary>
/// When type is "guest" the account is a visitor account that FillAccountReq can later turn into a
/// full one.
/// </summary>
public class RegisterReq : Req{//注册账号
	public string userid; //用户名
	public string passwd; //密码
	public string macaddr; //mac地址
	public string type; //账号类型（为guest时表示游客账号）
}

public class RegisterResp : Resp{
	public RegisterInfo data; //账号信息集合
}


public class RegisterInfo{ //账号信息
	public long accountid; //账号id
	public string userid; // 账号用户名
	public string mac; //mac地址
	public string creattime; //创建时间
}

public class FillAccountReq : Req{//游客号转正式账号
	public string userid; //用户名
	public string passwd; //密码
	public string macaddr; //mac地址
}

/// <summary>
/// Converting a guest keeps the account, so the reply reuses RegisterInfo rather than a new shape.
/// </summary>
public class FillAccountResp : Resp{
	public RegisterInfo data; //账号信息集合
}

/// <summary>
/// Only the platform token is sent; the reply carries the same account fields as a direct sign-up.
/// </summary>
public class PPLoginReq : Req{//PP平台玩家信息校验
	public string tokenKey; //平台sdk传递的token用户唯一标识
}

public class PPLoginResp : Resp{
	public RegisterInfo data; //账号信息集合
}

/// <summary>
/// Empty on both sides; the message itself is the keep-alive, so no fields are needed.
/// </summary>
public class HeartReq : Req{//心跳包
	
}

public class HeartResp : Resp{
	
}
