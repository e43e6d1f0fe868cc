/*
 * Drives the escape-scene tutorials and props through scene helpers and the frame and time engine.
 * Each test builds a level, calls Start, then touches hint objects or tags and runs time. It
 * checks the tutorial message, the enabled buttons and joystick, the saved tutorial-done
 * preferences and design events. The tests cover the movement, fight, magic staff and super move
 * tutorials, the rule that a finished tutorial's flag skips it, and the laser, tunnel, box, chest
 * and decoration props.
 */
using UnityEngine;
using Xunit;
using static EscapeScene;

public class TutorialTests : GameTest
{
	static string Msg(GameObject msg)
	{
		// A hidden message returns null rather than its text, so hidden and empty differ. The
		// finished-tutorial test folds null into "".
		return msg.activeSelf ? msg.GetComponent<TextMesh>().text : null;
	}

	/// <summary>The super-move level's "superMoveObj" with its followers, each walking to its own target.</summary>
	static supermoveintroduction SuperMove(EscapeScene s)
	{
		// This tagged object is expected to be gone once the super-move hint is touched.
		Make("SuperMoveColliders", "supermoveColliders");
		// The last arguments make the object inactive, so its fields are set before it is
		// activated further down.
		supermoveintroduction superMove = Make("SuperMove", "superMoveObj", null, false).AddComponent<supermoveintroduction>();
		Fill(superMove);
		superMove.joystick = s.joystick;
		superMove.controller3DExample = s.controller;
		superMove.AttackButton = Make("AttackButton").AddComponent<BoxCollider>();
		// Gives the message object a TextMesh so Msg can read it.
		superMove.TutorialMsg.AddComponent<TextMesh>();
		superMove.enemies = new[] { Enemy(new Vector3(4, 0, 0)), Enemy(new Vector3(0, 0, 4)) };
		// Each of the two enemies gets a follower that walks to its own target.
		foreach (GameObject enemy in superMove.enemies)
			enemy.AddComponent<superMoveFollow>().target = Make("Target").transform;
		superMove.gameObject.SetActive(true);
		return superMove;
	}

