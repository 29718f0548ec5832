using UnityEngine;


public class AdNetworkID_Android  {

	private static bool loaded = false;
	public static string AD_MOB_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
	public static string AD_MOB_INTERSTITIAL_ID="YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	//heyzap
	public static string HEYZAP_PUBLISHER_ID = "";

	//unityID
		public static string UnityAD_App_id = "YOUR_UNITY_ADS_GAME_ID";

	
	public static string EMAIL_SUBJECT= "";
	public static string EMAIL_VERSION ="1.5";
	public static string EMAIL_ID ="";

	public static string PACKAGE_NAME= "";


	public static string leadboltApiKey="";

	public static string MORE_APPS_URL="";


	public static void LoadAdNetworks()
	{ Debug.Log("LoadAdNetworks called"); 
	
		#if UNITY_ANDROID 
		UnityEngine.Advertisements.Advertisement.Initialize(AdNetworkID_Android.UnityAD_App_id, false);
		StartApp.StartAppWrapper.init ();
		StartApp.StartAppWrapper.loadAd ();
		#endif
		
	}

}
