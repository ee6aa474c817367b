// Plain stand-ins of the ad (AdMob for Android), push (OneSignal) and analytics (Google Analytics)
// services: no network; each keeps what it is told and prints one line.
using System.Collections.Generic;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
    public static string BannerId;
    public static bool InterstitialReady;
    public static int InterstitialsShown;

    public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        BannerId = adUnitId;
        System.Console.WriteLine($"[ads] banner created: {adUnitId} {type} {placement}");
    }

    public static bool isInterstitalReady() => InterstitialReady;

    /// <summary>The requested interstitial is ready at once.</summary>
    public static void requestInterstital(string adUnitId)
    {
        InterstitialReady = true;
        System.Console.WriteLine($"[ads] interstitial requested: {adUnitId}");
    }

    public static void displayInterstital()
    {
        if (!InterstitialReady) return;
        InterstitialReady = false;
        InterstitialsShown++;
        System.Console.WriteLine("[ads] interstitial shown");
    }
}

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public static string AppId;

    /// <summary>
    /// The handler is ignored here, so no notification ever reaches the game's code, whereas the
    /// real OneSignal SDK calls it for each notification received.
    /// </summary>
    public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
    {
        AppId = appId;
        System.Console.WriteLine($"[push] registered: app {appId}, project {googleProjectNumber}");
    }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public List<string> Screens = new List<string>();

    public void LogScreen(string title)
    {
        Screens.Add(title);
        System.Console.WriteLine($"[analytics] screen: {title}");
    }
}
