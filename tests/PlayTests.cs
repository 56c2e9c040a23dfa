/*
 * Tests the gameplay scene. Play(level, mode) loads a level from the home and returns its
 * LevelManager; without a mode it uses the arrival mode, while modes 2, 3 and 4 here are
 * checkpoint, parking and free mode. Prefs set between Launch and Play are read when the level
 * starts, so car, music and steering choices reach the scene. Besides button calls, Do takes
 * "drive" with a speed, "enter" and "hit" with an object name, and "wait" with seconds of
 * simulated time. EngineHost.Frame and DrawGizmos step a single frame or gizmo pass where a test
 * needs exact control, and the asserts read the HUD, the FinishLine timer, stored results and the
 * ad logs.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void LevelIsSetUpByModeCarAndStoredSettings()
	{
		Player.Launch(null);
		// CarID 1 makes the second entry of AllCars the player and hides the first. GMusic 1 and
		// controll 2 reach the level's own music and wheel icons. Level 3 turns on its own entries
		// of the level, waypoint and brake zone arrays and places the car at PlayerPosArrival[3].
		PlayerPrefs.SetInt("CarID", 1);
		PlayerPrefs.SetInt("GMusic", 1);
		PlayerPrefs.SetInt("controll", 2);
		LevelManager level = Play(3);
		Assert.Same(level.AllCars[1].transform, level.playerCar);
		Assert.False(level.AllCars[0].activeSelf);
		Assert.Equal(level.PlayerPosArrival[3].position, level.playerCar.position);
		Assert.True(level.ArrivalLevels[3].activeSelf && level.AllWayPoints[3].activeSelf && level.AllBrakeZones[3].activeSelf);
		Assert.Equal(2, level.AIChiefCars.Count(car => car.activeSelf));
		// Level 3 is odd, so no roadblock is active; RuleTests covers the even levels that use
		// one.
		Assert.DoesNotContain(level.roadblocks, block => block.activeSelf);
		Assert.True(level.MusicOFF.activeSelf && level.wheelSteerON.activeSelf && level.playerHealth.transform.parent.gameObject.activeSelf);

		Player.Launch(null);
		// Free mode has no rivals and shows the free timer, with neither a best time panel nor the
		// health bar.
		level = Play(0, mode: 4);
		Assert.Equal(LevelManager.PlayMode.FreeMode, level.playmode);
		Assert.DoesNotContain(level.AIChiefCars, car => car.activeSelf);
		Assert.True(level.FreemodeTimer.activeSelf);
		Assert.False(level.besttimeUI.activeSelf || level.playerHealth.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void TutorialHoldsTheStartForFiveSeconds()
	{
		Player.Launch(null);
		// Level 0 opens with the pursuit tutorial, which holds for 5 s. A pause press during it
		// opens no pause menu, and the timer stays at its full 60 s until the tutorial closes and
		// isReadytoGo turns true.
		LevelManager level = Play(0);
		FinishLine finish = Find<FinishLine>();
		Assert.True(level.tutorialPersuitObj.activeSelf);
		Do("LevelManager.PauseMenu1", "wait 4.5");
		Assert.False(level.pauseMenuObj.activeSelf);
		Assert.Equal(60, finish.minutes * 60 + finish.seconds);
		Do("wait 0.6");
		Assert.False(level.tutorialPersuitObj.activeSelf);
		Assert.True(level.isReadytoGo);

		Player.Launch(null);
		// Level 2 shows the arrival tutorial for the same 5 s.
		level = Play(2);
		Assert.True(level.tutorialArrivalObj.activeSelf);
		Do("wait 5.1");
		Assert.False(level.tutorialArrivalObj.activeSelf);
	}

	[Fact]
	public void HudShowsLevelHealthNitroDistanceAndSpeed()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		// "drive 10" ends up shown as 36 km/h, which is 10 × 3.6. Level 1 labels itself "Level:1"
		// and activates only the first of carAIZone1.
		Do("drive 10", "wait 1");
		Assert.Equal("36 km/h", level.speedtxt.text);
		Assert.Equal("1", level.destanccetxt.text);
		Assert.Equal("Level:1", level.levenotxt.text);
		Assert.True(level.carAIZone1[0].activeSelf);
		Assert.False(level.carAIZone1[1].activeSelf);

		// Health is shown as a whole percent of the fill, so 0.73 gives 73%. With boost and gas
		// held and nitro left, the button drains 0.02 per step; the expected 1 − 6 × 0.02 = 0.88
		// counts six steps in the 0.1 s wait. Releasing boost refills it to 1.
		level.playerHealth.fillAmount = 0.73f;
		level.PlayerSrObj.boostInput = 2;
		level.PlayerSrObj._gasInput = 1;
		level.PlayerSrObj.NoS = 10;
		Do("wait 0.1");
		Assert.Equal("73%", level.healthpaercet.text);
		Assert.Equal(1 - 6 * 0.02f, level.nitrobtnObj.fillAmount, 3);
		level.PlayerSrObj.boostInput = 0;
		Do("wait 0.1");
		Assert.Equal(1, level.nitrobtnObj.fillAmount);
	}

	[Fact]
	public void PauseAndResumeByButtonAndByEscape()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		// Pausing freezes time and audio and hides the first controller and the minimap. Resume
		// restores all of them, and Escape toggles the same menu both ways.
		Do("LevelManager.PauseMenu1");
		Assert.True(level.pauseMenuObj.activeSelf && AudioListener.pause);
		Assert.Equal(0, Time.timeScale);
		Assert.False(level.Controller[0].activeSelf || level.MinimapObj.activeSelf);
		Do("LevelManager.ResumeMenu");
		Assert.False(level.pauseMenuObj.activeSelf || AudioListener.pause);
		Assert.Equal(1, Time.timeScale);
		Assert.True(level.Controller[0].activeSelf && level.MinimapObj.activeSelf);

		Do("key Escape");
		Assert.True(level.pauseMenuObj.activeSelf);
		Do("key Escape");
		Assert.False(level.pauseMenuObj.activeSelf);
	}

	[Fact]
	public void InGameSettingsAreStoredAndAppliedToTheCar()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		// Vehicle sound off also zeroes the player car's engineSound volume, and on restores 1.
		// The other settings store the same pref values as on the home.
		Do("LevelManager.vehicleSoundToOFF");
		Assert.Equal(1, Prefs("VSound"));
		Assert.Equal(0, level.PlayerSrObj.engineSound.volume);
		Assert.True(level.vehicleOFF.activeSelf);
		Do("LevelManager.vehicleSoundToON", "LevelManager.gameSoundToOFF", "LevelManager.VibrationToOFF", "LevelManager.ControllMenu");
		Assert.Equal(1, level.PlayerSrObj.engineSound.volume);
		Assert.Equal(1, Prefs("GMusic"));
		Assert.True(level.MusicOFF.activeSelf);
		Assert.Equal(1, Prefs("vibration"));
		Assert.Equal(2, Prefs("controll"));
		Assert.True(level.wheelSteerON.activeSelf);
	}

	[Fact]
	public void TimerCountsDownAndFreeModeCountsUp()
	{
		Player.Launch(null);
		Play(1);
		// The countdown starts at 01:00 and shows seconds left rounded down: 59.5 left reads 00:59
		// and 58.5 reads 00:58.
		Do("wait 0.5");
		Assert.Equal("00:59", Find<FinishLine>()._text.text);
		Do("wait 1");
		Assert.Equal("00:58", Find<FinishLine>()._text.text);

		Player.Launch(null);
		// Free mode counts up from one minute, so after 2 s it reads 01:02.
		Play(0, mode: 4);
		Do("wait 2");
		Assert.Equal("01:02", Find<FinishLine>()._text.text);
		// Frame by frame across the minute: the frame that reaches 60 seconds still reads 01:59.
		Do("wait 57.8");
		// Each 0.02 s step checks that a full 60 seconds is carried into the minutes before
		// display. After 0.4 s in all, the clock reads 02:00.
		for (int frame = 0; frame < 20; frame++)
		{
			Do("wait 0.02");
			Assert.NotEqual("01:60", Find<FinishLine>()._text.text);
		}
		Assert.Equal("02:00", Find<FinishLine>()._text.text);
	}

	[Fact]
	public void TimeOutPromptsToContinueThenFails()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		// With 2 s left, the timer reaches zero during the 2.5 s wait and the continue prompt
		// opens on countdown[8]. When that count lapses the level fails, the car turns kinematic
		// and the volume drops to 0.
		Find<FinishLine>().seconds = 2;
		Do("wait 2.5");
		Assert.True(level.continueMenuObj.activeSelf);
		Assert.Same(level.countdown[8], level.counterImg.sprite);
		Do("wait 9");
		Assert.False(level.continueMenuObj.activeSelf);
		Assert.True(level.levFailedObj.activeSelf);
		Assert.True(level.playerCar.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0, AudioListener.volume);
		// A continue from the failed menu gives 15 s and a new prompt of 9 s.
		Do("LevelManager.ResumeCrashedMenu", "wait 16");
		Assert.True(level.continueMenuObj.activeSelf);
		Do("wait 9");
		Assert.True(level.levFailedObj.activeSelf);

		Player.Launch(null);
		level = Play(1);
		FinishLine finish = Find<FinishLine>();
		// A continue taken from the prompt closes it and restarts the clock at 15 s. The range
		// allows for the first frame's tick.
		finish.seconds = 1;
		Do("wait 2", "LevelManager.ResumeCrashedMenu");
		Assert.False(level.continueMenuObj.activeSelf);
		Assert.InRange(finish.seconds, 14.9, 15);

		Player.Launch(null);
		level = Play(1);
		Find<FinishLine>().seconds = 1;
		// CancelContinueMenu skips the rest of the count and fails the level within a second. A
		// continue from the failed menu still grants 15 s and a later prompt.
		Do("wait 2", "LevelManager.CancelContinueMenu", "wait 1");
		Assert.True(level.levFailedObj.activeSelf);
		Assert.False(level.continueMenuObj.activeSelf);
		Do("LevelManager.ResumeCrashedMenu", "wait 16");
		Assert.True(level.continueMenuObj.activeSelf);
	}

	[Fact]
	public void FinishShowsTheCompleteMenuAndStoresStarsUnlockAndBestTime()
	{
		Player.Launch(null);
		// With ArrivalLevelNum at 2, level 1 is the highest unlocked, so finishing it raises the
		// counter to 3. Entering Finish hides the line's mesh and shows its text. The complete
		// menu follows within 2 s, the game freezes at time scale 0 after another 2.1 s, and the
		// best time stored is 0 min and about 59 s left.
		PlayerPrefs.SetInt("ArrivalLevelNum", 2);
		LevelManager level = Play(1);
		FinishLine finish = Find<FinishLine>();
		Do("wait 1", "enter Finish");
		Assert.True(finish.finishtext.activeSelf);
		Assert.False(finish.GetComponent<MeshRenderer>().enabled || level.levcomptObj.activeSelf);
		Do("wait 2");
		Assert.True(level.levcomptObj.activeSelf);
		Assert.Equal(3, Prefs("LevelStarAR1"));
		Assert.Equal(3, Prefs("ArrivalLevelNum"));
		Assert.Equal(0, PlayerPrefs.GetFloat("ArrivalMinutes1"));
		Assert.InRange(PlayerPrefs.GetFloat("ArrivalSeconds1"), 58.9, 59.1);
		Assert.True(PlayerPrefs.HasKey("TDistance"));
		Do("wait 2.1");
		Assert.Equal(0, Time.timeScale);

		Player.Launch(null);
		// In parking mode the finish line shows no finish text.
		PlayerPrefs.SetInt("ParkingLevelID", 5);
		Play(0, mode: 3);
		Do("enter Finish");
		Assert.False(Find<FinishLine>().finishtext.activeSelf);
	}

	[Fact]
	public void RewardsAreShownAndCreditedAndCanBeDoubled()
	{
		Player.Launch("Alice");
		LevelManager level = Play(1);
		FinishLine finish = Find<FinishLine>();
		Do("wait 1", "enter Finish", "wait 2");
		// Time coins are seconds left × 10, so about 59 s left gives about 590. Full health adds
		// $500, no wrecked rival shows "$ 0", and the total is credited on top of the 200 starting
		// coins.
		int timeCoins = (int)((finish.minutes * 60 + finish.seconds) * 10);
		int total = (int)((finish.minutes * 60 + finish.seconds) * 10 + 500);
		Assert.Equal("$" + timeCoins, level.finishTXT[3].text);
		Assert.Equal("$500", level.finishTXT[4].text);
		Assert.Equal("$ 0", level.finishTXT[5].text);
		Assert.Equal("$" + total, level.finishTXT[6].text);
		Assert.Equal(200 + total, Prefs("Tcoins"));
		// A clean arrival finish lights every star and the third job, shows the busted banner
		// rather than the call-answered one, and reports two achievements.
		Assert.True(level.AllStars.All(star => star.activeSelf) && level.Jobsdone[2].activeSelf && level.brustedObj.activeSelf);
		Assert.False(level.callansweredObj.activeSelf);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_1", Social.reported);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_8", Social.reported);

		// Doubling shows twice the total and credits the total once more, then hides its button so
		// it can be used only once.
		Do("LevelManager.DoubleRewardShow");
		Assert.Equal("$" + 2 * total, level.finishTXT[6].text);
		Assert.Equal(200 + 2 * total, Prefs("Tcoins"));
		Assert.False(level.dbrewardBtn.activeSelf);
	}

	[Fact]
	public void NextLevelRetryHomeAndLevelPage()
	{
		Player.Launch(null);
		PlayerPrefs.SetInt("ArrivalLevelNum", 3);
		Play(1);
		// NextLev stores the next level's ID (finishing level 1 gives 2), shows the level
		// interstitial and starts level 2 with time running again.
		Do("wait 1", "enter Finish", "wait 3", "LevelManager.NextLev");
		Assert.Equal(2, Prefs("ArrivalLevelID"));
		Assert.Contains("show level-interstitial", InterstitialAd.log);
		Assert.True(Find<LevelManager>().ArrivalLevels[2].activeSelf);
		Assert.Equal(1, Time.timeScale);

		LevelManager before = Find<LevelManager>();
		// RetryLev reloads Play2, so a new LevelManager replaces the old one.
		Do("LevelManager.RetryLev");
		Assert.Equal("Play2", Scene());
		Assert.NotSame(before, Find<LevelManager>());

		// The retried level is 2, whose 5 s tutorial must pass before driving. BacktoHome adds the
		// level's distance (10 m at 10 for 1 s) and time to the running totals.
		Do("wait 5.1", "drive 10", "wait 1", "enter Finish", "wait 3", "LevelManager.BacktoHome");
		Assert.Equal("Home", Scene());
		Assert.InRange(Prefs("TravelledDistance"), 10, 11);
		Assert.True(PlayerPrefs.GetFloat("TimeSpend") > 9);

		Play(1);
		// ToLevelPage shows the exit interstitial and lands on the home's level page.
		Do("LevelManager.ToLevelPage");
		Assert.Contains("show exit-interstitial", InterstitialAd.log);
		Assert.True(Find<MainMenu>().LevelPageObj.activeSelf);
	}

	[Fact]
	public void LevelButtons()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		// switchCamera1 toggles between the RCC_Camera follow camera and the RCC_CameraOrbit
		// controller, enabling exactly one of them.
		Do("LevelManager.switchCamera1");
		Assert.False(level.cameraObj.GetComponent<RCC_Camera>().enabled);
		Assert.True(level.cameraControllerObj.GetComponent<RCC_CameraOrbit>().enabled);
		Do("LevelManager.switchCamera1");
		Assert.True(level.cameraObj.GetComponent<RCC_Camera>().enabled);
		Assert.False(level.cameraControllerObj.GetComponent<RCC_CameraOrbit>().enabled);

		// RePositionPlayer sets the car to height 1 and yaw 2 in this scene.
		Do("LevelManager.RePositionPlayer");
		Assert.Equal(1, level.playerCar.position.y, 3);
		Assert.Equal(2, level.playerCar.eulerAngles.y, 3);
		// PolishLightShow toggles the named object. OFFReminder toggles the arrow and stores
		// ArrivalHelp as 1 or 0 to match.
		Do("LevelManager.PolishLightShow PoliceLight");
		Assert.True(Obj("PoliceLight").activeSelf);
		Do("LevelManager.OFFReminder");
		Assert.True(level.ArrowObjARR.activeSelf);
		Assert.Equal(1, Prefs("ArrivalHelp"));
		Do("LevelManager.OFFReminder", "LevelManager.PolishLightShow PoliceLight");
		Assert.False(level.ArrowObjARR.activeSelf || Obj("PoliceLight").activeSelf);
		Assert.Equal(0, Prefs("ArrivalHelp"));

		// ReadytoStartMenu hides the help panel. The two controller calls hide and show every
		// Controller entry, and HideAICars and ShowAICars set each given car inactive or active.
		level.ArrivalHelp.SetActive(true);
		Do("LevelManager.ReadytoStartMenu", "LevelManager.toHideControllMenu");
		Assert.False(level.ArrivalHelp.activeSelf || level.Controller.Any(c => c.activeSelf));
		Do("LevelManager.toShowHideenControllMenu");
		Assert.True(level.Controller.All(c => c.activeSelf));
		level.HideAICars(level.AIChiefCars);
		Assert.DoesNotContain(level.AIChiefCars, car => car.activeSelf);
		level.ShowAICars(level.AIChiefCars);
		Assert.True(level.AIChiefCars.All(car => car.activeSelf));
	}

	[Fact]
	public void RammingRivalsWrecksThemAndTheLastCompletesTheLevel()
	{
		Player.Launch(null);
		PlayerPrefs.SetInt("ArrivalLevelNum", 2);
		LevelManager level = Play(1);
		// The screen text lists the minimap's rivals after "minimap: ", separated by commas. The
		// first two names are used.
		string[] rivals = Player.Screen().Split("minimap: ")[1].Split(", ");
		GameObject first = Obj(rivals[0]);
		Do("hit " + rivals[0]);
		// One hit brings the first child's x scale to 0.75, a quarter per hit, so the fourth hit
		// wrecks the rival.
		Assert.Equal(0.75f, first.transform.GetChild(0).localScale.x);
		// The last hit lands on the wreck during the slow motion.
		Do(Enumerable.Repeat("hit " + rivals[0], 5).ToArray());
		// Repeat hits on the wreck still count one crash, while slow motion at 0.07 and the
		// particles mark the wreck. After 6 s the rival is gone, its minimap item is removed and
		// time is back to 1.
		Assert.Equal(1, AIHealth.totalCrashes);
		Assert.Equal(0.07f, Time.timeScale);
		Assert.True(level.AIHealthObj.particleObj.activeSelf);
		Do("wait 6");
		Assert.False(first.activeSelf);
		Assert.Null(first.GetComponent<bl_MiniMapItem>());
		Assert.Equal(1, Time.timeScale);

		// Wrecking the second rival completes the level and unlocks the next. The complete menu
		// reports 2 wrecks.
		Do(Enumerable.Repeat("hit " + rivals[1], 6).ToArray());
		Assert.True(level.isLevelComplete);
		Assert.Equal(3, Prefs("ArrivalLevelNum"));
		Do("wait 2.1");
		Assert.True(level.levcomptObj.activeSelf);
		Assert.Equal("2", level.finishTXT[2].text);
	}

	[Fact]
	public void CheckpointGatesCountInOrderAndRevealTheNext()
	{
		Player.Launch(null);
		PlayerPrefs.SetInt("CkPointLevelID", 1);
		Play(0, mode: 2);
		// CkPointLevelID 1 shows route 1 and hides route 0. Gates count only in order, so entering
		// gate 1 first leaves it unchecked.
		CheckPointManger manager = Find<CheckPointManger>();
		Assert.True(manager.checkpoints[1].activeSelf);
		Assert.False(manager.checkpoints[0].activeSelf);
		CheckPointSR[] gates = manager.checkpoints[1].transform.GetComponentsInChildren<CheckPointSR>();
		Do("enter Route1Gate1");
		Assert.False(gates[1].ischecked);

		Do("enter Route1Gate0");
		// Passing a gate hides its mesh and marker, reveals the next gate with its minimap icon
		// and plays the checkpoint sound.
		Assert.True(gates[0].ischecked);
		Assert.False(gates[0].GetComponent<MeshRenderer>().enabled || Obj("Marker5").activeSelf);
		Assert.True(gates[1].GetComponent<MeshRenderer>().enabled && gates[1].GetComponent<bl_MiniMapItem>().enabled);
		Assert.True(SoundController.Static.checkPointSource.isPlaying);
		Do("enter Route1Gate1", "enter Route1Gate2");
		Assert.True(gates[2].ischecked && manager.isAllCheckPTchecked);
		Assert.False(Obj("Marker7").activeSelf);
	}

	[Fact]
	public void BrokenPropHidesThenReturnsInPlace()
	{
		Player.Launch(null);
		Play(1);
		GameObject barrel = Obj("Barrel");
		// A hit prop stays visible about 5 s and then hides. About 10 s later it returns at its
		// starting position, even though it was moved while down.
		Do("hit Barrel");
		barrel.transform.position = new Vector3(9, 0, 31);
		Do("wait 4.9");
		Assert.True(barrel.activeSelf);
		Do("wait 0.2");
		Assert.False(barrel.activeSelf);
		Do("wait 10");
		Assert.True(barrel.activeSelf);
		Assert.Equal(new Vector3(3, 0, 30), barrel.transform.position);
	}

	[Fact]
	public void RivalWheelsFollowTheirColliders()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		AIWheelScript wheel = level.AIChiefCars.First(car => car.activeSelf).transform.GetComponentsInChildren<AIWheelScript>()[0];
		// One frame at 60 rpm turns the wheel mesh 6 degrees. The mesh copies the collider's 20
		// degree steer angle and sits at the collider's wheel height, 0.4 here.
		wheel.myWheelCollider.rpm = 60;
		wheel.myWheelCollider.steerAngle = 20;
		EngineHost.Frame();
		Assert.Equal(6, wheel.transform.localEulerAngles.x, 2);
		Assert.Equal(20, wheel.transform.localEulerAngles.y, 2);
		Assert.Equal(0.4f, wheel.transform.position.y, 3);
	}

	[Fact]
	public void MinimapFollowsTheChosenCar()
	{
		Player.Launch(null);
		PlayerPrefs.SetInt("CarID", 1);
		LevelManager level = Play(1);
		MinimapSR minimap = Find<MinimapSR>();
		// The minimap tracks the chosen car, not a fixed one. It sits 50 units ahead on x and z,
		// and its UI turns to the car's yaw of 2 set by RePositionPlayer.
		Assert.Same(level.playerCar, minimap.playerCar);
		Do("drive 10", "wait 1", "LevelManager.RePositionPlayer");
		Vector3 car = level.playerCar.position;
		Assert.Equal((car.x + 50, car.z + 50), (minimap.transform.position.x, minimap.transform.position.z));
		Assert.Equal(2, minimap.minimapUIObj.eulerAngles.z, 3);
	}

	[Fact]
	public void PathGizmosDrawThePointsAndTheLinesBetween()
	{
		Player.Launch(null);
		Play(1);
		// The level's path here has three points, giving three red lines and three spheres.
		EngineHost.DrawGizmos();
		Assert.Equal(3, Gizmos.lines.Count);
		Assert.Equal(3, Gizmos.spheres.Count);
		Assert.All(Gizmos.lines, line => Assert.Equal(Color.red, line.color));
		Assert.Equal(new Vector3(0, 0, 50), Gizmos.lines[0].to);
		Assert.Equal(new Vector3(0, 0, 150), Gizmos.spheres[2].center);
	}

	[Fact]
	public void AdMobInterstitialsAreRequestedShownRenewedAndDestroyed()
	{
		Player.Launch(null);
		string[] ads = { "play-interstitial", "level-interstitial", "exit-interstitial" };
		// Launch loads the three interstitials in this order. Showing one destroys it and loads a
		// fresh copy so it can show again, and quitting destroys all three.
		Assert.Equal(ads.Select(ad => "load " + ad), InterstitialAd.log);
		Do("MainMenu.HometoSelMenu");
		Assert.Equal(new[] { "show play-interstitial", "destroy play-interstitial", "load play-interstitial" }, InterstitialAd.log.Skip(3));
		Do("MainMenu.quietgame");
		Assert.Equal(new[] { "destroy play-interstitial", "destroy exit-interstitial", "destroy level-interstitial" }, InterstitialAd.log.Skip(6));

		Player.Launch(null);
		// OfferspecialNoAds stops showing, so the log keeps only the three loads. AdRemove12 with
		// a relaunch stops loading as well.
		PlayerPrefs.SetInt("OfferspecialNoAds", 1);
		Do("MainMenu.HometoSelMenu");
		Assert.Equal(3, InterstitialAd.log.Count);
		PlayerPrefs.SetInt("AdRemove12", 1);
		Player.Launch(null, keepPrefs: true);
		Assert.Empty(InterstitialAd.log);
	}
}
