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

		GameObject h = Tagged("HUD", "Hud", false);
		h.AddComponent<TapdaqCaller>();
		h.AddComponent<ShowTapdaq>();
		HudScript hud = s.hud = h.AddComponent<HudScript>();
		hud.spawnManager = spawn;
		hud.cam = cam;
		hud.camReset = Child("CamReset", h);
		hud.camTarget = Child("CamTarget", h);
		hud.camTarget.transform.position = new Vector3(0, 0, -10);
		hud.showEnemyLevels = new[] { Child("11", h), Child("13", h), Child("3", h) };
		hud.timepanel = Child("TimePanel", h);
		hud.timerText = Text("Timer", hud.timepanel);
		hud.TimerSprite = Child("TimerBar", hud.timepanel).AddComponent<tk2dClippedSprite>();
		hud.hudItems = Child("HudItems", h);
		hud.pauseBtn = Child("Pause", hud.hudItems);
		hud.fireButtons = Child("FireButtons", hud.hudItems);
		hud.healthBar = Child("HealthBar", hud.hudItems).AddComponent<tk2dUIProgressBar>();
		hud.txtCash = Text("Cash", hud.hudItems);
		hud.MissionScreen = Panel("MissionScreen", h);
		hud.missionDetail = Text("Mission", hud.MissionScreen.gameObject);
		hud.missionDetail1 = Text("Night", hud.MissionScreen.gameObject);
		hud.pausePanel_ = Panel("PausePanel", h);
		hud.LevelUp = Panel("LevelUp", h);
		hud.levelUpScreenVal = Text("LevelUpValue", hud.LevelUp.gameObject);
		hud.RateUs = Panel("RateUsPrompt", h);
		hud.playerWin = Child("Win", h).AddComponent<AudioSource>();
		hud.playerLoose = Child("Lose", h).AddComponent<AudioSource>();
		hud.levelUpSound = Child("LevelUpSound", h).AddComponent<AudioSource>();

		GameObject p = s.player = hud.player = Tagged("Player", Constants.TANK3D_TAG_PLAYER, false);
		p.AddComponent<CharacterController>();
		p.AddComponent<AudioSource>();
		p.AddComponent<AttackAnimationEventReciever>();
		PlayerScript playerScript = p.AddComponent<PlayerScript>();
		s.health = p.AddComponent<HealthController>();
		Controller3DExample control = p.AddComponent<Controller3DExample>();
		control.playerAnim = p.AddComponent<Animator>();
		control.weapons = new[] { Child("Fist", p).AddComponent<WeaponCollisionCheck>() };
		control.MovementJoystick = Child("MoveStick", hud.hudItems).AddComponent<CNJoystick>();
		control.firingJoystick = Child("FireStick", hud.fireButtons, false).AddComponent<CNJoystick>();
		control.firingSound = Child("GunSound", p).AddComponent<AudioSource>();
		control.footsteps = Child("Steps", p).AddComponent<AudioSource>();
		control.CameraFollowObject = follow;
		control.gun = Child("Gun", p, false);
		control.fireController = control.gun.AddComponent<FireController>();
		control.fireController.gunLine = control.gun.AddComponent<LineRenderer>();
		p.SetActive(true);

		GameObject r = Child("Result", h, false);
		r.AddComponent<AnimateTweenUsingPositionArray>().positions = new[] { Vector3.zero, new Vector3(0, 1000, 0) };
		LevelCompleteFailScript result = s.result = r.AddComponent<LevelCompleteFailScript>();
		hud.levelFailComplete = r;
		result.hud = hud;
		result.player = playerScript;
		result.rateUs = Child("RateUs", r, false).AddComponent<RateUsScript>();
		result.failSound = Child("FailSound", r).AddComponent<AudioSource>();
		result.completeSound = Child("CompleteSound", r).AddComponent<AudioSource>();
		result.CashText = Text("CashText", r);
		result.CoinsText = Text("CoinsText", r);
		result.Plane1KillCount = result.Plane2KillCount = result.Plane3KillCount = Text("Kills", r);
		result.Plane4KillCount = result.Plane5KillCount = result.Plane6KillCount = result.Plane1KillCount;
		result.WinText = Child("WinText", r);
		result.FailText = Child("FailText", r);
		result.btnRetry = result.Retry_Button = Child("Retry", r);
		result.btnContinue = result.Continue_Btn = Child("Continue", r);
		result.Home_Btn = Child("Home", r);
		result.medalParent = result.MedalsRoot = Child("Medals", r, false);
		result.GoldMedal = Child("Gold", result.MedalsRoot, false);
		result.SilverMedal = Child("Silver", result.MedalsRoot, false);
		result.BrawnsMedal = Child("Bronze", result.MedalsRoot, false);
		result.DestroySections = new GameObject[0];
		result.DestroyText = new GameObject[0];
		h.SetActive(true);
		return s;
	}

	/// <summary>The mission screen's continue button after the briefing, then one frame.</summary>
	public LevelHudScene Start()
	{
		Engine.Run(1.5f);
		hud.SendMessage("onMissionContinuePressed");
		Engine.Frame();
		return this;
	}

	/// <summary>A pickup as KillBonusManager drops it (cash ones tagged "CashBonus").</summary>
	public Bonus Drop(Bonus.BonusType type, int value)
	{
		Bonus b = Tagged("Bonus", type == Bonus.BonusType.CASH ? "CashBonus" : "Untagged").AddComponent<Bonus>();
		b.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		b.bonusType = type;
		b.value = value;
		return b;
	}

	/// <summary>The player walks into the pickup.</summary>
	public void Pick(Bonus b)
	{
		b.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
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
