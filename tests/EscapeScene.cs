using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The level scene's player side as the escape and tutorial tests need it: the player with
/// StickManEscape, its controller and health, the HUD, the camera pivot, the escape centre and the
/// "Tutorial" object (tag "CameraTutorial") with tutorialScripts. What a script only shows, hides
/// or writes to is a child named after its field (objects hidden, panels at their hidden place).
/// Set Constants.Selected_Level first: the tutorial picks its chain when it is switched on.
/// </summary>
public class EscapeScene
{
	public static readonly Vector3[] Positions = { Vector3.zero, new Vector3(0, 1000, 0) };
	public GameObject player;
	public StickManEscape escape;
	public HealthController health;
	public Controller3DExample controller;
	public HudScript hud;
	public tutorialScripts tutorial;
	public CNJoystick joystick;
	public Camera camera;
	public GameObject pivot;

	public EscapeScene()
	{
		Make("TapdaqManager").AddComponent<TapdaqManager>();
		Make("PullPushSound", "PullPushSound").AddComponent<AudioSource>();
		Make("Scream", "Scream").AddComponent<AudioSource>();
		pivot = Make("CameraPivot", "CameraPivot");
		camera = Make("Main Camera", "MainCamera", pivot).AddComponent<Camera>();
		camera.gameObject.AddComponent<CameraFollowExample>();
		GameObject centre = Make("EscapeCentre", Constants.EscapeCentralPoint);
		centre.transform.position = new Vector3(0, 0, 10);
		centre.AddComponent<BoxCollider>().isTrigger = true;
		centre.AddComponent<detectPlayer>();
		joystick = Make("Joystick").AddComponent<CNJoystick>();

		player = Make("Player", Constants.TANK3D_TAG_PLAYER, Make("PlayerRoot"), false);
		player.AddComponent<AudioSource>();
		player.AddComponent<NavMeshAgent>();
		player.AddComponent<CharacterController>();
		player.AddComponent<AttackAnimationEventReciever>();
		health = player.AddComponent<HealthController>();
		controller = player.AddComponent<Controller3DExample>();
		controller.playerAnim = player.AddComponent<Animator>();
		controller.weapons = new[] { Make("Fist", "Untagged", player).AddComponent<WeaponCollisionCheck>(), Make("BatWeapon", "Untagged", player, false).AddComponent<WeaponCollisionCheck>() };
		controller.MovementJoystick = joystick;
		controller.firingJoystick = Make("FiringJoystick").AddComponent<CNJoystick>();
		controller.firingSound = controller.footsteps = controller.freezeOund = Make("ControllerSounds", "Untagged", player).AddComponent<AudioSource>();
		controller.CameraFollowObject = pivot.AddComponent<Follow>();
		controller.fireController = Make("Gun", "Untagged", player).AddComponent<FireController>();
		controller.fireController.gunLine = controller.fireController.gameObject.AddComponent<LineRenderer>();
		controller.magicParticle = Make("MagicParticle", "Untagged", player, false);
		controller.magicParticlePos = player.transform;
		Make("CentrePoint", Constants.playerCentrePoint, player).AddComponent<BoxCollider>();
		Make("Arrow", "Untagged", player).AddComponent<NewGuidingArrow>();
		escape = player.AddComponent<StickManEscape>();
		Fill(escape);
		escape.player_controller = controller;
		escape.CurrentHint = Make("Hints").AddComponent<HintsSerialActivation>();
		escape.PLayerMesh = player.AddComponent<SkinnedMeshRenderer>();
		escape.policemanmat = new Material { name = "Policeman" };
		escape.HealthPowerUp.gameObject.SetActive(false);

		GameObject hudObject = Make("Hud", "Hud", null, false);
		hudObject.AddComponent<TapdaqCaller>();
		hudObject.AddComponent<ShowTapdaq>();
		hud = escape.hud = hudObject.AddComponent<HudScript>();
		Fill(hud);
		hud.player = player;
		hud.levelFailComplete.AddComponent<AnimateTweenUsingPositionArray>().positions = Positions;

		Make("InteriorOnOff").AddComponent<InteriorOnOff>().interiorObjects = new[] { Make("Interior") };
		tutorial = Make("Tutorial", "CameraTutorial", null, false).AddComponent<tutorialScripts>();
		Fill(tutorial);
		tutorial.Player = player;
		tutorial.Hud = hud;
		tutorial.Joystick = joystick.gameObject;
		tutorial.TutorialMsg.AddComponent<TextMesh>();
		tutorial.TutorialMsg.SetActive(true);
		tutorial.level2Cinematics.cinematicObjects = new[] { Make("Cinematic", "Untagged", null, false) };
	}

