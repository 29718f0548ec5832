using StartApp;

public class StartAppManager {

	/// <summary>
	/// Shows the interstitial loaded by AdNetworkID_Android.LoadAdNetworks or by the last call,
	/// then loads the next one.
	/// </summary>
	public static void ShowStartApp_Interstitial () {
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd();
	}
}
