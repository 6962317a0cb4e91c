// Stand-in for the native sign-in/billing SDK plug-in: signs in the local user named by GAME_SDK_USER; every payment comes back unpaid.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace BrivoRix.Unity3d
{
    public static class SdkU3d
    {
        internal static Dictionary<string, NtProduct> products = new Dictionary<string, NtProduct>();
        static string callbackModule;
        static bool inited;
        static string user;
        static string session;

        static SdkU3d()
        {
            Engine.Resetting += () => { user = session = callbackModule = null; products.Clear(); };
        }

        public static void setCallbackModule(string name)
        {
            callbackModule = name;
        }

        public static void init()
        {
            inited = true;
        }

        public static bool hasLogin()
        {
            return user != null;
        }

        public static void ntLogin()
        {
            user = Environment.GetEnvironmentVariable("GAME_SDK_USER");
            if (string.IsNullOrEmpty(user))
            {
                user = "player1";
            }
            session = Guid.NewGuid().ToString("N");
            Callback(ConstProp.CALLBACKTYPE_OnLoginDone, "0");
        }

        public static void ntLogout()
        {
            user = null;
            session = null;
            Callback(ConstProp.CALLBACKTYPE_OnLogoutDone, "0");
        }

        public static string getPropStr(string key)
        {
            switch (key)
            {
                case ConstProp.UID: return user;
                case ConstProp.SESSION: return session ?? ConstProp.S_NOT_LOGIN_SESSION;
                case ConstProp.DEVICE_ID: return getUdid();
            }
            return null;
        }

        public static string getUdid() { return "local-device"; }
        public static string getChannel() { return ConstProp.SDK_NETEASE; }
        public static string getAppChannel() { return ConstProp.SDK_NETEASE; }
        public static string getPlatform() { return "android"; }
        public static string getSDKVersion(string payChannel) { return "1.0"; }
        public static string getChannelByImsi() { return "mm_10086"; }

        public static string getPayChannelByPid(string pid)
        {
            return products.ContainsKey(pid) ? getChannelByImsi() : "";
        }

        public static void regProduct(string pid, string name, float price, int eRatio, Dictionary<string, string> sdkPids)
        {
            products[pid] = new NtProduct(pid, name, price, eRatio, sdkPids);
        }

        // No payment is ever taken: the order is checked and reported back as failed.
        public static void ntCheckOrder(NtOrderInfo order)
        {
            order.orderStatus = OrderStatus.OS_SDK_CHECK_ERR;
            Callback(ConstProp.CALLBACKTYPE_OnOrderCheck, JsonMapper.ToJson(order));
        }

        static void Callback(string method, string arg)
        {
            GameObject go = string.IsNullOrEmpty(callbackModule) ? null : GameObject.Find(callbackModule);
            if (go != null)
            {
                go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
