/*
 * Drives the main menu's energy, store, in-app, level-list, level-up and rating panels by sending
 * it the messages its buttons send. Between steps the engine clock runs forward, and the tests
 * then check panel positions, active flags, texts, stored preferences and quit requests. Where a
 * test needs stored coins, energy or levels, it sets them before StartMenu builds the menu. A
 * panel counts as shown only while it sits exactly on its first tween position.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuPanelTests : GameTest
{
	/// <summary>
	/// Any other position reads as hidden, including a point part-way through a tween, so callers
	/// must run the clock long enough for the tween to finish first.
	/// </summary>
	static bool Shown(AnimateTweenUsingPositionArray panel)
	{
		return panel.transform.localPosition == panel.positions[0];
	}

	// Energy at 7, the next point 100 s into its 600 s.
	static void SpendThreeEnergy()
	{
		for (int i = 0; i < 3; i++)
			EnergyManager.UseEnergy();
		// Backdates the refill start to 100 seconds ago, as UTC ticks in text form. It is written
		// after the three uses, so it replaces any refill time those uses may have stored.
		PlayerPrefs.SetString("ENERGY_REFILL_TIME", DateTime.UtcNow.AddSeconds(-100).Ticks.ToString());
	}

	/// <summary>
	/// Runs the clock 0.6 s after the message by default so tweens and delayed calls can finish
	/// before the caller asserts. Steps with longer delays pass a longer time.
	/// </summary>
	static void Press(MainMenu menu, string message, float seconds = 0.6f)
	{
		menu.SendMessage(message);
		Engine.Run(seconds);
	}

	[Fact]
	public void RefillFillsEnergyForTenCoinsAndClosesThePanel()
	{
		// 25 coins cover one 10-coin refill and leave 15, which the coin text must show
		// afterwards.
		PreferenceManager.setPlayerCoins(25);
		SpendThreeEnergy();
		MainMenu menu = StartMenu();

		Press(menu, "OnEnergyPressed");
		Assert.True(Shown(menu.Energy));
		// 500 s to the next point and 600 for each of the two after it: three 10-minute units.
		Assert.Equal("3", menu.energyTime.text);
		// With energy short, the panel offers the refill button and hides both the top bar and the
		// play-button bar.
		Assert.True(menu.energyFillButton.activeSelf);
		Assert.False(menu.TopBar.activeSelf);
		Assert.False(menu.playButtonBar.activeSelf);

		// The refill charges 10 coins (25 − 10 = 15) and tops energy up to the full 10. The panel
		// then moves off its shown position and both bars return.
		Press(menu, "OnEnergyRefillPressed");
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.Equal(15, PreferenceManager.getPlayerCoins());
		Assert.Equal("15", menu.coinCurrency.text);
		Assert.False(Shown(menu.Energy));
		Assert.True(menu.TopBar.activeSelf);
		Assert.True(menu.playButtonBar.activeSelf);
		Assert.True(menu.energyRefillSound.isPlaying);
		// A full bar has x scale 1. Each energy point is worth 0.1, as 0.4 at four points and 0.7
		// at seven show elsewhere.
		Assert.Equal(1f, menu.mEnergyBar.transform.localScale.x);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnergyBarShowsAPointThatComesBackWhileTheMenuStaysOpen()
	{
		// Six uses from the full 10 leave 4 points, so the bar starts at scale 0.4.
		for (int i = 0; i < 6; i++)
			EnergyManager.UseEnergy();
		MainMenu menu = StartMenu();
		Assert.Equal(0.4f, menu.mEnergyBar.transform.localScale.x, 4);

		// A refill start 601 s back is just past one 600 s period, so exactly one point is due.
		// The 10 s run gives the still-open menu time to redraw the bar at 0.5.
		PlayerPrefs.SetString("ENERGY_REFILL_TIME", DateTime.UtcNow.AddSeconds(-601).Ticks.ToString());
		Engine.Run(10f);

		Assert.Equal(0.5f, menu.mEnergyBar.transform.localScale.x, 4);
	}

	[Fact]
	public void FullEnergyPanelSaysSoAndRefillDoesNothing()
	{
		// Coins are set so that an unchanged balance of 25 proves the refill press charged nothing
		// while energy was full.
		PreferenceManager.setPlayerCoins(25);
		MainMenu menu = StartMenu();

		Press(menu, "OnEnergyPressed");
		Press(menu, "OnEnergyRefillPressed");

		Assert.Equal("YOUR ENERGY IS CURRENTLY FULL", menu.energyFillText.text);
		Assert.Equal(" ", menu.energyTime.text);
		Assert.False(menu.energyFillButton.activeSelf);
		Assert.Equal(25, PreferenceManager.getPlayerCoins());
		// Unlike the paid and the too-few-coins cases, the panel stays shown after the refill
		// press here.
		Assert.True(Shown(menu.Energy));

		// Opened again with energy spent, it shows its refill texts again.
		Press(menu, "OnEnergyRefillCanceled");
		EnergyManager.UseEnergy();
		Press(menu, "OnEnergyPressed");
		// Joining both texts checks that each one is empty with a single assert.
		Assert.Equal("", menu.energyFillText.text + menu.energyFillText2.text);
	}

	[Fact]
	public void RefillWithoutTenCoinsTakesNothingAndOpensTheInAppPanel()
	{
		// 9 coins is one short of the 10-coin price.
		PreferenceManager.setPlayerCoins(9);
		SpendThreeEnergy();
		MainMenu menu = StartMenu();

		Press(menu, "OnEnergyPressed");
		Press(menu, "OnEnergyRefillPressed");

		// Energy and coins stay at 7 and 9, and the store's in-app panel is opened in place of the
		// refill.
		Assert.Equal(7, EnergyManager.EnergyValue);
		Assert.Equal(9, PreferenceManager.getPlayerCoins());
		Assert.True(menu.StorePrefab.GetComponent<NewStoreScript>().inAppPanel.activeSelf);
		// The energy panel still closes and the top bar returns, but without the refill sound that
		// a paid refill plays.
		Assert.False(Shown(menu.Energy));
		Assert.True(menu.TopBar.activeSelf);
		Assert.False(menu.energyRefillSound.isPlaying);
	}

	[Theory]
	[InlineData("OnEnergyRefillCanceled", true)]
	[InlineData("OnEnergyRefillPressed", true)]
	[InlineData("OnEnergyAutoClose", false)]
	[InlineData("OnBackButtonPressed", true)]
	public void BackAfterTheEnergyPanelClosedQuitsFromTheStartView(string close, bool barsBack)
	{
		// Each way of closing the energy panel must return the menu to a state where the next Back
		// quits. The auto-close case skips the bar check because its data row passes false.
		PreferenceManager.setPlayerCoins(25);
		SpendThreeEnergy();
		MainMenu menu = StartMenu();
		Press(menu, "OnEnergyPressed");
		Press(menu, close);
		Assert.False(Shown(menu.Energy));
		if (barsBack)
			Assert.True(menu.TopBar.activeSelf && menu.playButtonBar.activeSelf);
		// The close message must not quit the app, not even when that message is
		// OnBackButtonPressed; it only closes the panel.
		Assert.False(Application.quitRequested);

		Press(menu, "OnBackButtonPressed");

		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void NotificationCancelOpensTheEnergyPanelAndRetryRefillsASecondLater()
	{
		PreferenceManager.setPlayerCoins(25);
		SpendThreeEnergy();
		MainMenu menu = StartMenu();

		// Cancelling the notification opens the energy panel.
		Press(menu, "onNotificationCanceled");
		Assert.True(Shown(menu.Energy));
		// After 0.9 s the retry has still not refilled, and energy stays at 7. The further 0.2 s
		// run shows the refill lands between 0.9 and 1.1 s after the press.
		Press(menu, "onNotificationRetryPressed", 0.9f);
		Assert.Equal(7, EnergyManager.EnergyValue);
		Engine.Run(0.2f);

		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.False(Shown(menu.Notification));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StoreScrollsToTheEquippedItemAndBackClosesIt()
	{
		// Item 2 is the second store entry, so its mark is at index 1 and the list scrolls to 0.1.
		PreferenceManager.setItemEquipped(2);
		MainMenu menu = StartMenu();
		NewStoreScript store = menu.StorePrefab.GetComponent<NewStoreScript>();

		Press(menu, "onStorePressed");
		Assert.Equal(MainMenu.View.STORE, menu.currentView);
		Assert.False(store.equippedMarks[0].activeSelf);
		Assert.True(store.equippedMarks[1].activeSelf);
		Assert.Equal(0.1f, menu.StoreScreen.GetComponentInChildren<tk2dUIScrollableArea>().Value, 4);
		Assert.True(Shown(menu.BackButton));
		Assert.False(menu.PlayButton.activeSelf);

		// After ItemSelected, a Back run for 0.8 s leaves the store open. Only a Back sent 0.2 s
		// later returns the menu to the start view.
		menu.ItemSelected();
		Press(menu, "OnBackButtonPressed", 0.8f);
		Assert.Equal(MainMenu.View.STORE, menu.currentView);
		Engine.Run(0.2f);
		Press(menu, "OnBackButtonPressed");
		Assert.Equal(MainMenu.View.START, menu.currentView);
		Assert.True(menu.PlayButton.activeSelf);
		Assert.False(Shown(menu.BackButton));
		// Closing the store leaves its screen turned to 180° about z, checked to one decimal.
		Assert.Equal(180f, menu.StoreScreen.transform.eulerAngles.z, 1);
		Assert.False(Application.quitRequested);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void IAPScreenBackClosesTheCashPanelFirstThenTheScreen()
	{
		MainMenu menu = StartMenu();
		GameObject cashPanel = menu.IAPScreen.GetComponent<IAPScreenManager>().cashPanel;

		Press(menu, "OnAdCoinsPressed");
		Assert.True(Shown(menu.IAPScreen));
		Assert.True(menu.TopBar.GetComponent<TopBarManipulator>().restScreenItems[0].activeSelf);
		// With the cash panel open inside the IAP screen, the first Back closes only that panel.
		// The second Back closes the screen and brings back the menu's top-bar items.
		menu.IAPScreen.SendMessage("onGetCash");
		Press(menu, "OnBackButtonPressed");
		Assert.False(cashPanel.activeSelf);
		Assert.True(Shown(menu.IAPScreen));
		Press(menu, "OnBackButtonPressed");
		Assert.False(Shown(menu.IAPScreen));
		Assert.True(menu.TopBar.GetComponent<TopBarManipulator>().menuScreenItems[0].activeSelf);

		// Opened straight onto the cash panel, two onBACK messages sent to the screen itself close
		// the panel and then the screen. Only after that does a menu Back quit.
		Press(menu, "OnAdCashPressed");
		Assert.True(cashPanel.activeSelf);
		menu.IAPScreen.SendMessage("onBACK");
		menu.IAPScreen.SendMessage("onBACK");
		Engine.Run(0.6f);
		Assert.False(Shown(menu.IAPScreen));
		Assert.False(Application.quitRequested);
		Press(menu, "OnBackButtonPressed");
		Assert.True(Application.quitRequested);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BackClosesTheLevelList()
	{
		// With all three tutorials and the first launch marked, Play opens the level list instead
		// of starting a level; the 1.1 s run lets the list finish opening.
		PreferenceManager.setMovementtutorial();
		PreferenceManager.setfighttutorial();
		PreferenceManager.setHiddenObjectsTutorial();
		PreferenceManager.setFirstLaunch();
		MainMenu menu = StartMenu();
		Press(menu, "OnPlayButtonPressed", 1.1f);

		Press(menu, "OnBackButtonPressed");

		Assert.Equal(MainMenu.View.START, menu.currentView);
		Assert.False(Shown(menu.LevelsMain));
		Assert.False(Shown(menu.BackButton));
		Assert.True(menu.PlayButton.activeSelf);
		Assert.True(menu.TopBar.GetComponent<TopBarManipulator>().menuScreenItems[0].activeSelf);
		Assert.False(Application.quitRequested);
	}

	[Theory]
	[InlineData(4, false, true)]
	[InlineData(13, false, true)]
	[InlineData(7, false, false)]
	[InlineData(4, true, false)]
	public void LevelUpContinueAsksForARatingAtLevelsTwoAndFive(int escapeLevel, bool rated, bool asked)
	{
		// The rating prompt appears for escape levels 4 and 13 but not for 7, and never once
		// HasRatedUs is true. The start test shows five stored levels (four completed) as XP level
		// 2 with three completions per step. By that count, 4, 13 and 7 land on XP levels 2, 5 and
		// 3.
		PreferenceManager.setEscapeLevel(escapeLevel);
		PreferenceManager.HasRatedUs = rated;
		MainMenu menu = StartMenu();

		// A Back sent while the level-up screen is up neither closes the screen nor quits.
		menu.SendMessage("ShowLevelUpScreen", PreferenceManager.getXP_LEVEL());
		Press(menu, "OnBackButtonPressed");
		Assert.True(Shown(menu.LevelUp));
		Assert.Equal(PreferenceManager.getXP_LEVEL().ToString(), menu.levelUpScreenVal.text);
		Assert.True(menu.levelUpSound.isPlaying);
		Assert.False(Application.quitRequested);

		// Continue hides the level-up screen, and the case's expected flag decides whether Rate Us
		// must show.
		Press(menu, "OnLevelUpContinuePressed", 1.1f);

		Assert.False(Shown(menu.LevelUp));
		Assert.Equal(asked, Shown(menu.RateUs));
	}

	[Theory]
	[InlineData("RateUsYES", true)]
	[InlineData("RateUsNO", true)]
	[InlineData("RateUsLATER", false)]
	public void RatingAnswers(string answer, bool rated)
	{
		PreferenceManager.setEscapeLevel(4);
		MainMenu menu = StartMenu();
		menu.SendMessage("ShowLevelUpScreen", 2);
		Press(menu, "OnLevelUpContinuePressed", 1.1f);

		// Yes and No both mark the app as rated and Later does not; only Yes opens a URL. After
		// any of the three answers, the next Back quits.
		Press(menu, answer);

		Assert.Equal(rated, PreferenceManager.HasRatedUs);
		Assert.Equal(answer == "RateUsYES" ? 1 : 0, Application.openedURLs.Count);
		Press(menu, "OnBackButtonPressed");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void LeaderboardAndPurchaseEventsReachTheMenuOnlyWhileItIsEnabled()
	{
		MainMenu menu = StartMenu();

		// One leaderboard press counts as one show request.
		menu.SendMessage("OnLeaderboardPressed");
		Assert.Equal(1, PlayServicesManager.leaderboardShows);
		Assert.False(PreferenceManager.AdsRemoved);
		// While the menu is active, a cash purchase event updates the cash text to 50 and an
		// ad-status event sets AdsRemoved.
		PreferenceManager.setPlayerCash(50);
		InAppHandler.RaiseCashPurchasedForTest(50);
		InAppHandler.RaiseAdStatusForTest(true);
		Assert.Equal("50", menu.cashCurrency.text);
		Assert.True(PreferenceManager.AdsRemoved);

		PreferenceManager.AdsRemoved = false;
		PreferenceManager.setPlayerCash(80);
		// Once the menu object is inactive, the same events leave the text at 50, matching neither
		// the stored 80 nor the raised 30, and AdsRemoved stays false.
		menu.gameObject.SetActive(false);
		InAppHandler.RaiseCashPurchasedForTest(30);
		InAppHandler.RaiseAdStatusForTest(true);
		Assert.Equal("50", menu.cashCurrency.text);
		Assert.False(PreferenceManager.AdsRemoved);
		Assert.Empty(Engine.Errors);
	}
}
