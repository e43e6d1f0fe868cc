/*
 * Builds the objects a fight level needs out of plain GameObjects, filling their fields directly.
 * Its public fields give tests handles to the parts they drive or inspect. Build sets the statics,
 * then creates the tagged helpers and camera, the sticks, the player and its components, the
 * camera switch, and last the enemy and HUD. Player, enemy and HUD stay inactive while they are
 * wired, so Unity runs their Awake and OnEnable only after every field is set.
 */
using UnityEngine;
using static MenuScene;

/// <summary>
/// The host's part for a fight level: the player (controller, animation events, health, hand
/// items with their weapon colliders, strangle range), the CN sticks, the camera and its switch,
/// one enemy 10 units ahead, the HUD parts a fight reaches and the kill-bonus manager, wired as
/// the level scene holds them.
/// </summary>
public class PlayerScene
{
	/// <summary>
	/// Sink and door are created without a parent, and keyButton is only a tagged object with no
	/// components.
	/// </summary>
	public GameObject player, enemy, sink, door, keyButton;
	public Controller3DExample controller;
	public AttackAnimationEventReciever events;
	public HealthController health, enemyHealth;
	public Animator anim;
	public CNJoystick moveStick, fireStick, sneakPad;
	public KillEnemyRange killRange;
	public GameObject[] hands;
	public HudScript hud;
	public CameraSwitch cameraSwitch;
	public Transform cam;

	/// <summary>
	/// Unity's SendMessage reaches every component on the player that has a method of that name.
	/// This is how button messages reach the controller, the event receiver and the other player
	/// components.
	/// </summary>
	public void Press(string message)
	{
		player.SendMessage(message);
	}

	/// <summary>
	/// Looked up on each read; it returns the CapsuleCollider that Enemy adds.
	/// </summary>
	public Collider EnemyCollider { get { return enemy.GetComponent<Collider>(); } }

