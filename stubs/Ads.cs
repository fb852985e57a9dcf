// Stand-ins for the ad SDKs (admob and AppLovin): no ad is served. A line on standard output tells
// when a banner or an interstitial would appear or go.
using System;
using UnityEngine;

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 2;
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();

        public static Admob Instance()
        {
            return instance;
        }

        public void initAdmob(string bannerID, string fullID)
        {
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Console.WriteLine("[ad] banner shown: " + instanceName);
        }

        public void removeBanner(string instanceName)
        {
            Console.WriteLine("[ad] banner removed: " + instanceName);
        }
    }
}

public static class AppLovin
{
    static bool preloaded;
    static string listener;

    public static void SetSdkKey(string key)
    {
    }

    public static void InitializeSdk()
    {
    }

    public static void PreloadInterstitial()
    {
        preloaded = true;
    }

    public static bool HasPreloadedInterstitial()
    {
        return preloaded;
    }

    // The listener hears the ad shown and closed, as the SDK reports them.
    public static void ShowInterstitial()
    {
        Console.WriteLine("[ad] interstitial shown");
        GameObject target = null;
        foreach (GameObject root in Engine.Roots)
            if (root.name == listener)
                target = root;
        if (target != null)
            target.SendMessage("onAppLovinEventReceived", "DISPLAYEDINTER", SendMessageOptions.DontRequireReceiver);
        Console.WriteLine("[ad] interstitial closed");
        if (target != null)
            target.SendMessage("onAppLovinEventReceived", "HIDDENINTER", SendMessageOptions.DontRequireReceiver);
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listener = gameObjectName;
    }
}
