/*
 * Tests the Home scene's MainMenu. Each test starts the game with Player.Launch, passing null for
 * a guest or a name for a signed-in player, and drives it with Do commands: Type.Method button
 * calls with an optional argument, key presses and waits. It then reads back panels, texts and
 * stored PlayerPrefs values. A plain Launch is used as a fresh start, while keepPrefs: true
 * relaunches with the stored values kept, which shows whether the home restores them. The ad,
 * Social and Application classes expose logs (shown, log, reported, openedURLs, achievementsShown)
 * that the asserts read instead of real screens.
 */
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class HomeTests : GameTest
{
	[Fact]
	public void FirstLaunchWritesDefaultsOnceAndShowsTheGuest()
	{
		// A null name launches as a guest, so the home greeting falls back to the welcome text
		// checked below.
		Player.Launch(null);
		Assert.Equal(200, Prefs("Tcoins"));
		foreach (string key in new[] { "ArrivalLevelNum", "CkPointLevelNum", "ParkingLevelNum", "controll" })
			Assert.Equal(1, Prefs(key));
		foreach (string key in new[] { "GMusic", "VSound", "vibration" })
			Assert.Equal(0, Prefs(key));
		Assert.Equal(3, Prefs("Car0"));
		Assert.Equal("Welcome Guest", Find<MainMenu>().HomeusernameTxt.text);

		// ControllMenu moves the steering mode from 1 to 2 and vehicleSoundToOFF stores VSound as
		// 1. The relaunch checks that both survive and that Tcoins is still 200, neither re-seeded
		// nor added to.
		Do("MainMenu.ControllMenu", "MainMenu.vehicleSoundToOFF");
		Player.Launch(null, keepPrefs: true);
		Assert.Equal(2, Prefs("controll"));
		Assert.Equal(1, Prefs("VSound"));
		Assert.Equal(200, Prefs("Tcoins"));
	}

	[Fact]
	public void MenusOpenAndCloseAndEscapeGoesBack()
	{
		Player.Launch(null);
		MainMenu menu = Find<MainMenu>();
		// HometoSelMenu swaps the home panel for car selection, playing the first home animation
		// backwards and the first car selection animation forward.
		Do("MainMenu.HometoSelMenu");
		Assert.True(menu.SelectionMenuObj.activeSelf);
		Assert.False(menu.MainMenuObj.activeSelf);
		Assert.Equal("backwards", menu.homeAnim[0].played);
		Assert.Equal("forward", menu.carSelAnim[0].played);
		Do("CarSelect.SelectCar", "CarSelect.ModeSelection Arrival");
		Assert.True(menu.LevelPageObj.activeSelf);
		Assert.False(menu.ModeMenuObj.activeSelf);

		// Escape steps back one panel at a time: level page, mode menu, car selection, main menu
		// (HomeMode back to MainMenu). Only from the main menu does it open the exit prompt, which
		// cancelMenu closes.
		Do("key Escape");
		Assert.True(menu.ModeMenuObj.activeSelf);
		Assert.False(menu.LevelPageObj.activeSelf);
		Do("key Escape");
		Assert.True(menu.SelectionMenuObj.activeSelf);
		Do("key Escape");
		Assert.True(menu.MainMenuObj.activeSelf);
		Assert.Equal(MainMenu.MenuMode.MainMenu, menu.HomeMode);
		Do("key Escape");
		Assert.True(menu.ExitMenuObj.activeSelf);
		Do("MainMenu.cancelMenu");
		Assert.False(menu.ExitMenuObj.activeSelf);
		Assert.True(menu.MainMenuObj.activeSelf);

		// These three buttons toggle, so a second press of the same button hides the panel the
		// first press showed. The cash store has separate show and hide calls instead.
		foreach (var (button, panel) in new[] { ("SettingMenu", menu.SettingMenuObj), ("InfoMenu", menu.InfomenuObj), ("CustomizationMenu", menu.colorListObj) })
		{
			Do("MainMenu." + button);
			Assert.True(panel.activeSelf);
			Do("MainMenu." + button);
			Assert.False(panel.activeSelf);
		}
		Do("MainMenu.CashStoreShow");
		Assert.True(menu.CashStoreObj.activeSelf);
		Do("MainMenu.CashStoreHide");
		Assert.False(menu.CashStoreObj.activeSelf);
	}

	[Fact]
	public void SoundSettingsAreStoredAndShownAtTheNextHome()
	{
		Player.Launch(null);
		MainMenu menu = Find<MainMenu>();
		// Music plays on a fresh launch because GMusic starts at 0. In these prefs 0 means on and
		// 1 means off.
		Assert.True(menu.musicSource.isPlaying);
		Do("MainMenu.gameSoundToOFF", "MainMenu.vehicleSoundToOFF", "MainMenu.VibrationToOFF");
		Assert.False(menu.musicSource.isPlaying);
		// With game and vehicle sound both off, the global listener volume is 0. Turning both back
		// on below restores 1.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Prefs("GMusic"));
		Assert.Equal(1, Prefs("VSound"));
		Assert.Equal(1, Prefs("vibration"));
		Assert.True(menu.VibrationOFF.activeSelf);

		// After the relaunch, the home reads the stored flags to pick which ON/OFF icons show and
		// whether music starts.
		Player.Launch(null, keepPrefs: true);
		menu = Find<MainMenu>();
		Assert.True(menu.MusicOFF.activeSelf);
		Assert.False(menu.MusicON.activeSelf);
		Assert.True(menu.vehicleOFF.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(menu.musicSource.isPlaying);
		Do("MainMenu.gameSoundToON", "MainMenu.vehicleSoundToON");
		Assert.True(menu.musicSource.isPlaying);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, Prefs("VSound"));
	}

	[Fact]
	public void SteeringSwitchesBetweenTheTwoModes()
	{
		Player.Launch(null);
		MainMenu menu = Find<MainMenu>();
		// Each press alternates controll between 1 and 2. The four icons show as opposite pairs:
		// mode 2 lights wheelSteerON with ArrowSteerOFF, and mode 1 the reverse.
		Do("MainMenu.ControllMenu");
		Assert.Equal(2, Prefs("controll"));
		Assert.True(menu.wheelSteerON.activeSelf && menu.ArrowSteerOFF.activeSelf);
		Assert.False(menu.wheelSteerOFF.activeSelf || menu.ArrowSteerON.activeSelf);
		Do("MainMenu.ControllMenu");
		Assert.Equal(1, Prefs("controll"));
		Assert.True(menu.wheelSteerOFF.activeSelf && menu.ArrowSteerON.activeSelf);
		Assert.False(menu.wheelSteerON.activeSelf || menu.ArrowSteerOFF.activeSelf);
	}

	[Fact]
	public void VehiclesAreChargedOnceAndTheCashStoreOpensWhenShort()
	{
		Player.Launch(null);
		MainMenu menu = Find<MainMenu>();
		// The starting 200 coins cannot cover vehicle 1, so the press opens the cash store and
		// changes neither the purchase flag nor the selected car.
		Do("MainMenu.VehicleSel 1");
		Assert.True(menu.CashStoreObj.activeSelf);
		Assert.Equal(0, Prefs("BusBuy"));
		Assert.Equal(0, Prefs("CarID"));

		// Coins bought in the cash store; the purchase code is not part of the game's scripts.
		PlayerPrefs.SetInt("Tcoins", 120000);
		// Two presses per vehicle, yet the coins drop once. 120000 falling to 80000 means vehicle
		// 1 (BusBuy) costs 40000, and vehicle 2 (TruckBuy) then takes the remaining 80000 down to
		// 0 without the store opening.
		Do("MainMenu.CashStoreHide", "MainMenu.VehicleSel 1", "MainMenu.VehicleSel 1");
		Assert.Equal(1, Prefs("CarID"));
		Assert.Equal(1, Prefs("BusBuy"));
		Assert.Equal(80000, Prefs("Tcoins"));
		Do("MainMenu.VehicleSel 2", "MainMenu.VehicleSel 2");
		Assert.Equal(2, Prefs("CarID"));
		Assert.Equal(1, Prefs("TruckBuy"));
		Assert.Equal(0, Prefs("Tcoins"));
		Assert.False(menu.CashStoreObj.activeSelf);
		// Vehicle 0 is selected at once even with 0 coins left.
		Do("MainMenu.VehicleSel 0");
		Assert.Equal(0, Prefs("CarID"));
	}

	[Fact]
	public void SignedInPlayerShowsNameAndPictureAndGuestsAreAskedToSignIn()
	{
		Player.Launch("Alice");
		// The wait gives the loaded profile picture time to replace the default profileSP sprite.
		Do("wait 0.1");
		MainMenu menu = Find<MainMenu>();
		Assert.Equal("Alice", menu.HomeusernameTxt.text);
		Assert.Equal("Alice", menu.GaragusernameTxt.text);
		Assert.NotNull(menu.profileIMG.sprite);
		Assert.NotSame(menu.profileSP, menu.profileIMG.sprite);
		Do("MainMenu.showMyAchievement");
		Assert.Equal(1, Social.achievementsShown);

		Player.Launch(null);
		menu = Find<MainMenu>();
		Assert.Equal("Welcome Guest", menu.HomeusernameTxt.text);
		Assert.Same(menu.profileSP, menu.profileIMG.sprite);
		// A name that becomes available after launching as a guest is picked up by
		// showMyAchievement. It writes the name to the home text instead of opening the
		// achievements view, so the count stays 0.
		EngineHost.PlayerName = "Bob";
		Do("MainMenu.showMyAchievement");
		Assert.Equal("Bob", menu.HomeusernameTxt.text);
		Assert.Equal(0, Social.achievementsShown);
	}

	[Fact]
	public void PurchasePromptsShowUntilOk()
	{
		Player.Launch(null);
		MainMenu menu = Find<MainMenu>();
		// The store's purchase code, not part of the game's scripts, sets these flags to 1.
		foreach (string flag in new[] { "UnlockAll", "Spacial", "isPurchased" })
			PlayerPrefs.SetInt(flag, 1);
		// Within 0.1 s the menu sees each flag at 1, shows its success prompt and hides the
		// matching buy button or offer.
		Do("wait 0.1");
		Assert.True(menu.successPromptUnlockObj.activeSelf && menu.spacialofferSuccess.activeSelf && menu.successCoinPromptObj.activeSelf);
		Assert.False(menu.UnlockAll.activeSelf || menu.spacialofferBtn.activeSelf || menu.spacialofferMenu.activeSelf);

		// Each OK moves its flag from 1 to 2. Value 2 keeps the prompt hidden, and after a
		// relaunch still keeps the unlock and offer buttons away.
		Do("MainMenu.OkPromptUnlock", "MainMenu.OkPromptOffer", "MainMenu.OkPromptBuy", "wait 0.1");
		foreach (string flag in new[] { "UnlockAll", "Spacial", "isPurchased" })
			Assert.Equal(2, Prefs(flag));
		Assert.False(menu.successPromptUnlockObj.activeSelf || menu.spacialofferSuccess.activeSelf || menu.successCoinPromptObj.activeSelf);
		Player.Launch(null, keepPrefs: true);
		Assert.False(Find<MainMenu>().UnlockAll.activeSelf || Find<MainMenu>().spacialofferBtn.activeSelf);
	}

	[Fact]
	public void LevelLabelShowsTheChosenLevel()
	{
		Player.Launch(null);
		// The counter is stored before a relaunch so the level page is built with levels up to 20
		// open. LoadLevel takes a zero-based index and the label shows it plus one, padded to two
		// digits: 8 gives Level 09 and 9 gives Level 10.
		PlayerPrefs.SetInt("ArrivalLevelNum", 20);
		Player.Launch(null, keepPrefs: true);
		Do("LevelSelect.LoadLevel 8");
		Assert.Equal("Level 09", Find<MainMenu>().levelnotxt.text);
		Do("LevelSelect.LoadLevel 9");
		Assert.Equal("Level 10", Find<MainMenu>().levelnotxt.text);
	}

	[Fact]
	public void LinksOpenTheirAddressesAndQuitEndsTheGame()
	{
		Player.Launch(null);
		Do("MainMenu.showPrivacyMenu", "MainMenu.MoreApp", "MainMenu.GameAds1", "MainMenu.GameAds2");
		// The four buttons must open four different http addresses.
		Assert.Equal(4, Application.openedURLs.Distinct().Count());
		Assert.All(Application.openedURLs, url => Assert.StartsWith("http", url));
		Do("MainMenu.quietgame");
		Assert.True(EngineHost.HasQuit);
	}

	[Fact]
	public void BackFromALevelOpensTheLevelPage()
	{
		Player.Launch(null);
		// Play(1) loads arrival level 1. Pausing and going home must land on the level page rather
		// than the home menu.
		Play(1);
		Do("LevelManager.PauseMenu1", "LevelManager.PausetoHome");
		Assert.Equal("Home", Scene());
		MainMenu menu = Find<MainMenu>();
		Assert.True(menu.LevelPageObj.activeSelf);
		Assert.False(menu.homemenuObj.activeSelf);
	}

	[Fact]
	public void HomeShowsItsAdsUnlessRemoved()
	{
		Player.Launch(null);
		// Escape on the home shows one Unity Ads video along with the exit prompt. Entering car
		// selection shows the AdMob play interstitial. The two mode selection and Escape rounds
		// leave two Chartboost ads.
		Do("key Escape");
		Assert.Equal(new[] { "video" }, Advertisement.shown);
		Do("MainMenu.cancelMenu", "MainMenu.HometoSelMenu");
		Assert.Contains("show play-interstitial", InterstitialAd.log);
		Do("CarSelect.SelectCar", "CarSelect.ModeSelection Arrival", "key Escape", "CarSelect.ModeSelection Arrival", "key Escape");
		Assert.Equal(2, Chartboost.shown.Count);

		Player.Launch(null);
		// RemoveAds is set after launch and still suppresses both the video and the interstitial,
		// so the home reads it when an ad would be shown.
		PlayerPrefs.SetInt("RemoveAds", 1);
		Do("key Escape", "MainMenu.cancelMenu", "MainMenu.HometoSelMenu");
		Assert.Empty(Advertisement.shown);
		Assert.DoesNotContain("show play-interstitial", InterstitialAd.log);
	}

	[Fact]
	public void LoadLevelLoadsTheSceneOfThatBuildIndex()
	{
		Player.Launch(null);
		// MainMenu.LoadLevel takes a build index, and index 1 is the Play2 scene that holds the
		// LevelManager.
		Do("MainMenu.LoadLevel 1");
		Assert.Equal("Play2", Scene());
		Assert.NotNull(Find<LevelManager>());
	}
}
