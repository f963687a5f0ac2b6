/*
 * Holds NetRequests in two static lists shared by all callers. Fill records requests that have a
 * message header in ReadyPool, GetNetRequest finds one there by command id, SwapNetRequest moves
 * it to ListPool if it has a callback and drops it otherwise, and PullOut hands ListPool entries
 * out oldest first, which Messager.Update does once per frame.
 */
using System;
using KSocket;
using System.Collections.Generic;
using UnityEngine;
// 对象池子
public class Pool
{
	static  List<NetRequest> ListPool = new List<NetRequest> ();
	static List<NetRequest> ReadyPool = new List<NetRequest> ();

	public static void Fill (NetRequest netRequest)
	{
		if (netRequest != null && netRequest.msg != null && netRequest.msg.header != null) {
			ReadyPool.Add (netRequest);
			Debug.Log ("POOL add one NetRequest . count:" + ReadyPool.Count);
		}
	}

	public static NetRequest GetNetRequest (int cmd)
	{
		if (ReadyPool.Count > 0) {
			for (int i = 0; i < ReadyPool.Count; i++) {
				NetRequest req = ReadyPool [i];
				// First match wins, so with two pending requests under one id the earlier filled
				// one is returned.
				if (req.msg.header.cmd == cmd) {
					return req;
				}
			}

		}
		return null;
	}

	public static void SwapNetRequest (NetRequest netReq)
	{
		if (ReadyPool.Contains (netReq)) {
			ReadyPool.Remove (netReq);
			if(netReq.onCompleteDelegate!=null){				
				ListPool.Add (netReq);
			}else{
				Debug.Log("ReadyPool NetRequest not onCompleteDelegate . cmd is :"+netReq.msg.header.cmd);
			}
		}
	}

	public static NetRequest PullOut ()
	{
		if (ListPool.Count > 0) {
			NetRequest netReq = ListPool [0];
			ListPool.RemoveAt (0);
			return netReq;
		}
		return null;
	}

	public static void FillList (NetRequest netRequest)
	{
		if (netRequest != null && netRequest.msg != null && netRequest.msg.header != null) {
			ListPool.Add (netRequest);
		}
	}
}
