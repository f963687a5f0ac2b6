// Stand-in for Reign's in-app purchase API (not its code), as AppleSDKManager uses it: a store
// that knows the products it is given, reports their prices, has no interrupted purchases and
// answers every Buy unpaid (succeeded false). Only a test's own code may make it pay, by setting
// InAppPurchaseManager.TestPurchasesPaid. Callbacks come on a later frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Reign
{
    public enum InAppPurchaseTypes { Consumable }

    public enum InAppPurchaseAPIs { AppStore_SandBox }

    public delegate void InAppPurchaseCreatedCallbackMethod(bool succeeded);
    public delegate void InAppPurchaseAwardCallbackMethod(string inAppID, bool succeeded);
    public delegate void InAppPurchaseGetProductInfoCallbackMethod(InAppPurchaseInfo[] priceInfos, bool succeeded);
    public delegate void InAppPurchaseBuyCallbackMethod(string inAppID, string receipt, bool succeeded);

    public class InAppPurchaseID
    {
        internal readonly string id;
        internal readonly decimal price;
        internal readonly string currencySymbol;
        internal readonly InAppPurchaseTypes type;

        public InAppPurchaseID(string id, decimal price, string currencySymbol, InAppPurchaseTypes type)
        {
            this.id = id;
            this.price = price;
            this.currencySymbol = currencySymbol;
            this.type = type;
        }
    }

    public class InAppPurchaseDesc
    {
        public bool Testing;
        public bool ClearNativeCache;
        public InAppPurchaseID[] iOS_AppleStore_InAppIDs;
        public InAppPurchaseAPIs iOS_InAppPurchaseAPI;
        public string iOS_AppleStore_SharedSecretKey;
        public InAppPurchaseID[] Editor_InAppIDs;
    }

    public class InAppPurchaseInfo
    {
        public string ID;
        public string FormattedPrice;
    }

    public static class InAppPurchaseManager
    {
        // False: every purchase fails unpaid. Only tests set it, in their own code; nothing in the
        // program, its settings or its environment does.
        public static bool TestPurchasesPaid;

        public static InAppPurchaseAPI MainInAppAPI { get; private set; }

        public static void Init(InAppPurchaseDesc desc, InAppPurchaseCreatedCallbackMethod createdCallback)
        {
            MainInAppAPI = new InAppPurchaseAPI(desc);
            Debug.Log("Reign: in-app purchases ready (stand-in store, nothing is charged)");
            if (createdCallback != null) Later.Run(() => createdCallback(true));
        }
    }

    // The store. Products are the desc's editor IDs (this runs outside the device), else its iOS IDs.
    public class InAppPurchaseAPI
    {
        readonly InAppPurchaseID[] ids;
        int transactions;

        internal InAppPurchaseAPI(InAppPurchaseDesc desc)
        {
            ids = (desc == null ? null : desc.Editor_InAppIDs ?? desc.iOS_AppleStore_InAppIDs) ?? new InAppPurchaseID[0];
        }

        // No purchase was ever interrupted, so the callback has nothing to award.
        public void AwardInterruptedPurchases(InAppPurchaseAwardCallbackMethod callback)
        {
            Debug.Log("Reign: no interrupted purchases");
        }

        public void GetProductInfo(InAppPurchaseGetProductInfoCallbackMethod callback)
        {
            InAppPurchaseInfo[] infos = new InAppPurchaseInfo[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                infos[i] = new InAppPurchaseInfo { ID = ids[i].id, FormattedPrice = ids[i].currencySymbol + ids[i].price.ToString("0.00", CultureInfo.InvariantCulture) };
            if (callback != null) Later.Run(() => callback(infos, true));
        }

        public int GetAppIndexForAppID(string appID)
        {
            for (int i = 0; i < ids.Length; i++)
                if (ids[i].id == appID) return i;
            return -1;
        }

        public void Buy(string inAppID, InAppPurchaseBuyCallbackMethod callback)
        {
            bool paid = InAppPurchaseManager.TestPurchasesPaid && GetAppIndexForAppID(inAppID) != -1;
            Debug.Log("Reign: buy " + inAppID + ": " + (paid ? "paid (test store)" : "not paid, the stand-in store takes no money"));
            string receipt = paid ? Receipt(inAppID, ++transactions) : null;
            if (callback != null) Later.Run(() => callback(inAppID, receipt, paid));
        }

        // A receipt in the App Store's text form, with the keys AppleSDKManager reads.
        static string Receipt(string id, int transaction)
        {
            string info = "{\n\t\"product-id\" = \"" + id + "\";\n\t\"transaction-id\" = \"" + transaction + "\";\n\t\"quantity\" = \"1\";\n}";
            return "{\n\t\"signature\" = \"test\";\n\t\"purchase-info\" = \"" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(info))
                + "\";\n\t\"environment\" = \"Sandbox\";\n\t\"pod\" = \"100\";\n\t\"signing-status\" = \"0\";\n}";
        }
    }

    // Runs callbacks on a later frame than the one they were asked on, from a hidden object kept
    // across scene loads.
    internal sealed class Later : MonoBehaviour
    {
        static Later pump;
        readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

        internal static void Run(Action action)
        {
            if (pump == null)
            {
                GameObject go = new GameObject("Reign");
                pump = go.AddComponent<Later>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            pump.queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        void Update()
        {
            foreach (KeyValuePair<int, Action> a in queue.ToArray())
            {
                if (a.Key >= Time.frameCount) continue;
                queue.Remove(a);
                try { a.Value(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
