/*
 * Builds a fight scene through PlayerScene and runs the engine 1.5 s before driving it. The tests
 * then move the player with simulated stick moves, pad touches and the messages the on-screen
 * buttons send. They check animator parameters, facing, camera state, enemy health, HUD controls
 * and shared statics such as Constants.is_playerFiring, sneakMode and magicMoveCount.
 */
using UnityEngine;
using Xunit;

public class PlayerControlTests : GameTest
{
	/// <summary>
	/// Level 10 by default, which lies inside the 9–18 range where the gun and fire stick are
	/// active.
	/// </summary>
	static PlayerScene Started(int level = 10)
	{
		PlayerScene s = PlayerScene.Build(level);
		Engine.Run(1.5f);
		return s;
	}

	[Fact]
	public void SticksMoveThePlayerAndFireTheGun()
	{
		PlayerScene s = Started();

		// The camera looks along +x: pushing the stick up faces the player along +x. A full push
		// of 1 is not past runThreshold (1), so the player stays idle and the camera stays put.
		s.moveStick.SimulateMove(0, 1);
		Engine.Frame();
		Assert.Equal(1f, s.player.transform.forward.x, 3);
		Assert.Equal(0, s.anim.GetInteger("State"));
		Assert.Equal(6f, s.anim.GetFloat("Translate"), 3);
		Assert.Equal(Follow.ObjecState.DISABLED, s.controller.CameraFollowObject.State);
		// A diagonal push of (0.8, 0.8) has length about 1.13, which is past the run threshold of
		// 1. The state therefore becomes 1 and the camera starts following.
		s.moveStick.SimulateMove(0.8f, 0.8f);
		Engine.Frame();
		Assert.Equal(1, s.anim.GetInteger("State"));
		Assert.Equal(Follow.ObjecState.ENABLED, s.controller.CameraFollowObject.State);

		s.moveStick.SimulateMove(0, 0);
		// The aim (0, 0.5) points straight ahead along +x, a yaw of 90°, and the 30° offset gives
		// the expected 120°.
		s.controller.Rotation_offset = 30f;
		s.fireStick.SimulateMove(0, 0.5f);
		Engine.Run(1f);
		Assert.True(Constants.is_playerFiring);
		// Firing faces the aim turned by the offset, and an attack started then holds it there.
		Assert.Equal(120f, s.player.transform.eulerAngles.y, 1);
		BulletController bullet = Object.FindObjectOfType<BulletController>();
		// The hit message carries the enemy's collider and one contact point. With the gun's
		// damage of 40, the enemy is left at 60 health.
		bullet.SendMessage("OnCollisionEnter", new Collision { collider = s.EnemyCollider, contacts = new ContactPoint[1] });
		Assert.Equal(60f, s.enemyHealth.health);
		// The hit also raises the enemy's run threshold to 100, and within 0.5 s the enemy is on
		// alert.
		Assert.Equal(100f, s.enemy.GetComponent<AIController>().runThreshold);
		Engine.Run(0.5f);
		Assert.True(s.enemy.GetComponent<AIController>().isAlert);
		s.Press("OnAtackStart");
		Engine.Run(0.2f);
		Assert.Equal(120f, s.player.transform.eulerAngles.y, 1);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(8, false)]
	[InlineData(9, true)]
	[InlineData(18, true)]
	[InlineData(19, false)]
	public void TheGunShowsOnLevelsNineToEighteen(int level, bool gun)
	{
		// Levels 9 and 18 are the inclusive ends of the range; 8 and 19 fall just outside it.
		PlayerScene s = Started(level);
		Assert.Equal(gun, s.controller.gun.activeSelf);
		Assert.Equal(gun, s.fireStick.gameObject.activeSelf);
	}

