using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the skippable Unity Ads video.
/// </summary>
public class UnityAdsExample : MonoBehaviour
{
	public string skipPlacementId = "video";

	public void ShowSkipAds()
	{
		if (Advertisement.IsReady(skipPlacementId))
		{
			Advertisement.Show(skipPlacementId);
		}
	}
}
