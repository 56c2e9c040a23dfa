using System;

using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;

public class adMobManager : MonoBehaviour {

    private bool hasShownOnce = false;
    [Tooltip("Assign the Android IDs here")]
    public string interAndroidIDPlay;
    [Tooltip("Assign the Android IDs here")]
    public string interAndroidIDGameFinish;
    [Tooltip("Assign the Android IDs here")]
    public string interAndroidIDGameExit;

    private static adMobManager _instance;
    public static adMobManager myAdmobInstance;

    private InterstitialAd interstitialPlay, interstitialExit, interstitialLevel;
    private bool adsAllowed = true;

    void Awake() {
        // Keeps a single manager: a second copy, for example one from reloading the scene, removes
        // its own GameObject.
        if(_instance != null && _instance != this) {
            Destroy(this.gameObject);
        }
        else {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start() {

        adsAllowed = true;
        //keep this object alive across scene loads
        DontDestroyOnLoad(gameObject);
        // The public instance is assigned in Start, not Awake, so callers that run before this
        // object's Start see null.
        myAdmobInstance = this;
        SetAdsOnOff();
        //request interstitial when app opens
        RequestInterstitial();
    }

    #region INTERSTITIALS
    //Request interstitial ad
    private void RequestInterstitial() {

        Debug.Log("Ads requested");

        SetAdsOnOff();

        // When ads are removed, no interstitials are created or loaded at all.
        if(adsAllowed) {
            //ad request for play lane
            RequestPlayInterstitial();

            //ad request for levels
            RequestLevelsInterstitial();

            //ad request for app exit
            RequestExitInterstitial();

        }

    }

    /// <summary>
    /// Each call builds a new ad object and subscribes its close handler to that object.
    /// </summary>
    private void RequestPlayInterstitial() {
        interstitialPlay = new InterstitialAd(interAndroidIDPlay);
        // Called when the ad is closed.
        interstitialPlay.OnAdClosed += HandleOnAdClosedPlay;

        ///// Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialPlay.LoadAd(request);
    }

    private void RequestExitInterstitial() {
        interstitialExit = new InterstitialAd(interAndroidIDGameExit);
        // Called when the ad is closed.
        interstitialExit.OnAdClosed += HandleOnAdClosedExit;

        ///// Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialExit.LoadAd(request);
    }

    private void RequestLevelsInterstitial() {

        //ad for game finish
        interstitialLevel = new InterstitialAd(interAndroidIDGameFinish);
        // Called when the ad is closed.
        interstitialLevel.OnAdClosed += HandleOnAdClosedLevels;

        ///// Create an empty ad request.
        AdRequest requestLevels = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialLevel.LoadAd(requestLevels);
    }

    public void ShowInterAdPlay() {

        //if user hasnt bought noAds as a special offer
        if(PlayerPrefs.GetInt("OfferspecialNoAds") != 1) {

            SetAdsOnOff();

            if(adsAllowed) {
                Debug.Log("Showed adMob interstitial play");

                // If this ad has not finished loading, nothing is shown on this call; it is
                // released and a new request is started so that a later call may find one ready.
                if(interstitialPlay.IsLoaded()) {
                    interstitialPlay.Show();
                }
                else {
                    interstitialPlay.Destroy();
                    RequestPlayInterstitial();

                }
            }
        }
    }

    public void ShowInterAdExit() {
        //if user hasnt bought noAds as a special offer
        if(PlayerPrefs.GetInt("OfferspecialNoAds") != 1) {
            SetAdsOnOff();
            if(adsAllowed) {

                Debug.Log("Showed adMob interstitial exit");

                if(interstitialExit.IsLoaded()) {
                    interstitialExit.Show();
                }
                else {
                    interstitialExit.Destroy();
                    RequestExitInterstitial();

                }
            }
        }
    }


    public void ShowInterAdLevelCompletion() {

        //if user hasnt bought noAds as a special offer
        if(PlayerPrefs.GetInt("OfferspecialNoAds") != 1) {

            SetAdsOnOff();

            if(adsAllowed) {
                Debug.Log("Showed adMob interstitial levelCompletion");

                if(interstitialLevel.IsLoaded()) {
                    interstitialLevel.Show();
                }
                else {
                    interstitialLevel.Destroy();
                    RequestLevelsInterstitial();
                }
            }
        }
    }

    private void OnApplicationQuit() {
        // The interstitials are only created when ads were allowed, so this check avoids calling
        // Destroy on fields that were never assigned.
        if(adsAllowed) {
            interstitialPlay.Destroy();
            interstitialExit.Destroy();
            interstitialLevel.Destroy();
        }
    }

    public void HandleOnAdClosedPlay(object sender, EventArgs args) {

        // The closed ad is released and replaced at once, so each moment always has one ad
        // preloaded for its next show.
        interstitialPlay.Destroy();
        RequestPlayInterstitial();
    }

    public void HandleOnAdClosedLevels(object sender, EventArgs args) {
        interstitialLevel.Destroy();
        RequestLevelsInterstitial();
    }

    public void HandleOnAdClosedExit(object sender, EventArgs args) {
        interstitialExit.Destroy();
        RequestExitInterstitial();
    }

    public void SetAdsOnOff() {
        // Ads stay on unless the "AdRemove12" preference is exactly 1, so a missing key (read as
        // 0) means ads are allowed.
        if(PlayerPrefs.GetInt("AdRemove12") == 1) {
            //Ads are off
            adsAllowed = false;
        }
        else {
            //Ads are on
            adsAllowed = true;
        }
    }

    #endregion
}
