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

	public void Press(string message)
	{
		player.SendMessage(message);
	}

	public Collider EnemyCollider { get { return enemy.GetComponent<Collider>(); } }

	public static PlayerScene Build(int level)
	{
		Constants.Selected_Level = level;
		CameraSwitch.is1stPersonView = false;
		PlayerScene s = new PlayerScene();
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
		camera.transform.position = new Vector3(-8, 5, 0);
		camera.transform.eulerAngles = new Vector3(20, 90, 0);

		GameObject ui = new GameObject("Controls");
		s.moveStick = Child("MoveStick", ui).AddComponent<CNJoystick>();
		s.fireStick = Child("FireStick", ui, false).AddComponent<CNJoystick>();
		s.sneakPad = Child("SneakPad", ui).AddComponent<CNJoystick>();

		GameObject p = s.player = Tagged("player_character", Constants.TANK3D_TAG_PLAYER);
		p.SetActive(false);
		s.anim = p.AddComponent<Animator>();
		p.AddComponent<CharacterController>();
		p.AddComponent<NavMeshAgent>();
		p.AddComponent<AudioSource>();
		s.health = p.AddComponent<HealthController>();
		s.health.characterType = HealthController.ObjectType.PLAYER;
		StickManEscape escape = p.AddComponent<StickManEscape>();
		escape.HolyEffect = Asset("HolyEffect");
		escape.EscapeCheckPoint = Child("EscapeCheckPoint", null, false);
		AttackAnimationEventReciever ev = s.events = p.AddComponent<AttackAnimationEventReciever>();
		string[] names = System.Enum.GetNames(typeof(AttackAnimationEventReciever.playerComponents));
		s.hands = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			s.hands[i] = Weapon(names[i], p, i == (int)AttackAnimationEventReciever.playerComponents.punch).gameObject;
		Spray(s.hands[0]);
		Spray(s.hands[1]);
		ev.playerHandComponents = s.hands;
		ev.FireExtingusher = s.hands[0];
		ev.Hammer = s.hands[2];
		ev.CandyStick = s.hands[3];
		ev.LegWeapon = Weapon("Leg", p, true);
		ev.punch2Weapon = Weapon("Fist2", p, true);
		GameObject buttons = new GameObject("Buttons");
		ev.attackButtoon = Child("AttackButton", buttons);
		ev.HammerButton = Child("HammerButton", buttons, false);
		ev.FireExtingusherButton = Child("ExtinguisherButton", buttons, false);
		ev.magicMoveButton = Child("MagicButton", buttons, false);
		ev.SuperMoveButton = Button("SuperMoveButton", buttons);
		ev.FiringJoyStick = s.fireStick.gameObject;
		ev.swingSound = Sound(p);
		ev.PunchSound = Sound(p);
		ev.kickSound = Sound(p);
		ev.fire_clear_sound = Sound(p);

		s.killRange = Child("KillRange", p).AddComponent<KillEnemyRange>();
		s.killRange.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Follow follow = camera.AddComponent<Follow>();
		follow.target = p.transform;

		Controller3DExample c = s.controller = p.AddComponent<Controller3DExample>();
		c.weapons = new[] { s.hands[(int)AttackAnimationEventReciever.playerComponents.punch].GetComponent<WeaponCollisionCheck>() };
		c.MovementJoystick = c.playerjoystick = s.moveStick;
		c.firingJoystick = s.fireStick;
		c.playerAnim = s.anim;
		c.CameraFollowObject = follow;
		c.eventReceiver = ev;
		c.HandAnim = Child("HandAnim", buttons);
		c.SuperMoveButton = ev.SuperMoveButton;
		c.KickButton = Button("KickButton", buttons);
		c.PunchButton = Button("PunchButton", buttons);
		c.ComboButton = Button("ComboButton", buttons);
		c.SuperMoveBar = Child("SuperMoveBar", buttons).AddComponent<tk2dUIProgressBar>();
		c.clip = Child("ExtinguisherClip", buttons).AddComponent<tk2dClippedSprite>();
		c.footsteps = c.firingSound = c.superMoveSound = c.freezeOund = Sound(p);
		c.magicParticle = Asset("MagicParticle");
		c.magicParticlePos = c.ClimbDownPoint = Child("ClimbDownPoint", null).transform;
		c.ClimbDownPoint.position = new Vector3(0, 2, 3);
		c.temp = Child("SprayCollider", p).AddComponent<BoxCollider>();
		s.sink = c.sinktohide = Child("Sink", null);
		s.sink.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		s.sink.AddComponent<BoxCollider>().isTrigger = true;
		s.door = Child("Door", null);
		s.door.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		s.door.AddComponent<AudioSource>();
		escape.player_controller = c;

		GameObject gun = c.gun = Child("Gun", p, false);
		c.fireController = gun.AddComponent<FireController>();
		c.fireController.gunLine = gun.AddComponent<LineRenderer>();
		c.fireController.damage = 40;
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<SphereCollider>();
		bullet.AddComponent<BulletController>();
		c.fireController.rocketConstant = bullet.AddComponent<ConstantForce>();
		Engine.MakeAsset(bullet);

		SneakMode sneak = p.AddComponent<SneakMode>();
		sneak.tapScreen = s.sneakPad;
		sneak.playerAnim = s.anim;
		sneak.rightFootAudio = Sound(p);
		sneak.leftFootAudio = Sound(p);

		CameraSwitch sw = s.cameraSwitch = new GameObject("CameraSwitch").AddComponent<CameraSwitch>();
		sw.cam = s.cam;
		sw.thirdPersonCam = Child("ThirdPersonPos", null).transform;
		sw.thirdPersonCam.position = camera.transform.position;
		sw.firstPersonCam = sw.lookAtPos = Child("FirstPersonPos", null).transform;
		sw.firstPersonCam.position = new Vector3(0, 1.5f, 2);
		sw.touchPad = s.sneakPad.gameObject;
		sw.joystick = s.moveStick.gameObject;
		sw.joystickButton = s.fireStick.gameObject;
		sw.playerAnimator = s.anim;
		sw.player = Child("Body", p);
		sw.kickButton = c.KickButton;
		sw.punchButton = c.PunchButton;
		sw.arrow = Child("Arrow", null);
		sw.playerShadow = Child("Shadow", null);
		sw.scoreUI = Child("ScoreUI", null);
		sw.avoidSideRayCast = Child("AvoidSideRayCast", null);
		sw.lockScreen = Child("LockScreen", null, false);
		sw.Tray = Panel("Tray", null);
		p.SetActive(true);

		s.enemy = Enemy();
		s.enemyHealth = s.enemy.GetComponent<HealthController>();
		s.hud = Hud(s);
		return s;
	}

	public static GameObject Enemy(float z = 10)
	{
		GameObject e = Tagged("Enemy", Constants.TANK3D_TAG_ENEMY);
		e.SetActive(false);
		e.transform.position = new Vector3(0, 0, z);
		e.AddComponent<Animator>();
		e.AddComponent<NavMeshAgent>();
		e.AddComponent<AudioSource>();
		e.AddComponent<CapsuleCollider>();
		e.AddComponent<EnemyPetrol>();
		e.AddComponent<EnemyController>();
		e.AddComponent<bloodSpillScript>().bloodPool = Child("BloodPool", e, false);
		HealthController h = e.AddComponent<HealthController>();
		h.characterType = HealthController.ObjectType.ENEMY;
		h.canGiveBonus = true;
		h.dropValue = 5;
		h.healthBar = Child("HealthBar", e);
		h.BloodSplatter = Child("Blood", e, false).AddComponent<BloodSplatterStickMan>();
		h.BloodSplatter.gameObject.AddComponent<ParticleSystem>();
		AIController ai = e.AddComponent<AIController>();
		ai.enemyType = e.AddComponent<EnemiesType>();
		ai.type = AIController.animationType.sword;
		ai.Anim = e.GetComponent<Animator>();
		ai.lineofsight = Child("Sight", e);
		ai.lineofsight.AddComponent<tk2dSprite>();
		ai.RayCastPositions = new[] { e };
		AttackAnimationEventReciever ev = e.AddComponent<AttackAnimationEventReciever>();
		ev.isPlayer = false;
		ev.weapon = ev.playerWeapons = Weapon("EnemySword", e, true);
		Child("Sky001", e);
		Child("tutorialCollider", e);
		e.SetActive(true);
		return e;
	}

	static HudScript Hud(PlayerScene s)
	{
		GameObject h = Tagged("HUD", "Hud");
		h.SetActive(false);
		h.AddComponent<TapdaqCaller>();
		h.AddComponent<ShowTapdaq>();
		HudScript hud = h.AddComponent<HudScript>();
		hud.player = s.player;
		hud.healthBar = Child("HealthBar", h).AddComponent<tk2dUIProgressBar>();
		hud.CriticalShot = Child("CriticalShot", h, false);
		hud.txtCash = Child("Cash", h).AddComponent<TextMesh>();
		hud.hudItems = Child("HudItems", h);
		hud.timepanel = Child("TimePanel", h);
		hud.MissionScreen = Panel("MissionScreen", h);
		hud.levelFailComplete = Panel("LevelFailComplete", h).gameObject;
		hud.levelFailComplete.SetActive(false);
		hud.playerWin = Sound(h);
		hud.playerLoose = Sound(h);
		hud.spawnManager = Child("SpawnManager", h).AddComponent<StickManSpawnManager>();
		KillBonusManager bonus = Child("KillBonus", h).AddComponent<KillBonusManager>();
		bonus.hud = hud;
		bonus.killedbar = Child("Killed", h).AddComponent<TextMesh>();
		bonus.HolyEffect = Asset("HolyEffect");
		bonus.cashBonus = Drop("CashBonus", Bonus.BonusType.CASH);
		bonus.healthBonus = Drop("HealthBonus", Bonus.BonusType.HEALTH);
		bonus.TimeBonus = Drop("TimeBonus", Bonus.BonusType.TIME);
		bonus.gift1 = Drop("Gift1", Bonus.BonusType.CASH);
		bonus.gift2 = Drop("Gift2", Bonus.BonusType.CASH);
		bonus.gift3 = Drop("Gift3", Bonus.BonusType.CASH);
		h.SetActive(true);
		return hud;
	}

	static GameObject Drop(string name, Bonus.BonusType type)
	{
		GameObject b = Asset(name);
		b.tag = "CashBonus";
		b.AddComponent<Bonus>().bonusType = type;
		return b;
	}

	static GameObject Asset(string name)
	{
		GameObject a = new GameObject(name);
		Engine.MakeAsset(a);
		return a;
	}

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

	static GameObject Button(string name, GameObject parent)
	{
		GameObject b = Child(name, parent);
		b.AddComponent<BoxCollider>();
		return b;
	}

	static AudioSource Sound(GameObject owner)
	{
		return Child("Sound", owner).AddComponent<AudioSource>();
	}

	static GameObject Tagged(string name, string tag)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		return go;
	}

}
