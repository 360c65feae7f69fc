// Stand-ins for the plain ad and analytics plug-ins: UnityAds (with the namespace
// UnityEngine.Advertisements), AppLift.AppBrain, VungleAndroid, appnextAndroid and GoogleAnalytics.
// Each call is printed.
using UnityEngine;

namespace UnityEngine
{
	public static class UnityAds
	{
		public delegate void UnityAdsVideoCompleted(string rewardItemKey, bool skipped);

		public static bool canShow() { return true; }

		public static void show(string zoneId) { Engine.Print("ad", "video " + zoneId + " show"); }
	}
}

namespace UnityEngine.Advertisements
{
	static class Namespace { }
}

namespace AppLift
{
	public static class AppBrain
	{
		public static void Init() { Engine.Print("ad", "AppBrain init"); }
	}
}

public static class VungleAndroid
{
	public static void init(string appId) { Engine.Print("ad", "Vungle init " + appId); }
}

public static class appnextAndroid
{
	public static void showPopupInActivity(string placementId) { Engine.Print("ad", "AppNext interstitial " + placementId + " show"); }
}

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title) { Engine.Print("analytics", title); }
}
