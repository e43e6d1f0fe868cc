using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine (no objects, PlayerPrefs, time or scenes) and from the
/// game's static state as a fresh launch has it.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		Constants.reset();
		Constants.Selected_Level = 1;
		Constants.level = 0;
		Constants.SelectedGameMode = Constants.GAME_MODE.NORMAL;
		Constants.OnNextPressed = false;
		Constants.isFirstGameLaunch = true;
		Constants.RATEUS_COUNTER = 0;
	}

	/// <summary>The menu scene as the start builds it, after its first frames.</summary>
	protected static MainMenu StartMenu()
	{
		MainMenu menu = MenuScene.Build();
		Engine.Run(0.1f);
		return menu;
	}
}
