// Stand-in for the Umeng analytics SDK (not its code): Analytics (sessions) and GA (payments,
// purchases, item use) print what they are told; nothing is sent anywhere.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey;
            ChannelId = channelId;
            Debug.Log("Umeng: start, app key " + appKey + ", channel " + channelId);
        }

        public static void onResume(string appKey, string channelId) { Debug.Log("Umeng: resume, app key " + appKey + ", channel " + channelId); }
        public static void onPause() { Debug.Log("Umeng: pause"); }
        public static void onKillProcess() { Debug.Log("Umeng: kill process"); }
    }

    public class GA
    {
        // Where the money came from; the int overload of Pay takes the same numbers.
        public enum PaySource { AppStore = 1 }

        public static void Pay(double cash, PaySource source, double coin) { Pay(cash, (int)source, coin); }
        public static void Pay(double cash, int source, double coin) { Debug.Log("Umeng: pay " + cash + " from source " + source + " for " + coin + " coins"); }
        public static void Buy(string item, int amount, double price) { Debug.Log("Umeng: buy " + amount + " x " + item + " at " + price); }
        public static void Use(string item, int amount, double price) { Debug.Log("Umeng: use " + amount + " x " + item + " at " + price); }
    }
}
