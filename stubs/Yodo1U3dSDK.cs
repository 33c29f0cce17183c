// A plain stand-in for the ad SDK, not the SDK: it shows no ads. Each show call prints what it
// shows and sends its result to the object and method that the call names, as the engine's
// messages do, so a name that matches nothing reaches nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Yodo1U3dCommon
{
    public class Yodo1U3dConstants
    {
        public enum BannerAdAlign
        {
            Top,
            Bottom,
            Center
        }
    }

    public class Yodo1U3dSDK : MonoBehaviour
    {
        private static Yodo1U3dSDK s_instance;

        public static Yodo1U3dSDK SharedInstance
        {
            get { return s_instance ?? (s_instance = new Yodo1U3dSDK()); }
        }

        public string sdkGameObjectName = "Yodo1U3dSDK";

        /// <summary>
        /// The results that reached this object, oldest first.
        /// </summary>
        public List<string> results = new List<string>();

        public void Yodo1U3dSDKCallBackResult(string result)
        {
            results.Add(result);
            Console.WriteLine("[ad SDK] result: " + result);
        }
    }

    public static class Yodo1U3dAdvertForAndroid
    {
        private static bool s_videoLoaded = true;
        private static bool s_bannerShown;

        public static void showIapInterstitialAd(string gameObjectName, string methodName)
        {
            Show("IAP interstitial", gameObjectName, methodName, "closed");
        }

        public static void showInterstitialAd(string gameObjectName, string methodName)
        {
            Show("interstitial", gameObjectName, methodName, "closed");
        }

        /// <summary>
        /// Shows the loaded video, after which none is loaded.
        /// </summary>
        public static void showVideoAd(string gameObjectName, string methodName)
        {
            Show("reward video", gameObjectName, methodName, s_videoLoaded ? "rewarded" : "not loaded");
            s_videoLoaded = false;
        }

        public static void showBannerAd(string gameObjectName, string methodName)
        {
            s_bannerShown = true;
            Show("banner", gameObjectName, methodName, "shown");
        }

        public static bool videoAdIsLoaded()
        {
            return s_videoLoaded;
        }

        public static void removeBannerAd()
        {
            if (s_bannerShown)
            {
                s_bannerShown = false;
                Console.WriteLine("[ad SDK] banner removed");
            }
        }

        private static void Show(string ad, string gameObjectName, string methodName, string result)
        {
            Console.WriteLine("[ad SDK] showing " + ad);
            Yodo1U3dSDK sdk = Yodo1U3dSDK.SharedInstance;
            MethodInfo method = sdk.GetType().GetMethod(methodName, new Type[] { typeof(string) });
            if (sdk.sdkGameObjectName != gameObjectName || method == null)
            {
                Debug.LogError("SendMessage " + gameObjectName + "." + methodName + " has no receiver");
                return;
            }
            method.Invoke(sdk, new object[] { ad + " " + result });
        }
    }
}
