/*
 * Checks where the main menu's Play button and level list lead: the tutorial or level selected,
 * the energy spent, the level buttons' lock, star and chapter states, the mode screens, and the
 * move to the loading scene. Menu registers a LoadingScene builder that records it ran and adds a
 * SwitchScreenScript. Tests can therefore tell whether and when that scene loaded, and which scene
 * followed it. Tutorial and first-launch flags are set before the menu starts, because they decide
 * where Play goes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuPlayTests : GameTest
{
	/// <summary>
	/// Only the registered LoadingScene builder sets this flag. xUnit makes a new test-class
	/// instance for each test, so it starts false in every test.
	/// </summary>
	bool loadingShown;

	/// <summary>
	/// Registers the builder before starting the menu, so any load of LoadingScene during the test
	/// runs it.
	/// </summary>
	MainMenu Menu()
	{
		Engine.RegisterScene("LoadingScene", () =>
		{
			loadingShown = true;
			new GameObject("Loading").AddComponent<SwitchScreenScript>();
		});
		return StartMenu();
	}

	/// <summary>
	/// Marks the first count tutorials as done, in the fixed order movement, fight, hidden objects.
	/// A count of 0 marks none, and any count above 2 marks all three.
	/// </summary>
	static void DoneTutorials(int count)
	{
		if (count > 0)
			PreferenceManager.setMovementtutorial();
		if (count > 1)
			PreferenceManager.setfighttutorial();
		if (count > 2)
			PreferenceManager.setHiddenObjectsTutorial();
	}

	static bool Shown(AnimateTweenUsingPositionArray panel)
	{
		return panel.transform.localPosition == panel.positions[0];
	}

	/// <summary>
	/// Level numbers start at 1 but the array starts at 0, so level 21 is element 20.
	/// </summary>
	static LevelButtonController Button(LevelButtonsInitializer list, int level)
	{
		return list.levels[level - 1];
	}

	[Fact]
	public void PlayStartsTheMovementTutorialThroughTheLoadingScene()
	{
		MainMenu menu = Menu();

		menu.SendMessage("OnPlayButtonPressed");

		// Play fills the door codes. The first is fixed at 1234, all of them have four digits, and
		// the rest are not all equal.
		Assert.Equal(1234, Constants.doorCodes[0]);
		Assert.All(Constants.doorCodes, code => Assert.InRange(code, 1000, 9999));
		Assert.True(Constants.doorCodes.Skip(1).Distinct().Count() > 1);
		Assert.Equal(1, Constants.Selected_Level);
		// The loading scene appears between 1.9 and 2.2 s after the press. It then loads its
		// target, which must not be the menu.
		Engine.Run(1.9f);
		Assert.False(loadingShown);
		Engine.Run(0.3f);
		Assert.True(loadingShown);
		Assert.NotEqual("Menu", SwitchScreenScript.Target);
		Assert.Equal(SwitchScreenScript.Target, Application.loadedLevelName);
		// Energy stays at the full 10, so this start costs nothing, unlike level 1 after the
		// tutorials, which leaves 9.
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	public void PlayRunsTheTutorialsInOrder(int done, int level)
	{
		// One tutorial done selects 2 and two done select 3, so the tutorials run in order.
		DoneTutorials(done);
		MainMenu menu = Menu();

		menu.SendMessage("OnPlayButtonPressed");
		Engine.Run(2.2f);

		Assert.Equal(level, Constants.Selected_Level);
		Assert.True(loadingShown);
		Assert.Equal(SwitchScreenScript.Target, Application.loadedLevelName);
	}

	[Fact]
	public void FirstPlayAfterTheTutorialsStartsLevelOneForOneEnergy()
	{
		DoneTutorials(3);
		MainMenu menu = Menu();

		menu.SendMessage("OnPlayButtonPressed");

		// The first Play after the tutorials must leave isFirstLaunch false and takes one energy
		// point (10 to 9) at once, before anything loads.
		Assert.False(PreferenceManager.isFirstLaunch());
		Assert.Equal(1, Constants.Selected_Level);
		Assert.Equal(9, EnergyManager.EnergyValue);
		Engine.Run(3f);
		Assert.True(loadingShown);
		Assert.Equal(SwitchScreenScript.Target, Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(Constants.GAME_MODE.ESCAPE, "OnEscapePressed")]
	[InlineData(Constants.GAME_MODE.RIOT, "OnRiotPressed")]
	[InlineData(Constants.GAME_MODE.SURVIVAL, "OnSurvivalPressed")]
	public void LevelListModesStartTheirLevel(Constants.GAME_MODE mode, string modeButton)
	{
		DoneTutorials(3);
		PreferenceManager.setFirstLaunch();
		// Progress 23 is one past the 22 levels. By the time a mode is picked, both stored values
		// read back as 22.
		PreferenceManager.setEscapeLevel(23);
		PreferenceManager.setRiotLevel(23);
		MainMenu menu = Menu();

		menu.SendMessage("OnPlayButtonPressed");
		// The mode choice is still hidden 0.2 s after Play and showing at 0.6 s.
		Engine.Run(0.2f);
		Assert.False(menu.ModeObj.activeSelf);
		Engine.Run(0.4f);
		Assert.True(menu.ModeObj.activeSelf);
		Assert.True(Shown(menu.LevelsMain));
		Assert.False(menu.PlayButton.activeSelf);
		Assert.Equal(MainMenu.View.LEVELS, menu.currentView);

		menu.ModeObj.SendMessage(modeButton);
		Engine.Run(1.1f);
		Assert.True(Shown(menu.BackButton));
		Assert.Equal(mode, Constants.SelectedGameMode);
		// Survival goes straight on and opens no level screen. Riot uses its own screen, and
		// escape uses the shared one.
		if (mode != Constants.GAME_MODE.SURVIVAL)
		{
			AnimateTweenUsingPositionArray screen = mode == Constants.GAME_MODE.RIOT ? menu.RiotLevelScreen : menu.LevelScreen;
			Assert.True(Shown(screen));
			Assert.Equal(22, mode == Constants.GAME_MODE.RIOT ? PreferenceManager.getRiotLevel() : PreferenceManager.getEscapeLevel());
			// Level 21 is pressed on its button directly, and Selected_Level must follow it at
			// once.
			Button(screen.GetComponent<LevelButtonsInitializer>(), 21).SendMessage("OnPlayPressed");
			Assert.Equal(21, Constants.Selected_Level);
		}
		Assert.Equal(9, EnergyManager.EnergyValue);
		Engine.Run(3f);
		// Riot ends in the scene named hintMode rather than the loading scene's target.
		if (mode == Constants.GAME_MODE.RIOT)
			Assert.Equal("hintMode", Application.loadedLevelName);
		else
			Assert.Equal(SwitchScreenScript.Target, Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelListShowsLocksStarsAndModeProgress()
	{
		DoneTutorials(3);
		PreferenceManager.setFirstLaunch();
		PreferenceManager.setEscapeLevel(12);
		PreferenceManager.setRiotLevel(3);
		// Two stars on level 11, so its first two of three star objects are active.
		PreferenceManager.setLevelStars(11, 2);
		// The last survival score, 30, is above the stored best of 20, and opening the list raises
		// the best to 30.
		PreferenceManager.setSurvLast(30);
		PreferenceManager.setSurvivalMax(20);
		MainMenu menu = Menu();
		LevelButtonsInitializer riot = menu.RiotLevelScreen.GetComponent<LevelButtonsInitializer>();

		menu.SendMessage("OnPlayButtonPressed");
		Engine.Run(0.5f);

		// With progress at 12, level 11 shows as done, 12 as selected and 13 as locked. Only
		// chapter two's buttons are visible, so 10 is hidden and 20 is shown.
		LevelButtonController done = Button(menu.levels, 11);
		Assert.True(done.activeState.activeSelf);
		Assert.False(done.lockedState.activeSelf);
		Assert.Equal(new[] { true, true, false }, done.Active_Stars.Select(s => s.activeSelf));
		Assert.True(Button(menu.levels, 12).SelectedState.activeSelf);
		Assert.False(Button(menu.levels, 12).activeState.activeSelf);
		Assert.True(Button(menu.levels, 13).lockedState.activeSelf);
		Assert.False(Button(menu.levels, 10).gameObject.activeSelf);
		Assert.True(Button(menu.levels, 20).gameObject.activeSelf);
		// Chapters one and two are unlocked and three is not. Chapter two, which holds level 12,
		// is highlighted.
		Assert.Equal(new[] { true, true, false }, menu.levels.chapters.Select(c => c.GetComponent<LevelGroup>().unlockedState.activeSelf));
		Assert.True(menu.levels.chapters[1].GetComponent<LevelGroup>().selectedState.activeSelf);
		Assert.True(Button(riot, 3).activeState.activeSelf);
		Assert.True(Button(riot, 4).lockedState.activeSelf);

		ModeIni[] modes = menu.ModeObj.GetComponentsInChildren<ModeIni>();
		// Mode cards show escape 12 and riot 3, with their bars scaled to 12/22 and 3/22 of the 22
		// levels.
		Assert.Equal(new[] { "12", "3" }, modes.Select(m => m.Levelvalue.text));
		Assert.Equal(new[] { 12 / 22f, 3 / 22f }, modes.Select(m => m.Levelbar.localScale.x));
		Survivalunlocked survival = menu.ModeObj.GetComponentInChildren<Survivalunlocked>();
		Assert.Equal(30, PreferenceManager.getSurvivalMax());
		Assert.Equal("30", survival.survmax.text);
		Assert.Equal("30", survival.survLast.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ClickingAChapterShowsItsLevelsAndHighlightsIt()
	{
		PreferenceManager.setEscapeLevel(12);
		MainMenu menu = Menu();
		LevelGroup[] chapters = menu.levels.chapters.Select(c => c.GetComponent<LevelGroup>()).ToArray();

		for (int chapter = 1; chapter <= 2; chapter++)
		{
			Assert.True(chapters[chapter - 1].GetComponent<tk2dUIItem>().SimulateClick());
			// Each chapter holds ten levels: level 11 gives (11 − 1) / 10 + 1 = 2. Only the
			// clicked chapter's buttons are active, and only that chapter is highlighted.
			Assert.Equal(Enumerable.Range(1, 22).Select(level => (level - 1) / 10 + 1 == chapter), menu.levels.levels.Select(b => b.gameObject.activeSelf));
			Assert.Equal(chapters.Select(c => c.chapterNumber == chapter), chapters.Select(c => c.selectedState.activeSelf));
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StartingALevelWithoutEnergySpendsNothingAndOpensTheEnergyPanel()
	{
		DoneTutorials(3);
		PreferenceManager.setFirstLaunch();
		// Ten uses empty the full 10 points.
		for (int i = 0; i < 10; i++)
			EnergyManager.UseEnergy();
		MainMenu menu = Menu();
		menu.SendMessage("OnPlayButtonPressed");
		Engine.Run(0.5f);
		menu.ModeObj.SendMessage("OnEscapePressed");
		Engine.Run(1.1f);

		// With no energy, pressing level 1 spends nothing and loads no scene, so the loaded name
		// stays empty. It opens the energy panel and hides the top bar instead.
		Button(menu.levels, 1).SendMessage("OnPlayPressed");
		Engine.Run(3f);

		Assert.Equal(0, EnergyManager.EnergyValue);
		Assert.False(loadingShown);
		Assert.Equal("", Application.loadedLevelName);
		Assert.True(Shown(menu.Energy));
		Assert.False(menu.TopBar.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