	public static PlayerScene Build(int level)
	{
		// Both are statics, so each build resets them before anything that may read them starts.
		// The gun test shows the level deciding whether the gun appears.
		Constants.Selected_Level = level;
		CameraSwitch.is1stPersonView = false;
		PlayerScene s = new PlayerScene();
		// These tagged and named helpers exist before the player and HUD are activated below.
		new GameObject("TapdaqManager").AddComponent<TapdaqManager>();
		Tagged("PullPushSound", "PullPushSound").AddComponent<AudioSource>();
		Tagged("CriticalShot", "CriticalShot").AddComponent<AudioSource>();
		Tagged("CashText", "cash").AddComponent<TextMesh>();
		Tagged("BrokenSink", "BrokenSink");
		s.keyButton = Tagged("KeyButton", "KeyButton");
		new GameObject("Tutorial").AddComponent<tutorialScripts>().blackScreen = new GameObject("BlackScreen");
		GameObject camera = Tagged("Main Camera", "MainCamera");
		s.cam = camera.transform;
		camera.AddComponent<Camera>();
		// A yaw of 90° points the camera along +x, which is the facing the control tests expect
		// from an upward stick.
		camera.transform.position = new Vector3(-8, 5, 0);
		camera.transform.eulerAngles = new Vector3(20, 90, 0);

		GameObject ui = new GameObject("Controls");
		s.moveStick = Child("MoveStick", ui).AddComponent<CNJoystick>();
		// The fire stick starts inactive; on levels 9–18 it must end up active, as the gun test
		// checks.
		s.fireStick = Child("FireStick", ui, false).AddComponent<CNJoystick>();
		s.sneakPad = Child("SneakPad", ui).AddComponent<CNJoystick>();

		GameObject player = s.player = Tagged("player_character", Constants.TANK3D_TAG_PLAYER);
		// Inactive until every component below is wired and the camera switch is built.
		player.SetActive(false);
		s.anim = player.AddComponent<Animator>();
		player.AddComponent<CharacterController>();
		player.AddComponent<NavMeshAgent>();
		player.AddComponent<AudioSource>();
		s.health = player.AddComponent<HealthController>();
		s.health.characterType = HealthController.ObjectType.PLAYER;
		StickManEscape escape = player.AddComponent<StickManEscape>();
		escape.HolyEffect = Asset("HolyEffect");
		escape.EscapeCheckPoint = Child("EscapeCheckPoint", null, false);
		AttackAnimationEventReciever events = s.events = player.AddComponent<AttackAnimationEventReciever>();
		// One hand object per playerComponents name. Other code indexes this array by casting the
		// enum values to int, and only the punch hand starts active.
		string[] names = System.Enum.GetNames(typeof(AttackAnimationEventReciever.playerComponents));
		s.hands = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			s.hands[i] = Weapon(names[i], player, i == (int)AttackAnimationEventReciever.playerComponents.punch).gameObject;
		// Hands 0 and 1 get a spray child tagged waterSpray. Hand 0 is also the extinguisher, 2
		// the hammer and 3 the candy stick.
		Spray(s.hands[0]);
		Spray(s.hands[1]);
		events.playerHandComponents = s.hands;
		events.FireExtingusher = s.hands[0];
		events.Hammer = s.hands[2];
		events.CandyStick = s.hands[3];
		// Leg and second fist are extra weapons outside the hands array, and both start active.
		events.LegWeapon = Weapon("Leg", player, true);
		events.punch2Weapon = Weapon("Fist2", player, true);
		GameObject buttons = new GameObject("Buttons");
		// Only the attack button starts active; the hammer, extinguisher and magic buttons start
		// hidden.
		events.attackButtoon = Child("AttackButton", buttons);
		events.HammerButton = Child("HammerButton", buttons, false);
		events.FireExtingusherButton = Child("ExtinguisherButton", buttons, false);
		events.magicMoveButton = Child("MagicButton", buttons, false);
		events.SuperMoveButton = Button("SuperMoveButton", buttons);
		events.FiringJoyStick = s.fireStick.gameObject;
		events.swingSound = Sound(player);
		events.PunchSound = Sound(player);
		events.kickSound = Sound(player);
		events.fire_clear_sound = Sound(player);

		// The kill range is a trigger box on a child of the player, and the strangle test sends
		// its OnTriggerEnter directly.
		s.killRange = Child("KillRange", player).AddComponent<KillEnemyRange>();
		s.killRange.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		// The controller switches this camera follow between DISABLED and ENABLED as the player
		// idles or runs.
		Follow follow = camera.AddComponent<Follow>();
		follow.target = player.transform;

		Controller3DExample controller = s.controller = player.AddComponent<Controller3DExample>();
		// Only the punch hand's weapon check is listed.
		controller.weapons = new[] { s.hands[(int)AttackAnimationEventReciever.playerComponents.punch].GetComponent<WeaponCollisionCheck>() };
		// The movement stick fills both controller stick fields.
		controller.MovementJoystick = controller.playerjoystick = s.moveStick;
		controller.firingJoystick = s.fireStick;
		controller.playerAnim = s.anim;
		controller.CameraFollowObject = follow;
		controller.eventReceiver = events;
		controller.HandAnim = Child("HandAnim", buttons);
		controller.SuperMoveButton = events.SuperMoveButton;
		controller.KickButton = Button("KickButton", buttons);
		controller.PunchButton = Button("PunchButton", buttons);
		controller.ComboButton = Button("ComboButton", buttons);
		controller.SuperMoveBar = Child("SuperMoveBar", buttons).AddComponent<tk2dUIProgressBar>();
		controller.clip = Child("ExtinguisherClip", buttons).AddComponent<tk2dClippedSprite>();
		// One audio source serves footsteps, firing, the super move and the freeze.
		controller.footsteps = controller.firingSound = controller.superMoveSound = controller.freezeOund = Sound(player);
		controller.magicParticle = Asset("MagicParticle");
		// One transform is both the magic particle position and the climb target.
		controller.magicParticlePos = controller.ClimbDownPoint = Child("ClimbDownPoint", null).transform;
		controller.ClimbDownPoint.position = new Vector3(0, 2, 3);
		controller.temp = Child("SprayCollider", player).AddComponent<BoxCollider>();
		s.sink = controller.sinktohide = Child("Sink", null);
		// Sink and door start with every Rigidbody constraint frozen; the door test expects
		// unlocking to clear the door's to None.
		s.sink.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		s.sink.AddComponent<BoxCollider>().isTrigger = true;
		s.door = Child("Door", null);
		s.door.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		s.door.AddComponent<AudioSource>();
		escape.player_controller = controller;

		// The gun starts inactive, and its damage of 40 is what the hit test subtracts.
		GameObject gun = controller.gun = Child("Gun", player, false);
		controller.fireController = gun.AddComponent<FireController>();
		controller.fireController.gunLine = gun.AddComponent<LineRenderer>();
		controller.fireController.damage = 40;
		// The bullet gets its Rigidbody, collider, controller and constant force before being
		// registered as an asset for the fire controller to use.
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<SphereCollider>();
		bullet.AddComponent<BulletController>();
		controller.fireController.rocketConstant = bullet.AddComponent<ConstantForce>();
		Engine.MakeAsset(bullet);

		// Sneak mode reads taps from the same pad that the camera switch below gets as its touch
		// pad.
		SneakMode sneak = player.AddComponent<SneakMode>();
		sneak.tapScreen = s.sneakPad;
		sneak.playerAnim = s.anim;
		sneak.rightFootAudio = Sound(player);
		sneak.leftFootAudio = Sound(player);

		CameraSwitch cameraSwitch = s.cameraSwitch = new GameObject("CameraSwitch").AddComponent<CameraSwitch>();
		cameraSwitch.cam = s.cam;
		cameraSwitch.thirdPersonCam = Child("ThirdPersonPos", null).transform;
		// Third person starts where the camera already is, so the switch back lands the camera on
		// its starting point.
		cameraSwitch.thirdPersonCam.position = camera.transform.position;
		cameraSwitch.firstPersonCam = cameraSwitch.lookAtPos = Child("FirstPersonPos", null).transform;
		// The first-person point doubles as the look-at point, and the switch test expects the
		// camera to land on it.
		cameraSwitch.firstPersonCam.position = new Vector3(0, 1.5f, 2);
		cameraSwitch.touchPad = s.sneakPad.gameObject;
		cameraSwitch.joystick = s.moveStick.gameObject;
		cameraSwitch.joystickButton = s.fireStick.gameObject;
		cameraSwitch.playerAnimator = s.anim;
		cameraSwitch.player = Child("Body", player);
		cameraSwitch.kickButton = controller.KickButton;
		cameraSwitch.punchButton = controller.PunchButton;
		cameraSwitch.arrow = Child("Arrow", null);
		cameraSwitch.playerShadow = Child("Shadow", null);
		cameraSwitch.scoreUI = Child("ScoreUI", null);
		cameraSwitch.avoidSideRayCast = Child("AvoidSideRayCast", null);
		// The lock screen starts inactive; the tray is built by Panel.
		cameraSwitch.lockScreen = Child("LockScreen", null, false);
		cameraSwitch.Tray = Panel("Tray", null);
		// Activated only now, once every field on the player's components and the camera switch is
		// set.
		player.SetActive(true);

		// Enemy and HUD are built after the player is active; the HUD takes the player through the
		// scene handle.
		s.enemy = Enemy();
		s.enemyHealth = s.enemy.GetComponent<HealthController>();
		s.hud = Hud(s);
		return s;
	}

