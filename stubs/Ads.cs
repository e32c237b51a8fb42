// Stand-ins for the two ad SDKs (Heyzap and Chartboost), which can't be had here: no network and no real ads.
// Starting the SDK and showing an interstitial are logged with the network's name; Chartboost keeps a cached flag
// per location, which a show uses up.
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int flags) => Debug.Log("Heyzap started for " + publisherId);
}

public static class HZInterstitialAd
{
	public static void show(string tag) => Debug.Log("ad shown by Heyzap");
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		internal static HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

		public static void cacheInterstitial(CBLocation location)
		{
			cached.Add(location);
			Debug.Log("Chartboost cached an ad");
		}

		public static void showInterstitial(CBLocation location)
		{
			cached.Remove(location);
			Debug.Log("ad shown by Chartboost");
		}
	}
}
