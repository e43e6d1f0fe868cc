/*
 * Builds, in code, the gameplay scene that the HUD and level-end tests use, and exposes its key
 * parts as fields. Build wires the references that HudScript, Controller3DExample, AIController
 * and LevelCompleteFailScript are given here. It creates the guard, HUD and player inactive and
 * activates each only after its fields are set, so their Awake and OnEnable already see the
 * wiring. Start, Drop and Pick then reproduce the player's actions: leaving the briefing, a pickup
 * appearing and walking into it. Pause and the countdown respond only after Start, as HudTests
 * shows.
 */
using UnityEngine;
using static MenuScene;

/// <summary>
/// The gameplay scene's HUD as the scene holds it: the HUD object (ad callers and HudScript), the
/// player, one guard, the spawn manager, the camera and the result panel (inactive until the level
/// ends). Panels slide between shown (index 0) and hidden (index 1).
/// </summary>
public class LevelHudScene
{
	public HudScript hud;
	public GameObject player, enemy;
	public HealthController health;
	public LevelCompleteFailScript result;
	public TapdaqManager ads;

	public static LevelHudScene Build(int level = 5)
	{
		// Set before any component exists, so everything built reads this level.
		Constants.Selected_Level = level;
		// The menu sends the player here through the loading scene with this target.
		SwitchScreenScript.Target = "Stickman Jail Break Escape";
		LevelHudScene s = new LevelHudScene();
		s.ads = new GameObject("TapdaqManager").AddComponent<TapdaqManager>();
		Tagged("Music", "BackGroundMusic").AddComponent<AudioSource>();
		Tagged("PullPush", "PullPushSound").AddComponent<AudioSource>();
		GameObject cam = Tagged("Camera", "MainCamera");
		cam.AddComponent<Camera>();
		Follow follow = cam.AddComponent<Follow>();
		StickManSpawnManager spawn = Tagged("Spawn", "SpawnManager").AddComponent<StickManSpawnManager>();

		// The guard is built inactive and sits 30 units along z, activated once its AI is wired.
		s.enemy = Tagged("Guard", Constants.TANK3D_TAG_ENEMY, false);
		s.enemy.transform.position = new Vector3(0, 0, 30);
		s.enemy.AddComponent<NavMeshAgent>();
		s.enemy.AddComponent<EnemyPetrol>();
		s.enemy.AddComponent<AudioSource>();
		AIController ai = s.enemy.AddComponent<AIController>();
		ai.enemyType = s.enemy.AddComponent<EnemiesType>();
		ai.Anim = s.enemy.AddComponent<Animator>();
		ai.type = AIController.animationType.sword;
		ai.lineofsight = Child("Sight", s.enemy);
		ai.lineofsight.AddComponent<tk2dSprite>();
		s.enemy.SetActive(true);

		// The HUD stays inactive until the result panel is wired at the end of Build.
		GameObject hudObject = Tagged("HUD", "Hud", false);
		hudObject.AddComponent<TapdaqCaller>();
		hudObject.AddComponent<ShowTapdaq>();
		HudScript hud = s.hud = hudObject.AddComponent<HudScript>();
		hud.spawnManager = spawn;
		hud.cam = cam;
		hud.camReset = Child("CamReset", hudObject);
		hud.camTarget = Child("CamTarget", hudObject);
		hud.camTarget.transform.position = new Vector3(0, 0, -10);
		// Children named after the intro levels 11, 13 and 3 that
		// IntroLevelsStartTheMissionAfterTheirCameraIntro checks.
		hud.showEnemyLevels = new[] { Child("11", hudObject), Child("13", hudObject), Child("3", hudObject) };
		hud.timepanel = Child("TimePanel", hudObject);
		// The timer lives under the time panel, which survival mode hides.
		hud.timerText = Text("Timer", hud.timepanel);
		hud.TimerSprite = Child("TimerBar", hud.timepanel).AddComponent<tk2dClippedSprite>();
		hud.hudItems = Child("HudItems", hudObject);
		hud.pauseBtn = Child("Pause", hud.hudItems);
		hud.fireButtons = Child("FireButtons", hud.hudItems);
		hud.healthBar = Child("HealthBar", hud.hudItems).AddComponent<tk2dUIProgressBar>();
		hud.txtCash = Text("Cash", hud.hudItems);
		hud.MissionScreen = Panel("MissionScreen", hudObject);
		hud.missionDetail = Text("Mission", hud.MissionScreen.gameObject);
		hud.missionDetail1 = Text("Night", hud.MissionScreen.gameObject);
		hud.pausePanel_ = Panel("PausePanel", hudObject);
		hud.LevelUp = Panel("LevelUp", hudObject);
		hud.levelUpScreenVal = Text("LevelUpValue", hud.LevelUp.gameObject);
		hud.RateUs = Panel("RateUsPrompt", hudObject);
		hud.playerWin = Child("Win", hudObject).AddComponent<AudioSource>();
		hud.playerLoose = Child("Lose", hudObject).AddComponent<AudioSource>();
		hud.levelUpSound = Child("LevelUpSound", hudObject).AddComponent<AudioSource>();

		GameObject player = s.player = hud.player = Tagged("Player", Constants.TANK3D_TAG_PLAYER, false);
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		player.AddComponent<AttackAnimationEventReciever>();
		PlayerScript playerScript = player.AddComponent<PlayerScript>();
		s.health = player.AddComponent<HealthController>();
		Controller3DExample control = player.AddComponent<Controller3DExample>();
		control.playerAnim = player.AddComponent<Animator>();
		control.weapons = new[] { Child("Fist", player).AddComponent<WeaponCollisionCheck>() };
		control.MovementJoystick = Child("MoveStick", hud.hudItems).AddComponent<CNJoystick>();
		// The fire stick sits under the fire buttons and starts inactive, like the gun below.
		control.firingJoystick = Child("FireStick", hud.fireButtons, false).AddComponent<CNJoystick>();
		control.firingSound = Child("GunSound", player).AddComponent<AudioSource>();
		control.footsteps = Child("Steps", player).AddComponent<AudioSource>();
		control.CameraFollowObject = follow;
		control.gun = Child("Gun", player, false);
		control.fireController = control.gun.AddComponent<FireController>();
		control.fireController.gunLine = control.gun.AddComponent<LineRenderer>();
		player.SetActive(true);

		// Inactive until the level ends, so tests can read its activeSelf.
		GameObject resultPanel = Child("Result", hudObject, false);
		resultPanel.AddComponent<AnimateTweenUsingPositionArray>().positions = new[] { Vector3.zero, new Vector3(0, 1000, 0) };
		LevelCompleteFailScript result = s.result = resultPanel.AddComponent<LevelCompleteFailScript>();
		hud.levelFailComplete = resultPanel;
		result.hud = hud;
		result.player = playerScript;
		result.rateUs = Child("RateUs", resultPanel, false).AddComponent<RateUsScript>();
		result.failSound = Child("FailSound", resultPanel).AddComponent<AudioSource>();
		result.completeSound = Child("CompleteSound", resultPanel).AddComponent<AudioSource>();
		result.CashText = Text("CashText", resultPanel);
		result.CoinsText = Text("CoinsText", resultPanel);
		// All six kill counters share one text, since none of the tests read them separately.
		result.Plane1KillCount = result.Plane2KillCount = result.Plane3KillCount = Text("Kills", resultPanel);
		result.Plane4KillCount = result.Plane5KillCount = result.Plane6KillCount = result.Plane1KillCount;
		result.WinText = Child("WinText", resultPanel);
		result.FailText = Child("FailText", resultPanel);
		result.btnRetry = result.Retry_Button = Child("Retry", resultPanel);
		result.btnContinue = result.Continue_Btn = Child("Continue", resultPanel);
		result.Home_Btn = Child("Home", resultPanel);
		result.medalParent = result.MedalsRoot = Child("Medals", resultPanel, false);
		result.GoldMedal = Child("Gold", result.MedalsRoot, false);
		result.SilverMedal = Child("Silver", result.MedalsRoot, false);
		result.BrawnsMedal = Child("Bronze", result.MedalsRoot, false);
		// Empty arrays, so the panel has nothing to destroy.
		result.DestroySections = new GameObject[0];
		result.DestroyText = new GameObject[0];
		// Activating the HUD last runs HudScript's start-up with every field set.
		hudObject.SetActive(true);
		return s;
	}

	/// <summary>The mission screen's continue button after the briefing, then one frame.</summary>
	public LevelHudScene Start()
	{
		// Waits out the 1.5 s briefing, presses continue, and gives one frame for the mission to
		// start.
		Engine.Run(1.5f);
		hud.SendMessage("onMissionContinuePressed");
		Engine.Frame();
		return this;
	}

	/// <summary>A pickup as KillBonusManager drops it (cash ones tagged "CashBonus").</summary>
	public Bonus Drop(Bonus.BonusType type, int value)
	{
		Bonus b = Tagged("Bonus", type == Bonus.BonusType.CASH ? "CashBonus" : "Untagged").AddComponent<Bonus>();
		// A trigger collider, as the pickup reacts through OnTriggerEnter.
		b.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		b.bonusType = type;
		b.value = value;
		return b;
	}

	/// <summary>The player walks into the pickup.</summary>
	public void Pick(Bonus b)
	{
		// The player's CharacterController is passed as the collider that entered.
		b.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
		// One frame lets the pickup apply its effect and remove itself.
		Engine.Frame();
	}

	public static GameObject Tagged(string name, string tag, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.SetActive(active);
		return go;
	}

}
