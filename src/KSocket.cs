using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace KSocket
{
}

public delegate void DelegateSocketCallBack(Header header, string s);

/// <summary>
/// A request with its callback, and, once the reply has come, the reply's header and body text.
/// </summary>
public class NetRequest
{
	public RequestMsg msg;
	public bool isShowLoading;
	public DelegateSocketCallBack onCompleteDelegate;
	public Header respHeader;
	public string resp;
}

/// <summary>
/// Handlers for messages the server sends unasked, one per command id; adding another for the same
/// command replaces it.
/// </summary>
public class MessageDispatcher
{
	private static MessageDispatcher _instance;
	private Dictionary<int, DelegateSocketCallBack> receivers = new Dictionary<int, DelegateSocketCallBack>();

	public static MessageDispatcher Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MessageDispatcher();
			}
			return _instance;
		}
	}

	public void AddReceiveDelegate(int cmd, DelegateSocketCallBack callBack)
	{
		receivers[cmd] = callBack;
	}

	public void RemoveReceiveDelegate(int cmd)
	{
		receivers.Remove(cmd);
	}

	public void Invoke(Header header, string s)
	{
		DelegateSocketCallBack callBack;
		if (receivers.TryGetValue(header.cmd, out callBack))
		{
			callBack(header, s);
		}
		else
		{
			UnityEngine.Debug.Log("MessageDispatcher no receiver for " + header.cmd);
		}
	}
}

public class JsonParser
{
	public static string ToString(object obj)
	{
		return JsonConvert.SerializeObject(obj);
	}

	public static T ToObject<T>(string s)
	{
		return JsonConvert.DeserializeObject<T>(s);
	}
}

/// <summary>
/// The 4-byte length in front of each frame, most significant byte first.
/// </summary>
public class ByteTools
{
	public static int BytesToInt(byte[] buf, int offset)
	{
		return (buf[offset] << 24) | (buf[offset + 1] << 16) | (buf[offset + 2] << 8) | buf[offset + 3];
	}

	public static byte[] IntToBytes(int value)
	{
		return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
	}
}

public class Config
{
	/// <summary>
	/// Seconds between heartbeats.
	/// </summary>
	public const float HEART_BEAT_RATE = 10f;
}
