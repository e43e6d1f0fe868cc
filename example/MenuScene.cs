/*
 * Builds the menu scene's object tree in code and returns its MainMenu. Build makes a
 * TapdaqManager object, then a "Menu" root, creates each child object and component under it and
 * assigns them to MainMenu, ModeSelection, the store and level-list fields, and activates the root
 * only at the end. Child, Text and Panel are the shared helpers: Child parents a new object and
 * sets its active state, Text adds a TextMesh, and Panel adds the two-position slider and parks it
 * hidden. LevelList builds the chapter and level buttons for the escape and riot level screens.
 */
using UnityEngine;

/// <summary>
/// The host's part for the menu scene: the objects the scene would hold, with the project's
/// components wired as the scene wires them. Panels slide between a shown (index 0) and a hidden
/// (index 1) position.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Levels in each level list; it also sets the chapter count in LevelList.
	/// </summary>
	public const int LevelCount = 22;

	public static MainMenu Build()
	{
		new GameObject("TapdaqManager").AddComponent<TapdaqManager>();
		GameObject root = new GameObject("Menu");
		// While the root is inactive, its components' Awake and OnEnable wait until the
		// SetActive(true) call at the end of Build, so by then every field below is assigned.
		root.SetActive(false);
		MainMenu menu = root.AddComponent<MainMenu>();

		menu.waitingBG = Child("WaitingBG", root);
		menu.fadeOverlay = Child("Fade", root).AddComponent<CameraFade>();
		menu.door = Child("Door", root);
		menu.player = Child("Player", root);
		menu.player.AddComponent<Controller3DExample1>();
		Child("Door Trigger", menu.player).AddComponent<EnterExitDoor>();
		menu.playerAnim = menu.player.AddComponent<Animator>();

		menu.TopBar = Child("TopBar", root);
		TopBarManipulator topBar = menu.TopBar.AddComponent<TopBarManipulator>();
		topBar.menuScreenItems = new[] { Child("MenuItems", menu.TopBar) };
		// Only the rest-screen items start inactive; the menu-screen items start active.
		topBar.restScreenItems = new[] { Child("RestItems", menu.TopBar, false) };
		menu.coinCurrency = Text("Coins", menu.TopBar);
		menu.cashCurrency = Text("Cash", menu.TopBar);
		menu.levelNumber = Text("XP Level", menu.TopBar);
		menu.levelBar = Child("XP Bar", menu.TopBar).transform;
		menu.mEnergyBar = Child("Energy Bar", menu.TopBar).AddComponent<EnergyBar>();

		menu.playButtonBar = Child("PlayButtonBar", root);
		menu.PlayButton = Child("PlayButton", menu.playButtonBar);
		menu.StoreButton = Child("StoreButton", menu.playButtonBar);
		menu.LeaderBoardButton = Child("LeaderBoardButton", menu.playButtonBar);
		menu.BackButton = Panel("BackButton", root);

		menu.StorePrefab = Child("Store", root);
		NewStoreScript store = menu.StorePrefab.AddComponent<NewStoreScript>();
		store.equippedMarks = new[] { Child("Item 1 Equipped", menu.StorePrefab), Child("Item 2 Equipped", menu.StorePrefab) };
		store.inAppPanel = Child("InAppPanel", menu.StorePrefab, false);
		menu.StoreScreen = Child("StoreScreen", root);
		Child("Scroll", menu.StoreScreen).AddComponent<tk2dUIScrollableArea>();
		menu.WeaponLockingItem = Child("WeaponLockingItem", root);

		menu.Energy = Panel("EnergyPanel", root);
		menu.energyTime = Text("EnergyTime", menu.Energy.gameObject);
		menu.energyFillText = Text("EnergyFillText", menu.Energy.gameObject);
		menu.energyFillText2 = Text("EnergyFillText2", menu.Energy.gameObject);
		menu.energyFillButton = Child("EnergyFillButton", menu.Energy.gameObject);
		menu.Notification = Panel("Notification", root);
		menu.IAPScreen = Panel("IAPScreen", root);
		// The cash panel inside the IAP screen starts inactive.
		menu.IAPScreen.gameObject.AddComponent<IAPScreenManager>().cashPanel = Child("CashPanel", menu.IAPScreen.gameObject, false);
		menu.RateUs = Panel("RateUs", root);
		menu.LevelUp = Panel("LevelUp", root);
		menu.levelUpScreenVal = Text("LevelUpValue", menu.LevelUp.gameObject);
		menu.levelUpScreenReward = Text("LevelUpReward", menu.LevelUp.gameObject);
		menu.connectingScreenTxt = Text("Connecting", root);
		menu.energyRefillSound = Child("EnergyRefillSound", root).AddComponent<AudioSource>();
		menu.energyConsumedSound = Child("EnergyConsumedSound", root).AddComponent<AudioSource>();
		menu.levelUpSound = Child("LevelUpSound", root).AddComponent<AudioSource>();

		menu.LevelsMain = Panel("LevelsMain", root);
		GameObject levels = menu.LevelsMain.gameObject;
		// The mode screen starts inactive, while the two level screens beside it are hidden
		// panels.
		menu.ModeObj = Child("Modes", levels, false);
		menu.LevelScreen = Panel("LevelScreen", levels);
		menu.RiotLevelScreen = Panel("RiotLevelScreen", levels);
		ModeSelection modes = menu.ModeObj.AddComponent<ModeSelection>();
		modes.menu = menu;
		modes.LevelScreen = menu.LevelScreen;
		modes.RiotLevelScreen = menu.RiotLevelScreen;
		// The mode screen gets the same shown and hidden positions as a Panel, but its position is
		// not set here.
		modes.ModeScreen = menu.ModeObj.AddComponent<AnimateTweenUsingPositionArray>();
		modes.ModeScreen.positions = new[] { Vector3.zero, Hidden };
		ModeProgress("EscapeMode", menu.ModeObj, true);
		ModeProgress("RiotMode", menu.ModeObj, false);
		Survivalunlocked survival = Child("SurvivalMode", menu.ModeObj).AddComponent<Survivalunlocked>();
		survival.survmax = Text("Best", survival.gameObject);
		survival.survLast = Text("Last", survival.gameObject);

		// Only the escape list is stored on the menu; the riot list is reached through its
		// screen's component.
		menu.levels = LevelList(menu, menu.LevelScreen.gameObject, true);
		LevelList(menu, menu.RiotLevelScreen.gameObject, false);

		root.SetActive(true);
		return menu;
	}

	/// <summary>
	/// The index-1 position shared by every panel built here.
	/// </summary>
	static readonly Vector3 Hidden = new Vector3(0, 1000, 0);

	public static GameObject Child(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// With a null parent the object stays at the scene root.
		if (parent != null)
			go.transform.parent = parent.transform;
		// This runs after parenting, so an inactive child does not change its parent's state.
		go.SetActive(active);
		return go;
	}

	public static TextMesh Text(string name, GameObject parent)
	{
		return Child(name, parent).AddComponent<TextMesh>();
	}

	public static AnimateTweenUsingPositionArray Panel(string name, GameObject parent)
	{
		AnimateTweenUsingPositionArray panel = Child(name, parent).AddComponent<AnimateTweenUsingPositionArray>();
		panel.positions = new[] { Vector3.zero, Hidden };
		// Every panel starts hidden until something moves it to index 0.
		panel.transform.localPosition = Hidden;
		return panel;
	}

	static void ModeProgress(string name, GameObject parent, bool escape)
	{
		ModeIni mode = Child(name, parent).AddComponent<ModeIni>();
		mode.isEscapeLevel = escape;
		mode.Levelbar = Child("Bar", mode.gameObject).transform;
		mode.Levelvalue = Text("Value", mode.gameObject);
	}

	/// <summary>Chapters of ten level buttons, each button named after its level.</summary>
	static LevelButtonsInitializer LevelList(MainMenu menu, GameObject screen, bool escape)
	{
		LevelButtonsInitializer list = screen.AddComponent<LevelButtonsInitializer>();
		list.isEscapeLevel = escape;
		// The chapter count is rounded up: (22 + 9) / 10 = 3, so the last two levels get a chapter
		// of their own.
		list.chapters = new GameObject[(LevelCount + 9) / 10];
		for (int c = 0; c < list.chapters.Length; c++)
		{
			list.chapters[c] = Child("Chapter " + (c + 1), screen);
			LevelGroup group = list.chapters[c].AddComponent<LevelGroup>();
			group.chapterNumber = c + 1;
			group.lockedState = Child("Locked", list.chapters[c]);
			group.unlockedState = Child("Unlocked", list.chapters[c]);
			group.selectedState = Child("Selected", list.chapters[c]);
			tk2dUIItem click = list.chapters[c].AddComponent<tk2dUIItem>();
			click.sendMessageTarget = list.chapters[c];
			// A click on a chapter sends OnChapterPressed to that chapter's own object.
			click.SendMessageOnClickMethodName = "OnChapterPressed";
		}
		list.levels = new LevelButtonController[LevelCount];
		for (int i = 0; i < LevelCount; i++)
		{
			// Buttons are named "1" to "22" and are children of the screen, not of a chapter.
			LevelButtonController button = Child((i + 1).ToString(), screen).AddComponent<LevelButtonController>();
			button.level = i + 1;
			button.isEscapeLevel = escape;
			button.menu = menu;
			button.activeState = Child("Active", button.gameObject);
			button.lockedState = Child("Locked", button.gameObject);
			// Selected and the three stars start inactive; Active and Locked both start active.
			button.SelectedState = Child("Selected", button.gameObject, false);
			button.Active_Stars = new[] { Child("Star 1", button.gameObject, false), Child("Star 2", button.gameObject, false), Child("Star 3", button.gameObject, false) };
			list.levels[i] = button;
		}
		return list;
	}
}
