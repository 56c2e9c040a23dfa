using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Chartboost interstitials: one is cached ahead, and showing uses it or caches the next one.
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
		// As with the AdMob interstitials, nothing shows until an ad is cached; the call then
		// caches one for a later show.
		if (Chartboost.hasInterstitial(location))
		{
			Chartboost.showInterstitial(location);
		}
		else
		{
			Chartboost.cacheInterstitial(location);
		}
	}
}
