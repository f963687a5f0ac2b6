// Stand-in for the Quick SDK (not its code): the channel's sign-in and billing service. Sign-in
// gives the user id from the environment variable QUICK_UID, or a fresh one; billing takes no
// money and answers unpaid (nothing here ever credits a purchase), as a billing plugin's message
// "order|0" to the object named PayListener; exit ends the host.
using System;
using UnityEngine;

public class Quick_SDK
{
    static Quick_SDK s_instance;

    // Never null: made on first use.
    public static Quick_SDK instance
    {
        get
        {
            if (s_instance == null) s_instance = new Quick_SDK();
            return s_instance;
        }
    }

    // The signed-in channel user; empty until onLogin.
    public static string quick_uid = string.Empty;

    const string ChannelName = "StandIn";

    public void onLogin()
    {
        string uid = Environment.GetEnvironmentVariable("QUICK_UID");
        quick_uid = string.IsNullOrEmpty(uid) ? Guid.NewGuid().ToString("N") : uid;
        Debug.Log("Quick_SDK: signed in, uid " + quick_uid);
    }

    // Nothing is charged and nothing is credited: the order stays unpaid.
    public void onPay(int id, string content, int price, string orderId, string extra, int sex, string nickname)
    {
        Debug.Log("Quick_SDK: pay asked for item " + id + " (" + content + "), price " + price + ", order " + orderId
            + ", extra " + extra + ", player " + nickname + " (sex " + sex + "): not paid, the stand-in takes no money");
        GameObject listener = GameObject.Find("PayListener");
        if (listener != null) listener.SendMessage("PayResult", orderId + "|0");
    }

    public string getChannelName() { return ChannelName; }

    public void onEnterGame(int sex, string nickname, int level)
    {
        Debug.Log("Quick_SDK: entered game: " + nickname + ", sex " + sex + ", level " + level);
    }

    public void onExit()
    {
        Debug.Log("Quick_SDK: exit");
        Application.Quit();
    }
}
