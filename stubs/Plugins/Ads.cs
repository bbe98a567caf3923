// Stand-ins for the ad SDKs (ChartboostSDK.Chartboost with CBSettings and CBLocation; AdMobAndroid)
// and for the +1 button service GPlus. No ad or button is shown: each keeps what a test needs to
// see (ids, started, cached or ready, how many were shown, visible).
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class CBSettings
    {
        public static string appId, appSecret;

        public static void SetIOSAppId(string id) { appId = id; }
        public static void SetIOSAppSecret(string secret) { appSecret = secret; }
    }

    public class Chartboost
    {
        public static Chartboost instance = new Chartboost();
        public static bool started, cached;
        public static int shown;

        public void startChartboostWithDynamicIDs() { started = CBSettings.appId != null && CBSettings.appSecret != null; }

        public static void cacheInterstitial(CBLocation location) { cached = started; }

        /// <summary>Shows only a cached interstitial; the cache fills again by itself.</summary>
        public static void showInterstitial(CBLocation location) { if (cached) shown++; }
    }
}

public static class AdMobAndroid
{
    public static string adUnitId;
    public static bool ready;
    public static int shown;

    public static void requestInterstital(string unitId) { adUnitId = unitId; ready = true; }
    public static bool isInterstitalReady() { return ready; }

    /// <summary>Shows the loaded interstitial and uses it up.</summary>
    public static void displayInterstital() { if (ready) { ready = false; shown++; } }
}

public class GPlus
{
    static GPlus instance;

    public bool created, visible;

    public static GPlus Instance { get { return instance ?? (instance = new GPlus()); } }

    public void Create() { created = true; }
    public void ShowPlusButton() { visible = created; }
    public void HidePlusButton() { visible = false; }
}