	/// <summary>
	/// Builds an enemy at (0, 0, z), 10 units ahead by default, kept inactive while wired like the
	/// player. A second call at 25 gives the freeze test an enemy out of reach.
	/// </summary>
	public static GameObject Enemy(float z = 10)
	{
		GameObject enemy = Tagged("Enemy", Constants.TANK3D_TAG_ENEMY);
		enemy.SetActive(false);
		enemy.transform.position = new Vector3(0, 0, z);
		enemy.AddComponent<Animator>();
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<CapsuleCollider>();
		enemy.AddComponent<EnemyPetrol>();
		enemy.AddComponent<EnemyController>();
		enemy.AddComponent<bloodSpillScript>().bloodPool = Child("BloodPool", enemy, false);
		HealthController health = enemy.AddComponent<HealthController>();
		health.characterType = HealthController.ObjectType.ENEMY;
		// The enemy can drop a bonus, with a drop value of 5.
		health.canGiveBonus = true;
		health.dropValue = 5;
		health.healthBar = Child("HealthBar", enemy);
		health.BloodSplatter = Child("Blood", enemy, false).AddComponent<BloodSplatterStickMan>();
		health.BloodSplatter.gameObject.AddComponent<ParticleSystem>();
		AIController ai = enemy.AddComponent<AIController>();
		ai.enemyType = enemy.AddComponent<EnemiesType>();
		ai.type = AIController.animationType.sword;
		ai.Anim = enemy.GetComponent<Animator>();
		ai.lineofsight = Child("Sight", enemy);
		ai.lineofsight.AddComponent<tk2dSprite>();
		ai.RayCastPositions = new[] { enemy };
		AttackAnimationEventReciever events = enemy.AddComponent<AttackAnimationEventReciever>();
		// Marked as not the player, with one sword object filling both weapon fields.
		events.isPlayer = false;
		events.weapon = events.playerWeapons = Weapon("EnemySword", enemy, true);
		Child("Sky001", enemy);
		Child("tutorialCollider", enemy);
		enemy.SetActive(true);
		return enemy;
	}