	public static EscapeScene Level(int level)
	{
		Constants.Selected_Level = level;
		return new EscapeScene();
	}

	/// <summary>Switches the scene on (Awake, OnEnable) and runs its first frame (Start).</summary>
	public EscapeScene Start()
	{
		player.SetActive(true);
		hud.gameObject.SetActive(true);
		tutorial.gameObject.SetActive(true);
		Engine.Frame();
		return this;
	}

	public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>A trigger tagged tag that the player walks into (or stays in, or leaves).</summary>
	public GameObject Touch(string tag, string message = "OnTriggerEnter")
	{
		return Touch(Make(tag, tag), message);
	}

	public GameObject Touch(GameObject trigger, string message = "OnTriggerEnter")
	{
		Collider collider = trigger.GetComponent<Collider>() ?? trigger.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		player.SendMessage(message, collider);
		return trigger;
	}

	/// <summary>A hint of the level's serial list, as the scene places it.</summary>
	public HintDesc Hint(string desc)
	{
		HintDesc hint = Make("Hint", "Hint", escape.CurrentHint.gameObject).AddComponent<HintDesc>();
		hint.desc = desc;
		GameObject[] hints = escape.CurrentHint.hints;
		Array.Resize(ref hints, hints.Length + 1);
		hints[hints.Length - 1] = hint.gameObject;
		escape.CurrentHint.hints = hints;
		return hint;
	}

	/// <summary>An enemy as spawned, its AI not yet switched on by the mission start.</summary>
	public static GameObject Enemy(Vector3 at)
	{
		GameObject enemy = Make("Enemy", Constants.TANK3D_TAG_ENEMY, null, false);
		enemy.transform.position = at;
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<Animator>();
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<EnemyPetrol>();
		AIController ai = enemy.AddComponent<AIController>();
		ai.enabled = false;
		ai.lineofsight = Make("Sight", "Untagged", enemy);
		enemy.AddComponent<AttackAnimationEventReciever>().weapon = Make("Weapon", "Untagged", enemy).AddComponent<WeaponCollisionCheck>();
		enemy.AddComponent<HealthController>();
		Make("Sky001", "Untagged", enemy);
		Make("tutorialCollider", "Untagged", enemy).AddComponent<BoxCollider>().gameObject.AddComponent<tutorialEnemyCatch>();
		enemy.SetActive(true);
		return enemy;
	}

	static readonly Type[] Parts = { typeof(TextMesh), typeof(AudioSource), typeof(AnimateTweenUsingPositionArray), typeof(CameraFollowExample), typeof(Level2Cinematics), typeof(tk2dUIProgressBar), typeof(Transform) };

	/// <summary>Gives each unset public field of a shown/hidden object, text, sound or panel type its own child.</summary>
	public static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			if (field.GetValue(script) != null)
				continue;
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
			else if (field.FieldType == typeof(GameObject))
				field.SetValue(script, Make(field.Name, "Untagged", script.gameObject, false));
			else if (Array.IndexOf(Parts, field.FieldType) >= 0)
			{
				GameObject go = Make(field.Name, "Untagged", script.gameObject);
				Component part = field.FieldType == typeof(Transform) ? go.transform : go.AddComponent(field.FieldType);
				if (part is AnimateTweenUsingPositionArray panel)
				{
					panel.positions = Positions;
					panel.transform.localPosition = Positions[1];
				}
				field.SetValue(script, part);
			}
		}
	}
}
