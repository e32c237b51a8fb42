/*
 * Keeps one ad controller alive across scenes, starts the Heyzap SDK, shows an interstitial from
 * Heyzap or Chartboost at random, and pre-caches Chartboost's default interstitial.
 */
using UnityEngine;

public class AdsControl : MonoBehaviour {
	
	public bool PaidVersion;
	
	private static AdsControl _instance;
	
	public static AdsControl Instance
	{
		get { return _instance; }
	}
	
	protected AdsControl() {}
	
	void Awake()
	{
		// Any extra copy destroys itself before it starts the SDK or replaces the static instance.
		if(FindObjectsOfType(typeof(AdsControl)).Length > 1)
		{
			Destroy(gameObject);
			return;
		}
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public void showAds()
	{
		// The integer Random.Range excludes its upper bound, so it returns 0 or 1 with equal odds.
		if(Random.Range(0, 2) == 0)
		{
			HZInterstitialAd.show(string.Empty);
		}
		else
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
	
	public void cacheAds()
	{
		if(!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
		{
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
}
