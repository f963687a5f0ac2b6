/*
 * Keeps one persistent component that turns pipe-separated "id|status" callback strings into state
 * and results. Pay stores a caller's delegate in a static field, and PayResult later parses a
 * result string and passes the success flag to that delegate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PayListener : MonoBehaviour
{
	public delegate void OnPayResult(bool result);

	public static PayListener instance;

	public string cmccUserId;

	public static OnPayResult onPayResult;

	private void Awake()
	{
		instance = this;
		int millisecond = DateTime.Now.Millisecond;
		millisecond *= 1000000000;
		if (millisecond < 0)
		{
			millisecond = -millisecond;
		}
		string text = millisecond.ToString().PadLeft(16, '0');
		UnityEngine.Debug.Log("ExArgument : " + text);
	}

	private void Start()
	{
		// Keeps the object alive across scene loads, so instance still points to it after a scene
		// change.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public void Pay(string code, OnPayResult opr)
	{
		int millisecond = DateTime.Now.Millisecond * 1000000000;
		if (millisecond < 0)
		{
			millisecond = -millisecond;
		}
		string text = millisecond.ToString().PadLeft(16, '0');
		UnityEngine.Debug.Log("orderNo : " + text);
		// Only one pending callback is held; a second Pay call replaces the first.
		onPayResult = opr;
	}

	public void LoginResult(string result)
	{
		UnityEngine.Debug.Log("LoginResult=" + result);
		string[] array = result.Split('|');
		// For example, "abc|2" sets cmccUserId to "abc", while "abc" alone leaves it unchanged.
		if (array.Length > 1 && (array[1] == "1" || array[1] == "2"))
		{
			cmccUserId = array[0];
		}
	}

	public void PayResult(string result)
	{
		UnityEngine.Debug.Log("BillingResult=" + result);
		string[] array = result.Split('|');
		// The status is the second field, as in LoginResult: "1" is paid, anything else unpaid.
		if (onPayResult != null)
		{
			// The delegate is not cleared afterwards, so a later PayResult calls it again.
			onPayResult(array.Length > 1 && array[1] == "1");
		}
	}
}
