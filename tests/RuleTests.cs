/*
 * Pins down the game's scoring and navigation rules one branch at a time, mostly by setting the
 * timer, health or prefs and then calling FinishLine or LevelManager methods directly instead of
 * playing a level through. Theories feed the thresholds, such as stars from time left and reward
 * bands from health. Other tests cover unlocking, the best time, emergency levels, the retry ad
 * counter, the timer's borrow and clamp, parking gate order and Escape on the home.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on, each branch once.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// With time left at 20, 15 and 10 s the stars drop from 3 to 1, and 9.9 gives 0, so each
	/// boundary is inclusive. The count is stored under LevelStarAR plus the level number.
	/// </summary>
	[Theory]
	[InlineData(20f, 3)]
	[InlineData(15f, 2)]
	[InlineData(10f, 1)]
	[InlineData(9.9f, 0)]
	public void StarsComeFromTheTimeLeft(float secondsLeft, int stars)
	{
		Player.Launch(null);
		Play(1);
		FinishLine finish = Find<FinishLine>();
		finish.minutes = 0;
		finish.seconds = secondsLeft;
		finish.ShowStars();
		Assert.Equal(stars, finish.StarCounter);
		Assert.Equal(stars, Prefs("LevelStarAR1"));
	}

	[Fact]
	public void BestTimeKeepsTheMostTimeLeft()
	{
		Player.Launch(null);
		Play(1);
		FinishLine finish = Find<FinishLine>();
		// Each time is finished in turn, and a time replaces the stored one only when it leaves
		// more time. So 1:50 and 2:20 after 2:30 keep 2:30, while 3:00 replaces it. Minutes weigh
		// before seconds.
		foreach (var (minutes, seconds, keptMinutes, keptSeconds) in new[] { (2f, 10f, 2f, 10f), (2f, 30f, 2f, 30f), (1f, 50f, 2f, 30f), (2f, 20f, 2f, 30f), (3f, 0f, 3f, 0f) })
		{
			finish.minutes = minutes;
			finish.seconds = seconds;
			finish.ArrivalFinished();
			Assert.Equal(keptMinutes, PlayerPrefs.GetFloat("ArrivalMinutes1"));
			Assert.Equal(keptSeconds, PlayerPrefs.GetFloat("ArrivalSeconds1"));
		}
	}

	[Fact]
	public void OnlyTheHighestUnlockedLevelUnlocksTheNext()
	{
		Player.Launch(null);
		PlayerPrefs.SetInt("ArrivalLevelNum", 3);
		// Finishing below the top unlocked level leaves the counter alone. A level is the top one
		// when its ID plus one equals the counter, so ID 2 with counter 3 raises it to 4.
		Play(0);
		FinishLine finish = Find<FinishLine>();
		finish.ShowStars();
		Assert.Equal(3, Prefs("ArrivalLevelNum"));
		PlayerPrefs.SetInt("ArrivalLevelID", 2);
		finish.ShowStars();
		Assert.Equal(4, Prefs("ArrivalLevelNum"));
	}

	[Fact]
	public void BeatingTheLastLevelKeepsAllTwentyOnTheLevelPage()
	{
		// Finishing the twentieth level (index 19) raises the counter to 21. The level page must
		// still show all twenty entries unlocked, with the last one's best time of 00:59.
		Player.Launch(null);
		PlayerPrefs.SetInt("ArrivalLevelNum", 20);
		Play(19);
		Do("wait 1", "enter Finish", "wait 3", "LevelManager.BacktoHome");
		Assert.Equal(21, Prefs("ArrivalLevelNum"));
		LevelSelect levels = Find<LevelSelect>();
		Assert.All(levels.ArrivalLevels, entry => Assert.True(entry.transform.GetChild(1).gameObject.activeSelf));
		Assert.True(levels.ArrivalLevels[19].transform.GetChild(8).gameObject.activeSelf);
		Assert.Equal("00:59", levels.ArrivalbestTime[19].text);
	}

	/// <summary>
	/// Health above 0.75 pays $500, 0.75 pays $400, 0.5 pays $300, 0.25 pays $100, and 0 pays
	/// nothing with an empty text. Two wrecks pay "$ 200" on level 9 and $400 on levels 10 and 11.
	/// Time coins are 10 s × 10 = 100, so health 0.75 on level 10 credits 200 + 100 + 400 + 400 =
	/// 1100.
	/// </summary>
	[Theory]
	[InlineData(0.76f, 9, "$500", "$ 200")]
	[InlineData(0.75f, 10, "$400", "$400")]
	[InlineData(0.5f, 11, "$300", "$400")]
	[InlineData(0.25f, 11, "$100", "$400")]
	[InlineData(0f, 11, "", "$400")]
	public void RewardsGoByHealthBandAndCrashLevel(float health, int levelId, string healthCoins, string crashCoins)
	{
		Player.Launch(null);
		LevelManager level = Play(levelId);
		FinishLine finish = Find<FinishLine>();
		finish.minutes = 0;
		finish.seconds = 10;
		level.playerHealth.fillAmount = health;
		AIHealth.totalCrashes = 2;
		level.LevelCompleteMenu();
		Assert.Equal(healthCoins, level.finishTXT[4].text);
		Assert.Equal(crashCoins, level.finishTXT[5].text);
		int bonus = healthCoins == "" ? 0 : int.Parse(healthCoins.Substring(1));
		Assert.Equal(200 + 100 + bonus + int.Parse(crashCoins.TrimStart('$', ' ')), Prefs("Tcoins"));
	}

	[Fact]
	public void EvenLevelsButZeroAreEmergenciesWithTheirRoadblock()
	{
		Player.Launch(null);
		LevelManager level = Play(6);
		Assert.True(level.isEmergencyLevel);
		// Level 6 is an emergency. Of the ten roadblock and destination pairs only index 2 is
		// active, with no waypoints or rivals, and completing it shows the call-answered banner
		// instead of busted.
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => level.roadblocks[i].activeSelf && level.destblocks[i].activeSelf));
		Assert.False(level.AllWayPoints[6].activeSelf || level.AIChiefCars.Any(car => car.activeSelf));
		level.LevelCompleteMenu();
		Assert.True(level.callansweredObj.activeSelf);
		Assert.False(level.brustedObj.activeSelf);

		Player.Launch(null);
		level = Play(0);
		Assert.False(level.isEmergencyLevel);
		Assert.DoesNotContain(level.roadblocks, block => block.activeSelf);
	}

	[Fact]
	public void RetryRaisesTheAdsCounterAndTheNextFrameShowsTheAd()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		// RetryLev brings the static ads counter to 2 and shows loading. On the next frame a
		// Chartboost ad shows and the counter resets to 0. With RemoveAds at 1, another retry
		// shows no ad and leaves the counter at 0.
		level.RetryLev();
		Assert.Equal(2, LevelManager.adscounter);
		Assert.True(level.loadingObj.activeSelf);
		EngineHost.Frame();
		Assert.Single(Chartboost.shown);
		Assert.Equal(0, LevelManager.adscounter);

		PlayerPrefs.SetInt("RemoveAds", 1);
		Do("wait 0.1", "LevelManager.RetryLev");
		Assert.Single(Chartboost.shown);
		Assert.Equal(0, LevelManager.adscounter);
	}

	[Fact]
	public void TimerBorrowsAMinuteAndClampsAtZero()
	{
		Player.Launch(null);
		LevelManager level = Play(1);
		FinishLine finish = Find<FinishLine>();
		// One minute and zero seconds becomes 0:60 within a frame. From 0.01 s the clock stops at
		// exactly 0:00 instead of going negative, reads 00:00 and opens the continue prompt.
		finish.minutes = 1;
		finish.seconds = 0;
		EngineHost.Frame();
		Assert.Equal((0f, 60f), (finish.minutes, finish.seconds));
		finish.seconds = 0.01f;
		Do("wait 0.1");
		Assert.Equal((0f, 0f), (finish.minutes, finish.seconds));
		Assert.Equal("00:00", finish._text.text);
		Assert.True(level.continueMenuObj.activeSelf);
	}

	[Fact]
	public void ParkingGatesCountOnlyInOrder()
	{
		Player.Launch(null);
		// ParkingLevelID 2 selects route 2, and gate 2 entered early stays unchecked. After gates
		// 0 and 1, gate 1 loses its minimap icon and gate 2 shows. Only gate 2 completes the
		// route.
		PlayerPrefs.SetInt("ParkingLevelID", 2);
		Play(0, mode: 3);
		CheckPointManger manager = Find<CheckPointManger>();
		CheckPointSR[] gates = manager.checkpoints[2].transform.GetComponentsInChildren<CheckPointSR>();
		Do("enter Route2Gate2");
		Assert.False(gates[2].ischecked);
		Do("enter Route2Gate0", "enter Route2Gate1");
		Assert.True(gates[1].ischecked);
		Assert.False(gates[1].GetComponent<bl_MiniMapItem>().enabled);
		Assert.True(gates[2].GetComponent<MeshRenderer>().enabled);
		Assert.False(manager.isAllCheckPTchecked);
		Do("enter Route2Gate2");
		Assert.True(manager.isAllCheckPTchecked);
	}

	[Fact]
	public void EscapeClosesTheTopMostOverlayFirst()
	{
		Player.Launch(null);
		MainMenu menu = Find<MainMenu>();
		// Three overlays are opened on top of car selection. Escape closes them in reverse order
		// of opening, then the selection panel, and each press leaves the rest open. The next
		// press opens the exit prompt, and one more closes it, back to the main menu.
		Do("MainMenu.HometoSelMenu", "MainMenu.SettingMenu", "MainMenu.CashStoreShow", "MainMenu.InfoMenu");
		GameObject[] order = { menu.InfomenuObj, menu.CashStoreObj, menu.SettingMenuObj, menu.SelectionMenuObj };
		for (int i = 0; i < order.Length; i++)
		{
			Do("key Escape");
			Assert.Equal(order.Skip(i + 1), order.Where(panel => panel.activeSelf));
		}
		Do("key Escape");
		Assert.True(menu.ExitMenuObj.activeSelf);
		Do("key Escape");
		Assert.False(menu.ExitMenuObj.activeSelf);
		Assert.True(menu.MainMenuObj.activeSelf);
	}
}
