/*
 * Runs the main-menu scene. Awake seeds default preferences on first run and applies stored sound
 * settings. Start signs in through Google Play Games and fills the name labels and profile
 * picture, and Update handles the back key and refreshes labels and purchase prompts every frame.
 * Button handlers move between the home, car selection, mode and level pages by toggling panels
 * and playing DOTween animations forward or backward, and most of them also set HomeMode. Coins,
 * owned vehicles, settings and purchase flags are kept in PlayerPrefs and read back on each use.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;

using UnityEngine.Purchasing;

public class MainMenu : MonoBehaviour
{

	/// <summary>
	/// LevelSelect reads Arrivial and FreeMode to decide what a level button does; the page
	/// handlers here set MainMenu, CarSelection and ModeSelection.
	/// </summary>
	public enum MenuMode
	{
		MainMenu,
		CarSelection,
		LevelSelection,
		Arrivial,
		Checkpoint,
		Parking,
		ModeSelection,
		FreeMode

	}
	public MenuMode HomeMode;
	public GameObject ExitMenuObj, CashStoreObj, SettingMenuObj, MainMenuObj, SelectionMenuObj, ModeMenuObj, LevelPageObj, InfomenuObj;

	public DOTweenAnimation[] homeAnim, carSelAnim, modeSelAnim, levelAnim, cashStoreAnim, settingdAnim;
	public DOTweenAnimation exitAnim, infoMenuAnim;

	public GameObject MusicON;
	public GameObject MusicOFF;
	public GameObject vehicleON;
	public GameObject vehicleOFF;
	public GameObject VibrationON;
	public GameObject VibrationOFF;
	public GameObject wheelSteerOFF;
	public GameObject wheelSteerON;
	public GameObject ArrowSteerOFF;
	public GameObject ArrowSteerON;
	public GameObject colorListObj;
	public AudioSource musicSource;
	public Text HomeusernameTxt;
	public Text GaragusernameTxt;
	public Image profileIMG;
	public Image profileIMG2;
	public Sprite profileSP;


	Sprite image;
	public string UserName;

	public static bool isFirstTime;

	public int StartingScore = 200;

	public Text levelnotxt;
	public GameObject homemenuObj;
	public UnityAdsExample unityadsObj;

	public GameObject spacialofferBtn, spacialofferMenu, spacialofferSuccess, successCoinPromptObj, UnlockAll, successPromptUnlockObj;

	public ChatboostAds chartboostObj;

	void Awake()
	{
		// FirstRun is set to 3 as a marker, so this seeding runs only while the stored value
		// differs from 3. It unlocks the first level of each mode, grants 200 coins, and turns
		// music, vehicle sound and vibration on, since 0 means on for those flags.
		if (PlayerPrefs.GetInt("FirstRun") != 3)
		{
			PlayerPrefs.SetInt("FirstRun", 3);
			PlayerPrefs.SetInt("ArrivalLevelNum", 1);
			PlayerPrefs.SetInt("CkPointLevelNum", 1);
			PlayerPrefs.SetInt("ParkingLevelNum", 1);
			PlayerPrefs.SetInt("controll", 1);
			PlayerPrefs.SetInt("pauseback", 0);
			PlayerPrefs.SetInt("Car0", 3);
			PlayerPrefs.SetInt("Tcoins", 200);
			PlayerPrefs.SetInt("GMusic", 0);
			PlayerPrefs.SetInt("VSound", 0);
			PlayerPrefs.SetInt("vibration", 0);
			PlayerPrefs.SetInt("Quality", 2);
			Debug.Log("First Enter" + PlayerPrefs.GetInt("ArrivalLevelNum"));

		}

		// The listener is unpaused on every load and its volume follows GMusic, where 1 means
		// muted; only the OFF icons are switched here, so the ON icons stay as set in the scene.
		AudioListener.pause = false;
		if (PlayerPrefs.GetInt("GMusic") == 1)
		{
			musicSource.Stop();
			MusicON.SetActive(false);
			MusicOFF.SetActive(true);
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}

		if (PlayerPrefs.GetInt("VSound") == 1)
		{
			vehicleON.SetActive(false);
			vehicleOFF.SetActive(true);
		}

		// Does nothing unless the local user is already authenticated.
		StartCoroutine(downloadImg());
	}

	void Start()
	{
		// chartboostObj is used right after the lookup, so a ChatboostAds object must exist in the
		// loaded scene.
		chartboostObj = FindObjectOfType<ChatboostAds>();
		chartboostObj.RequestAds();

		// Returning with pauseback set and the static flag raised reopens the level page directly;
		// the flag is cleared just below, so only the first Start after it was raised does this.
		if (PlayerPrefs.GetInt("pauseback") == 1 && LevelManager.isFromPlayMenu)
		{
			ModetoLevelMenu();
		}
		else
		{
			homemenuObj.SetActive(true);
			PlayerPrefs.SetInt("pauseback", 0);

		}
		LevelManager.isFromPlayMenu = false;

		unityadsObj = FindObjectOfType<UnityAdsExample>();

		PlayGamesPlatform.Activate();
		// Authentication finishes asynchronously. On success the user's name is stored under
		// "name" and the avatar is fetched; on failure the guest text is stored.
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				HomeusernameTxt.text = Social.localUser.userName;
				GaragusernameTxt.text = Social.localUser.userName;
				PlayerPrefs.SetString("name", HomeusernameTxt.text);
				UserName = PlayerPrefs.GetString("name");
				StartCoroutine(downloadImg());
			}
			else
			{
				PlayerPrefs.SetString("name", "Welcome Guest");
			}
		});

		if (PlayerPrefs.GetString("name") == string.Empty)
		{
			// Stored too, as Update copies the stored name to the labels each frame.
			PlayerPrefs.SetString("name", "Welcome Guest");
			HomeusernameTxt.text = "Welcome Guest";
			GaragusernameTxt.text = "Welcome Guest";
			UserName = "Welcome Guest";
		}
		else
		{
			HomeusernameTxt.text = PlayerPrefs.GetString("name");
			GaragusernameTxt.text = PlayerPrefs.GetString("name");
			UserName = PlayerPrefs.GetString("name");
		}



		StartCoroutine(downloadImg());

		// Values 1 and 2 both mean bought: 1 is a purchase whose success prompt is still pending,
		// and 2 is one the player has confirmed through the matching Ok handler.
		if (PlayerPrefs.GetInt("UnlockAll") == 1 || PlayerPrefs.GetInt("UnlockAll") == 2)
		{
			UnlockAll.SetActive(false);
		}
		if (PlayerPrefs.GetInt("Spacial") == 1 || PlayerPrefs.GetInt("Spacial") == 2)
		{

			spacialofferBtn.SetActive(false);
			spacialofferMenu.SetActive(false);
		}



	}

	private void OnApplicationQuit()
	{
		// Clears pauseback so the next launch opens on the home page rather than the level page.
		PlayerPrefs.SetInt("pauseback", 0);
	}


	/// <summary>
	/// Fetches the signed-in player's picture into a 1×1 texture, which LoadImageIntoTexture
	/// resizes. It wraps the texture in a sprite pivoted at its centre and shows it on both profile
	/// images. A user who is not signed in gets nothing here.
	/// </summary>
	IEnumerator downloadImg()
	{

		if (Social.localUser.authenticated)
		{
			Texture2D texture = new Texture2D(1, 1);
			WWW www = new WWW(PlayGamesPlatform.Activate().GetUserImageUrl());
			yield return www;
			// Authentication is checked again after the wait, since it may have changed while the
			// request was in flight.
			if (string.IsNullOrEmpty(www.error) && Social.localUser.authenticated)
			{
				Debug.Log("Downloading12345...");
				www.LoadImageIntoTexture(texture);
			}
			else
			{
				Debug.Log("Downloading5555555...");
				texture = null;
			}
			www.Dispose();


			if (texture != null)
			{
				image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}


			// A failed download leaves no texture, so no new sprite is made and the fallback
			// sprite shows unless an earlier download's picture is kept.
			if (image != null && Social.localUser.authenticated)
			{
				profileIMG.sprite = image;
				profileIMG2.sprite = image;
			}
			else
			{
				profileIMG.sprite = profileSP;
				profileIMG2.sprite = profileSP;
			}


		}
	}
	void Update()
	{
		// Escape, which is also the Android back button, closes the first open panel in this
		// order, stepping back one page; with none open it toggles the exit dialog.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (InfomenuObj.activeSelf)
			{
				InfoMenu();
			}
			else if (CashStoreObj.activeSelf)
			{
				CashStoreHide();
			}
			else if (SettingMenuObj.activeSelf)
			{
				SettingMenu();
			}
			else if (SelectionMenuObj.activeSelf)
			{
				SeltoHomeMenu();
			}
			else if (ModeMenuObj.activeSelf)
			{
				ModetoSelMenu();
			}
			else if (LevelPageObj.activeSelf)
			{
				LeveltoModeMenu();
			}
			else
			{

				ExitMenu();
			}
		}
		// While nobody is signed in, the avatar is reset to the fallback sprite every frame.
		if (!Social.localUser.authenticated)
		{
			UserName = "Welcome Guest";
			profileIMG.sprite = profileSP;
			profileIMG2.sprite = profileSP;
		}
		// These run every frame, so the stored name, the guest text from Start until sign-in
		// ends, always overwrites the labels.
		HomeusernameTxt.text = PlayerPrefs.GetString("name");
		GaragusernameTxt.text = PlayerPrefs.GetString("name");

		// ArrivalLevelID is zero-based while the label is one-based with two digits, so id 4 shows
		// "Level 05" and id 9 shows "Level 10".
		if (PlayerPrefs.GetInt("ArrivalLevelID") < 9)
		{
			levelnotxt.text = "Level 0" + (PlayerPrefs.GetInt("ArrivalLevelID") + 1);
		}
		else
		{
			levelnotxt.text = "Level " + (PlayerPrefs.GetInt("ArrivalLevelID") + 1);
		}

		// These prompts reappear every frame while the flag is 1; the matching Ok handler moves it
		// to 2, which stops them.
		if (PlayerPrefs.GetInt("UnlockAll") == 1)
		{
			UnlockAll.SetActive(false);
			successPromptUnlockObj.SetActive(true);
		}

		if (PlayerPrefs.GetInt("Spacial") == 1)
		{

			spacialofferBtn.SetActive(false);
			spacialofferMenu.SetActive(false);
			spacialofferSuccess.SetActive(true);
		}
		// isPurchased follows the same pattern of 1 then 2, through OkPromptBuy.
		if (PlayerPrefs.GetInt("isPurchased") == 1)
		{

			successCoinPromptObj.SetActive(true);
		}

	}
	public void OkPromptUnlock()
	{

		PlayerPrefs.SetInt("UnlockAll", 2);
		successPromptUnlockObj.SetActive(false);
	}

	public void OkPromptOffer()
	{
		PlayerPrefs.SetInt("Spacial", 2);
		spacialofferSuccess.SetActive(false);
	}
	public void OkPromptBuy()
	{
		PlayerPrefs.SetInt("isPurchased", 2);
		successCoinPromptObj.SetActive(false);
	}
	public void LoadLevel(int index)
	{

		SceneManager.LoadScene(index);


	}


	public void ExitMenu()
	{

		if (ExitMenuObj != null)
		{
			if (ExitMenuObj.activeSelf == false)
			{

				// Opening the exit dialog shows a skippable ad unless RemoveAds is 1; closing it
				// shows none.
				if (PlayerPrefs.GetInt("RemoveAds") != 1)
				{
					unityadsObj.ShowSkipAds();
				}
				ExitMenuObj.SetActive(true);
				exitAnim.DORestart();
				MainMenuObj.SetActive(false);
			}
			else
			{
				ExitMenuObj.SetActive(false);
				exitAnim.DOPlayBackwards();
				MainMenuObj.SetActive(true);
			}

		}
		SoundController.Static.PlayButtonClickSound();
	}
	public void cancelMenu()
	{

		if (ExitMenuObj != null)
		{

			ExitMenuObj.SetActive(false);
			exitAnim.DOPlayBackwards();
			MainMenuObj.SetActive(true);
		}
		SoundController.Static.playBackSound();
	}

	public void CashStoreShow()
	{
		CashStoreObj.SetActive(true);
		cashStoreAnim[0].DORestart();
		SoundController.Static.PlayButtonClickSound();
	}
	public void CashStoreHide()
	{
		// Every store tween is reversed, though CashStoreShow replays only index 0.
		for (int i = 0; i < cashStoreAnim.Length; i++)
		{
			cashStoreAnim[i].DOPlayBackwards();
		}
		CashStoreObj.SetActive(false);
		SoundController.Static.playBackSound();
	}

	public void SettingMenu()
	{

		if (SettingMenuObj != null)
		{
			if (SettingMenuObj.activeSelf)
			{
				SettingMenuObj.SetActive(false);
				for (int i = 0; i < settingdAnim.Length; i++)
				{
					settingdAnim[i].DOPlayBackwards();
				}

			}
			else
			{
				SettingMenuObj.SetActive(true);
				// Showing needs at least two settings tweens; hiding reverses all of them.
				settingdAnim[0].DORestart();
				settingdAnim[1].DORestart();
			}

		}
		SoundController.Static.PlayButtonClickSound();
	}


	public void CustomizationMenu()
	{

		if (colorListObj != null)
		{
			if (colorListObj.activeSelf)
			{
				colorListObj.SetActive(false);


			}
			else
			{
				colorListObj.SetActive(true);

			}

		}
		SoundController.Static.PlayButtonClickSound();
	}

	public void HometoSelMenu()
	{

		// Home tweens run backwards and car-selection tweens restart, then an interstitial from
		// adMobManager is shown unless RemoveAds is 1.
		for (int i = 0; i < homeAnim.Length; i++)
		{
			homeAnim[i].DOPlayBackwards();
		}


		MainMenuObj.SetActive(false);
		SelectionMenuObj.SetActive(true);
		for (int i = 0; i < carSelAnim.Length; i++)
		{
			carSelAnim[i].DORestart();
		}
		HomeMode = MenuMode.CarSelection;


		SoundController.Static.PlayButtonClickSound();

		if (PlayerPrefs.GetInt("RemoveAds") != 1)
		{
			adMobManager.myAdmobInstance.ShowInterAdPlay();
		}


	}
	public void SeltoHomeMenu()
	{
		for (int i = 0; i < carSelAnim.Length; i++)
		{
			carSelAnim[i].DOPlayBackwards();
		}

		SelectionMenuObj.SetActive(false);
		MainMenuObj.SetActive(true);
		HomeMode = MenuMode.MainMenu;

		for (int i = 0; i < homeAnim.Length; i++)
		{
			homeAnim[i].DORestart();
		}

		SoundController.Static.playBackSound();
	}

	public void SeltoModeMenu()
	{
		for (int i = 0; i < carSelAnim.Length; i++)
		{
			carSelAnim[i].DOPlayBackwards();
		}

		SelectionMenuObj.SetActive(false);
		ModeMenuObj.SetActive(true);
		modeSelAnim[0].DORestart();
		HomeMode = MenuMode.ModeSelection;

		SoundController.Static.PlayButtonClickSound();
	}

	/// <summary>
	/// HomeMode is left unchanged here, so it keeps whatever mode LevelSelect.ModeSelection set
	/// before calling this.
	/// </summary>
	public void ModetoLevelMenu()
	{
		for (int i = 0; i < modeSelAnim.Length; i++)
		{
			modeSelAnim[i].DOPlayBackwards();
		}

		ModeMenuObj.SetActive(false);
		LevelPageObj.SetActive(true);
		levelAnim[0].DORestart();
		SoundController.Static.PlayButtonClickSound();
	}

	public void LeveltoModeMenu()
	{
		for (int i = 0; i < levelAnim.Length; i++)
		{
			levelAnim[i].DOPlayBackwards();
		}

		ModeMenuObj.SetActive(true);
		LevelPageObj.SetActive(false);
		modeSelAnim[0].DORestart();
		HomeMode = MenuMode.ModeSelection;
		chartboostObj.showAds();
		SoundController.Static.PlayButtonClickSound();
	}

	public void ModetoSelMenu()
	{
		for (int i = 0; i < modeSelAnim.Length; i++)
		{
			modeSelAnim[i].DOPlayBackwards();
		}

		ModeMenuObj.SetActive(false);
		SelectionMenuObj.SetActive(true);
		for (int i = 0; i < carSelAnim.Length; i++)
		{
			carSelAnim[i].DORestart();
		}
		SoundController.Static.playBackSound();
		HomeMode = MenuMode.CarSelection;
	}

	/// <summary>
	/// Index 0 is always selectable. Indices 1 and 2 cost 40000 and 80000 coins the first time,
	/// tracked by BusBuy and TruckBuy, and open the cash store when coins fall short. For example,
	/// with 50000 coins and BusBuy 0, choosing 1 selects it, sets BusBuy to 1 and leaves 10000, and
	/// choosing 2 then opens the store. Any other index does nothing.
	/// </summary>
	public void VehicleSel(int index)
	{

		SoundController.Static.playBackSound();
		if (index == 0)
		{
			PlayerPrefs.SetInt("CarID", index);

		}
		else if (index == 1 && PlayerPrefs.GetInt("Tcoins") >= 40000 && PlayerPrefs.GetInt("BusBuy") == 0)
		{
			PlayerPrefs.SetInt("CarID", index);
			PlayerPrefs.SetInt("BusBuy", 1);
			PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") - 40000);
		}
		else if (index == 1 && PlayerPrefs.GetInt("Tcoins") < 40000 && PlayerPrefs.GetInt("BusBuy") == 0)
		{
			CashStoreShow();

		}
		else if (index == 1 && PlayerPrefs.GetInt("BusBuy") == 1)
		{
			PlayerPrefs.SetInt("CarID", index);
		}
		else if (index == 2 && PlayerPrefs.GetInt("Tcoins") >= 80000 && PlayerPrefs.GetInt("TruckBuy") == 0)
		{
			PlayerPrefs.SetInt("CarID", index);
			PlayerPrefs.SetInt("TruckBuy", 1);
			PlayerPrefs.SetInt("Tcoins", PlayerPrefs.GetInt("Tcoins") - 80000);
		}
		else if (index == 2 && PlayerPrefs.GetInt("Tcoins") < 80000 && PlayerPrefs.GetInt("TruckBuy") == 0)
		{
			CashStoreShow();

		}
		else if (index == 2 && PlayerPrefs.GetInt("TruckBuy") == 1)
		{
			PlayerPrefs.SetInt("CarID", index);
		}
	}

	/// <summary>
	/// Setting AudioListener.volume to 0 silences every source, not only the music; GMusic lets
	/// Awake restore this state on the next load.
	/// </summary>
	public void gameSoundToOFF()
	{
		MusicON.SetActive(false);
		MusicOFF.SetActive(true);
		PlayerPrefs.SetInt("GMusic", 1);
		SoundController.Static.PlayButtonClickSound();
		musicSource.Stop();

		AudioListener.volume = 0;
	}
	public void gameSoundToON()
	{
		MusicON.SetActive(true);
		MusicOFF.SetActive(false);
		PlayerPrefs.SetInt("GMusic", 0);
		SoundController.Static.PlayButtonClickSound();
		musicSource.Play();

		AudioListener.volume = 1;
	}
	/// <summary>
	/// Only VSound and the icons change; no audio is touched here.
	/// </summary>
	public void vehicleSoundToOFF()
	{
		vehicleON.SetActive(false);
		vehicleOFF.SetActive(true);
		PlayerPrefs.SetInt("VSound", 1);
		SoundController.Static.PlayButtonClickSound();
	}
	public void vehicleSoundToON()
	{
		vehicleON.SetActive(true);
		vehicleOFF.SetActive(false);
		PlayerPrefs.SetInt("VSound", 0);
		SoundController.Static.PlayButtonClickSound();
	}

	public void VibrationToOFF()
	{
		VibrationON.SetActive(false);
		VibrationOFF.SetActive(true);
		PlayerPrefs.SetInt("vibration", 1);
		SoundController.Static.PlayButtonClickSound();
	}
	public void VibrationToON()
	{
		VibrationON.SetActive(true);
		VibrationOFF.SetActive(false);
		PlayerPrefs.SetInt("vibration", 0);
		SoundController.Static.PlayButtonClickSound();
	}
	/// <summary>
	/// controll flips between 1 and 2 and swaps the wheel and arrow icon pairs; any other stored
	/// value changes nothing but still plays the click.
	/// </summary>
	public void ControllMenu()
	{
		if (PlayerPrefs.GetInt("controll") == 1)
		{
			PlayerPrefs.SetInt("controll", 2);
			wheelSteerOFF.SetActive(false);
			ArrowSteerOFF.SetActive(true);
			wheelSteerON.SetActive(true);
			ArrowSteerON.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("controll") == 2)
		{
			PlayerPrefs.SetInt("controll", 1);
			wheelSteerOFF.SetActive(true);
			ArrowSteerOFF.SetActive(false);
			wheelSteerON.SetActive(false);
			ArrowSteerON.SetActive(true);
		}
		SoundController.Static.PlayButtonClickSound();
	}

	public void quietgame()
	{
		SoundController.Static.playBackSound();
		Application.Quit();
	}

	/// <summary>
	/// Opens or closes the info panel and, unlike the other toggles, plays no sound.
	/// </summary>
	public void InfoMenu()
	{

		if (InfomenuObj.activeSelf)
		{
			InfomenuObj.SetActive(false);
			infoMenuAnim.DOPlayBackwards();
		}
		else
		{
			InfomenuObj.SetActive(true);
			infoMenuAnim.DORestart();
		}
	}


	/// <summary>
	/// A signed-in player sees the achievements screen. Otherwise a sign-in is attempted, and on
	/// success the name and avatar are refreshed without opening that screen.
	/// </summary>
	public void showMyAchievement()
	{


		if (Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			// A failed sign-in changes nothing, so the guest text stored at Start stays.
			Social.localUser.Authenticate((bool success) =>
			{
				if (success)
				{
					HomeusernameTxt.text = Social.localUser.userName;
					GaragusernameTxt.text = Social.localUser.userName;
					PlayerPrefs.SetString("name", Social.localUser.userName);
					UserName = PlayerPrefs.GetString("name");
					StartCoroutine(downloadImg());
				}
			});
		}
	}

	public void showPrivacyMenu()
	{
		Application.OpenURL("http://privacy.example/privacy-policy.html");
	}

	public void MoreApp()
	{
		SoundController.Static.playBackSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void GameAds1()
	{
		SoundController.Static.playBackSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game_one");
	}
	public void GameAds2()
	{
		SoundController.Static.playBackSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game_two");
	}
}
