/*
 * Plays the game end to end through Program.Start and Program.Tap on the stub engine, then checks
 * what a player would see or keep: shown objects, printed texts, saved prefs and the loaded scene.
 * Play sends console output to this test's own writer, so Ads can count the printed interstitials.
 * ToLevels, ToShop and ToLevel are tap scripts that reach the level menu, the shop and a started
 * level.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the program at scene 0 with the prefs file it writes, then types taps and waits as a player would.
public class GameTests
{
	/// <summary>
	/// Mode2 opens scene 2. The wait 0.1 runs five 0.02-second frames, one more than the stub's
	/// async load needs: progress 0.3, 0.6 and 0.9, then the switch.
	/// </summary>
	static readonly string[] ToLevels = { "wait 4", "Mode2", "wait 0.1" };
	/// <summary>
	/// Back on the menu opens scene 3, the shop, whose arrays Program fills with four items.
	/// </summary>
	static readonly string[] ToShop = { "wait 4", "Back", "wait 0.1" };
	readonly StringWriter output = new StringWriter();

	MonoBehaviour Play(string prefs, params string[] taps)
	{
		File.WriteAllText("PlayerPrefs.txt", prefs);
		Console.SetOut(output);
		// Start marks every object unkept, so Load(0) destroys what an earlier test left behind.
		// That includes the old AdManager, which then compares equal to null and lets the new one
		// take instence.
		Program.Start();
		foreach (string tap in taps)
		{
			Program.Tap(tap);
		}
		return Program.script;
	}

	static string[] ToLevel(int level, params string[] taps)
	{
		return ToLevels.Concat(new[] { "Select1 " + level, "wait 0.1" }).Concat(taps).ToArray();
	}

	int Ads()
	{
		return output.ToString().Split("Interstitial ad shown").Length - 1;
	}

	[Fact]
	public void SplashLoadsTheMenuAfterTwoSecondsOfHalfSpeedGameTime()
	{
		// At the half speed the name gives, each 0.02-second frame adds 0.01 to the clock, so 3.9
		// seconds (195 frames) leaves it at 1.95 and the next 0.1 reaches two.
		Play("", "wait 3.9");
		Assert.Equal(0, Application.loadedLevel);
		Program.Tap("wait 0.1");
		Assert.IsType<ModeSelection>(Program.script);
	}

	/// <summary>
	/// Back leaves the Mod pref alone, so the 7 written by Play comes back unchanged.
	/// </summary>
	[Theory]
	[InlineData("Mode1", 6, 1)]
	[InlineData("Mode2", 2, 0)]
	[InlineData("Back", 3, 7)]
	public void ModeButtonsSaveTheModeAndLoadTheirSceneShowingProgress(string mode, int scene, int mod)
	{
		ModeSelection menu = (ModeSelection)Play("Music=0.5\nSound=0.25\nMod=7", "wait 4", mode);
		Assert.Equal(0.5f, menu.BGMusic.volume);
		Assert.Equal(0.25f, menu.buttontap.volume);
		Assert.True(menu.buttontap.isPlaying && menu.LoadingPanel.activeSelf);
		Program.Tap("wait 0.1");
		Assert.Equal(scene, Application.loadedLevel);
		Assert.Equal(mod, PlayerPrefs.GetInt("Mod"));
		// The stub Text prints every change, so the 60% step from the second loading frame stays
		// in the output.
		Assert.Contains("LoadingText: LOADING  60%", output.ToString());
		Assert.Equal(0.9f, menu.loadingbar.fillAmount);
	}

	[Fact]
	public void LevelSelectionUnlocksLevelsUpToTheLevelPref()
	{
		LevelSelection levels = (LevelSelection)Play("Level=2", ToLevels);
		// Array fields outside the shop get 15 items, so buttons 0 to 2 are open and 3 to 14 are
		// locked.
		for (int i = 0; i < 15; i++)
		{
			Assert.Equal(i <= 2, levels.LevelButtons[i].GetComponent<Button>().interactable);
			Assert.Equal(i > 2, levels.Locks[i].activeSelf);
		}
	}

	[Fact]
	public void Select1SavesTheLevelAndStartsItInGuns()
	{
		LevelSelection levels = (LevelSelection)Play("", ToLevels.Append("Select1 4").ToArray());
		Assert.Equal(4, PlayerPrefs.GetInt("CLevel"));
		Assert.True(levels.LoadingPanel.activeSelf);
		Program.Tap("wait 0.1");
		Assert.Equal(0.9f, levels.loadingbar.fillAmount);
		Assert.Equal(4, Application.loadedLevel);
		Assert.True(((GameManager)Program.script).Levels[4].activeSelf);
	}

	[Fact]
	public void VideoLevelOpensTheAdPanelAndCrossOrAddClosesIt()
	{
		LevelSelection levels = (LevelSelection)Play("", ToLevels);
		foreach (string close in new[] { "Cross", "Add" })
		{
			Program.Tap("SelectVideoLevel 6");
			Assert.True(levels.AdPenal.activeSelf);
			Program.Tap(close);
			Assert.False(levels.AdPenal.activeSelf);
		}
		Assert.Equal(6, PlayerPrefs.GetInt("CLevel"));
	}

	[Fact]
	public void LevelSelectionBackReturnsToTheMenu()
	{
		LevelSelection levels = (LevelSelection)Play("", ToLevels.Append("Back").ToArray());
		Assert.True(levels.buttontap.isPlaying && levels.LoadingPanel.activeSelf);
		Program.Tap("wait 0.1");
		Assert.IsType<ModeSelection>(Program.script);
	}

	[Fact]
	public void ShopShowsTheMoneyAndTheVehiclesPrices()
	{
		// Program prices vehicle i at i × 1000 in TruckPrice and i × 100 otherwise, so Bike=2
		// shows 2000 and 200.
		RCCCarChange shop = (RCCCarChange)Play("Coins=30\nCash=5000\nBike=2", ToShop);
		Assert.Equal(new[] { "30", "5000", "2000", "200" }, new[] { shop.CoinTxt.text, shop.CashText.text, shop.BuyText.text, shop.BuyText2.text });
	}

	[Fact]
	public void BrowsingWrapsAtBothEndsAndShowsBuyOrSelect()
	{
		// With four shop items, Pervious from vehicle 0 wraps to 3, and Next from 3 wraps back to
		// 0, which shows Select.
		RCCCarChange shop = (RCCCarChange)Play("", ToShop.Append("Pervious").ToArray());
		Assert.Equal(3, shop.activeObjectIdx);
		Assert.True(shop.vehicles[3].activeSelf && shop.PriceImage[3].activeSelf && shop.Buy.activeSelf && shop.Buy1.activeSelf && shop.Lock.activeSelf);
		Assert.False(shop.Select.activeSelf);
		Program.Tap("Next");
		Assert.Equal(0, shop.activeObjectIdx);
		Assert.False(shop.vehicles[3].activeSelf || shop.PriceImage[3].activeSelf || shop.Buy.activeSelf || shop.Buy1.activeSelf || shop.Lock.activeSelf);
		Assert.True(shop.vehicles[0].activeSelf && shop.PriceImage[0].activeSelf && shop.Select.activeSelf);
	}

	[Theory]
	[InlineData("BuyMethod", "Cash", 4000)]
	[InlineData("BuyMethod2", "Coins", 400)]
	public void BuyingPaysAndOwnsTheVehicleWithNoBuyButtonLeft(string buy, string money, int left)
	{
		// Next moves to vehicle 1, which costs 1000 cash or 100 coins: 5000 − 1000 leaves 4000,
		// 500 − 100 leaves 400, and pref "1" marks it owned.
		RCCCarChange shop = (RCCCarChange)Play("Cash=5000\nCoins=500", ToShop.Concat(new[] { "Next", buy }).ToArray());
		Assert.Equal(left, PlayerPrefs.GetInt(money));
		Assert.Equal(1, PlayerPrefs.GetInt("1"));
		Assert.True(shop.Select.activeSelf && shop.Congrats.activeSelf);
		Assert.False(shop.Buy.activeSelf || shop.Buy1.activeSelf || shop.Lock.activeSelf);
		Program.Tap("Ok Congrats");
		Assert.False(shop.Congrats.activeSelf);
	}

	[Fact]
	public void TooLittleMoneyShowsInsufficientAndTakesNothing()
	{
		// Both balances are one short of vehicle 1's 1000 cash and 100 coins. The printed hide
		// proves Ok closed the panel before the second try reopened it.
		RCCCarChange shop = (RCCCarChange)Play("Cash=999\nCoins=99", ToShop.Concat(new[] { "Next", "BuyMethod", "Ok insuffcent", "BuyMethod2" }).ToArray());
		Assert.True(shop.insuffcent.activeSelf);
		Assert.Contains("insuffcent hidden", output.ToString());
		Assert.Equal(new[] { 999, 99, 0 }, new[] { PlayerPrefs.GetInt("Cash"), PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("1") });
	}

	[Fact]
	public void AddCoinClearsTheAdsPref()
	{
		Play("Ads=1", ToShop.Append("AddCoin").ToArray());
		Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
	}

	[Fact]
	public void SelectSavesTheVehicleAndLoadsGamePlay()
	{
		RCCCarChange shop = (RCCCarChange)Play("", ToShop.Concat(new[] { "Next", "SelectMethod" }).ToArray());
		Assert.Equal(1, PlayerPrefs.GetInt("Bike"));
		Assert.True(shop.Loading.activeSelf);
		Program.Tap("wait 0.1");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void TutorialPlaysItsSequenceInTime()
	{
		// The first tutorial step ends between 12.9 and 13.1 seconds after the level loads, and
		// the second within 13 seconds more.
		GameManager game = (GameManager)Play("", ToLevel(0, "wait 12.9"));
		Assert.True(game.Obj1.activeSelf && game.Cam1.activeSelf);
		Program.Tap("wait 0.2");
		Assert.False(game.Obj1.activeSelf || game.Cam1.activeSelf);
		Assert.True(game.Obj2.activeSelf);
		Program.Tap("wait 13");
		Assert.False(game.Obj2.activeSelf);
		Assert.True(game.PlayerObj.activeSelf && game.T1.activeSelf && game.ObjectivePenal.activeSelf);
	}

	[Theory]
	[InlineData(9, null)]
	[InlineData(10, "02 : 29")]
	public void LevelStartPlacesThePlayerAndTimesLevelsAboveNine(int level, string clock)
	{
		// Program puts array item i at x = i, so a player x equal to the level number means the
		// player was moved to that item's position.
		GameManager game = (GameManager)Play("", ToLevel(level, "wait 1"));
		Assert.Equal(level, game.Player.transform.position.x);
		Assert.True(game.Levels[level].activeSelf && game.GamePlayPenal.activeSelf && game.PauseBtn.activeSelf && game.MiniMap.activeSelf);
		Assert.Equal(clock != null, game.SaveTime.gameObject.activeSelf);
		Assert.Equal(clock, game.SaveTime.text);
	}

	[Fact]
	public void ObjectiveTypesItselfOutThenThePanelClosesAndOkStartsTheClock()
	{
		// Program gives string item i the text "Objective i". Half a second in, only its first
		// letter shows, and three seconds later the text is cleared.
		GameManager game = (GameManager)Play("", ToLevel(3, "wait 0.5"));
		Assert.Equal("O", game.ObjectiveText.text);
		Program.Tap("wait 1");
		Assert.Equal("Objective 3", game.ObjectiveText.text);
		Program.Tap("wait 3");
		Assert.Equal("", game.ObjectiveText.text);
		Assert.False(game.ObjectivePenal.activeSelf);
		Program.Tap("okBtn GamePlayPenal");
		Program.Tap("wait 1");
		Assert.False(game.GamePlayPenal.activeSelf);
		Assert.Equal("00 : 49", game.SaveTime.text);
	}

	[Fact]
	public void GunPrefGivesAndSelectsItsWeaponAfterOneSecond()
	{
		GameManager game = (GameManager)Play("Gun=2", ToLevel(5, "wait 0.9"));
		Assert.False(game.weapons[2].haveWeapon);
		Program.Tap("wait 0.1");
		Assert.True(game.weapons[2].haveWeapon && game.weapons[2].gameObject.activeSelf);
		Assert.Equal(7, game.weaponNumber.firstWeapon);
		Assert.Equal(7, game.weaponNumber.currentWeapon);
	}

	[Fact]
	public void TimeOutFailsTheLevelOnceWithAnAdFourSecondsLater()
	{
		// Level 12's clock runs out within the 150 seconds. The later LevelFail and LevelComplete
		// taps leave the fail panel up and the complete panel hidden, and no ad shows 3.5 seconds
		// after them but one shows by 4.
		GameManager game = (GameManager)Play("", ToLevel(12, "wait 150", "LevelFail", "LevelComplete", "wait 3.5"));
		Assert.True(game.LevelFailPenal.activeSelf);
		Assert.False(game.LevelCompletePenal.activeSelf);
		Assert.Equal(0, Ads());
		Program.Tap("wait 0.5");
		Assert.Equal(1, Ads());
	}

	[Theory]
	[InlineData(4, 4, 5)]
	[InlineData(2, 4, 4)]
	[InlineData(14, 14, 14)]
	public void LevelCompleteRewardsAndUnlocksOnlyAfterTheNewestLevel(int level, int newest, int unlocked)
	{
		// A win on the newest level unlocks the next one, an older level unlocks nothing, and
		// level 14, the last of 15, stays 14. In every row, 7 kills bring coins from 10 to 13 and
		// cash from 100 to 507.
		GameManager game = (GameManager)Play("Level=" + newest + "\nCoins=10\nCash=100", ToLevel(level));
		game.Totalkill = 7;
		Program.Tap("LevelComplete");
		Assert.True(game.LevelCompletePenal.activeSelf);
		Assert.Equal(1, Ads());
		Assert.Equal(new[] { unlocked, 13, 507 }, new[] { PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("Cash") });
		Assert.Equal(new[] { "7", "13", "507" }, new[] { game.TotalKill.text, game.TotalEarningCoin.text, game.TotalEarningCash.text });
	}

	[Fact]
	public void PauseStopsTimeWithAnAdAndResumeRestartsIt()
	{
		GameManager game = (GameManager)Play("", ToLevel(10, "LevelPause", "wait 2"));
		Assert.True(game.LevelPausePenal.activeSelf);
		Assert.Equal(1, Ads());
		// Two seconds of pause leave the 02 : 30 start unchanged.
		Assert.Equal("02 : 30", game.SaveTime.text);
		Program.Tap("Resume");
		Program.Tap("wait 1");
		Assert.False(game.LevelPausePenal.activeSelf);
		Assert.Equal("02 : 29", game.SaveTime.text);
	}

	[Theory]
	[InlineData("Restart", "Guns")]
	[InlineData("Home", "MainMenu")]
	[InlineData("Next", "LevelSelection")]
	public void LeavingALevelShowsAnAdThenLoadsItsScene(string button, string scene)
	{
		Play("", ToLevel(3, button));
		Assert.Contains("Interstitial ad shown\nScene " + scene, output.ToString());
	}

	[Fact]
	public void AdManagerIsKeptAcrossScenesAndShowsAnAdOnEachCall()
	{
		Play("", ToLevel(1));
		// The implicit bool is true only for an object that is not destroyed, so the manager
		// survived three scene loads. The ad stub reloads on each request, so each call shows an
		// ad.
		Assert.True(AdManager.instence);
		AdManager.instence.CallAds();
		AdManager.instence.CallAds();
		Assert.Equal(2, Ads());
	}
}
