// Stand-in for the TypeSDK channel SDK's own scripts (not its code). In a Unity project they sit
// beside the game's scripts and compile with them, so Game.csproj takes this folder too: that lets
// Bonjour_Type_Common implement the game's Bonjour_Type_Base. There is no channel here: no one
// logs in (LoginState 0), nothing is paid (PayItem answers unpaid), and each call says so in the
// log. Nothing in the game drives this glue; login and pay go through Quick_SDK.
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Bonjour_Type_Common : Bonjour_Type_Base
{
    readonly U3DTypeBaseData playerInfo = new U3DTypeBaseData();
    readonly List<string> localPushes = new List<string>();

    static void Say(string what) { Debug.Log("TypeSDK: " + what + " (stand-in, no channel)"); }

    public override void initSDK() { Say("init"); }
    public override void ShowLogin() { Say("login not available"); }
    public override void ShowLogin(string loginType) { Say("login " + loginType + " not available"); }
    public override void ShowLogout() { Say("logout"); }
    public override void ShowPersonCenter() { Say("person center not available"); }
    public override void HidePersonCenter() { }
    public override void ShowToolBar() { Say("tool bar not available"); }
    public override void HideToolBar() { }

    // The order stays unpaid: the answer carries the request's data with pay_result 0.
    public override string PayItem(U3DTypeBaseData _in_pay)
    {
        Say("pay not available");
        U3DTypeBaseData result = new U3DTypeBaseData();
        result.copyData(_in_pay);
        result.SetData("pay_result", 0);
        return result.DataToString();
    }

    public override int LoginState() { return 0; }
    public override void ShowShare(U3DTypeBaseData _in_share) { Say("share not available"); }
    public override void SetPlayerInfo(U3DTypeBaseData data) { playerInfo.copyData(data); }
    public override U3DTypeBaseData GetUserData() { return playerInfo; }
    public override U3DTypeBaseData GetPlatformData() { return new U3DTypeBaseData(); }
    public override void CopyClipboard(U3DTypeBaseData data) { Say("clipboard not available"); }
    public override bool IsHasRequest(string requestType) { return false; }
    public override void Destory() { Say("destroyed"); }
    public override void ExitGame() { Application.Quit(); }
    public override string DoAnyFunction(string funcName, U3DTypeBaseData _in_data) { Say(funcName + " not available"); return string.Empty; }
    public override string DoPhoneInfo() { return new U3DTypeBaseData().DataToString(); }
    public override void AddLocalPush(U3DTypeBaseData _push_data) { localPushes.Add(_push_data.GetData("push_id")); }
    public override void RemoveLocalPush(string pushid) { localPushes.Remove(pushid); }
    public override void RemoveAllLocalPush() { localPushes.Clear(); }
    public override void GetUserFriends() { Say("friends not available"); }
}

// Event kinds of U3DTypeEvent; no value is named by the callers.
public enum TypeEventType
{
}

// Repeat interval of a local push, stored as its int value; no value is named by the callers.
public enum TypePushRepeatIntervalType
{
}

namespace TypeSDKTool
{
    public static class StringTool
    {
        // MD5 of the UTF-8 bytes, as 32 lower-case hex digits.
        public static string MD5StringByString(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