	static HudScript Hud(PlayerScene s)
	{
		// The HUD object is tagged Hud and left inactive until every field, including the
		// kill-bonus manager's, is set.
		GameObject hudObject = Tagged("HUD", "Hud");
		hudObject.SetActive(false);
		hudObject.AddComponent<TapdaqCaller>();
		hudObject.AddComponent<ShowTapdaq>();
		HudScript hud = hudObject.AddComponent<HudScript>();
		hud.player = s.player;
		hud.healthBar = Child("HealthBar", hudObject).AddComponent<tk2dUIProgressBar>();
		hud.CriticalShot = Child("CriticalShot", hudObject, false);
		hud.txtCash = Child("Cash", hudObject).AddComponent<TextMesh>();
		hud.hudItems = Child("HudItems", hudObject);
		hud.timepanel = Child("TimePanel", hudObject);
		hud.MissionScreen = Panel("MissionScreen", hudObject);
		hud.levelFailComplete = Panel("LevelFailComplete", hudObject).gameObject;
		// The fail/complete screen starts hidden.
		hud.levelFailComplete.SetActive(false);
		hud.playerWin = Sound(hudObject);
		hud.playerLoose = Sound(hudObject);
		hud.spawnManager = Child("SpawnManager", hudObject).AddComponent<StickManSpawnManager>();
		KillBonusManager bonus = Child("KillBonus", hudObject).AddComponent<KillBonusManager>();
		bonus.hud = hud;
		bonus.killedbar = Child("Killed", hudObject).AddComponent<TextMesh>();
		bonus.HolyEffect = Asset("HolyEffect");
		// There are six drop templates, and the three gifts are all CASH type.
		bonus.cashBonus = Drop("CashBonus", Bonus.BonusType.CASH);
		bonus.healthBonus = Drop("HealthBonus", Bonus.BonusType.HEALTH);
		bonus.TimeBonus = Drop("TimeBonus", Bonus.BonusType.TIME);
		bonus.gift1 = Drop("Gift1", Bonus.BonusType.CASH);
		bonus.gift2 = Drop("Gift2", Bonus.BonusType.CASH);
		bonus.gift3 = Drop("Gift3", Bonus.BonusType.CASH);
		hudObject.SetActive(true);
		return hud;
	}

	/// <summary>
	/// Every drop is tagged CashBonus whatever its bonus type.
	/// </summary>
	static GameObject Drop(string name, Bonus.BonusType type)
	{
		GameObject b = Asset(name);
		b.tag = "CashBonus";
		b.AddComponent<Bonus>().bonusType = type;
		return b;
	}

	/// <summary>
	/// Registers the new object with Engine.MakeAsset; effects, particles and drops use this
	/// helper.
	/// </summary>
	static GameObject Asset(string name)
	{
		GameObject a = new GameObject(name);
		Engine.MakeAsset(a);
		return a;
	}

	/// <summary>
	/// Each weapon gets a trigger BoxCollider that starts disabled. The active flag only decides
	/// whether the object itself starts active.
	/// </summary>
	static WeaponCollisionCheck Weapon(string name, GameObject owner, bool active)
	{
		GameObject w = Child(name, owner, active);
		BoxCollider box = w.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.enabled = false;
		return w.AddComponent<WeaponCollisionCheck>();
	}

	static void Spray(GameObject hand)
	{
		GameObject spray = Child("Spray", hand);
		spray.tag = "waterSpray";
		spray.AddComponent<ParticleSystem>();
		spray.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// The super move test reads this BoxCollider's enabled flag to tell whether the button can be
	/// pressed.
	/// </summary>
	static GameObject Button(string name, GameObject parent)
	{
		GameObject b = Child(name, parent);
		b.AddComponent<BoxCollider>();
		return b;
	}

	/// <summary>
	/// Each call adds a new child named Sound, so one owner can hold several with the same name.
	/// </summary>
	static AudioSource Sound(GameObject owner)
	{
		return Child("Sound", owner).AddComponent<AudioSource>();
	}

	/// <summary>
	/// Creates a root object with the given name and tag.
	/// </summary>
	static GameObject Tagged(string name, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

}