	[Fact]
	public void MovementTutorialLeadsThePlayerToTheEscapePoint()
	{
		EscapeScene s = Level(1);
		HintDesc[] hints = { s.Hint("1"), s.Hint("2"), s.Hint("3") };
		GameObject interior = GameObject.Find("Interior");
		// Right after Start, the interior is hidden and the joystick is off. Both stay that way
		// until the opening prompt at 2.2 s.
		s.Start();
		Assert.False(interior.activeSelf);
		Assert.False(s.joystick.enabled);
		Engine.Run(2.2f);
		Assert.Equal("Use JoyStick to move forward.", Msg(s.tutorial.TutorialMsg));
		Assert.True(s.tutorial.JoystickTutorial.activeSelf);
		Assert.True(s.joystick.enabled);

		// Touching the hints in order moves the message on, one hint per step.
		s.Touch(hints[0].gameObject);
		Engine.Run(1.1f);
		Assert.False(s.tutorial.JoystickTutorial.activeSelf);
		Assert.Equal("Move JoyStick right to move right side.", Msg(s.tutorial.TutorialMsg));
		s.Touch(hints[1].gameObject);
		Engine.Run(0.6f);
		Assert.Equal("Just move towards escape point.", Msg(s.tutorial.TutorialMsg));
		// The movement tutorial is saved as done and the interior shown after the second hint,
		// before the escape point is reached.
		Assert.Equal(1, PreferenceManager.getMovementtutorial());
		Assert.True(interior.activeSelf);
		s.Touch(hints[2].gameObject);
		Engine.Run(1f);
		Assert.Null(Msg(s.tutorial.TutorialMsg));
		// Exactly four tutorial design events are expected, in step order.
		Assert.Equal(new[] { "Tutorial:Step1", "Tutorial:Step2", "Tutorial:Step3", "Tutorial:Step4" }, GAManager.designEvents.FindAll(e => e.StartsWith("Tutorial")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FightTutorialPromptsPunchThenKickAndEndsAtTheCheckpoint()
	{
		EscapeScene s = Level(2);
		GameObject[] guards = { Enemy(new Vector3(5, 0, 0)), Enemy(new Vector3(9, 0, 0)) };
		// Turned on first so the test can show the tutorial hides it.
		s.tutorial.KickFightButton.SetActive(true);
		s.Start();
		Engine.Run(2.1f);
		Assert.False(s.tutorial.KickFightButton.activeSelf);
		Assert.True(s.tutorial.JoystickTutorial.activeSelf);

		Collider player = s.player.GetComponent<CharacterController>();
		// Entering the first guard's tutorialCollider brings up the punch button and prompt.
		guards[0].transform.Find("tutorialCollider").SendMessage("OnTriggerEnter", player);
		Engine.Frame();
		Assert.True(s.tutorial.HandFightButton.activeSelf);
		Assert.Equal("Tap on punch button to attack.", Msg(s.tutorial.TutorialMsg));
		guards[0].GetComponent<HealthController>().getHitWithDamage(200, 0, false);
		Engine.Run(0.2f);
		// After the 200 damage hit, the controller is off at 0.2 s and back on by 2.8 s. By then
		// the punch button is hidden.
		Assert.False(s.controller.enabled);
		Engine.Run(2.6f);
		Assert.True(s.controller.enabled);
		Assert.False(s.tutorial.HandFightButton.activeSelf);

		guards[1].transform.Find("tutorialCollider").SendMessage("OnTriggerEnter", player);
		Engine.Frame();
		Assert.True(s.tutorial.KickFightButton.activeSelf);
		Assert.Equal("Tap on kick button to attack.", Msg(s.tutorial.TutorialMsg));
		guards[1].GetComponent<HealthController>().getHitWithDamage(200, 0, false);
		Engine.Run(1.1f);
		// After the second guard is hit, the joystick is jammed and the first cinematic object
		// shows. Both are released within 5 s.
		Assert.True(s.controller.JamJoystick);
		Assert.True(s.tutorial.level2Cinematics.cinematicObjects[0].activeSelf);
		Engine.Run(5f);
		Assert.False(s.controller.JamJoystick);
		// The fight tutorial stays unsaved until the escape checkpoint tag is touched.
		Assert.Equal(0, PreferenceManager.getFighttutorial());

		s.Touch(Constants.TANK3D_TAG_ESCAPE_CHECKPOINT);
		Engine.Frame();
		Assert.Equal(1, PreferenceManager.getFighttutorial());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MagicStaffTutorialWaitsForThePickupThenForTheFreeze()
	{
		EscapeScene s = Level(6);
		// Turned on so the test can see the tutorial turn it off at the end.
		s.tutorial.magicStaffColliders.SetActive(true);
		s.Start();
		Engine.Run(2.6f);
		Assert.Equal("Get magical staff to freeze enemies.", Msg(s.tutorial.TutorialMsg));

		s.Touch(Constants.magicalStuff);
		Engine.Run(2.1f);
		// 2.1 s after the staff pickup, the joystick is jammed and the freeze button is shown.
		Assert.True(s.controller.JamJoystick);
		Assert.True(s.tutorial.magicStaffButton.activeSelf);
		Assert.Equal("Tap button to freeze all enemies.", Msg(s.tutorial.TutorialMsg));

		s.player.SendMessage("FreezeEnemies");
		Engine.Run(1.4f);
		// 1.4 s after the freeze, the warning shows, the joystick is freed and the tutorial is
		// saved. The warning is gone 5 s later.
		Assert.Equal("Enemies can unfreeze any time. So hurry up!!", Msg(s.tutorial.TutorialMsg));
		Assert.False(s.controller.JamJoystick);
		Assert.False(s.tutorial.magicStaffColliders.activeSelf);
		Assert.Equal(1, PreferenceManager.getMagicMovetutorial());
		Engine.Run(5f);
		Assert.Null(Msg(s.tutorial.TutorialMsg));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SuperMoveTutorialWaitsForTheFollowersThenForTheKills()
	{
		EscapeScene s = Level(Constants.superMoveTutorial);
		HintDesc hint = s.Hint("Super");
		supermoveintroduction superMove = SuperMove(s);
		s.Start();
		Engine.Run(1.1f);

		s.Touch(hint.gameObject);
		Engine.Frame();
		// Touching the hint jams the joystick, removes the tagged colliders and disables the
		// attack button at once.
		Assert.True(s.controller.JamJoystick);
		Assert.True(GameObject.FindGameObjectWithTag("supermoveColliders") == null);
		Assert.False(superMove.AttackButton.enabled);
		Engine.Run(1f);
		// The firing-joystick prompt appears only between 1 s and 2 s after the hint.
		Assert.NotEqual("Rotate Firing Joystick.", Msg(superMove.TutorialMsg));
		Engine.Run(1f);
		Assert.Equal("Rotate Firing Joystick.", Msg(superMove.TutorialMsg));
		Assert.True(superMove.SuperMoveButton.activeSelf && superMove.HandAnim.activeSelf && s.tutorial.blackScreen.activeSelf);

		foreach (GameObject enemy in superMove.enemies)
			enemy.GetComponent<HealthController>().getHitWithDamage(200, 0, false);
		// Both followers are hit, and the session kill count is set to 2 to match them. 0.1 s
		// later the tutorial is saved and the joystick freed.
		Constants.enemieskilledinSession = 2;
		Engine.Run(0.1f);
		Assert.Equal(1, PreferenceManager.getSuperMovetutorial());
		Assert.False(s.controller.JamJoystick);
		Assert.False(superMove.HandAnim.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(1, "TUTORIAL_MOVEMENT")]
	[InlineData(6, "TUTORIAL_MAGIC")]
	[InlineData(Constants.superMoveTutorial, "TUTORIAL_SUPER_MOVE")]
	public void FinishedTutorialDoesNotRunAgain(int level, string flag)
	{
		// Each row sets the flag of the tutorial its level would run.
		PlayerPrefs.SetInt(flag, 1);
		EscapeScene s = Level(level);
		HintDesc hint = s.Hint("Hint");
		supermoveintroduction superMove = level == Constants.superMoveTutorial ? SuperMove(s) : null;
		s.Start();
		Engine.Run(1.1f);
		// Both the hint and the staff are touched, so each level's trigger fires. With the flag
		// set, no message shows and the joystick stays free.
		s.Touch(hint.gameObject);
		s.Touch(Constants.magicalStuff);
		Engine.Run(4f);
		Assert.Equal("", Msg(s.tutorial.TutorialMsg) ?? "");
		Assert.False(s.controller.JamJoystick);
		Assert.True(s.joystick.enabled);
		if (superMove != null)
			Assert.True(superMove.SuperMoveButton.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LaserTriggersTunnelAndPropsAnswerThePlayer()
	{
		EscapeScene s = Level(2).Start();
		Collider player = s.player.GetComponent<CharacterController>();
		Collider other = Make("Crate").AddComponent<BoxCollider>();
		GameObject laser = Make("Laser");
		laser.AddComponent<LaserTutorial>();
		// A non-player collider leaves playerAvoidLaser at 0. The player sets it to 1, and the end
		// trigger sets it to 5.
		laser.SendMessage("OnTriggerEnter", other);
		Assert.Equal(0, Constants.playerAvoidLaser);
		laser.SendMessage("OnTriggerEnter", player);
		Assert.Equal(1, Constants.playerAvoidLaser);
		Make("LaserEnd").AddComponent<PlayerEnterLaserTutorial>().SendMessage("OnTriggerEnter", player);
		Assert.Equal(5, Constants.playerAvoidLaser);

		Make("FadeSound", "FadeSound").AddComponent<AudioSource>();
		tunnelpassgae tunnel = Make("Tunnel").AddComponent<tunnelpassgae>();
		tunnel.end_position_offset = new Vector3(0, 0, 20);
		tunnel.fadeIn = Make("Fade", "Untagged", null, false);
		tunnel.fadeIn.AddComponent<tk2dSprite>();
		Engine.Frame();
		s.player.transform.localPosition = new Vector3(1, 0, 2);
		// The player at local (1, 0, 2) is expected to land at (1, 0, 22), moved by the (0, 0, 20)
		// offset. Its NavMeshAgent is off during the move and on again by 0.4 s.
		tunnel.SendMessage("OnTriggerEnter", player);
		Assert.True(tunnel.fadeIn.activeSelf);
		Assert.False(s.player.GetComponent<NavMeshAgent>().enabled);
		Engine.Run(0.4f);
		Assert.True(s.player.GetComponent<NavMeshAgent>().enabled);
		Assert.Equal(new Vector3(1, 0, 22), s.player.transform.position);
		Engine.Run(11f);
		// The fade is shown on entry and hidden again within 11 s.
		Assert.False(tunnel.fadeIn.activeSelf);

		openBox box = Make("Box").AddComponent<openBox>();
		box.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		box.lid = Make("Lid");
		box.enableCollider = Make("Inside", "Untagged", null, false);
		box.SendMessage("OnTriggerEnter", player);
		// The box disables its own trigger on entry. After 3 s the lid's z angle is about 10 and
		// the inside object is shown.
		Assert.False(box.GetComponent<BoxCollider>().enabled);
		Engine.Run(3f);
		Assert.InRange(box.lid.transform.eulerAngles.z, 9f, 11f);
		Assert.True(box.enableCollider.activeSelf);

		rotate_lid chest = Make("Chest").AddComponent<rotate_lid>();
		chest.pivot = Make("Pivot");
		chest.angle = 90f;
		chest.time = 0.5f;
		// With angle 90 and time 0.5, the pivot reaches 90 degrees yaw within 0.6 s. On exit it
		// returns to 0.
		chest.SendMessage("OnTriggerEnter", player);
		Engine.Run(0.6f);
		Assert.Equal(90f, chest.pivot.transform.eulerAngles.y, 1);
		chest.SendMessage("OnTriggerExit", player);
		Engine.Run(0.6f);
		Assert.Equal(0f, chest.pivot.transform.eulerAngles.y, 1);

		GameObject arrow = Make("PointArrow");
		arrow.AddComponent<point_arrow>();
		skulleyeanimat skull = Make("Skull", "Untagged", null, false).AddComponent<skulleyeanimat>();
		skull.eye = Make("Eye", "Untagged", null, false);
		skull.waittime = 0.5f;
		skull.gameObject.SetActive(true);
		// The face is parented to the scene pivot. Turning the pivot 45 degrees checks that
		// pointToCamera sets the world rotation regardless of its parent.
		GameObject face = Make("Face", "Untagged", s.pivot);
		face.AddComponent<pointToCamera>();
		s.pivot.transform.eulerAngles = new Vector3(0, 45, 0);
		Engine.Run(0.3f);
		Assert.True(arrow.transform.localPosition.y > 0.1f);
		// The skull eye, with waittime 0.5, is on at 0.3 s and off by 0.6 s.
		Assert.True(skull.eye.activeSelf);
		Assert.True(face.transform.rotation == Quaternion.identity);
		Engine.Run(0.3f);
		Assert.False(skull.eye.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
