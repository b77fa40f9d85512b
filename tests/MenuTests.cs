/*
 * Checks the main menu scene (scene 1) as the Game constructor leaves it: music, locks, level and
 * bus choice, XP purchases, ads, store answers and links. Results are read from the command
 * output, saved PlayerPrefs and menu objects. The stubs turn each would-be ad into an "ad:" line
 * and each purchase into a cancel, so tests that need a bought item call PurchaseSuccessful on the
 * menu directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
	MenuHandler menu
	{
		get { return Find<MenuHandler> (); }
	}

	[Fact]
	public void MenuOpens ()
	{
		// A fresh start owns bus 1, unlocks only level 1, shows 0 XPs, and first shows the banner
		// between 4.9 and 5.1 seconds.
		Assert.True (menu.ConsoliPrefab.activeSelf);
		Assert.True (menu.soundManager.MM.isPlaying);
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus1"));
		Assert.Equal ("0", menu.XPText.text);
		Assert.False (menu.Locks[0].activeSelf || menu.watchVideosButton[0].activeSelf);
		Assert.True (menu.Locks[1].activeSelf && menu.watchVideosButton[1].activeSelf);
		Assert.True (menu.selectButton.activeSelf);
		Assert.False (menu.busLockedDialog.activeSelf);
		Assert.DoesNotContain ("ad: banner", Run ("wait 4.9"));
		Assert.Contains ("ad: banner", Run ("wait 0.2"));
	}

	[Fact]
	public void MenuOpensWholeAfterLevel15 ()
	{
		// With 15 levels unlocked, completing level 15 adds 1,500 XPs, shown with a thousands
		// separator. The menu then opens with every level lock off.
		PlayerPrefs.SetInt (MyPlayerPrefs.levelsUnlocked, 15);
		MyGameConstants.levelNo = 15;
		Engine.Load (2);
		Find<UIHandler> ().GameComplete ();
		Run ("HomeButtonClicked");
		Assert.All (menu.Locks, l => Assert.False (l.activeSelf));
		Assert.Equal ("1,500", menu.XPText.text);
		Assert.True (menu.selectButton.activeSelf);
	}

	[Fact]
	public void PlayOpensLevelSelectionAndBackReturns ()
	{
		SoundManager sounds = menu.soundManager;
		Run ("PlayButtonClicked");
		Assert.True (menu.levelSelection.activeSelf && sounds.SS.isPlaying);
		Assert.False (menu.mainMenu.activeSelf || sounds.MM.isPlaying);
		// Leaving level selection shows interstitial 1 and swaps the selection music back to the
		// menu music.
		Assert.Contains ("ad: interstitial 1", Run ("BackButtonLevelSelectionClicked"));
		Assert.True (menu.mainMenu.activeSelf && sounds.MM.isPlaying);
		Assert.False (menu.levelSelection.activeSelf || sounds.SS.isPlaying);
	}

	[Fact]
	public void ChooseALevel ()
	{
		// Level 2 is locked at start, so its button opens the locked dialog; level 1 goes straight
		// to bus selection.
		Run ("PlayButtonClicked", "LevelButtonClicked 2");
		Assert.True (menu.levelLockedDialog.activeSelf);
		Assert.False (menu.busSelectionUI.activeSelf);
		Run ("OkButtonLevelLockedDialogClicked", "LevelButtonClicked 1");
		Assert.False (menu.levelLockedDialog.activeSelf || menu.levelSelection.activeSelf);
		Assert.Equal (1, MyGameConstants.levelNo);
		Assert.True (menu.busSelectionBGCanvas.activeSelf && menu.busSelectionUI.activeSelf && menu.buses.activeSelf);
	}

	[Fact]
	public void VideoUnlocksALevel ()
	{
		// The rewarded-video stub completes at once, so level 5 opens for bus selection within the
		// same command.
		Run ("PlayButtonClicked", "WatchVideoToUnlockLevel 5");
		Assert.Equal (5, MyGameConstants.levelNo);
		Assert.True (MyGameConstants.isWatchVideoLevel && menu.busSelectionUI.activeSelf);
		Assert.False (menu.levelSelection.activeSelf);
	}

	[Fact]
	public void BrowseBuses ()
	{
		// With bus 3 marked owned, browsing right from bus 1 shows locked bus 2 at 2,000 XPs, then
		// a selectable bus 3. The right arrow hides at bus 4 and the left arrow at bus 1.
		PlayerPrefs.SetInt ("Bus3", 1);
		Transform buses = menu.buses.transform;
		Run ("LevelButtonClicked 1", "RightNavButtonClicked");
		Assert.False (buses.GetChild (0).gameObject.activeSelf || menu.selectButton.activeSelf);
		Assert.True (buses.GetChild (1).gameObject.activeSelf && menu.busLockedDialog.activeSelf);
		Assert.True (menu.leftButton.GetComponent<Image> ().enabled);
		Assert.Equal ("Use 2,000 XPs to unlock this Bus", menu.costText.text);
		Run ("RightNavButtonClicked");
		Assert.Equal (3, MyGameConstants.busNo);
		Assert.True (menu.selectButton.activeSelf);
		Run ("RightNavButtonClicked");
		Assert.False (menu.rightButton.GetComponent<Image> ().enabled);
		Run ("LeftNavButtonClicked", "LeftNavButtonClicked", "LeftNavButtonClicked");
		Assert.Equal (1, MyGameConstants.busNo);
		Assert.True (buses.GetChild (0).gameObject.activeSelf && menu.rightButton.GetComponent<Image> ().enabled);
		Assert.False (menu.leftButton.GetComponent<Image> ().enabled);
	}

	[Fact]
	public void BuyABusWithXPs ()
	{
		// Engine.Load (1) reloads the menu so it reads the 2,500 XPs. Buying bus 2 costs 2,000 and
		// leaves 500, too few for bus 3, which stays unowned.
		PlayerPrefs.SetInt (MyPlayerPrefs.XPs, 2500);
		Engine.Load (1);
		Run ("RightNavButtonClicked", "BuyButtonClicked");
		Assert.Equal (500, PlayerPrefs.GetInt (MyPlayerPrefs.XPs));
		Assert.Equal ("500", menu.XPText.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus2"));
		Assert.Equal (2, MyGameConstants.busNo);
		Assert.True (menu.selectButton.activeSelf);
		Run ("RightNavButtonClicked", "BuyButtonClicked");
		Assert.True (menu.notEnoughCashDialog.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus3"));
		Run ("OkNotEnoughCashDialogue");
		Assert.False (menu.notEnoughCashDialog.activeSelf);
	}

	[Fact]
	public void VideoGivesXPs ()
	{
		// A watched video pays 200 XPs and updates the label.
		Run ("WatchVideoButtonClicked");
		Assert.Equal (200, PlayerPrefs.GetInt (MyPlayerPrefs.XPs));
		Assert.Equal ("200", menu.XPText.text);
	}

	[Fact]
	public void SelectLoadsTheLevel ()
	{
		Run ("PlayButtonClicked", "LevelButtonClicked 1", "SelectButtonClicked");
		Assert.Equal (2, Engine.scene);
		Assert.Equal ("Let's start your transportation day!", Find<UIHandler> ().objText.text);
	}

	[Fact]
	public void StoreAnswersUnpaidAndPurchasesTakeEffect ()
	{
		string prefix = "com.examplestudio.touristbus.highway.driver.sim.";
		// Both requests answer unpaid, and PurchaseSuccessful cannot be reached as a command. Ads
		// and locks therefore stay until it is called on the menu directly. After that, remove-ads
		// leaves no ad line, and unlock-all owns buses 1 to 4.
		Assert.Contains ("store: " + prefix + "removeads not paid", Run ("InAppsButtonClicked removeads", "InAppsButtonClicked unlockall"));
		Assert.Throws<System.MissingMethodException> (() => Run ("PurchaseSuccessful " + prefix + "removeads"));
		Assert.True (menu.removeAdsButton.activeSelf && menu.unlockAllButton.activeSelf);
		Assert.Contains ("ad: interstitial 1", Run ("PlayButtonClicked", "BackButtonLevelSelectionClicked"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus2"));
		menu.PurchaseSuccessful (prefix + "removeads");
		Assert.False (menu.removeAdsButton.activeSelf);
		Assert.DoesNotContain ("ad:", Run ("PlayButtonClicked", "BackButtonLevelSelectionClicked"));
		menu.PurchaseSuccessful (prefix + "unlockall");
		Assert.False (menu.unlockAllButton.activeSelf);
		Assert.All (new[] { 1, 2, 3, 4 }, i => Assert.Equal (1, PlayerPrefs.GetInt ("Bus" + i)));
	}

	[Fact]
	public void EscapeShowsTheExitAdOnceASecond ()
	{
		// The exit ad shows at most once per second: an immediate second Escape shows none, one
		// after a second's wait does, and Escape on level selection shows none.
		Assert.Contains ("ad: exit ad", Run ("key Escape"));
		Assert.DoesNotContain ("ad: exit ad", Run ("key Escape"));
		Assert.Contains ("ad: exit ad", Run ("wait 1", "key Escape"));
		Assert.DoesNotContain ("ad: exit ad", Run ("wait 1", "PlayButtonClicked", "key Escape"));
	}

	[Fact]
	public void RateUs ()
	{
		// Rate-us opens the URL set on ConsoliAds, and the rate-us dialog opens and closes on its
		// own commands.
		Assert.Contains ("open URL " + ConsoliAds.Instance.rateUsURL, Run ("RateUsButtonClicked"));
		Run ("rateUSButton");
		Assert.True (menu.RateusDialoge.activeSelf);
		Run ("RateUsOff");
		Assert.False (menu.RateusDialoge.activeSelf);
	}

	[Fact]
	public void SettingsAndAboutUsOpenAndClose ()
	{
		Run ("SettingClicked", "AboutUsClicked");
		Assert.True (menu.Setting.activeSelf && menu.aboutus.activeSelf);
		Run ("SettingClickedOff", "AboutUsOff");
		Assert.False (menu.Setting.activeSelf || menu.aboutus.activeSelf);
	}

	[Fact]
	public void AboutUsLinksOpenTheirURLs ()
	{
		// Ten link buttons each open one http URL, counted by splitting the output on that prefix;
		// one of them is the ConsoliAds more-fun URL.
		string opened = Run ("policyButtonClicked", "facebookButtonClicked", "twitterButtonClicked", "gPlusButtonClicked", "youtubeButtonClicked",
			"moreButtonClicked", "game1Clicked", "game2Clicked", "game3Clicked", "game4Clicked");
		Assert.Equal (10, opened.Split ("open URL http").Length - 1);
		Assert.Contains ("open URL " + ConsoliAds.Instance.moreFunURL, opened);
	}
}
