// Stand-ins for the ad and sign-in SDKs (Unity Ads, Prime31's AdMob plug-in, Chartboost, Play Games) and the minimap plug-in's marker, NJGMapItem. They show nothing; what they do goes to the host's log.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	// A video shown before Initialize fails; after it, it is watched to the end.
	public static class Advertisement
	{
		internal static bool initialized;

		public static void Initialize(string gameId) { initialized = true; }

		public static void Show(string placementId = null, ShowOptions options = null)
		{
			ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
			Host.Log("video " + (placementId ?? "default") + " " + result);
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}

namespace Prime31
{
	public static class AdMobAndroid
	{
		internal static bool ready;
		public static bool isInterstitialReady() { return ready; }
		public static void requestInterstitial(string adUnitId) { ready = true; }

		public static void displayInterstitial()
		{
			if (ready)
				Host.Log("interstitial shown");
			ready = false;
		}
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { MainMenu }

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) { Host.Log("chartboost " + location); }
	}
}

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		public static void Activate() { Social.activated = true; }
	}
}

public class NJGMapItem : MonoBehaviour { }