	[Fact]
	public void MeleeButtonsStartTheirAttacks()
	{
		PlayerScene s = Started();
		// With no enemy in the kill range, the strangle press starts no attack.
		s.Press("OnStrangleAtackStart");
		Assert.False(s.controller.isAttacking);
		// A punch sets Attacking and shows the sword hand object.
		s.Press("OnAtackStart");
		Assert.True(s.anim.GetBool("Attacking"));
		Assert.True(s.hands[(int)AttackAnimationEventReciever.playerComponents.sword].activeSelf);
		// While the attack lasts, a run-strength push leaves the state at 0.
		s.moveStick.SimulateMove(0.8f, 0.8f);
		Engine.Frame();
		Assert.Equal(0, s.anim.GetInteger("State"));
		s.Press("OnAtackEnd");
		// A kick sets AttackType 1, and its end clears Attacking.
		s.Press("OnKickAtackStart");
		Assert.Equal(1, s.anim.GetInteger("AttackType"));
		s.Press("OnKickAtackEnd");
		Assert.False(s.anim.GetBool("Attacking"));

		// Once the enemy's collider is in the kill range, strangle sets AttackType 6 and takes
		// health straight to 0, recording STRANGLED.
		s.killRange.SendMessage("OnTriggerEnter", s.EnemyCollider);
		s.Press("OnStrangleAtackStart");
		Assert.Equal(6, s.anim.GetInteger("AttackType"));
		Assert.Equal(0f, s.enemyHealth.health);
		Assert.Equal(KillEnemyRange.STRANGLED, s.enemyHealth.DeathType);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SuperMoveDrainsItsBarAndFreezeStopsNearEnemies()
	{
		PlayerScene s = PlayerScene.Build(10);
		// A second enemy 25 units ahead is out of the freeze's reach, while the default one at 10
		// is inside it.
		GameObject far = PlayerScene.Enemy(25);
		Engine.Run(1.5f);
		BoxCollider superButton = s.controller.SuperMoveButton.GetComponent<BoxCollider>();
		// The super move sets AttackType 3 and disables its button's collider. The attack is over
		// within 1.1 s and the bar is near half at 5.1 s. The button comes back between 5.1 and
		// 10.3 s after the press.
		s.Press("OnSuperMoveStart");
		Assert.Equal(3, s.anim.GetInteger("AttackType"));
		Assert.False(superButton.enabled);
		Engine.Run(1.1f);
		Assert.False(s.controller.isAttacking);
		Engine.Run(4f);
		Assert.Equal(0.5f, s.controller.SuperMoveBar.Value, 1);
		Assert.False(superButton.enabled);
		Engine.Run(5.2f);
		Assert.True(superButton.enabled);

		// The freeze takes effect between 1.2 and 1.4 s after the press and counts once in
		// magicMoveCount.
		s.Press("FreezeEnemies");
		Engine.Run(1.2f);
		Assert.False(s.enemyHealth.freezeMe);
		Engine.Run(0.2f);
		Assert.True(s.enemyHealth.freezeMe);
		Assert.False(far.GetComponent<HealthController>().freezeMe);
		Assert.Equal(1, Constants.magicMoveCount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PullClimbExtinguisherAndDoor()
	{
		PlayerScene s = Started();
		// With the sink in hand, the pull frees it from its parent within 3.1 s and pushes it with
		// a z force of 2000.
		s.controller.is_sink_in_hand = true;
		s.Press("OnPull");
		Engine.Run(3.1f);
		Assert.Null(s.sink.transform.parent);
		Assert.Equal(2000f, s.sink.GetComponent<Rigidbody>().addedForce.z);

		// The climb ends on ClimbDownPoint, which PlayerScene places at (0, 2, 3).
		s.Press("OnClimb");
		Engine.Run(5f);
		Assert.Equal(s.controller.ClimbDownPoint.position, s.player.transform.position);

		// The clip's top-right y is the tank level, 1 when full, and 3 s of spraying lowers it.
		s.Press("clearFireWithExtinguisher");
		Engine.Run(3f);
		Assert.True(s.controller.clip.clipTopRight.y < 1f);
		// Stopped and sprayed again within a second, the tank still drains 0.05 a second.
		s.Press("stopFireWithExtinguisher");
		s.Press("clearFireWithExtinguisher");
		float left = s.controller.clip.clipTopRight.y;
		Engine.Run(2.05f);
		Assert.Equal(left - 0.1f, s.controller.clip.clipTopRight.y, 3);
		Assert.True(s.anim.GetBool("clearFireWithExtinguisher"));
		// After 20 more seconds the tank is back at 1 and the spray animation flag is off.
		Engine.Run(20f);
		Assert.Equal(1f, s.controller.clip.clipTopRight.y);
		Assert.False(s.anim.GetBool("clearFireWithExtinguisher"));

		// The door the player walked away from is not unlocked.
		s.door.tag = "LockedDoor";
		Collider door = s.door.AddComponent<BoxCollider>();
		s.player.SendMessage("OnTriggerEnter", door);
		s.player.SendMessage("OnTriggerExit", door);
		s.Press("OnDoorUnlocked");
		Engine.Run(3.1f);
		Assert.True(s.keyButton.activeSelf);
		// Inside the trigger, the unlock clears the door's Rigidbody constraints and hides the key
		// button between 2.9 and 3.1 s after the press.
		s.player.SendMessage("OnTriggerEnter", door);
		s.Press("OnDoorUnlocked");
		Engine.Run(2.9f);
		Assert.True(s.keyButton.activeSelf);
		Engine.Run(0.2f);
		Assert.Equal(RigidbodyConstraints.None, s.door.GetComponent<Rigidbody>().constraints);
		Assert.False(s.keyButton.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SneakTapsToggleOnlyInThirdPersonView()
	{
		PlayerScene s = Started();
		// Each tap on the sneak pad toggles sneakMode between 1 and 0.
		s.sneakPad.SimulateTouch();
		Assert.Equal(1, Constants.sneakMode);
		Assert.Equal(1f, s.anim.GetFloat("SneakMode"));
		s.sneakPad.SimulateTouch();
		Assert.Equal(0, Constants.sneakMode);

		// The enter-code tutorial is marked before the switch. After 2.5 s the body is hidden, the
		// tray is at its origin and the camera is on the first-person point.
		PreferenceManager.setEnterCodeTutorial();
		s.cameraSwitch.SwitchCamera();
		Engine.Run(2.5f);
		Assert.False(s.cameraSwitch.player.activeSelf);
		Assert.Equal(Vector3.zero, s.cameraSwitch.Tray.transform.localPosition);
		Assert.Equal(s.cameraSwitch.firstPersonCam.position, s.cam.position);
		// In first person, a tap leaves sneakMode at 0.
		s.sneakPad.SimulateTouch();
		Assert.Equal(0, Constants.sneakMode);

		// Back from the tray returns to third person within 1.5 s, and taps toggle sneak again.
		s.cameraSwitch.BackButtonTray();
		Engine.Run(1.5f);
		Assert.True(s.cameraSwitch.player.activeSelf);
		Assert.Equal(s.cameraSwitch.thirdPersonCam.position, s.cam.position);
		s.sneakPad.SimulateTouch();
		Assert.Equal(1, Constants.sneakMode);
		Assert.Empty(Engine.Errors);
	}
}
