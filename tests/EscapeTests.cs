/*
 * Drives escape levels through EscapeScene's helpers. Each test builds a level with Level(n), sets
 * statics on Constants or PreferenceManager, and fires trigger messages with Touch. It then
 * advances simulated time with Engine.Run or Engine.Frame and asserts on scene components and
 * static flags. Progress lives in statics such as Constants.isLevelComplete and the saved escape
 * level, so each test relies on GameTest's constructor resetting them first. Every test ends by
 * asserting that Engine.Errors is empty, so an error logged anywhere on the scripted path fails
 * it.
 */
using UnityEngine;
using Xunit;
using static EscapeScene;

public class EscapeTests : GameTest
{
	[Fact]
	public void CheckpointWalksToTheCentreThenCompletesTheLevel()
	{
		// The saved level starts at 5, so the completion below can be checked as a step from 5 to
		// 6.
		PreferenceManager.setEscapeLevel(5);
		EscapeScene s = Level(5).Start();
		GameObject centre = GameObject.FindGameObjectWithTag(Constants.EscapeCentralPoint);
		// The centre is placed along +x, which is what makes the player's yaw come out at 90
		// degrees once it turns to walk there.
		centre.transform.position = new Vector3(10, 0, 0);
		Animator anim = s.player.GetComponent<Animator>();

		// Touching the checkpoint completes the level at once. It disables the controller and sets
		// the Translate parameter to 3 for the walk toward the centre.
		s.Touch(Constants.TANK3D_TAG_ESCAPE_CHECKPOINT);
		Assert.True(Constants.isLevelComplete);
		Assert.False(s.controller.enabled);
		Assert.Equal(3f, anim.GetFloat("Translate"));
		Engine.Run(3f);
		// Still walking: only the centre's trigger ends the walk.
		Assert.True(Constants.startWalking);
		Assert.Equal(90f, s.player.transform.eulerAngles.y, 1);

		// This fakes the centre's trigger being entered by the player's centre-point collider.
		// Victory, the saved level moving from 5 to 6, a camera zoom below field of view 50 and
		// the complete panel follow over the next seconds.
		centre.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag(Constants.playerCentrePoint).GetComponent<Collider>());
		Engine.Run(1f);
		Assert.False(Constants.startWalking);
		Assert.True(anim.GetBool("playerVictory"));
		Assert.Equal(6, PreferenceManager.getEscapeLevel());
		Engine.Run(4f);
		Assert.True(s.camera.fieldOfView < 50f);
		Assert.True(s.escape.hohoSound.isPlaying);
		// Panels in these tests count as shown when they sit at local position zero.
		Assert.Equal(Vector3.zero, s.hud.levelFailComplete.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void KillAllThenEscapeCheckpointWaitsForEveryEnemy()
	{
		EscapeScene s = Level(5).Start();
		// With KillAllthenEscape on, the checkpoint compares killed enemies with totalEnemies.
		// Here 1 of 2 leaves the level running, no walk starts and the controller stays enabled.
		s.escape.KillAllthenEscape = true;
		Constants.totalEnemies = 2;
		Constants.enemieskilledinSession = 1;
		GameObject checkpoint = s.Touch(Constants.TANK3D_TAG_ESCAPE_CHECKPOINT);
		Engine.Run(1f);
		Assert.False(Constants.isLevelComplete);
		Assert.False(Constants.startWalking);
		Assert.True(s.controller.enabled);

		// After the second kill, touching the same checkpoint object again completes the level and
		// starts the walk.
		Constants.enemieskilledinSession = 2;
		s.Touch(checkpoint);
		Assert.True(Constants.isLevelComplete);
		Assert.True(Constants.startWalking);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HintShowsItsTextHealsAndMovesTheLevelOn()
	{
		// The level is built but not started, so the hints, scenario and guide exist before Start
		// runs.
		EscapeScene s = Level(4);
		Make("Scenario").AddComponent<Level4Scenario>();
		Make("Guide").AddComponent<ArrowGuiding>();
		// Only the first hint is shown at start. Each later one appears after the one before it is
		// taken.
		HintDesc[] hints = { s.Hint("Find the key under the bed in the cell next to the guard room"), s.Hint("Two"), s.Hint("Three") };
		s.Start();
		Engine.Frame();
		Assert.False(hints[1].gameObject.activeSelf);
		// Health is set to 90 so each heal of 5 is visible: 90 goes to 95, then 100.
		s.health.health = 90;

		s.Touch(hints[0].gameObject);
		// The expected wrapping gives lines of 22 and 23 characters. Adding the next word to
		// either line would make it 26 or 27.
		Assert.Equal("Find the key under the\nbed in the cell next to\nthe guard room", s.escape.EquipedText.text);
		Assert.Equal(95f, s.health.health);
		Assert.False(hints[0].gameObject.activeSelf);
		// After 1.1 s the heal power-up effect is hidden and the next hint is active.
		Engine.Run(1.1f);
		Assert.False(s.escape.HealthPowerUp.gameObject.activeSelf);
		Assert.True(hints[1].gameObject.activeSelf);

		s.Touch(hints[1].gameObject);
		s.Touch(hints[2].gameObject);
		// 95 still heals; 100 does not.
		Assert.Equal(100f, s.health.health);
		// With all three hints taken, tutorialIncremental, hintsTaken and hintNumber each read 3,
		// while scnarioSteps reads 2.
		Assert.Equal(3, Constants.tutorialIncremental);
		Assert.Equal(2, Level4Scenario.scnarioSteps);
		Assert.Equal(3, Level4Scenario.hintsTaken);
		Assert.Equal(3, ArrowGuiding.hintNumber);
		Assert.Contains("Mission4:CheckPoint3", GAManager.designEvents);
		Assert.Equal(3, s.player.GetComponent<AudioSource>().played.FindAll(c => c == s.escape.CollectSound).Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void JumpAndAttackHintsHandOnToTheTutorial()
	{
		EscapeScene s = Level(7);
		HintDesc jump = s.Hint("Jump"), attack = s.Hint("Attack");
		// These flags decide which tutorial a touch opens: the jump one or the enemy-kill attack
		// one.
		jump.JumpHint = true;
		attack.EnemyKillTutorial1 = true;
		s.Start();
		TextMesh msg = s.tutorial.TutorialMsg.GetComponent<TextMesh>();

		s.Touch(jump.gameObject);
		Engine.Run(0.1f);
		Assert.True(s.tutorial.JumpButton.activeSelf);
		Assert.True(s.tutorial.JumpTut.activeSelf);
		Assert.Equal("Tap on Jump Button \n to Jump.", msg.text);

		s.Touch(attack.gameObject);
		Engine.Run(0.1f);
		Assert.True(s.tutorial.AttackTutorial.activeSelf);
		Assert.True(s.tutorial.AttackButton.activeSelf);
		Assert.Equal("Tap on attack button to kill \n the guard.", msg.text);
		// The attack tutorial also takes the joystick away.
		Assert.False(s.joystick.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PickupsEquipThePlayerAndHideTheItem()
	{
		// The saved level starts at 3. Touching GameComplete later must set it to 22.
		PreferenceManager.setEscapeLevel(3);
		EscapeScene s = Level(5).Start();
		AIController enemy = Enemy(Vector3.one).GetComponent<AIController>();

		Assert.False(s.Touch("Key").activeSelf);
		Assert.True(s.escape.KeyButton.activeSelf);
		Assert.True(Constants.KeyEquipped);
		s.Touch("LaserCard");
		Assert.True(Constants.CardEquiped);
		s.Touch("Knife");
		Assert.True(s.escape.knife.activeSelf);
		s.Touch(Constants.TANK3D_TAG_Bat_Prop);
		// The bat replaces the receiver's weapon with controller.weapons[1], hides the knife and
		// swaps the attack button for the bat button.
		Assert.Same(s.controller.weapons[1], s.player.GetComponent<AttackAnimationEventReciever>().weapon);
		Assert.False(s.escape.knife.activeSelf);
		Assert.True(s.escape.BatButton.activeSelf);
		Assert.False(s.escape.AttackButton.activeSelf);

		// The card flag is cleared so the check below shows that the uniform sets it again.
		Constants.CardEquiped = false;
		s.Touch("Uniform");
		// The uniform disguises the player: the enemy's run threshold drops to 0, its line of
		// sight is cleared and the player mesh takes the policeman material.
		Assert.Equal(0f, enemy.runThreshold);
		Assert.Null(enemy.lineofsight);
		Assert.Same(s.escape.policemanmat, s.escape.PLayerMesh.material);
		Assert.True(Constants.CardEquiped);

		GameObject staff = s.Touch(Constants.magicalStuff);
		Engine.Frame();
		// Unity's overloaded == reports a destroyed object as null, so this shows the staff was
		// destroyed by the frame above.
		Assert.True(staff == null);
		Assert.Equal(1, Constants.magicMoveCount);
		// Six pickups were touched (key, card, knife, bat, uniform and staff), and six collect
		// sounds were recorded.
		Assert.Equal(6, s.player.GetComponent<AudioSource>().played.FindAll(c => c == s.escape.CollectSound).Count);

		s.Touch("GameComplete");
		Assert.Equal(22, PreferenceManager.getEscapeLevel());
		Engine.Run(4f);
		Assert.Equal(Vector3.zero, s.hud.levelFailComplete.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HazardsHurtOrAlertAndTheSearchLightPausesUntilContinued()
	{
		EscapeScene s = Level(5).Start();
		GameObject enemyObject = Enemy(Vector3.one);
		AIController enemy = enemyObject.GetComponent<AIController>();
		// The jail position is set so the search light's capture can be checked as the player
		// ending up at (3,0,7).
		Vector3 jail = s.escape.Level2playerJailPos.transform.position = new Vector3(3, 0, 7);

		// The CCTV light sounds the alarm and hardens the enemy to a run threshold of 50 and a
		// weapon damage of 5.
		s.Touch("CCTVLight");
		Assert.True(s.escape.alarm_sound2.isPlaying);
		Assert.Equal(50f, enemy.runThreshold);
		Assert.Equal(5f, enemyObject.GetComponent<AttackAnimationEventReciever>().weapon.hitDamage);

		// The search light turns off its own collider and the joystick, then pauses the game
		// behind its detail panel.
		GameObject light = s.Touch("SearchLight");
		Assert.False(light.GetComponent<Collider>().enabled);
		Assert.False(s.joystick.enabled);
		Engine.Run(2.1f);
		// After 2.1 s timeScale is 0. The OnDetailScreenContinue message restores it to 1 and puts
		// the enemy into alert and chase.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.zero, s.escape.SearchLightDetailPanel.transform.localPosition);
		s.player.SendMessage("OnDetailScreenContinue");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(enemy.isAlert && enemy.isNeedToChase);
		// 12.1 s later the enemy is inactive, the bribe button shows and the player stands at the
		// jail position.
		Engine.Run(12.1f);
		Assert.False(enemyObject.activeSelf);
		Assert.True(s.escape.BribeButton.activeSelf);
		Assert.Equal(jail, s.player.transform.position);

		GameObject fence = Make("Fence", "LaserFence");
		fence.AddComponent<DoneLaserBlinking>();
		fence.AddComponent<MeshRenderer>();
		fence.AddComponent<Light>();
		// Holding the card, touching the fence switches it off: blinking script, renderer and
		// light are all disabled, and health stays at 100.
		Constants.CardEquiped = true;
		s.Touch(fence);
		Assert.False(fence.GetComponent<DoneLaserBlinking>().enabled || fence.GetComponent<MeshRenderer>().enabled || fence.GetComponent<Light>().enabled);
		Assert.Equal(100f, s.health.health);

		// Lava costs 0.05 a step, but not while the player stands on a tile.
		GameObject lava = s.Touch("Lava", "OnTriggerStay");
		// Standing on the tile makes it the player's parent.
		GameObject tile = s.Touch("Tile", "OnTriggerStay");
		s.Touch(lava, "OnTriggerStay");
		Assert.Same(tile.transform, s.player.transform.parent);
		s.Touch(tile, "OnTriggerExit");
		s.Touch(lava, "OnTriggerStay");
		// Two lava stays count, one before the tile and one after leaving it: 100 − 2 × 0.05 =
		// 99.9. The stay made while parented to the tile costs nothing.
		Assert.Equal(99.9f, s.health.health, 3);

		// Without the card the fence kills: health drops to 0, the alarm clip plays and the fail
		// panel shows within a second.
		Constants.CardEquiped = false;
		s.Touch(fence);
		Assert.Equal(0f, s.health.health);
		Assert.Contains(s.escape.alarmSound2, s.player.GetComponent<AudioSource>().played);
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, s.hud.levelFailComplete.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ComputerRoomPausesBehindThePasswordPanelUntilResumed()
	{
		EscapeScene s = Level(5).Start();
		// The computer room shows the password panel after 1.1 s with timeScale 0. The ResumeGame
		// message sets it back to 1.
		s.Touch("ComputerRoom");
		Engine.Run(1.1f);
		Assert.Equal(Vector3.zero, s.escape.PasswordPanel.transform.localPosition);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(s.escape.ComputerOffSound, s.player.GetComponent<AudioSource>().played);

		s.player.SendMessage("ResumeGame");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}
}
