/*
 * Covers how a level ends. A win saves stars, cash and unlocked levels and shows the result panel
 * after a delay; a fail stops the guards and shows the fail panel. Revive, retry, next and the
 * result buttons then route the player onward. Each test seeds PreferenceManager and Constants,
 * builds the scene with LevelHudScene, and ends the level through lvlComplete, lethal damage or
 * the timer. It then reads saved values and panel states. Most checks wait about 4 s, the time the
 * result panel takes to appear after a win.
 */
using UnityEngine;
using Xunit;

public class LevelEndTests : GameTest
{
	/// <summary>
	/// The gameplay scene name, which LevelHudScene.Build also sets as the loading target.
	/// </summary>
	const string LevelScene = "Stickman Jail Break Escape";

	[Fact]
	public void WinSavesProgressAndShowsTheResult()
	{
		PreferenceManager.setEscapeLevel(5);
		PreferenceManager.setPlayerCash(100);
		LevelHudScene s = LevelHudScene.Build().Start();
		s.Pick(s.Drop(Bonus.BonusType.CASH, 10));
		s.Drop(Bonus.BonusType.CASH, 5);
		s.hud.lvlComplete(false);
		Assert.Equal(1, PreferenceManager.getLevelStars(5, 3));
		// 115 = 100 saved + 10 picked up + 5 from the pickup still lying in the level.
		Assert.Equal(115, PreferenceManager.getPlayerCash());
		Assert.Equal(6, PreferenceManager.getEscapeLevel());
		Assert.True(s.hud.playerWin.isPlaying);
		// At 3 s the HUD is gone but the panel is not yet shown. By 4 s it shows the win layout
		// with medals, and the player's movement is off.
		Engine.Run(3f);
		Assert.False(s.hud.hudItems.activeSelf || s.result.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.True(s.result.gameObject.activeSelf && s.result.WinText.activeSelf && s.result.btnContinue.activeSelf);
		Assert.False(s.result.FailText.activeSelf || s.result.btnRetry.activeSelf);
		Assert.True(s.result.MedalsRoot.activeSelf);
		Assert.False(s.player.GetComponent<Controller3DExample>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(Constants.GAME_MODE.ESCAPE, 5, 6, 1)]
	[InlineData(Constants.GAME_MODE.ESCAPE, 7, 7, 1)]
	[InlineData(Constants.GAME_MODE.RIOT, 5, 1, 6)]
	public void WinUnlocksFromTheHighestLevelOfItsMode(Constants.GAME_MODE mode, int highest, int escape, int riot)
	{
		Constants.SelectedGameMode = mode;
		// Only a win on the mode's highest level unlocks the next one. Level 5 at Escape 5 gives
		// 6, at Escape 7 it stays 7, and Riot 5 gives 6 while Escape keeps 1.
		if (mode == Constants.GAME_MODE.RIOT) PreferenceManager.setRiotLevel(highest);
		else PreferenceManager.setEscapeLevel(highest);
		LevelHudScene.Build().Start().hud.lvlComplete(false);
		Assert.Equal(escape, PreferenceManager.getEscapeLevel());
		Assert.Equal(riot, PreferenceManager.getRiotLevel());
	}

	[Fact]
	public void ALoadedAdHoldsTheResultUntilItCloses()
	{
		LevelHudScene s = LevelHudScene.Build().Start();
		// A loaded ad holds back the result panel for as long as it stays open. Once it closes,
		// the panel appears within 4 s.
		s.ads.PH2_Ad.isloaded = true;
		s.hud.lvlComplete(false);
		Engine.Run(5f);
		Assert.False(s.result.gameObject.activeSelf);
		s.hud.GetComponent<ShowTapdaq>().CloseAd();
		Engine.Run(4f);
		Assert.True(s.result.gameObject.activeSelf && s.result.WinText.activeSelf);
	}

	[Fact]
	public void LevelUpRefillsEnergyAndAsksForARating()
	{
		PreferenceManager.setEscapeLevel(6);
		// The XP level is read first and one unit of energy is spent, so the level-up and its
		// energy refill can be seen.
		Constants.level = PreferenceManager.getXP_LEVEL();
		EnergyManager.UseEnergy();
		LevelHudScene s = LevelHudScene.Build(6).Start();
		s.hud.lvlComplete(false);
		Engine.Run(4f);
		// Winning level 6 raises the level to 3, refills energy to 10, and shows both the level-up
		// and rating panels at local zero.
		Assert.Equal("3", s.hud.levelUpScreenVal.text);
		Assert.Equal(3, Constants.level);
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.Equal(Vector3.zero, s.hud.LevelUp.transform.localPosition);
		Assert.Equal(Vector3.zero, s.hud.RateUs.transform.localPosition);

		// Continue and Later slide both panels away, and Later does not record a rating.
		s.hud.SendMessage("OnLevelUpContinuePressed");
		s.hud.SendMessage("RateUsLATER");
		Engine.Run(1f);
		Assert.NotEqual(Vector3.zero, s.hud.LevelUp.transform.localPosition);
		Assert.NotEqual(Vector3.zero, s.hud.RateUs.transform.localPosition);
		Assert.False(PreferenceManager.HasRatedUs);
		s.hud.SendMessage("RateUsNO");
		Assert.True(PreferenceManager.HasRatedUs);
		// Cleared so that Yes is seen setting the flag on its own; it also opens exactly one URL.
		PreferenceManager.HasRatedUs = false;
		s.hud.SendMessage("RateUsYES");
		Assert.True(PreferenceManager.HasRatedUs);
		Assert.Single(Application.openedURLs);
	}

	[Fact]
	public void FailStopsTheEnemiesShowsTheFailPanelAndCutsTheControls()
	{
		// With this counter value, the rate-us prompt shows on this fail.
		Constants.RATEUS_COUNTER = 2;
		LevelHudScene s = LevelHudScene.Build().Start();
		AIController ai = s.enemy.GetComponent<AIController>();
		// The guard is put mid-attack with its sound playing, so the fail can be seen stopping
		// both.
		ai.OnAttackStart();
		s.enemy.GetComponent<AudioSource>().Play();
		s.health.getHitWithDamage(150, 0, true);
		Assert.True(s.hud.playerLoose.isPlaying);
		Engine.Run(0.3f);
		Assert.True(s.result.gameObject.activeSelf && s.result.FailText.activeSelf && s.result.btnRetry.activeSelf);
		Assert.False(s.result.WinText.activeSelf || s.result.btnContinue.activeSelf || s.result.MedalsRoot.activeSelf);
		Assert.False(s.hud.hudItems.activeSelf || ai.isAttacking || s.enemy.GetComponent<AudioSource>().isPlaying);
		Assert.True(ai.hudOverride);
		Assert.True(s.result.rateUs.gameObject.activeSelf);
		// Controls stay on at 0.3 s and are cut, along with the CharacterController, by 0.6 s.
		Assert.True(s.player.GetComponent<Controller3DExample>().enabled);
		Engine.Run(0.3f);
		Assert.False(s.player.GetComponent<Controller3DExample>().enabled || s.player.GetComponent<CharacterController>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReviveRestoresThePlayerWithOneTimerFrom300()
	{
		LevelHudScene s = LevelHudScene.Build().Start();
		s.health.getHitWithDamage(150, 0, true);
		Engine.Run(1f);
		s.hud.SendMessage("OnRevivePressed");
		// Revive restores full health, empties the bar, hides the result, and turns the controls
		// back on. It also clears the dead and HUD-override flags.
		Assert.Equal(100f, s.health.health);
		Assert.Equal(0f, s.hud.healthBar.Value);
		Assert.False(s.result.gameObject.activeSelf);
		Assert.True(s.hud.hudItems.activeSelf && s.player.GetComponent<Controller3DExample>().enabled && s.player.GetComponent<CharacterController>().enabled);
		Assert.False(s.player.GetComponent<Controller3DExample>().isDead || s.enemy.GetComponent<AIController>().hudOverride);
		Engine.Run(10f);
		// After 10 s of the revived run, the timer reads 04:51.
		Assert.Equal("04:51", s.hud.timerText.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AFailRunsOnceEvenWhenTheTimerRunsOutBehindItAndAReviveLetsTheNextFailShow()
	{
		LevelHudScene s = LevelHudScene.Build();
		// The 3 s countdown runs out after the lethal hit. The already-running fail still reports
		// one "Mission5:Fail" event (level 5 from Build) and plays one lose sound.
		s.hud.timeToComplete = 3;
		s.Start();
		s.health.getHitWithDamage(150, 0, true);
		Engine.Run(6f);
		Assert.Equal("00:00", s.hud.timerText.text);
		Assert.Single(GAManager.designEvents, "Mission5:Fail");
		Assert.Single(s.hud.playerLoose.played);

		// Revive resets the fail, so the next death reports again, making two events.
		s.hud.SendMessage("OnRevivePressed");
		s.health.getHitWithDamage(150, 0, true);
		Engine.Run(1f);
		Assert.True(s.result.gameObject.activeSelf && s.result.FailText.activeSelf);
		Assert.Equal(2, GAManager.designEvents.FindAll(e => e == "Mission5:Fail").Count);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("onRetryPressed", 5, Constants.GAME_MODE.ESCAPE, 10, LevelScene, LevelScene, 5, 9)]
	[InlineData("onRetryPressed", 5, Constants.GAME_MODE.RIOT, 10, "hintMode", LevelScene, 5, 9)]
	[InlineData("onRetryPressed", 4, Constants.GAME_MODE.ESCAPE, 10, LevelScene, LevelScene, 4, 10)]
	[InlineData("onNextPressed", 5, Constants.GAME_MODE.ESCAPE, 10, "LoadingScene", LevelScene, 6, 9)]
	[InlineData("onNextPressed", 22, Constants.GAME_MODE.ESCAPE, 10, "LoadingScene", "Menu", 22, 10)]
	[InlineData("onRetryPressed", 5, Constants.GAME_MODE.ESCAPE, 0, "LoadingScene", "Menu", 5, 0)]
	[InlineData("onNextPressed", 5, Constants.GAME_MODE.ESCAPE, 0, "LoadingScene", "Menu", 6, 0)]
	public void RetryAndNextSpendEnergyAndLoad(string button, int level, Constants.GAME_MODE mode, int energy, string scene, string target, int selected, int energyLeft)
	{
		Constants.SelectedGameMode = mode;
		// Spends one unit for each step from energy up to 10: 10 spends none, and 0 spends all.
		for (int i = energy; i < 10; i++) EnergyManager.UseEnergy();
		// Rows: retry at level 5 spends one unit and reloads directly (Riot goes through
		// hintMode), while level 4 spends none. Next spends one and advances to 6 through the
		// loading scene. At 22, Next goes to the menu. With no energy, both buttons go to the
		// menu, and Next still advances the level.
		LevelHudScene s = LevelHudScene.Build(level).Start();
		s.health.getHitWithDamage(150, 0, true);
		Engine.Run(1f);
		s.hud.SendMessage(button);
		Engine.Run(0.1f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(target, SwitchScreenScript.Target);
		Assert.Equal(selected, Constants.Selected_Level);
		Assert.Equal(energyLeft, EnergyManager.EnergyValue);
	}

	[Theory]
	[InlineData(2f, Constants.Medals.GOLD)]
	[InlineData(8f, Constants.Medals.SILVER)]
	[InlineData(14f, Constants.Medals.BRONZE)]
	public void MedalIsTheTimeAgainstTheKillAllowance(float played, Constants.Medals medal)
	{
		LevelHudScene s = LevelHudScene.Build();
		// A second guard changes the kill count that the medal times are weighed against.
		Object.Instantiate(s.enemy);
		s.Start();
		Engine.Run(played);
		s.hud.lvlComplete(false);
		Engine.Run(4f);
		Assert.Equal(medal == Constants.Medals.GOLD, s.result.GoldMedal.activeSelf);
		Assert.Equal(medal == Constants.Medals.SILVER, s.result.SilverMedal.activeSelf);
		Assert.Equal(medal == Constants.Medals.BRONZE, s.result.BrawnsMedal.activeSelf);
		// The enemy total is reset once the result has been shown.
		Assert.Equal(0, Constants.totalEnemies);
	}

	[Theory]
	[InlineData("OnRetry", "LoadingScene", LevelScene)]
	[InlineData("OnHome", "LoadingScene", "Menu")]
	[InlineData("OnNext", "", LevelScene)]
	public void ResultPanelButtons(string button, string scene, string target)
	{
		bool continued = false;
		System.Action onContinue = () => continued = true;
		LevelCompleteFailScript.OnContinuePressed += onContinue;
		LevelHudScene s = LevelHudScene.Build().Start();
		s.hud.lvlComplete(false);
		Engine.Run(4f);
		// Set after the panel shows, so only the button can change it: Retry zeroes the cash and
		// the others keep it.
		Constants.cashcollected = 10;
		s.result.SendMessage(button);
		Engine.Frame();
		// Unsubscribed before the asserts, so a failing assert cannot leave the handler on the
		// static event for later tests.
		LevelCompleteFailScript.OnContinuePressed -= onContinue;
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(target, SwitchScreenScript.Target);
		Assert.Equal(button == "OnNext", continued && !s.result.gameObject.activeSelf);
		Assert.Equal(button == "OnRetry" ? 0 : 10, Constants.cashcollected);
	}
}
