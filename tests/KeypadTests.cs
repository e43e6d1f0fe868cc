/*
 * Tests the code-entry keypad, the computer password panel and the level-based door unlocks in the
 * hidden-object room. Room builds the room for a level with its keypad. Place adds an
 * EnterCodePLace wired to one frozen door. Hud adds the player and HUD objects that the wrong-code
 * and password tests act on. A door counts as opened when its Rigidbody constraints drop from
 * FreezeAll to None. Tests seed Constants.doorCodes and PreferenceManager flags before building,
 * and the keypad's code is in Constants.doorCode after the first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static HiddenObjectScene;
using static MenuScene;
using T = ObjectIdentifier.objectType;

public class KeypadTests : GameTest
{
	static HiddenObjectScene Room(int level)
	{
		// Selected before building, so the scene is set up for this level.
		Constants.Selected_Level = level;
		HiddenObjectScene s = HiddenObjectScene.Build();
		s.Keypad();
		return s;
	}

	/// <summary>The level's keypad place (slot index of Constants.doorCodes) and its locked door.</summary>
	static EnterCodePLace Place(HiddenObjectScene s, int level, int index)
	{
		// defaultLevelNumber ties the place to a level, and selectedCodeIndex picks the slot of
		// Constants.doorCodes it uses.
		EnterCodePLace place = s.Add<EnterCodePLace>(T.EnterCodePlace);
		place.defaultLevelNumber = level;
		place.selectedCodeIndex = index;
		// The door carries the same level and starts frozen, so an opening shows as its
		// constraints clearing.
		GameObject door = new GameObject("Door");
		door.AddComponent<doorIdentifier>().doorLevel = level;
		door.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		place.lockedDoors = new[] { door };
		return place;
	}

	static Rigidbody Door(EnterCodePLace place)
	{
		// Each place made here has exactly one door.
		return place.lockedDoors[0].GetComponent<Rigidbody>();
	}

	/// <summary>The player (its movement script idle) and the HUD that ends the level.</summary>
	static HudScript Hud()
	{
		GameObject player = new GameObject("Player") { tag = Constants.TANK3D_TAG_PLAYER };
		// The player is kept inactive while its components are added. Unity runs Awake and
		// OnEnable only on activation, so they see every component and field.
		player.SetActive(false);
		player.AddComponent<AudioSource>();
		player.AddComponent<Animator>();
		player.AddComponent<CharacterController>();
		player.AddComponent<AttackAnimationEventReciever>();
		Controller3DExample move = player.AddComponent<Controller3DExample>();
		// One empty weapon slot, with movement disabled so the script does not move the player
		// during the test.
		move.weapons = new WeaponCollisionCheck[1];
		move.enabled = false;
		player.AddComponent<HealthController>();
		player.SetActive(true);
		new GameObject("TapdaqManager").AddComponent<TapdaqManager>();
		GameObject go = new GameObject("Hud") { tag = "Hud" };
		// The HUD object likewise stays inactive until its fields are wired at the end.
		go.SetActive(false);
		go.AddComponent<TapdaqCaller>();
		go.AddComponent<ShowTapdaq>();
		HudScript hud = go.AddComponent<HudScript>();
		hud.player = player;
		hud.hudItems = Child("HudItems", go);
		hud.MissionScreen = Panel("Mission", go);
		hud.levelFailComplete = Panel("Result", go).gameObject;
		// The health bar lives on the HUD object itself rather than on a child.
		hud.healthBar = go.AddComponent<tk2dUIProgressBar>();
		hud.playerWin = go.AddComponent<AudioSource>();
		hud.playerLoose = go.AddComponent<AudioSource>();
		go.SetActive(true);
		return hud;
	}

	[Fact]
	public void RightCodeOpensTheDoor()
	{
		// Marks the code tutorial as done (the value the level 4 tutorial leaves behind), so the
		// keypad takes the level's stored code.
		PreferenceManager.setEnterCodeTutorial();
		// Place uses slot 5, so one frame later the active code is 3907.
		Constants.doorCodes[5] = 3907;
		HiddenObjectScene s = Room(5);
		EnterCodePLace place = Place(s, 5, 5);
		Engine.Frame();
		Assert.Equal(3907, Constants.doorCode);

		s.Enter();
		Tap(place);
		Assert.True(Constants.isCodeScreen && s.keypad.enterCodeScreen.activeSelf);
		s.Dial("3907");
		UIManager keypad = s.keypad;
		Assert.Equal("3907", s.Shown);
		// A right code plays "right", shows the unlock sprite, leaves the code screen and sets
		// hiddenObjectCondition.
		Assert.Equal("right", keypad.codeResult.clip.name);
		Assert.Equal("unlock", keypad.lockStatus.CurrentSprite.name);
		Assert.False(Constants.isCodeScreen);
		Assert.True(Constants.hiddenObjectCondition);
		// The screen closes within 1 s, the door sound starts between 1 and 1.5 s, and the door is
		// free by 2.6 s.
		Engine.Run(1f);
		Assert.False(keypad.enterCodeScreen.activeSelf);
		Assert.False(keypad.doorOpen.isPlaying);
		Engine.Run(0.5f);
		Assert.True(keypad.doorOpen.isPlaying);
		Engine.Run(1.1f);
		Assert.Equal(RigidbodyConstraints.None, Door(place).constraints);

		// Back out, in again: the reopened keypad takes the same code.
		s.cameraSwitch.BackButtonTray();
		s.Enter();
		Tap(place);
		s.Dial("3907");
		Assert.Equal("right", keypad.codeResult.clip.name);
		Assert.Equal("3", keypad.totalTries.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Level4TutorialTakesOnlyTheGuidedDigitsAndEndsWithTheDoorOpen()
	{
		// Every other tutorial and the first launch are marked done, so only the code tutorial
		// runs when Play is pressed.
		PreferenceManager.setMovementtutorial();
		PreferenceManager.setfighttutorial();
		PreferenceManager.setHiddenObjectsTutorial();
		PreferenceManager.setFirstLaunch();
		StartMenu().OnPlayButtonPressed();
		HiddenObjectScene s = Room(4);
		new GameObject("EnterCodeTutorial").AddComponent<Level4EnterCodeTutorial>();
		EnterCodePLace place = Place(s, 4, 0);
		// The level 4 tutorial also needs the player and HUD in the scene.
		Hud();
		Engine.Frame();
		s.Enter();
		Tap(place);

		// In the tutorial, a digit off the guided sequence, Cancel and Back are all ignored: the
		// display stays 0000 and the view stays first person.
		s.Dial("7");
		s.keypad.CancelCodeScreen();
		s.cameraSwitch.BackButtonTray();
		Assert.Equal("0000", s.Shown);
		Assert.True(s.keypad.enterCodeScreen.activeSelf && CameraSwitch.is1stPersonView);
		// The guided code frees the door within the same 2.6 s as a normal right code, and the
		// tutorial is saved as 1.
		s.Dial("1234");
		Engine.Run(2.6f);
		Assert.Equal(RigidbodyConstraints.None, Door(place).constraints);
		Assert.Equal(1, PreferenceManager.getEnterCodeTutorial());
		// Once the tutorial is finished, Back leaves the first-person view again.
		s.cameraSwitch.BackButtonTray();
		Assert.False(CameraSwitch.is1stPersonView);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WrongCodesSpendTriesThenTheAlarmKillsThePlayer()
	{
		PreferenceManager.setEnterCodeTutorial();
		Constants.doorCodes[6] = 3907;
		HiddenObjectScene s = Room(6);
		UIManager keypad = s.keypad;
		// Starting with 2 tries makes the second wrong code the last one.
		keypad.totalTries.text = "2";
		keypad.healthController = Hud().player.GetComponent<HealthController>();
		// The guard stays disabled; only the alert flags the alarm sets on it are checked.
		AIController enemy = new GameObject("Enemy") { tag = Constants.TANK3D_TAG_ENEMY }.AddComponent<AIController>();
		enemy.enabled = false;
		EnterCodePLace place = Place(s, 6, 6);
		Engine.Frame();
		s.Enter();
		Tap(place);

		// One digit off is still wrong: the "wrong" clip plays and the digits turn red.
		s.Dial("3908");
		Assert.Equal("wrong", keypad.codeResult.clip.name);
		Assert.Equal(Color.red, keypad.enterCode[0].color);
		// After 2.1 s the display resets, one try is spent, and the keypad stays open for another
		// go.
		Engine.Run(2.1f);
		Assert.Equal("0000", s.Shown);
		Assert.Equal("1", keypad.totalTries.text);
		Assert.True(CameraSwitch.is1stPersonView && Constants.isCodeScreen);

		// With no tries left, the view leaves first person, the alarm plays, the guard is set to
		// alert and chase, and the door stays frozen.
		s.Dial("1111");
		Engine.Run(2.1f);
		Assert.False(CameraSwitch.is1stPersonView);
		Assert.StartsWith("Alarm", keypad.alert.clip.name);
		Assert.True(keypad.alert.isPlaying);
		Assert.True(enemy.isAlertEnemies && enemy.isNeedToChase);
		Assert.Equal(RigidbodyConstraints.FreezeAll, Door(place).constraints);
		// Within 6 more seconds the alarm's consequence kills the player, and the game over is
		// logged as the single error.
		Engine.Run(6f);
		Assert.Equal(0f, keypad.healthController.health);
		Assert.True(Constants.isGameOver);
		Assert.Equal(new[] { "Game Over" }, Engine.Errors);
	}

	[Fact]
	public void ComputerPasswordOpensTheLasersAndCompletesTheLevel()
	{
		// Level 20 in Escape with saved progress 20, so completing it can unlock 21.
		Constants.Selected_Level = 20;
		Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE;
		PreferenceManager.setEscapeLevel(20);
		HudScript hud = Hud();
		GameObject go = new GameObject("PasswordPanel");
		passwordpanel panel = go.AddComponent<passwordpanel>();
		// Index 0 is the shown position and index 1 is hidden (y 1000), which the later assert
		// reads.
		go.AddComponent<AnimateTweenUsingPositionArray>().positions = new[] { Vector3.zero, new Vector3(0, 1000, 0) };
		panel.Password = Child("Password", go).AddComponent<TextMesh>();
		panel.Correct = Child("Correct", go, false).AddComponent<TextMesh>();
		panel.Wrong = Child("Wrong", go, false).AddComponent<TextMesh>();
		panel.currentHint = new GameObject("Hints").AddComponent<HintsSerialActivation>();
		panel.hud = hud;
		// Sounds, the room trigger and the laser fence are separate objects identified only by
		// tags.
		AudioSource wrong = new GameObject("Wrong") { tag = "WrongPassword" }.AddComponent<AudioSource>();
		AudioSource right = new GameObject("Right") { tag = "CorrectPassword" }.AddComponent<AudioSource>();
		BoxCollider room = new GameObject("Room") { tag = "ComputerRoom" }.AddComponent<BoxCollider>();
		GameObject laser = new GameObject("Laser") { tag = "LaserFence" };
		// Ten keys named after their digits, each writing into the shared password text.
		GameObject[] keys = Enumerable.Range(0, 10).Select(d => Child(d.ToString(), go)).ToArray();
		foreach (GameObject key in keys)
			key.AddComponent<passwordButton>().Password = panel.Password;
		Engine.Frame();
		// Time starts frozen, as while the panel is open; only a correct password restores it.
		Time.timeScale = 0f;

		// Only four digits are taken: 1, 2, 9, 4 give "1294", and the 5 is dropped.
		foreach (int d in new[] { 1, 2, 9, 4, 5 })
			keys[d].SendMessage("OnNumberPressed");
		Assert.Equal("1294", panel.Password.text);
		// The wrong message and sound clear after 0.6 s while time stays frozen, and the room and
		// laser are untouched.
		go.SendMessage("CheckPassword");
		Assert.True(panel.Wrong.gameObject.activeSelf && wrong.isPlaying);
		Engine.Run(0.6f);
		Assert.False(panel.Wrong.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(room.enabled && laser.activeSelf);

		// Two backs remove 4 and 9, leaving "12"; then 3 and 4 make "1234".
		go.SendMessage("OnBackPressed");
		go.SendMessage("OnBackPressed");
		keys[3].SendMessage("OnNumberPressed");
		keys[4].SendMessage("OnNumberPressed");
		go.SendMessage("CheckPassword");
		Assert.True(panel.Correct.gameObject.activeSelf && right.isPlaying);
		Assert.False(room.enabled || laser.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// The panel slides to y 1000 and the hint advances to 1. Progress still reads 20 at 1.6 s
		// and only becomes 21 by 2.1 s, with the win sound.
		Engine.Run(1.6f);
		Assert.Equal(1000f, go.transform.localPosition.y);
		Assert.Equal(1, panel.currentHint.currentHintnumber);
		Assert.Equal(20, PreferenceManager.getEscapeLevel());
		Engine.Run(0.5f);
		Assert.Equal(21, PreferenceManager.getEscapeLevel());
		Assert.True(hud.playerWin.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DoorsAreFreedOnTheirOwnLevels()
	{
		// The current level is 6. The place built next belongs to level 4, and no keypad belongs
		// to level 6, so doorCode stays 0.
		Constants.Selected_Level = 6;
		HiddenObjectScene s = HiddenObjectScene.Build();
		EnterCodePLace earlier = Place(s, 4, 0);
		Rigidbody[] doors = new Rigidbody[3];
		// Door 0 lists level 6 and is freed; door 1 lists only 7 and stays frozen.
		int[][] levels = { new[] { 2, 6 }, new[] { 7 } };
		for (int i = 0; i < 2; i++)
		{
			doors[i] = new GameObject("Door").AddComponent<Rigidbody>();
			doors[i].constraints = RigidbodyConstraints.FreezeAll;
			doors[i].gameObject.AddComponent<unlockDoors>().levels = levels[i];
		}
		doors[2] = new GameObject("MugDoor").AddComponent<Rigidbody>();
		doors[2].gameObject.AddComponent<MugDoor>().defaultLevelNumber = 6;
		DoorBehaviors cell = doors[2].gameObject.AddComponent<DoorBehaviors>();
		cell.source = cell.gameObject.AddComponent<AudioSource>();
		cell.MugSmashSound = new AudioClip();
		// Within 2.1 s the earlier level's door is freed and swung to 90° yaw.
		Engine.Run(2.1f);
		Assert.Equal(0, Constants.doorCode);
		Assert.Equal(RigidbodyConstraints.None, Door(earlier).constraints);
		Assert.Equal(90f, Door(earlier).transform.eulerAngles.y, 3);
		Assert.Equal(RigidbodyConstraints.None, doors[0].constraints);
		Assert.Equal(RigidbodyConstraints.FreezeAll, doors[1].constraints);

		// Refrozen so that only the mug trigger can clear the constraints.
		doors[2].constraints = RigidbodyConstraints.FreezeAll;
		cell.SendMessage("OnTriggerEnter", new GameObject("Mug") { tag = "MUG" }.AddComponent<BoxCollider>());
		Assert.Equal(RigidbodyConstraints.None, doors[2].constraints);
		// The smash sound is played exactly once, and the cop and cup flags are raised.
		Assert.Equal(cell.MugSmashSound, cell.source.played.Single());
		Assert.True(Constants.copComeToCell && Constants.playerThroughCup);
		Assert.Empty(Engine.Errors);
	}
}
