// Stand-in for the TypeSDK channel SDK (not its code): the types its glue files (TypeBonjour,
// U3DTypeBaseData, U3DTypeEvent) name. Nothing in the game drives the glue; login and pay go
// through Quick_SDK.
using System.Security.Cryptography;
using System.Text;

// TypeBonjour's base. The SDK's own version implements Bonjour_Type_Base, which lives in the game
// assembly and so cannot be named here; nothing calls it through that base.
public class Bonjour_Type_Common
{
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
