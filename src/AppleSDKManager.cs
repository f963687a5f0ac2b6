/*
 * Wraps iOS in-app purchasing through Reign's InAppPurchaseManager. Init registers the product
 * codes; once the store is created, interrupted purchases are awarded, and after a two-second wait
 * the loading text is hidden, initOK is set and product info is requested, with the request
 * repeated while it fails. Pay stores the code, amount and callback, then starts a purchase. Its
 * callback pulls fields out of the receipt and sends them to the server through Messager, and
 * OnComplete reports the server's verdict to the stored callback.
 */
using UnityEngine;
using System.Collections;
using System;
using Reign;
using LitJson;

public class AppleSDKManager : MonoBehaviour
{
	public static AppleSDKManager instance;

	/// <summary>
	/// Product code and price pairs, with each price held as a string of whole hundredths.
	/// </summary>
	private static readonly string[][] items = new string[][] {
		new string[]{"jb2w1",	"600"},
		new string[]{"jb11w1",	"4000"},
		new string[]{"jb30w1",	"22800"},
		new string[]{"zs201",	"1200"},
		new string[]{"zs451",	"3000"},
		new string[]{"zs961",	"6800"},
		new string[]{"zs1881",	"12800"},
		new string[]{"zs4001",	"64800"},
		new string[]{"7dayall1","6800"},
		new string[]{"boxall1",	"600"},
		new string[]{"cztmzy1",	"1800"},
		new string[]{"cztmdj1",	"3000"},
		new string[]{"cztmwq1",	"22800"},
		new string[]{"mrxszy1",	"4500"},
		new string[]{"sccw1",	"600"},
		new string[]{"jylb1",	"1800"},
		new string[]{"yjmj1",	"6800"},
	};

	public delegate void OnResult(bool succeeded);
	private OnResult onResult;

	private static string payCode = string.Empty;
	private static string payMoney = string.Empty;
	public bool initOK = false;

