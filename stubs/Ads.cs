// Stand-ins for the three ad SDKs that the game calls (Unity Ads, StartApp, the AdMob interstitial
// plug-in). They reach no ad service: each shows only what was initialized or loaded, and prints
// one line where it would show an ad.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static void Initialize(string appId, bool testMode) => isInitialized = true;

        public static void Show()
        {
            if (isInitialized) Engine.Print("ad: Unity Ads");
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool initialized, loaded;
        public static void init() => initialized = true;
        public static void loadAd() => loaded = initialized;

        /// <summary>Shows the loaded ad, which is then used up.</summary>
        public static void showAd()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("ad: StartApp interstitial");
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        /// <summary>Shows the loaded ad, which is then used up.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("ad: AdMob interstitial " + adUnitId);
        }
    }
}
