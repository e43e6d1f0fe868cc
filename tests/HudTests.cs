/*
 * Drives the level HUD through LevelHudScene and checks what the player sees: the mission
 * briefing, the countdown, pickups, damage, pausing and the fail panel. Each test builds a fresh
 * scene, advances simulated time with Engine.Run or Engine.Frame, and calls HUD handlers by their
 * message names. The asserts depend on the HUD's delays, such as the 1.5 s briefing that Start
 * waits out, so changing a delay means revisiting these numbers. Static state such as
 * Constants.cashcollected and Time.timeScale is read directly after each step.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	[Fact]
	public void BriefingThenTheTimedMissionWithPickupsAndHits()
	{
		LevelHudScene s = LevelHudScene.Build();
		Engine.Run(1f);
		s.hud.setMissionDetailText("Get out of the cell");
		Assert.Equal("Get out of the cell", s.hud.missionDetail.text);
		// Build's default level is 5, so the second briefing line reads "Night", some spaces, then
		// 5.
		Assert.Matches("^Night +5$", s.hud.missionDetail1.text);
		Assert.Equal("0", s.hud.txtCash.text);
		// Before the mission is continued, the briefing sits at local zero (the shown position)
		// and the HUD items stay hidden.
		Assert.Equal(Vector3.zero, s.hud.MissionScreen.transform.localPosition);
		Assert.False(s.hud.hudItems.activeSelf);

		s.Start();
		Engine.Run(5f);
		// Once continued, the briefing has slid off zero, and the HUD, pause button and guard AI
		// are all live.
		Assert.NotEqual(Vector3.zero, s.hud.MissionScreen.transform.localPosition);
		Assert.True(s.hud.hudItems.activeSelf && s.hud.pauseBtn.activeSelf);
		Assert.True(s.enemy.GetComponent<AIController>().isEnabled);
		Assert.Equal("00:55", s.hud.timerText.text);
		// The timer bar's clip width follows the remaining time; the range allows for frame-step
		// rounding.
		Assert.InRange(s.hud.TimerSprite.ClipRect.width, 0.9f, 0.93f);

		s.Pick(s.Drop(Bonus.BonusType.CASH, 10));
		Assert.Equal("10", s.hud.txtCash.text);
		Assert.Equal(10, Constants.cashcollected);
		// 10 cash lands the running total on a multiple of 10, dropping the fire rate from 0.5 to
		// 0.4, as PickupRules traces.
		Assert.Equal(0.4f, Constants.gunFireRate, 4);
		s.health.getHitWithDamage(30, 0, true);
		// The bar holds the lost fraction of health: 30 damage from 100 gives 0.3. Revive shows 0
		// at full health and death shows 1.
		Assert.Equal(0.3f, s.hud.healthBar.Value, 4);
		// Taking damage short of death must not open the result panel.
		Assert.False(s.result.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TimePickupExtendsTheCountdownAndRunningOutFails()
	{
		LevelHudScene s = LevelHudScene.Build();
		// Set before Start, so the countdown begins at 3 s.
		s.hud.timeToComplete = 3;
		s.Start();
		Engine.Run(1f);
		// The pickup adds 2 s, for a 5 s countdown. After 1 + 4 = 5 s it reads 00:00, yet the fail
		// panel only appears within the next 1.5 s.
		s.Pick(s.Drop(Bonus.BonusType.TIME, 2));
		Engine.Run(4f);
		Assert.Equal("00:00", s.hud.timerText.text);
		Assert.False(s.result.gameObject.activeSelf);
		Engine.Run(1.5f);
		Assert.True(s.result.gameObject.activeSelf && s.result.FailText.activeSelf);
		Assert.True(s.hud.playerLoose.isPlaying);
	}

	[Theory]
	[InlineData(3)]
	[InlineData(11)]
	[InlineData(13)]
	[InlineData(Constants.enemyDanceLevel)]
	public void IntroLevelsStartTheMissionAfterTheirCameraIntro(int level)
	{
		LevelHudScene s = LevelHudScene.Build(level);
		// Intro levels look for an object tagged switchCam.
		LevelHudScene.Tagged("CamShift", "switchCam");
		s.Start();
		Engine.Run(1f);
		// One second in, the camera intro is still running: the HUD is hidden and the timer has no
		// text yet.
		Assert.False(s.hud.hudItems.activeSelf);
		Assert.Empty(s.hud.timerText.text);
		// 25 s is an upper bound for the intro to finish and hand over to the mission.
		Engine.Run(25f);
		Assert.True(s.hud.hudItems.activeSelf && s.hud.missionStarted);
		Assert.True(s.hud.cam.GetComponent<Follow>().enabled);
		Assert.True(s.enemy.GetComponent<AIController>().isEnabled);
		Assert.NotEmpty(s.hud.timerText.text);
	}

	[Fact]
	public void PauseResumeBackAndMenu()
	{
		LevelHudScene s = LevelHudScene.Build();
		Engine.Run(1f);
		// Before the mission starts pause does nothing.
		s.hud.SendMessage("OnPausePressed");
		Engine.Run(1f);
		Assert.Equal(1f, Time.timeScale);
		// The ignored press leaves the pause panel off its shown position.
		Assert.NotEqual(Vector3.zero, s.hud.pausePanel_.transform.localPosition);

		s.Start();
		s.hud.SendMessage("OnPausePressed");
		// The HUD items hide at once, but time keeps running until the panel has arrived; only at
		// 1 s is timeScale 0.
		Engine.Run(0.5f);
		Assert.False(s.hud.hudItems.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(0.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.zero, s.hud.pausePanel_.transform.localPosition);

		// Resume restores timeScale immediately, and the HUD and panel are back within a second.
		s.hud.SendMessage("OnResumePressed");
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(1f);
		Assert.True(s.hud.hudItems.activeSelf);
		Assert.NotEqual(Vector3.zero, s.hud.pausePanel_.transform.localPosition);
		// Resumed within the 0.9 s the panel takes, the game does not pause after all.
		s.hud.SendMessage("OnPausePressed");
		Engine.Run(0.5f);
		s.hud.SendMessage("OnResumePressed");
		Engine.Run(1f);
		Assert.Equal(1f, Time.timeScale);

		// The back-button pause also hides the fire buttons along with the HUD items.
		s.hud.SendMessage("onBackPause");
		Engine.Run(1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(s.hud.fireButtons.activeSelf || s.hud.hudItems.activeSelf);
		Assert.Equal(Vector3.zero, s.hud.pausePanel_.transform.localPosition);

		// Leaving for the menu resets timeScale to 1 and goes through LoadingScene with Menu as
		// its target.
		s.hud.SendMessage("OnMenuPressed");
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal("Menu", SwitchScreenScript.Target);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PickupRules()
	{
		LevelHudScene s = LevelHudScene.Build().Start();
		// The fire rate drops when the running total lands on a multiple of 10.
		s.Pick(s.Drop(Bonus.BonusType.CASH, 5));
		Assert.Equal(0.5f, Constants.gunFireRate, 4);
		s.Pick(s.Drop(Bonus.BonusType.CASH, 5));
		Assert.Equal(0.4f, Constants.gunFireRate, 4);
		s.Pick(s.Drop(Bonus.BonusType.CASH, 7));
		Assert.Equal(0.4f, Constants.gunFireRate, 4);
		Assert.Equal("17", s.hud.txtCash.text);
		// Down by 0.1 at 20 and 30, then no lower than 0.2 at 40 and 50.
		foreach (int cash in new[] { 3, 10, 10, 10, 10 })
			s.Pick(s.Drop(Bonus.BonusType.CASH, cash));
		Assert.Equal(0.2f, Constants.gunFireRate, 4);

		// Health: nothing at full health, added below it, nothing after death.
		s.Pick(s.Drop(Bonus.BonusType.HEALTH, 20));
		Assert.Equal(100f, s.health.health);
		// 100 − 50 = 50, then +20 = 70, so the bar shows 0.3 lost.
		s.health.getHitWithDamage(50, 0, true);
		s.Pick(s.Drop(Bonus.BonusType.HEALTH, 20));
		Assert.Equal(70f, s.health.health);
		Assert.Equal(0.3f, s.hud.healthBar.Value, 4);
		// The lethal hit leaves health at 0. A later pickup cannot revive, and the bar stays at 1.
		s.health.getHitWithDamage(100, 0, true);
		s.Pick(s.Drop(Bonus.BonusType.HEALTH, 20));
		Assert.Equal(0f, s.health.health);
		Assert.Equal(1f, s.hud.healthBar.Value);
		// Every pickup is destroyed when touched, whether or not it had any effect.
		Assert.Empty(Object.FindObjectsOfType<Bonus>());
	}

	[Theory]
	[InlineData(Constants.GAME_MODE.ESCAPE, 7, 0, 0)]
	[InlineData(Constants.GAME_MODE.SURVIVAL, 7, 7, 7)]
	[InlineData(Constants.GAME_MODE.SURVIVAL, 3, 3, 5)]
	public void DeathFailsAndSurvivalKeepsItsKillRecord(Constants.GAME_MODE mode, int killed, int last, int best)
	{
		Constants.SelectedGameMode = mode;
		// Survival starts with a stored best of 5; other modes start with 0.
		PreferenceManager.setSurvivalMax(mode == Constants.GAME_MODE.SURVIVAL ? 5 : 0);
		LevelHudScene s = LevelHudScene.Build().Start();
		// Survival plays without the countdown panel.
		Assert.Equal(mode != Constants.GAME_MODE.SURVIVAL, s.hud.timepanel.activeSelf);
		// The kill count is set before death, because the fail path saves it.
		Constants.lastSurvKilled = killed;
		s.health.getHitWithDamage(150, 0, true);
		Engine.Run(1f);
		Assert.Equal(1f, s.hud.healthBar.Value);
		Assert.True(s.result.gameObject.activeSelf && s.result.FailText.activeSelf);
		// Survival saves the kills as the last run and keeps the larger of kills and best: 7 gives
		// 7/7, and 3 gives 3/5. Escape saves nothing, so 0/0 stays.
		Assert.Equal(last, PreferenceManager.getSurvLast());
		Assert.Equal(best, PreferenceManager.getSurvivalMax());
	}
}
