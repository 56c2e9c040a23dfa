// Stand-ins for the game's plug-ins, called members only: DOTween's tween component (no
// animation), the Google Play Games sign-in, the Google Mobile Ads, Unity Ads and Chartboost ad
// services (an ad loads at once, and a shown ad is recorded and closed by the player at once),
// Unity IAP (billing: the namespace only), Realistic Car Controller (a plain car moved by its
// Rigidbody's velocity) and the UGUI MiniMap's marker.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		/// <summary>"forward" or "backwards": the way the tween last played; null before it played.</summary>
		public string played;

		public void DORestart() { played = "forward"; }
		public void DORestart(bool fromHere) { played = "forward"; }
		public void DOPlayBackwards() { played = "backwards"; }
	}
}

namespace GooglePlayGames
{
	// Sign-in stand-in: the player itself is UnityEngine.Social's local user.
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate()
		{
			return instance;
		}

		// The stand-in's players have no picture to download.
		public string GetUserImageUrl()
		{
			return "";
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// Imported by MainMenu; nothing of it is called.
	public static class BasicApiNamespace
	{
	}
}

namespace UnityEngine.Purchasing
{
	// Billing stand-in: imported by MainMenu; nothing of it is called, nothing is ever bought.
	public static class PurchasingNamespace
	{
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		/// <summary>What happened to the ads: "load ID", "show ID", "destroy ID".</summary>
		public static readonly List<string> log = new List<string>();
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			log.Add("load " + adUnitId);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			log.Add("show " + adUnitId);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
			log.Add("destroy " + adUnitId);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		/// <summary>Placements shown.</summary>
		public static readonly List<string> shown = new List<string>();

		// A video loads at once here.
		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId)
		{
			shown.Add(placementId);
		}
	}
}

namespace ChartboostSDK
{
	public static class Chartboost
	{
		/// <summary>Locations whose interstitial was shown.</summary>
		public static readonly List<string> shown = new List<string>();
		static readonly HashSet<string> cached = new HashSet<string>();

		public static void cacheInterstitial(string location) { cached.Add(location); }
		public static bool hasInterstitial(string location) { return cached.Contains(location); }

		public static void showInterstitial(string location)
		{
			if (cached.Remove(location))
				shown.Add(location);
		}

		internal static void Reset()
		{
			shown.Clear();
			cached.Clear();
		}
	}
}

// Realistic Car Controller stand-ins.
public class RCC_CarControllerV3 : MonoBehaviour
{
	public float speed;
	public float distanceTravelled;
	public float boostInput;
	public float _gasInput;
	public float NoS;
	public AudioSource engineSound;

	void Awake()
	{
		engineSound = gameObject.AddComponent<AudioSource>();
	}

	// The car moves by its Rigidbody's velocity unless the body is kinematic.
	void Update()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		Vector3 velocity = body.isKinematic ? Vector3.zero : body.velocity;
		transform.position += velocity * Time.deltaTime;
		distanceTravelled += velocity.magnitude * Time.deltaTime;
		speed = velocity.magnitude * 3.6f;
	}

	// Applies the stored sound settings to the engine sound: off when "VSound" is 1.
	public void SoundSettingMenu()
	{
		engineSound.volume = PlayerPrefs.GetInt("VSound") == 1 ? 0 : 1;
	}
}

public class RCC_Camera : MonoBehaviour
{
}

public class RCC_CameraOrbit : MonoBehaviour
{
}

public class RCC_AICarController : MonoBehaviour
{
}

// UGUI MiniMap stand-in: the component is the object's marker on the minimap.
public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem(bool immediate)
	{
		Destroy(this);
	}
}
