// Stand-in for the TalkingData game analytics SDK (not its code): prints what it is told; nothing
// is sent anywhere.
using UnityEngine;

public class TalkingDataGA
{
    /// <summary>
    /// This stub only logs the call. The real SDK starts an analytics session and sends data.
    /// </summary>
    public static void OnStart(string appId, string channelId) { Debug.Log("TalkingData: start, app " + appId + ", channel " + channelId); }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        Debug.Log("TalkingData: charge request, order " + orderId + ", item " + iapId + ", " + currencyAmount + " " + currencyType
            + " for " + virtualCurrencyAmount + " virtual, via " + paymentType);
    }

    public static void OnChargeSuccess(string orderId) { Debug.Log("TalkingData: charge success, order " + orderId); }
}

public class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { Debug.Log("TalkingData: purchase " + itemNumber + " x " + item + " at " + priceInVirtualCurrency); }
    public static void OnUse(string item, int itemNumber) { Debug.Log("TalkingData: use " + itemNumber + " x " + item); }
}
