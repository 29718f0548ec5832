using GoogleMobileAds.Api;

/// <summary>
/// The AdMob interstitial for AdNetworkID_Android.AD_MOB_INTERSTITIAL_ID.
/// </summary>
public class AdNetwork {

	private static InterstitialAd interstitial;

	public static void PreLoad_AdMobInterstitial () {
		interstitial = new InterstitialAd(AdNetworkID_Android.AD_MOB_INTERSTITIAL_ID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// Shows the preloaded interstitial only once it has loaded.
	/// </summary>
	public static void showAdMobInterstitial () {
		if (interstitial != null && interstitial.IsLoaded())
			interstitial.Show();
	}
}
