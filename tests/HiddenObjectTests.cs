/*
 * Plays hidden-object rooms built by HiddenObjectScene, with Room setting Constants.Selected_Level
 * before Build so the level is known from the first frame. Tests tap world positions through the
 * main camera, pick items into the tray, select a tray entry and tap a puzzle that needs it. They
 * then check object positions, tray layout, popup text and the InfoList messages left. Tray
 * entries stack down from the target position at y 600 in steps of 90, numbered by name from 1.
 * When an item is used up, the entries below it close up and the next free slot moves back up.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static HiddenObjectScene;
using static MenuScene;
using T = ObjectIdentifier.objectType;
using Tray = TrayItems.objectType;

public class HiddenObjectTests : GameTest
{
	/// <summary>
	/// Level 6 by default. Levels 7 and 9 are used for the resumed tray and the notes handed over
	/// at start.
	/// </summary>
	static HiddenObjectScene Room(int level = 6)
	{
		Constants.Selected_Level = level;
		return HiddenObjectScene.Build();
	}

	static Vector3 At(GameObject go)
	{
		return go.transform.position;
	}

	[Fact]
	public void PickedItemOpensThePuzzleFromTheTray()
	{
		HiddenObjectScene s = Room();
		ObjectIdentifier crowbar = s.Pickup(T.Crowbar);
		ObjectIdentifier screwDriver = s.Pickup(T.ScrewDriver);
		Sink sink = s.Add<Sink>(T.Sink);
		// The sink needs the crowbar, and a correct use slides it to slipDestinationPoint.
		sink.conditionObject = Tray.Crowbar;
		sink.slipDestinationPoint = Point(new Vector3(3, 0, 5));
		s.Hint(T.Crowbar);
		s.Hint(T.Sink);
		// One frame lets the scene's start-up run before any tap.
		Engine.Frame();

		s.Enter();
		Assert.True(CameraSwitch.is1stPersonView);
		Tap(crowbar);
		Tap(screwDriver);
		Engine.Run(1f);
		GameObject entry = s.Entry(Tray.Crowbar);
		Assert.False(crowbar.gameObject.activeSelf);
		// The first entry is named 1 and sits at the target position (500,600,0). The next sits 90
		// lower, at 510.
		Assert.Equal("1", entry.name);
		Assert.Equal(new Vector3(500, 600, 0), At(entry));
		Assert.Equal(510f, At(s.Entry(Tray.ScrewDriver)).y);
		// Picking the crowbar cleared its hint, leaving only the sink's.
		Assert.Equal(T.Sink, s.info.messages.Single().item);

		s.Select(Tray.Crowbar);
		Assert.Equal(Tray.Crowbar, s.tray.selectedItem);
		// Selecting makes the entry the static TrayItems.OBJECT and swaps its background to the
		// selected sprite.
		Assert.Same(entry, TrayItems.OBJECT);
		Assert.Equal("object-selected-bg", entry.GetComponent<tk2dSprite>().CurrentSprite.name);
		Tap(sink);
		// After 3.5 s the crowbar is used up and its entry destroyed. The screwdriver moves up
		// from 510 to 600, and the free slot at targetPos returns to 510.
		Engine.Run(3.5f);
		Assert.Equal(new Vector3(3, 0, 5), At(sink.gameObject));
		Assert.True(entry == null);
		Assert.Equal(600f, At(s.Entry(Tray.ScrewDriver)).y);
		Assert.Equal(510f, At(s.manager.targetPos).y);
		Assert.Empty(s.info.messages);
		Assert.Equal(3, s.tap.tapSound.played.Count);
		Assert.Empty(Engine.Errors);
	}

	// A fresh game fills the tray by taps (ShowInUI), a resumed one from ResumeLevelList.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void GivingTheTapeRecorderTakesItsBatteriesAndCassette(bool resumed)
	{
		HiddenObjectScene s = Room(resumed ? 7 : 6);
		Tray[] parts = { Tray.Batteries, Tray.Cassette, Tray.TapeRecorder };
		if (resumed)
		{
			ResumeLevelList resume = new GameObject("Resume").AddComponent<ResumeLevelList>();
			resume.manager = s.manager;
			// The resumed room fills its tray from this entry with levelNumber 5 instead of from
			// taps.
			resume.data = new[] { new ResumeLevelData { levelNumber = 5, Items = parts } };
		}
		ObjectIdentifier[] picks = resumed ? new ObjectIdentifier[0] : new[] { s.Pickup(T.Batteries), s.Pickup(T.Cassette), s.Pickup(T.TapeRecorder) };
		ObjectIdentifier crowbar = s.Pickup(T.Crowbar);
		GiveTapeRecorder cellMate = s.Add<GiveTapeRecorder>(T.GiveTapeRecorder, "tapeRecorderGiven");
		cellMate.conditionObject = Tray.TapeRecorder;
		cellMate.code = Point(new Vector3(9, 9, 9));
		cellMate.target = Point(new Vector3(1, 2, 3));
		s.Hint(T.GiveTapeRecorder);
		// 2.5 s lets start-up, including any resumed filling, finish before the first tap.
		Engine.Run(2.5f);

		s.Enter();
		foreach (ObjectIdentifier pick in picks)
			Tap(pick);
		Tap(crowbar);
		Engine.Run(1f);
		Assert.All(parts, p => Assert.NotNull(s.Entry(p)));
		s.Select(Tray.TapeRecorder);
		// Giving the tape recorder uses up all three parts, not only the selected one.
		Tap(cellMate);
		Engine.Run(3.5f);
		Assert.All(parts, p => Assert.Null(s.Entry(p)));
		// The item after the three moves up the three freed slots to the first.
		Assert.Equal(600f, At(s.Entry(Tray.Crowbar)).y, 3);
		// The code note moves to the cell mate's target.
		Assert.Equal(new Vector3(1, 2, 3), At(cellMate.code));
		Assert.Empty(s.info.messages);
		Assert.Empty(Engine.Errors);

		// The database path finds what is left by its sprite, past the removed entries.
		s.manager.RemovePlayerObject(Tray.Crowbar, false);
		// Empty means no entry of any kind is left in playerHiddenObject, not just no live one.
		Assert.Empty(s.manager.playerHiddenObject);
	}

	[Fact]
	public void LaterLevelsStartWithTheCodeNotesHandedOver()
	{
		// At level 9 nothing is tapped. Within 2.1 s of start each code note already stands at its
		// giver's target.
		HiddenObjectScene s = Room(9);
		GiveTissue family = s.Add<GiveTissue>(T.Family);
		GiveTapeRecorder cellMate = s.Add<GiveTapeRecorder>(T.GiveTapeRecorder);
		family.code = Point(Vector3.zero);
		cellMate.code = Point(Vector3.zero);
		family.target = Point(new Vector3(1, 2, 3));
		cellMate.target = Point(new Vector3(3, 2, 1));
		Engine.Run(2.1f);
		Assert.Equal(new Vector3(1, 2, 3), At(family.code));
		Assert.Equal(new Vector3(3, 2, 1), At(cellMate.code));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WrongItemAndEmptyTapsOnlyShowHints()
	{
		HiddenObjectScene s = Room();
		ObjectIdentifier screwDriver = s.Pickup(T.ScrewDriver);
		DBBox box = s.Add<DBBox>(T.DBBox);
		// The box needs the crowbar but the screwdriver is selected. The tap only shows the box's
		// own Message, "DBBox hint", and uses nothing up.
		box.conditionObject = Tray.Crowbar;
		box.DBBoxDoor = Point(Vector3.zero);
		// The only InfoList message is for Duct, which has no object in this room.
		s.Hint(T.Duct);
		Engine.Frame();
		s.Enter();
		Tap(screwDriver);
		s.Select(Tray.ScrewDriver);

		Tap(box);
		Engine.Run(1f);
		Assert.Equal("DBBox hint", s.tray.popUp.PopUpText.text);
		// The dialog shows at local zero, the screwdriver stays in the tray and the box keeps its
		// collider. 5 s later the dialog has moved away to y 1000.
		Assert.Equal(Vector3.zero, s.tray.popDialog.transform.localPosition);
		Assert.NotNull(s.Entry(Tray.ScrewDriver));
		Assert.True(box.GetComponent<BoxCollider>().enabled);
		Engine.Run(5f);
		Assert.Equal(1000f, s.tray.popDialog.transform.localPosition.y);

		// Seven taps on nothing leave the popup as it was. The eighth brings up the InfoList
		// message "Duct to do".
		for (int i = 0; i < 7; i++)
			s.TapNothing();
		Engine.Run(1f);
		Assert.Equal("DBBox hint", s.tray.popUp.PopUpText.text);
		s.TapNothing();
		Assert.Equal("Duct to do", s.tray.popUp.PopUpText.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AUsedUpItemIsNoLongerSelected()
	{
		HiddenObjectScene s = Room();
		ObjectIdentifier screwDriver = s.Pickup(T.ScrewDriver);
		ObjectIdentifier crowbar = s.Pickup(T.Crowbar);
		DBBox box = s.Add<DBBox>(T.DBBox);
		// Both the box and the tank need the screwdriver. Once the box uses it up, tapping the
		// tank only shows the tank's hint and leaves its collider on.
		box.conditionObject = Tray.ScrewDriver;
		box.DBBoxDoor = Point(Vector3.zero);
		FlushTank tank = s.Add<FlushTank>(T.FlushTank);
		tank.conditionObject = Tray.ScrewDriver;
		Engine.Frame();
		s.Enter();
		Tap(screwDriver);
		Tap(crowbar);
		Engine.Run(1f);
		s.Select(Tray.ScrewDriver);

		Tap(box);
		Engine.Run(1f);
		Tap(tank);
		Engine.Run(3.5f);
		Assert.Equal("FlushTank hint", s.tray.popUp.PopUpText.text);
		Assert.True(tank.GetComponent<Collider>().enabled);
		// The crowbar moved from 510 to the first slot at 600 when the screwdriver's entry went.
		Assert.Equal(600f, At(s.Entry(Tray.Crowbar)).y);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Level3sViewCanBeLeftAfterItsTutorialBeforeTheCodeTutorial()
	{
		// The saved tutorial flag is what lets this level's first-person view be left with
		// BackButtonTray.
		PreferenceManager.setHiddenObjectsTutorial();
		HiddenObjectScene s = Room(Constants.hiddenObjectsTutorial);
		Engine.Frame();
		s.Enter();
		Assert.True(CameraSwitch.is1stPersonView);
		s.cameraSwitch.BackButtonTray();
		Assert.False(CameraSwitch.is1stPersonView);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialTakesOnlyTheTapOfItsStep()
	{
		HiddenObjectScene s = Room(Constants.hiddenObjectsTutorial);
		new GameObject("Tutorial").AddComponent<HiddenObjectTutorial>();
		ObjectIdentifier mug = s.Pickup(T.Mug);
		ObjectIdentifier towel = s.Pickup(T.Towel);
		// The mug is step 1 of the tutorial and the towel step 2.
		mug.gameObject.AddComponent<TutorialSteps>().tutorialStepNo = 1;
		towel.gameObject.AddComponent<TutorialSteps>().tutorialStepNo = 2;
		Engine.Frame();

		// The step counter is 1 here. A mug tap before Enter and a towel tap out of turn both
		// leave it at 1, with both items in place.
		Tap(mug);
		s.Enter();
		Tap(towel);
		Assert.Equal(1, HiddenObjectTutorial.tutorialSteps);
		Assert.True(mug.gameObject.activeSelf && towel.gameObject.activeSelf);
		// Mug then towel in order take the step to 3, and the towel is picked up.
		Tap(mug);
		Tap(towel);
		Assert.Equal(3, HiddenObjectTutorial.tutorialSteps);
		Assert.False(towel.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SwitchesSetToTheWallHintsStartTheGeneratorThenTheComputerBurns()
	{
		HiddenObjectScene s = Room();
		ObjectIdentifier ladder = s.Pickup(T.Ladder);
		ObjectIdentifier box = s.Pickup(T.ElectricBox);
		ElectricBox panel = s.Add<ElectricBox>(T.ElectricPanelBox);
		panel.conditionObject = Tray.ElectricBox;
		panel.electricBoxPlace = Point(Vector3.zero);
		panel.source = panel.gameObject.AddComponent<AudioSource>();
		PatternSpawner spawner = new GameObject("Patterns").AddComponent<PatternSpawner>();
		// Two switches each need the ladder, and the panel needs the electric box. All parts share
		// the switch array and point fan and generator at a dummy point.
		spawner.switches = new[] { s.Add<Switch>(T.Switch), s.Add<Switch>(T.Switch) };
		spawner.patterns = new GameObject[2];
		panel.switches = spawner.switches;
		foreach (ObjectIdentifier part in spawner.switches.Append<ObjectIdentifier>(panel))
		{
			part.switches = spawner.switches;
			part.fan = part.envGenerator = Point(Vector3.zero);
		}
		for (int i = 0; i < 2; i++)
		{
			spawner.switches[i].conditionObject = Tray.Ladder;
			spawner.switches[i].ladderPlace = panel.electricBoxPlace;
			// Each pattern's up and down objects show its switch's wanted state.
			patternCondition hint = (spawner.patterns[i] = new GameObject("Hint")).AddComponent<patternCondition>();
			hint.up = new GameObject("Up");
			hint.down = new GameObject("Down");
		}
		Computer computer = s.Add<Computer>(T.Computer);
		computer.fire = new GameObject("Fire");
		computer.fire.SetActive(false);
		computer.audioSource = computer.gameObject.AddComponent<AudioSource>();
		// The fixed seed makes the random wanted states repeatable. The test reads them back from
		// switchIdealState rather than assuming them.
		Random.InitState(3);
		Engine.Run(2.5f);
		int[] wanted = spawner.switches.Select(w => w.switchIdealState).ToArray();
		for (int i = 0; i < 2; i++)
			Assert.Equal(wanted[i] == 0, spawner.patterns[i].GetComponent<patternCondition>().up.activeSelf);

		s.Enter();
		Tap(computer);
		Tap(ladder);
		Tap(box);
		s.Select(Tray.ElectricBox);
		Tap(panel);
		Assert.True(Constants.isElectricBoxPlaced);
		s.Select(Tray.Ladder);
		// Only the switches wanted at 1 are tapped. The others are left untouched.
		for (int i = 0; i < 2; i++)
			if (wanted[i] == 1)
				Tap(spawner.switches[i]);
		// With every switch matched, the generator starts and both the ladder and the electric box
		// leave the tray.
		Assert.True(Constants.isGeneratorStarted && Constants.hiddenObjectCondition);
		Assert.Null(s.Entry(Tray.Ladder));
		Assert.Null(s.Entry(Tray.ElectricBox));
		// Without a new tap the computer does not burn within 4 s. After a tap on the powered
		// computer it is on fire within 4.1 s.
		Engine.Run(4f);
		Assert.False(computer.fire.activeSelf);
		Tap(computer);
		Engine.Run(4.1f);
		Assert.True(computer.fire.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CodeNotesShowAndPutBackTheDoorCode()
	{
		// Door code slot 2 holds 4321, so every note with index 2 shows "4321" after the first
		// frame.
		Constants.doorCodes[2] = 4321;
		HiddenObjectScene s = Room();
		Vector3 mid = new Vector3(0, 0, -5);
		ObjectIdentifier poster = s.Add<ObjectIdentifier>(T.Code, "ObjectZoom");
		ZoomObjects zoom = poster.gameObject.AddComponent<ZoomObjects>();
		PaperCode paper = s.Add<ObjectIdentifier>(T.Code, "paperCode").gameObject.AddComponent<PaperCode>();
		ObjectIdentifier paperRoll = s.Pickup(T.ToiletPaper);
		GiveTissue family = s.Add<GiveTissue>(T.Family, "Family");
		GiveCode note = s.Add<ObjectIdentifier>(T.Code, "codeGiven").gameObject.AddComponent<GiveCode>();
		// The zoom and paper notes share one mid point at (0,0,-5), between the camera at z -10
		// and the items at z 0.
		zoom.screenMid = paper.screenMidPoint = Point(mid);
		zoom.resetPoint = Point(At(poster.gameObject));
		paper.resetPoint = Point(At(paper.gameObject));
		note.resetPoint = Point(At(note.gameObject));
		family.conditionObject = Tray.ToiletPaper;
		family.code = note.gameObject;
		family.target = Point(new Vector3(2, -3, -2));
		zoom.seletedIndex = paper.selectedIndex = note.selectedIndex = 2;
		zoom.text = new GameObject("ZoomText").AddComponent<TextMesh>();
		paper.text = new GameObject("PaperText").AddComponent<TextMesh>();
		note.text = new GameObject("NoteText").AddComponent<TextMesh>();
		Engine.Frame();
		Assert.All(new[] { zoom.text, paper.text, note.text }, t => Assert.Equal("4321", t.text));

		s.Enter();
		// Each zoomable note reaches the mid point within 0.6 s of a tap, and a tap on the mid
		// point sends it back to where it started.
		foreach (Component shown in new Component[] { poster, paper })
		{
			Vector3 home = At(shown.gameObject);
			Tap(shown);
			Engine.Run(0.6f);
			Assert.Equal(mid, At(shown.gameObject));
			TapAt(mid);
			Engine.Run(0.6f);
			Assert.Equal(home, At(shown.gameObject));
		}
		Tap(paperRoll);
		s.Select(Tray.ToiletPaper);
		// Giving toilet paper to the family moves the code note to the family's target. Tapping
		// the note then returns it to its resetPoint.
		Tap(family);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(2, -3, -2), At(note.gameObject));
		Tap(note);
		Engine.Run(0.6f);
		Assert.Equal(At(note.resetPoint), At(note.gameObject));
		Assert.Empty(Engine.Errors);
	}
}
