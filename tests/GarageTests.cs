/*
 * Drives the garage and the level page through player actions and checks what they show and store
 * in PlayerPrefs. Every test starts with Player.Launch and sends actions through Do. It then reads
 * components with Find and Obj. Some tests write prefs and relaunch with keepPrefs to check what
 * the menus restore.
 */
using System;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	[Fact]
	public void BrowsingShowsEachCarAndHidesTheArrowsAtTheEnds()
	{
		Player.Launch(null);
		CarSelect garage = Find<CarSelect>();
		// Car 0 has no previous arrow right after launch.
		Assert.False(garage.PrevBtn.activeSelf);
		Do("MainMenu.HometoSelMenu", "CarSelect.NextCar");
		Assert.Equal("Interceptor", garage.playerName.text);
		Assert.Equal("$ 3000", garage.CarValue.text);
		Assert.True(garage.Buy.activeSelf && garage.PrevBtn.activeSelf && garage.cars[1].activeSelf && garage.CarFeatures[1].activeSelf);
		Assert.False(garage.cars[0].activeSelf || garage.CarFeatures[0].activeSelf);
		Assert.Equal(1, Prefs("CarID"));

		// From car 1, two steps reach car 2 and stay there: the next arrow hides and CarID stays
		// 2.
		Do("CarSelect.NextCar", "CarSelect.NextCar");
		Assert.False(garage.NextBtn.activeSelf);
		Assert.Equal(2, Prefs("CarID"));
		// Three steps back go 2, 1, 0 and stop at 0, which shows no price, price panel or Buy
		// button.
		Do("CarSelect.PrevCar", "CarSelect.PrevCar", "CarSelect.PrevCar");
		Assert.Equal("Patrol", garage.playerName.text);
		Assert.Equal("", garage.CarValue.text);
		Assert.False(garage.CarValue.transform.parent.gameObject.activeSelf || garage.Buy.activeSelf || garage.PrevBtn.activeSelf);
		Assert.True(garage.NextBtn.activeSelf);

		// The relaunch opens the garage on the stored CarID 2.
		PlayerPrefs.SetInt("CarID", 2);
		Player.Launch(null, keepPrefs: true);
		garage = Find<CarSelect>();
		Assert.Equal("Swat Van", garage.playerName.text);
		Assert.False(garage.NextBtn.activeSelf);
	}

	[Fact]
	public void BuyingTakesTheCoinsOrOpensTheCashStore()
	{
		Player.Launch(null);
		CarSelect garage = Find<CarSelect>();
		// Car 1 costs 3000 against a balance of 200, so buying opens the cash store and changes
		// neither Car1 nor the coins.
		Do("MainMenu.HometoSelMenu", "CarSelect.NextCar", "CarSelect.BuyCar");
		Assert.True(Find<MainMenu>().CashStoreObj.activeSelf);
		Assert.NotEqual(3, Prefs("Car1"));
		Assert.Equal(200, Prefs("Tcoins"));

		// With exactly 3000 coins the purchase goes through: 3000 - 3000 leaves 0, and Car1
		// becomes 3.
		PlayerPrefs.SetInt("Tcoins", 3000);
		Do("MainMenu.CashStoreHide", "CarSelect.BuyCar");
		Assert.Equal(3, Prefs("Car1"));
		Assert.Equal(0, Prefs("Tcoins"));
		Assert.Equal("0", garage.TotalScore.text);
		Assert.False(garage.Buy.activeSelf || garage.CarValue.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void OnlyAnOwnedCarCanBeSelected()
	{
		Player.Launch(null);
		MainMenu menu = Find<MainMenu>();
		// Selecting unowned car 1 keeps the selection menu open; selecting car 0 opens the mode
		// menu.
		Do("MainMenu.HometoSelMenu", "CarSelect.NextCar", "CarSelect.SelectCar");
		Assert.False(menu.ModeMenuObj.activeSelf);
		Assert.True(menu.SelectionMenuObj.activeSelf);
		Do("CarSelect.PrevCar", "CarSelect.SelectCar");
		Assert.True(menu.ModeMenuObj.activeSelf);
		Assert.Equal(0, Prefs("CarID"));
	}

	[Fact]
	public void ArrivalOpensTheLevelPageAndFreeModeLoadsPlay2()
	{
		Player.Launch(null);
		// Arrival stores Mode 1 and opens the level page; FreeMode stores Mode 4 and reaches Play2
		// only after one frame.
		Do("MainMenu.HometoSelMenu", "CarSelect.SelectCar", "CarSelect.ModeSelection Arrival");
		Assert.Equal(1, Prefs("Mode"));
		Assert.True(Find<MainMenu>().LevelPageObj.activeSelf);

		CarSelect garage = Find<CarSelect>();
		garage.ModeSelection("FreeMode");
		Assert.Equal(4, Prefs("Mode"));
		Assert.True(garage.LoadingMenuObj.activeSelf);
		EngineHost.Frame();
		Assert.Equal("Play2", Scene());

		Player.Launch(null);
		LevelSelect levels = Find<LevelSelect>();
		levels.ModeSelection("FreeMode");
		Assert.False(levels.ArrivalLevel.activeSelf);
		Assert.True(levels.LoadingMenuObj.activeSelf);
		Do("wait 0.1");
		Assert.Equal(LevelManager.PlayMode.FreeMode, Find<LevelManager>().playmode);
	}

	[Fact]
	public void ColourButtonPaintsTheSelectedCar()
	{
		Player.Launch(null);
		// Colour 3 goes to material 0 only; material 1 keeps its colour.
		Do("MainMenu.CustomizationMenu", "ChangeMaterials.changeCol 3");
		ChangeMaterials paint = Find<ChangeMaterials>();
		Assert.Equal(paint.newcolor[3], paint.materials[0].color);
		Assert.NotEqual(paint.newcolor[3], paint.materials[1].color);
	}

	[Fact]
	public void ShowroomModelTurnsAroundThePoint()
	{
		Player.Launch(null);
		Transform model = Obj("Showroom").transform;
		float before = model.eulerAngles.y;
		Do("wait 1");
		// Adding 360 before % keeps a wrapped turn positive: 20 to 330 gives (20 - 330 + 360) %
		// 360 = 50.
		Assert.InRange((before - model.eulerAngles.y + 360) % 360, 49.9, 50.1);
	}

	[Fact]
	public void MouseDragTurnsTheGarageCameraAndTheTurnDiesAway()
	{
		Player.Launch(null);
		Transform rig = Find<CameraController>().transform;
		Transform camera = Obj("GarageCamera").transform;
		Vector3 before = camera.position;
		// The camera moves but keeps its distance from the world origin to three decimals.
		Do("drag 10 0", "wait 2");
		float turned = rig.eulerAngles.y;
		Assert.InRange(turned, 85, 91);
		Assert.NotEqual(before, camera.position);
		Assert.Equal(before.magnitude, camera.position.magnitude, 3);
		// One more second changes the yaw by at most 0.01 degrees.
		Do("wait 1");
		Assert.InRange(rig.eulerAngles.y - turned, -0.01, 0.01);
	}

	[Fact]
	public void L1_LevelPageShowsUnlockedLevelsStarsAndBestTimes()
	{
		Player.Launch(null);
		// With ArrivalLevelNum 3, levels 0 to 2 show child 1 and level 3 shows child 2.
		PlayerPrefs.SetInt("ArrivalLevelNum", 3);
		// Children 6 to 8 light per stored star: 3 lights all, 2 lights 6 and 7, none lights none.
		PlayerPrefs.SetInt("LevelStarAR0", 3);
		PlayerPrefs.SetInt("LevelStarAR1", 2);
		// 1 minute 5.7 seconds shows as 01:05, so the seconds are cut, not rounded.
		PlayerPrefs.SetFloat("ArrivalMinutes0", 1);
		PlayerPrefs.SetFloat("ArrivalSeconds0", 5.7f);
		Player.Launch(null, keepPrefs: true);
		LevelSelect levels = Find<LevelSelect>();
		Func<int, int, bool> on = (level, child) => levels.ArrivalLevels[level].transform.GetChild(child).gameObject.activeSelf;
		Assert.True(on(2, 1) && !on(2, 2));
		Assert.True(!on(3, 1) && on(3, 2));
		Assert.True(on(0, 6) && on(0, 7) && on(0, 8));
		Assert.True(on(1, 6) && on(1, 7) && !on(1, 8));
		Assert.False(on(2, 6));
		Assert.Equal("01:05", levels.ArrivalbestTime[0].text);
		Assert.Equal("00:00", levels.ArrivalbestTime[1].text);
	}

	[Fact]
	public void L2_AnUnlockedLevelChosenOnThePageFromTheModeMenuIsPlayed()
	{
		Player.Launch(null);
		string[] toLevelPage = { "MainMenu.HometoSelMenu", "CarSelect.SelectCar", "CarSelect.ModeSelection Arrival" };
		Do(toLevelPage);
		Do("LevelSelect.LoadLevelGO", "wait 6", "enter Finish", "wait 3", "LevelManager.BacktoHome");
		Assert.Equal(2, Prefs("ArrivalLevelNum"));
		Do(toLevelPage);
		// With ArrivalLevelNum 2, choosing level 2 leaves ArrivalLevelID at 0.
		Do("LevelSelect.LoadLevel 2");
		Assert.Equal(0, Prefs("ArrivalLevelID"));
		Do("LevelSelect.LoadLevel 1", "LevelSelect.LoadLevelGO");
		Assert.Equal("Level:1", Find<LevelManager>().levenotxt.text);

		// After a relaunch with saved prefs, ContinueMenu loads Play2.
		Player.Launch(null, keepPrefs: true);
		Do("LevelSelect.ContinueMenu");
		Assert.Equal("Play2", Scene());
	}
}
