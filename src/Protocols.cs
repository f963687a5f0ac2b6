using System;

namespace Protocols
{
}

/// <summary>
/// Header of every message: the command id, and in replies a status code (0 succeeds) with its
/// description.
/// </summary>
public class Header
{
	public const int SUCCEED = 0;

	public int cmd;
	public int code;
	public string desc;
}

public class Req
{
}

public class Resp
{
}

/// <summary>
/// What goes on the wire for a request: its header, whose cmd is the command id, and its body.
/// </summary>
public class RequestMsg
{
	public Header header;
	public Req body;

	public RequestMsg()
	{
	}

	public RequestMsg(int cmd, Req body)
	{
		header = new Header();
		header.cmd = cmd;
		this.body = body;
	}
}
