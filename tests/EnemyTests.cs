using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>
	/// A point on the ground plane; z comes first because most layouts run along z, and x is
	/// optional.
	/// </summary>
	static Vector3 Z(float z, float x = 0f)
	{
		return new Vector3(x, 0f, z);
	}

	/// <summary>
	/// The parent is set before the position, so pos is a world position even for a child.
	/// </summary>
	static GameObject Obj(string name, Vector3 pos = default(Vector3), GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
			go.transform.SetParent(parent.transform);
		go.transform.position = pos;
		return go;
	}

	/// <summary>The player: collider, sound, animator, health; its controls (another job) stay off.</summary>
	static GameObject Player(Vector3 pos)
	{
		GameObject player = Obj("Player", pos, null, Constants.TANK3D_TAG_PLAYER);
		// Inactive while built, so the components only wake once all are present.
		player.SetActive(false);
		player.AddComponent<CapsuleCollider>().center = Vector3.up;
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Animator>();
		player.AddComponent<HealthController>();
		player.AddComponent<AttackAnimationEventReciever>();
		Controller3DExample controls = player.AddComponent<Controller3DExample>();
		controls.weapons = new WeaponCollisionCheck[1];
		// Controls stay off so no joystick input moves the player; tests move it by setting its
		// position.
		controls.enabled = false;
		player.SetActive(true);
		return player;
	}

	/// <summary>An enemy as a level holds it (patrol off until its AI turns it on); left inactive when more is to be added.</summary>
	static AIController Enemy(Vector3 pos, Vector3[] points = null, bool more = false)
	{
		GameObject go = Obj("Enemy", pos, null, Constants.TANK3D_TAG_ENEMY);
		go.SetActive(false);
		go.AddComponent<CapsuleCollider>().center = Vector3.up;
		go.AddComponent<AudioSource>();
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<EnemyController>();
		go.AddComponent<HealthController>();
		EnemyPetrol petrol = go.AddComponent<EnemyPetrol>();
		petrol.enabled = false;
		// Each patrol point becomes its own "Point" object at the given position; null gives no
		// points.
		petrol.points = System.Array.ConvertAll(points ?? new Vector3[0], p => Obj("Point", p).transform);
		go.AddComponent<MoveToIdlePosition>().enabled = false;
		AIController ai = go.AddComponent<AIController>();
		ai.enemyType = go.AddComponent<EnemiesType>();
		ai.Anim = go.AddComponent<Animator>();
		ai.type = AIController.animationType.sword;
		ai.holdSound = new AudioClip();
		ai.RaycastSightDistance = 10f;
		// The sight sprite sits at the enemy's position; its tk2dSprite colour is what the chase
		// test reads as red.
		ai.lineofsight = Obj("sightviewSprite", pos, go);
		ai.lineofsight.AddComponent<tk2dSprite>();
		// One eye, 1.5 up and 0.6 ahead along z of the enemy.
		ai.RayCastPositions = new[] { Obj("Eye", pos + new Vector3(0f, 1.5f, 0.6f), go) };
		// With more set the enemy stays inactive so the caller can add parts before it wakes.
		go.SetActive(!more);
		return ai;
	}

	/// <summary>The HUD's parts that a hit on the player and a fail reach.</summary>
	static HudScript Hud(GameObject player)
	{
		new GameObject("TapdaqManager").AddComponent<TapdaqManager>();
		GameObject go = Obj("HUD", Vector3.zero, null, "Hud");
		go.SetActive(false);
		go.AddComponent<TapdaqCaller>();
		go.AddComponent<ShowTapdaq>();
		HudScript hud = go.AddComponent<HudScript>();
		hud.player = player;
		hud.healthBar = go.AddComponent<tk2dUIProgressBar>();
		hud.playerLoose = go.AddComponent<AudioSource>();
		hud.hudItems = Obj("HudItems", Vector3.zero, go);
		hud.MissionScreen = Obj("Mission", Vector3.zero, go).AddComponent<AnimateTweenUsingPositionArray>();
		hud.levelFailComplete = Obj("LevelFail", Vector3.zero, go);
		// The fail panel starts hidden; tests read its activeSelf as the sign the level failed.
		hud.levelFailComplete.SetActive(false);
		// Both tween components share one two-element array of zero positions.
		hud.MissionScreen.positions = hud.levelFailComplete.AddComponent<AnimateTweenUsingPositionArray>().positions = new Vector3[2];
		go.SetActive(true);
		return hud;
	}

	/// <summary>The HUD's mission start: continue pressed, the spawn manager lets the enemies act.</summary>
	static void StartMission()
	{
		// 1.2 s of frames pass before the continue flag is set and the spawn manager enables
		// enemies.
		Engine.Run(1.2f);
		Constants.isContinuePressed = true;
		new GameObject("SpawnManager").AddComponent<StickManSpawnManager>().EnableEnemiesAndKids();
	}

	static Vector3 Destination(AIController ai)
	{
		return ai.GetComponent<NavMeshAgent>().destination;
	}

	/// <summary>How many of its patrol points the enemy walks up to within the time.</summary>
	static int Visits(AIController ai, float seconds)
	{
		// A set, so a point stood near over many frames counts once.
		var reached = new HashSet<Transform>();
		// t grows by 0.02 per Engine.Frame call, so 3 seconds is about 150 frames.
		for (float t = 0f; t < seconds; t += 0.02f)
		{
			Engine.Frame();
			foreach (Transform point in ai.GetComponent<EnemyPetrol>().points)
				if (Vector3.Distance(ai.transform.position, point.position) < 0.6f)
					reached.Add(point);
		}
		return reached.Count;
	}

	[Fact]
	public void EnemySeesThePlayerChasesAndAttacks()
	{
		// Enemy at the origin with points behind it at z -6 and -12; the player starts 30 ahead,
		// out of the way.
		AIController ai = Enemy(Vector3.zero, new[] { Z(-6f), Z(-12f) });
		GameObject player = Player(Z(30f));
		StartMission();
		Engine.Run(1f);
		// Brought to 3 units behind the enemy, close enough to be seen and attacked.
		player.transform.position = ai.transform.position + Z(-3f);
		Engine.Run(3f);

		Assert.True(ai.isAlert);
		// Only the red channel is compared, enough to tell the sight turned red.
		Assert.Equal(Color.red.r, ai.lineofsight.GetComponent<tk2dSprite>().color.r);
		Assert.True(ai.GetComponent<EnemyController>().isInsideDodgeArea && ai.Anim.GetBool("sword"));
		player.transform.position = Z(8f, 2f);
		Engine.Run(0.3f);
		// Within 0.3 s the agent's destination follows the player's new position.
		Assert.Equal(player.transform.position, Destination(ai));
		Engine.Run(5f);
		// The chase stops at the chase distance, which the patrol before it did not use.
		Assert.InRange(Vector3.Distance(ai.transform.position, player.transform.position), 3.4f, 3.6f);
		// One sound on the enemy's AudioSource for the whole encounter.
		Assert.Single(ai.GetComponent<AudioSource>().played);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FiringEnemyShootsAndBeingSeenFailsTheLevel()
	{
		// Built inactive so its gun parts are in place before it wakes.
		AIController gunman = Enemy(Vector3.zero, null, true);
		gunman.type = AIController.animationType.fire;
		gunman.enemyType.is_firing = true;
		gunman.bullet_damage = 10f;
		gunman.gameObject.AddComponent<EnemyGunFire>();
		Obj("Gun", Vector3.zero, gunman.gameObject).AddComponent<EnemyShooting>();
		gunman.gameObject.SetActive(true);
		// The watcher is 20 along x, out of the gunman's area; detection by it fails the level.
		AIController watcher = Enemy(Z(0f, 20f));
		watcher.OnPlayerDetectedLevelFail = true;
		watcher.enemyType.AttackThreshHold = 1f;
		GameObject player = Player(Z(3f));
		HudScript hud = Hud(player);
		HealthController playerHealth = player.GetComponent<HealthController>();
		StartMission();
		Engine.Run(3f);
		// At 3 s the player has taken one 10-point hit; the animation event adds another, leaving
		// 80, and the bar then reads 0.2.
		Assert.Equal(90f, playerHealth.health);
		gunman.SendMessage("animFireEvent");
		Assert.Equal(80f, playerHealth.health);
		Assert.Equal(0.2f, hud.healthBar.Value, 4);
		Assert.False(hud.levelFailComplete.activeSelf);

		// Now 3 units ahead of the watcher, which sees the player and fails the level.
		player.transform.position = Z(3f, 20f);
		Engine.Run(2f);
		Assert.True(hud.levelFailComplete.activeSelf && watcher.hudOverride);
		// Exactly one "Mission1:Fail" design event is expected.
		Assert.Single(GAManager.designEvents, "Mission1:Fail");
		Assert.Single(hud.playerLoose.played);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutSightEnemiesPatrolOrWalkHome()
	{
		// The guard patrols between z -3 and 3; the homer has no points and stands 20 along x.
		AIController guard = Enemy(Vector3.zero, new[] { Z(-3f), Z(3f) });
		AIController homer = Enemy(Z(0f, 20f));
		homer.runThreshold = 0f;
		GameObject player = Player(Z(3.9f, 20f));
		StartMission();
		// Both points are reached within 3 s.
		Assert.Equal(2, Visits(guard, 3f));
		Assert.False(homer.isAlert);
		// Bumped, the enemy looks beyond its range, sees and chases.
		homer.SendMessage("OnCollisionEnter", new Collision { collider = player.GetComponent<CapsuleCollider>() });
		player.transform.position = Z(9f, 20f);
		Engine.Run(2f);
		// The homer has moved past z 3 toward the player at z 9.
		Assert.True(homer.isAlert && homer.transform.position.z > 3f);
		// With the alarm off (as the HUD's fail leaves it), the enemy without points goes back.
		homer.isAlert = false;
		player.transform.position = Z(40f);
		Engine.Run(1f);
		// Its destination is back at its own start position.
		Assert.Equal(Z(0f, 20f), Destination(homer));
		// The uniform: enemies keep the order to chase but see no one; the patrol goes on.
		guard.runThreshold = 0f;
		guard.isNeedToChase = true;
		guard.lineofsight = null;
		// With no sight object the patrol still reaches both points.
		Assert.Equal(2, Visits(guard, 4f));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AShotHeardOrTheKeypadAlarmAlertsGuardsTheirSightDoesNotReach()
	{
		AIController near = Enemy(Vector3.zero);
		AIController far = Enemy(Z(0f, 30f));
		// A sight range of 1 keeps the player at 4.5 unseen by either guard; the far one is also
		// 30 along x.
		near.RaycastSightDistance = far.RaycastSightDistance = 1f;
		Player(Z(4.5f));
		StartMission();
		// The shot alerts the guard 4.5 away but not the one about 30 away.
		Constants.is_playerFiring = true;
		Engine.Run(1f);
		Assert.True(near.isAlert && near.isNeedToChase);
		Assert.False(far.isAlert);

		Constants.is_playerFiring = false;
		GameObject keypad = new GameObject("Keypad");
		keypad.SetActive(false);
		// AlertEnemy is called directly on an inactive keypad, and it reaches the far guard too.
		keypad.AddComponent<UIManager>().AlertEnemy();
		Engine.Run(1f);
		Assert.True(far.isAlert && far.isNeedToChase);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(21)]
	public void FreezeIgnoresHitsUntilUnfreeze(int level)
	{
		Constants.Selected_Level = level;
		AIController ai = Enemy(Vector3.zero);
		GameObject player = Player(Z(40f));
		StartMission();
		// Frozen, then hit for 50 with the player close.
		ai.freeze();
		player.transform.position = Z(3f);
		ai.GetComponent<HealthController>().getHitWithDamage(50f, 0, true);
		Engine.Run(7.5f);
		// The hit is ignored: health stays at 100 after 7.5 s.
		Assert.Equal(100f, ai.GetComponent<HealthController>().health);
		// At level 21 the enemy stays frozen; at level 1 it is back with animator, agent, sight
		// and alarm on.
		Assert.Equal(level == 21, ai.freezeMe);
		Assert.Equal(level != 21, ai.Anim.enabled && ai.GetComponent<NavMeshAgent>().enabled && ai.lineofsight.activeSelf && ai.isAlert);
		if (level == 21)
		{
			CoinsTable table = Obj("Table").AddComponent<CoinsTable>();
			// A table active at levels 20 and 21; the player entering it unfreezes the enemy and
			// sets its runThreshold to 50.
			table.levelsToAvtive = new[] { 20, 21 };
			table.SendMessage("OnTriggerEnter", player.GetComponent<CapsuleCollider>());
			Engine.Run(0.5f);
			Assert.True(!ai.freezeMe && ai.Anim.enabled && ai.isAlert);
			Assert.Equal(50f, ai.runThreshold);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RomanStatueWakesTheStatues()
	{
		Constants.Selected_Level = 18;
		AIController ai = Enemy(Vector3.zero);
		// Starts frozen at level 18; the statue's trigger must wake it.
		ai.freezeMe = true;
		GameObject player = Player(Z(8f));
		GameObject statue = Obj("Statue", Z(8f));
		statue.AddComponent<BoxCollider>();
		RomanStatue romanStatue = statue.AddComponent<RomanStatue>();
		romanStatue.cam = Obj("Cam", new Vector3(0f, 5f, 0f));
		romanStatue.cam.AddComponent<Follow>();
		romanStatue.camTarget = Obj("CamTarget", Z(10f));
		romanStatue.camReset = Obj("CamReset");
		romanStatue.Hud = Obj("Hud");
		romanStatue.msg = Obj("Msg");
		romanStatue.msg.AddComponent<TextMesh>();
		StartMission();
		Controller3DExample controls = player.GetComponent<Controller3DExample>();
		statue.SendMessage("OnTriggerEnter", player.GetComponent<CapsuleCollider>());
		Engine.Run(1f);
		// Within 1 s the joystick is jammed and the enemy is alert and unfrozen.
		Assert.True(controls.JamJoystick && ai.isAlert && !ai.freezeMe);
		Engine.Run(6f);
		// After 6 more seconds the joystick is free and the message hidden.
		Assert.False(controls.JamJoystick || romanStatue.msg.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>A scripted guard: its enemy type stops the agent right at the target.</summary>
	static T Scripted<T>(float x) where T : Component
	{
		// Inactive until the stopping distance is zeroed and the script added, so the script wakes
		// with that setup.
		AIController ai = Enemy(Z(0f, x), null, true);
		ai.enemyType.NavAgentStoppingDistance = 0f;
		T script = ai.gameObject.AddComponent<T>();
		ai.gameObject.SetActive(true);
		return script;
	}

	[Fact]
	public void ScriptedGuardsWalkToTheirTargetsAndCountIn()
	{
		// Cell guard at the origin, follower at x 10 and arrester at x -10, each sent to a spot 4
		// ahead.
		GuardComeInCell cellGuard = Scripted<GuardComeInCell>(0f);
		cellGuard.holdSound = new AudioClip();
		superMoveFollow follow = Scripted<superMoveFollow>(10f);
		follow.target = Obj("Spot", Z(4f, 10f)).transform;
		StickmanPoliceManArrest arrest = Scripted<StickmanPoliceManArrest>(-10f);
		arrest.target = Obj("Spot", Z(4f, -10f)).transform;
		// The object tagged guardComeInCellTarget is what the cell guard walks to, at z 6.
		Obj("CellTarget", Z(6f), null, "guardComeInCellTarget");
		GameObject door = Obj("Door", Z(8f));
		// Frozen until the mug hits it.
		door.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		DoorBehaviors behaviors = door.AddComponent<DoorBehaviors>();
		behaviors.source = door.AddComponent<AudioSource>();
		behaviors.MugSmashSound = new AudioClip();
		door.AddComponent<MugDoor>().defaultLevelNumber = 1;
		Player(Z(40f));
		StartMission();
		// A mug-tagged trigger at the door stands for the thrown mug.
		door.SendMessage("OnTriggerEnter", Obj("Mug", Z(8f), null, "MUG").AddComponent<BoxCollider>());
		follow.startFollow = arrest.startFollow = true;
		Engine.Run(5f);

		// The mug hit freed the door and played one smash sound.
		Assert.Equal(RigidbodyConstraints.None, door.GetComponent<Rigidbody>().constraints);
		Assert.Single(behaviors.source.played);
		// A stopping distance of 0 leaves the guard exactly on its target.
		Assert.Equal(Z(6f), cellGuard.transform.position);
		Assert.Equal(220f, cellGuard.transform.localEulerAngles.y, 2);
		Assert.False(Constants.copComeToCell || follow.startFollow || arrest.startFollow);
		// Three guards arrived, and the shared count reads 3.
		Assert.Equal(3, Constants.superMoveEnemyCount);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// 60 cash pays the 50 and leaves 10; 40 cannot pay, keeps 40 and shows the notice.
	/// </summary>
	[Theory]
	[InlineData(60, 10)]
	[InlineData(40, 40)]
	public void BribeTakesFiftyCashOrShowsTheNotice(int cash, int left)
	{
		AIController ai = Enemy(Vector3.zero, new[] { Z(-5f), Z(-5f, 5f) });
		Player(Z(40f));
		GameObject shout = Obj("Bribe");
		shout.SetActive(false);
		shoutScript bribe = shout.AddComponent<shoutScript>();
		bribe.Position = Obj("Idle", Z(0f, -8f)).transform;
		bribe.ShoutSprite = Obj("Sprite", Vector3.zero, shout);
		bribe.BribeText = Obj("Text");
		bribe.BribeText.SetActive(false);
		// The click goes to OnShoutPressed on the shout object itself.
		tk2dUIItem button = shout.AddComponent<tk2dUIItem>();
		button.sendMessageTarget = shout;
		button.SendMessageOnClickMethodName = "OnShoutPressed";
		shout.SetActive(true);
		StartMission();
		// Cash is set after the mission start, just before the click.
		PreferenceManager.setPlayerCash(cash);
		button.SimulateClick();
		Engine.Run(1.9f);
		// At 1.9 s the notice shows only when cash is short, and 3 s later it is gone either way.
		Assert.Equal(cash < 50, bribe.BribeText.activeSelf);
		Engine.Run(3f);
		Assert.False(bribe.BribeText.activeSelf);
		Assert.Equal(left, PreferenceManager.getPlayerCash());
		// A failed bribe leaves the shout up, the patrol on and Translate at 0.03 with the enemy
		// over 3.7 from the idle spot; a paid one stops it at that spot with Translate 0.
		Assert.Equal(cash < 50, shout.activeSelf && ai.GetComponent<EnemyPetrol>().enabled);
		Assert.Equal(cash < 50 ? 0.03f : 0f, ai.Anim.GetFloat("Translate"));
		Assert.Equal(cash < 50, Vector3.Distance(ai.transform.position, bribe.Position.position) > 3.7f);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(2, false, true)]
	[InlineData(3, false, true)]
	[InlineData(2, true, false)]
	public void TutorialCatchMakesTheEnemyAttackOnce(int level, bool tutorialDone, bool attacks)
	{
		Constants.Selected_Level = level;
		if (tutorialDone)
			PreferenceManager.setfighttutorial();
		AIController ai = Enemy(Vector3.zero);
		GameObject player = Player(Z(40f));
		GameObject catcher = Obj("tutorialCollider", Vector3.zero, ai.gameObject);
		// Disabled here; the mission start turns it on only where an attack is expected.
		catcher.AddComponent<BoxCollider>().enabled = false;
		if (level == 2)
			catcher.AddComponent<tutorialEnemyCatch>();
		else
			catcher.AddComponent<EnemyWithGun>();
		StartMission();
		Assert.Equal(attacks, catcher.GetComponent<BoxCollider>().enabled);
		// Two entries, yet tutorialIncremental ends at 1: only one attack counts.
		for (int i = 0; i < 2; i++)
			catcher.SendMessage("OnTriggerEnter", player.GetComponent<CapsuleCollider>());
		Engine.Run(3f);
		Assert.Equal(attacks, ai.Anim.GetBool("sword"));
		Assert.Equal(attacks ? 1 : 0, Constants.tutorialIncremental);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(AIController.animationType.Dino, true)]
	[InlineData(AIController.animationType.sword, false)]
	public void AnimationEventsLockMovementAndAttacksStop(AIController.animationType type, bool locks)
	{
		AIController ai = Enemy(Vector3.zero);
		ai.type = type;
		GameObject player = Player(Z(3.9f));
		StartMission();
		Engine.Run(0.5f);
		ai.SendMessage("lockMovement");
		player.transform.position = Z(9f);
		Engine.Run(0.5f);
		// A Dino keeps the old destination at z 3.9; a sword enemy follows to z 9.
		Assert.Equal(locks ? Z(3.9f) : Z(9f), Destination(ai));
		ai.SendMessage("unLockMovement");
		ai.stopRandomAttack();
		ai.OnAttackStart();
		// After the attack is stopped, restarted and its trigger reset, 4 s later the destination
		// follows the player and the attack flag is off.
		ai.Anim.ResetTrigger(locks ? "RaptorAttack" : "sword");
		Engine.Run(4f);
		Assert.Equal(Z(9f), Destination(ai));
		Assert.False(ai.Anim.GetBool(locks ? "RaptorAttack" : "sword"));
		Assert.Empty(Engine.Errors);
	}
}
