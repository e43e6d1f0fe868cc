/*
 * Exercises melee combat in levels built by PlayerScene. Animation events are fired by name
 * through Press, and weapon hits are faked by sending OnTriggerEnter from a WeaponCollisionCheck
 * to a target collider. Time moves with Engine.Run. Hits that count take 10 health each. The tests
 * check which hits count, the kill rewards and bonus drops, and whether a kill ends the level by
 * raising the saved escape level.
 */
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	/// <summary>
	/// The level is saved before building so a finished level can be checked as level + 1. The 1.5
	/// s run has the scene through its opening before any hit.
	/// </summary>
	static PlayerScene Started(int level = 10)
	{
		PreferenceManager.setEscapeLevel(level);
		PlayerScene s = PlayerScene.Build(level);
		Engine.Run(1.5f);
		return s;
	}

	/// <summary>
	/// Each pass sends one trigger enter, so times is the number of hits. There is no time between
	/// them.
	/// </summary>
	static void Hit(WeaponCollisionCheck weapon, Collider target, int times = 1)
	{
		for (int i = 0; i < times; i++)
			weapon.SendMessage("OnTriggerEnter", target);
	}

	[Fact]
	public void AOneAttackKillDropsItsBonusAndCompletesTheLevel()
	{
		PlayerScene s = Started();
		WeaponCollisionCheck leg = s.events.LegWeapon;
		// A hit counts only once an attack is under way and the kick has started, which turns the
		// leg's collider on.
		s.Press("attackAnimationStart");
		s.Press("startKicking");
		Assert.True(leg.GetComponent<Collider>().enabled);
		Hit(leg, s.EnemyCollider);
		// One hit takes health from 100 to 90, and the health bar's x scale follows as 90 / 100 =
		// 0.9.
		Assert.Equal(90f, s.enemyHealth.health);
		Assert.Equal(0.9f, s.enemyHealth.healthBar.transform.localScale.x, 3);
		// Nine more hits reach 0 within the same attack, a one-attack kill.
		Hit(leg, s.EnemyCollider, 9);
		Assert.True(s.enemyHealth.BloodSplatter.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("1", s.hud.GetComponentInChildren<KillBonusManager>().killedbar.text);
		Bonus drop = Object.FindObjectOfType<Bonus>();
		Assert.Equal(5, drop.value);
		Assert.Equal(Bonus.BonusType.CASH, drop.bonusType);
		// A one-attack kill shows CriticalShot and credits 10 cash, while the enemy's own drop is
		// a CASH bonus of value 5.
		Assert.True(s.hud.CriticalShot.activeSelf);
		Assert.Equal(10, Constants.cashcollected);
		s.Press("endKickingE");
		s.Press("changeAttackState");
		Assert.False(leg.GetComponent<Collider>().enabled);

		// 4 s after the kill the saved level moves from 10 to 11 with the complete panel shown.
		// After 4 s more the enemy object is destroyed.
		Engine.Run(4f);
		Assert.Equal(11, PreferenceManager.getEscapeLevel());
		Assert.True(s.hud.levelFailComplete.activeSelf);
		Engine.Run(4f);
		Assert.True(s.enemy == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnlyHitsDuringAnAttackOnAnUnfrozenLiveEnemyCount()
	{
		PlayerScene s = Started();
		WeaponCollisionCheck leg = s.events.LegWeapon;
		// After the down defence the fist's collider is back on, but no attack is under way.
		s.Press("OnDownDefenseStart");
		s.Press("OnDownDefenseEnd");
		// The fist hit lands outside any attack, so health stays at 100.
		Hit(s.events.weapon, s.EnemyCollider);
		Assert.Equal(100f, s.enemyHealth.health);
		s.Press("attackAnimationStart");
		s.Press("startKicking");
		Hit(leg, s.EnemyCollider);
		s.Press("endKickingE");
		s.Press("changeAttackState");
		// Once changeAttackState ends the attack, the leg hit that follows is ignored. Only one
		// hit counts, leaving 90.
		Hit(leg, s.EnemyCollider);
		Assert.Equal(90f, s.enemyHealth.health);

		// 1.4 s into the freeze a kick hit is ignored. Hits count again after the 7 s run below.
		s.Press("FreezeEnemies");
		Engine.Run(1.4f);
		s.Press("startKicking");
		Hit(leg, s.EnemyCollider);
		Assert.Equal(90f, s.enemyHealth.health);
		Engine.Run(7f);

		// Killed in a second attack: no critical shot. Hits on the dead change nothing.
		s.Press("attackAnimationStart");
		// From 90, nine hits reach 0. The last three land on a dead enemy, and the kill is counted
		// once.
		Hit(leg, s.EnemyCollider, 12);
		Assert.Equal(0f, s.enemyHealth.health);
		Assert.False(s.hud.CriticalShot.activeSelf);
		Assert.Equal(0, Constants.cashcollected);
		Assert.Equal(1, Constants.enemieskilledinSession);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(Bonus.BonusType.HEALTH, false)]
	[InlineData(Bonus.BonusType.TIME, true)]
	public void EachDeathDropsItsBonusAndOnlyNonEscapeLevelsEnd(Bonus.BonusType type, bool escapeLevel)
	{
		// The level is built before it is saved, and the drop type, value and escape flag are set
		// before the 1.5 s run, so they are in place from the first frames.
		PlayerScene s = PlayerScene.Build(10);
		PreferenceManager.setEscapeLevel(10);
		s.enemyHealth.dropType = type;
		s.enemyHealth.dropValue = 7;
		s.hud.spawnManager.def.isEscapeLevel = escapeLevel;
		Engine.Run(1.5f);
		// Entering the kill range and starting the strangle kills the enemy in one step.
		s.killRange.SendMessage("OnTriggerEnter", s.EnemyCollider);
		s.Press("OnStrangleAtackStart");
		Bonus drop = Object.FindObjectOfType<Bonus>();
		Assert.Equal(type, drop.bonusType);
		Assert.Equal(7, drop.value);
		Engine.Run(4f);
		// On an escape level a kill alone leaves the saved level at 10. Otherwise it moves to 11.
		Assert.Equal(escapeLevel ? 10 : 11, PreferenceManager.getEscapeLevel());
	}

	[Fact]
	public void ARelivingEnemyRisesAgainWithoutCountingInTheSession()
	{
		PreferenceManager.setEscapeLevel(10);
		PlayerScene s = PlayerScene.Build(10);
		// The enemy is marked to relive, and a second enemy at 25 gives the level another guard.
		s.enemyHealth.is_relive_enemy = true;
		PlayerScene.Enemy(25);
		Engine.Run(1.5f);
		s.killRange.SendMessage("OnTriggerEnter", s.EnemyCollider);
		s.Press("OnStrangleAtackStart");
		// The first kill of a reliving enemy does not count in the session.
		Assert.Equal(0, Constants.enemieskilledinSession);
		// The revival falls between 8.9 and 9.1 s after the kill: health is still 0 at 8.9 and
		// back to 100 with the AI enabled at 9.1.
		Engine.Run(8.9f);
		Assert.Equal(0f, s.enemyHealth.health);
		Engine.Run(0.2f);
		Assert.Equal(100f, s.enemyHealth.health);
		Assert.True(s.enemy.GetComponent<AIController>().enabled);
		// Killed again, it counts once: the other guard still stands, so the level goes on.
		Engine.Run(2f);
		s.killRange.SendMessage("OnTriggerEnter", s.EnemyCollider);
		s.Press("OnStrangleAtackStart");
		Assert.Equal(0f, s.enemyHealth.health);
		Engine.Run(4f);
		Assert.Equal(10, PreferenceManager.getEscapeLevel());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnemyHitsLowerThePlayersHealthUntilTheLevelFails()
	{
		PlayerScene s = Started();
		WeaponCollisionCheck sword = s.enemy.GetComponent<AttackAnimationEventReciever>().weapon;
		Collider player = s.player.GetComponent<Collider>();
		// Before startPlayerAttack the enemy's sword hit does nothing.
		Hit(sword, player);
		Assert.Equal(100f, s.health.health);
		s.enemy.SendMessage("startPlayerAttack");
		Hit(sword, player);
		Assert.Equal(90f, s.health.health);
		// The HUD bar shows the lost fraction: 10 of 100 gives 0.1.
		Assert.Equal(0.1f, s.hud.healthBar.Value, 3);
		// Nine more hits reach 0. The controller is dead with State 2, the fail panel shows after
		// 1 s and the saved level stays at 10.
		Hit(sword, player, 9);
		Assert.True(s.controller.isDead);
		Assert.Equal(2, s.anim.GetInteger("State"));
		Engine.Run(1f);
		Assert.True(s.hud.levelFailComplete.activeSelf);
		Assert.False(s.controller.enabled);
		Assert.Equal(10, PreferenceManager.getEscapeLevel());
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData("Gun", "Gun", "FireStick")]
	[InlineData("Sword", "sword", "AttackButton")]
	[InlineData("Staff", "staff", "AttackButton")]
	[InlineData("Skull", "skull", "AttackButton")]
	[InlineData("StoneAge", "StoneAge", "AttackButton")]
	[InlineData("Axe", "axe", "AttackButton")]
	[InlineData("Hammer", "hammer", "HammerButton")]
	[InlineData("FireExtinguisher", "fire_extinguisher", "ExtinguisherButton")]
	[InlineData("CandyStick", "candyStick", "SuperMoveButton")]
	[InlineData("WaterHose", null, null)]
	public void PickupsShowTheirHandItemAndButton(string tag, string hand, string button)
	{
		PreferenceManager.setSuperMoveTutorial();
		PlayerScene s = PlayerScene.Build(7);
		Engine.Run(1.5f);
		// Two hand items are switched on first, so the loop below shows that a pickup switches off
		// every other hand item.
		s.hands[0].SetActive(true);
		s.hands[2].SetActive(true);
		GameObject pickup = new GameObject(tag);
		pickup.tag = tag;
		pickup.AddComponent<AudioSource>();
		s.player.SendMessage("OnTriggerEnter", pickup.AddComponent<BoxCollider>());
		// 0.56 s gives the pickup time to be hidden and to equip the player.
		Engine.Run(0.56f);
		Assert.False(pickup.activeSelf);
		foreach (GameObject item in s.hands)
			Assert.Equal(item.name == hand || item.name == "punch", item.activeSelf);
		if (button != null)
			Assert.NotNull(GameObject.Find(button));
		// Every pickup except the Gun turns the attack button on.
		Assert.Equal(tag != "Gun", s.events.attackButtoon.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MagicHitsEnemiesInRangeOnceAndPunchButtonsComeOnTheirLevels()
	{
		PlayerScene s = PlayerScene.Build(10);
		GameObject far = PlayerScene.Enemy(25);
		// The punch button starts hidden, and punchEnable lists levels 7 and 10. At level 10 the
		// button appears between 1.9 and 2.1 s after start.
		s.controller.PunchButton.SetActive(false);
		punchEnable buttons = new GameObject("PunchEnable").AddComponent<punchEnable>();
		buttons.punchButton = s.controller.PunchButton;
		buttons.kickbutton = s.controller.KickButton;
		buttons.PunchLevels = new[] { 7, 10 };
		Engine.Run(1.9f);
		Assert.False(buttons.punchButton.activeSelf);
		Engine.Run(0.2f);
		Assert.True(buttons.punchButton.activeSelf);

		GameObject pickup = new GameObject("Magic");
		pickup.tag = Constants.TANK3D_magicMove;
		// The magic pickup, then startMagic, shows the magic hand item. endMagic kills the enemy
		// in range but leaves the one at 25 on full health, and hides the button and the hand
		// item.
		s.player.SendMessage("OnTriggerEnter", pickup.AddComponent<BoxCollider>());
		s.Press("startMagic");
		Assert.True(s.hands[(int)AttackAnimationEventReciever.playerComponents.magicMove].activeSelf);
		s.Press("endMagic");
		Assert.Equal(0f, s.enemyHealth.health);
		Assert.Equal(100f, far.GetComponent<HealthController>().health);
		Assert.False(s.events.magicMoveButton.activeSelf);
		Assert.False(s.hands[(int)AttackAnimationEventReciever.playerComponents.magicMove].activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AttackFallbackComesOnlyThreeSecondsAfterTheLatestAttack()
	{
		PlayerScene s = Started();
		// The two attacks start 2.5 s apart. The stab below comes 3.5 s after the first but only 1
		// s after the second, and it is refused.
		s.Press("startPlayerAttack");
		Engine.Run(1f);
		s.Press("changeAttackState");
		Engine.Run(1.5f);
		s.Press("startPlayerAttack");
		Engine.Run(1f);
		// A stab before the attack is over does nothing.
		s.Press("OnStabAtackStart");
		Assert.False(s.controller.isAttacking);
		Engine.Run(2.1f);
		// 3.1 s after the latest attack the stab is taken and sets AttackType to 5.
		s.Press("OnStabAtackStart");
		Assert.Equal(5, s.anim.GetInteger("AttackType"));
	}
}