	void Awake()
	{
		instance = this;
		// The static instance is what Pay uses, so this object must be awake before any purchase
		// starts.
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Returns the text after the first occurrence of target, up to the next double quote; for
	/// example, with target "\"environment\" = \"" and a receipt containing "environment" =
	/// "Sandbox", it yields Sandbox.
	/// </summary>
	string GetValue(string str, string target)
	{
		int index;
		index = str.IndexOf(target);
		index += target.Length;
		string value1;
		value1 = str.Substring(index, str.Length - index);
		index = value1.IndexOf("\"");
		value1 = value1.Substring(0, index);

		return value1;
	}

	/// <summary>
	/// Null or empty input gives an empty string; other input is encoded with Encoding.Default
	/// before Base64.
	/// </summary>
	public static string ChangeBase64(string str)
	{
		if (str != string.Empty && str != null)
		{
			Byte[] bytes = System.Text.Encoding.Default.GetBytes(str);
			string str1 = System.Convert.ToBase64String(bytes);
			
			return str1;
		}
		else
		{
			return string.Empty;
		}
	}

	void SocialCallback(bool success)
	{
		Debug.Log("AppleSDKManager-----SocialCallback: " + success);
	}

	public void Init(string[] _payCode)
	{
		InAppPurchaseID[] inAppPurchaseIDs = new InAppPurchaseID[_payCode.Length];
		for (int i = 0; i < _payCode.Length; i++)
		{
			// Every code is registered as a consumable with the same fixed 0.99 "$" price.
			inAppPurchaseIDs[i] = new InAppPurchaseID(_payCode[i], (decimal)0.99, "$", InAppPurchaseTypes.Consumable);
		}

		InAppPurchaseDesc desc = new InAppPurchaseDesc();
		//必须 true 打包时改为false
		desc.Testing = false;
		desc.ClearNativeCache = false;
		desc.iOS_AppleStore_InAppIDs = inAppPurchaseIDs;
		desc.iOS_InAppPurchaseAPI = InAppPurchaseAPIs.AppStore_SandBox;
		desc.iOS_AppleStore_SharedSecretKey = string.Empty;
		desc.Editor_InAppIDs = inAppPurchaseIDs;

		InAppPurchaseManager.Init(desc, new InAppPurchaseCreatedCallbackMethod(CreatedCallback));
	}

	public static string GetPriceInfo(int id)
	{
		// Integer division drops the fraction, so "4500" becomes "y45" and "600" becomes "y6".
		int price = String2Int(items[id][1])/100;
		return "y" + price.ToString();
	}

	/// <summary>
	/// Returns the raw hundredths value for a matching code, or 0 when the code is not in the
	/// table.
	/// </summary>
	public static int GetPriceInfo(string id)
	{
		for (int i=0; i<items.Length; i++)
		{
			if (id == items[i][0])
			{
				return String2Int( items[i][1]);
			}
		}
		return 0;
	}

	void CreatedCallback(bool succeeded)
	{
		Debug.Log("AppleSDKManager-----Created Call Back: " + succeeded);
		InAppPurchaseManager.MainInAppAPI.AwardInterruptedPurchases(new InAppPurchaseAwardCallbackMethod(AwardInterruptedPurchasesCallBack));

		StartCoroutine(ICreatedCallBack());
	}

	IEnumerator ICreatedCallBack()
	{
		yield return new WaitForSeconds(2);
		LoadingManager.instance.HideLoadingText();
		initOK = true;
		InAppPurchaseManager.MainInAppAPI.GetProductInfo(new InAppPurchaseGetProductInfoCallbackMethod(ProductInfoCallback));
	}

	void AwardInterruptedPurchasesCallBack( string inAppID, bool succeeded )
	{
		Debug.Log("Award Interrupted Purchases Call Back: " + succeeded + "  AppID: " + inAppID);
		int appIndex = InAppPurchaseManager.MainInAppAPI.GetAppIndexForAppID(inAppID);
	}

	void ProductInfoCallback(InAppPurchaseInfo[] priceInfos, bool succeeded)
	{
		Debug.Log("AppleSDKManager-----Product Info Call Back: " + succeeded + "   " + priceInfos.Length);
		// On failure, the retry re-runs ICreatedCallBack, which waits two seconds again before
		// asking.
		if( succeeded )
		{
			foreach( InAppPurchaseInfo info in priceInfos )
			{
				Debug.Log(string.Format("AppleSDKManager-----ID: {0} Price: {1}", info.ID, info.FormattedPrice));
			}
		}
		else
		{
			// 不成功则尝试再次获取
			StartCoroutine(ICreatedCallBack());
		}
	}

	public static void Pay(string _code, string _money, OnResult _or)
	{
		Debug.Log("Pay " + _code + " " + _money);
		// These fields and onResult are shared, so a second Pay before the first callback returns
		// overwrites them.
		payCode = _code;
		payMoney = _money;
		instance.onResult = _or;
		InAppPurchaseManager.MainInAppAPI.Buy(_code, new InAppPurchaseBuyCallbackMethod(instance.BuyAppCallback));
	}

	void BuyAppCallback(string inAppID, string receipt, bool succeeded)
	{
		Debug.Log("Buy App Call Back-----Succeeded: " + succeeded + "  Receipt length: " + (receipt == null ? 0 : receipt.Length) + "  AppID: " + inAppID);
		int appIndex = InAppPurchaseManager.MainInAppAPI.GetAppIndexForAppID(inAppID);

		// A purchase counts only if the store succeeded, knows the code and returned a non-empty
		// receipt; otherwise the caller gets false at once.
		if (succeeded && appIndex != -1 && !string.IsNullOrEmpty(receipt))
		{
			GetPayResult(ChangeBase64(receipt),
						 payMoney,
						 GetValue(receipt, "\"signing-status\" = \""),
						 GetValue(receipt, "\"environment\" = \""),
						 payCode);
		}
		else
		{
			if (onResult != null)
				onResult(false);
		}
	}


	public void GetPayResult(string receipt, string money, string status, string environment, string code)
	{
		Messager.Instance.GetApplePayResult(receipt, money, status, environment, payCode, OnComplete);
	}

	void OnComplete(Header header, string s)
	{
		// A zero isSucceeded in the parsed response counts as success; if header.code is non-zero,
		// the callback is not called.
		if (header.code == 0)
		{
			GetApplePayResp resp = JsonParser.ToObject<GetApplePayResp>(s);

			if (onResult != null)
				onResult(resp.data.isSucceeded == 0);
		}
	}

	static int String2Int(string _s)
	{
		return int.Parse(_s);
	}
}
