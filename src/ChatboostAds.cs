using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Chartboost interstitials: one is cached ahead, and showing uses it and caches the next one.
/// </summary>
public class ChatboostAds : MonoBehaviour
{
	public string location = "Default";

	public void RequestAds()
	{
		Chartboost.cacheInterstitial(location);
	}

	public void showAds()
	{
		// As with the AdMob interstitials, nothing shows until an ad is cached; a shown ad is
		// used up, so the next one is cached at once, and without one the call caches it.
		if (Chartboost.hasInterstitial(location))
		{
			Chartboost.showInterstitial(location);
			Chartboost.cacheInterstitial(location);
		}
		else
		{
			Chartboost.cacheInterstitial(location);
		}
	}
}
