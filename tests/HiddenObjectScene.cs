using System.Linq;
using UnityEngine;
using static MenuScene;

/// <summary>
/// The host's part for a first-person hidden-object room: the camera, the tap handler, the camera
/// switch with one "switchCam" spot, the tray (HiddenObjectManager, the "metaData" MetaData object
/// with TrayItems and MoveObjects), the "InfoList" list, and on demand items, puzzles and the door
/// keypad. Items stand in a grid before the camera, each with a box collider.
/// </summary>
public class HiddenObjectScene
{
	public TapOnHiddenObjects tap;
	public CameraSwitch cameraSwitch;
	public HiddenObjectManager manager;
	public TrayItems tray;
	public InfoMessageList info;
	public UseHiddenObjects use;
	public GameObject spot;
	public UIManager keypad;
	int slots;

	public static HiddenObjectScene Build()
	{
		var s = new HiddenObjectScene();
		// Static: a fresh launch starts in third person.
		CameraSwitch.is1stPersonView = false;
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		// The room's back wall, behind every item: taps on nothing land on it.
		Point(new Vector3(0, 0, 10)).AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);

		// The tray entry prefab: a background button holding the item's icon button.
		GameObject entry = new GameObject("hiddenObject");
		entry.AddComponent<tk2dSprite>().SetSprite("objectBg");
		entry.AddComponent<tk2dUIItem>();
		GameObject icon = Child("hiddenObjectSprite", entry);
		icon.AddComponent<tk2dSprite>();
		icon.AddComponent<tk2dUIItem>().SendMessageOnClickMethodName = "ItemSelected";
		Resources.Register("JailBreakHiddenObjects/Spritetk2d/hiddenObject", entry);

		GameObject meta = new GameObject("MetaData") { tag = "metaData" };
		meta.AddComponent<MoveObjects>();
		meta.AddComponent<ActionsObjects>();
		s.tray = meta.AddComponent<TrayItems>();
		s.tray.popUp = Child("PopUp", meta).AddComponent<PopUpMessage>();
		s.tray.popUp.PopUpText = Child("PopUpText", meta).AddComponent<TextMesh>();
		s.tray.popDialog = Panel("PopDialog", meta);
		s.tray.useFromTray = meta.AddComponent<AudioSource>();
		s.tray.tutorialMsg = Child("TutorialMsg", meta);
		s.info = new GameObject("InfoList") { tag = "InfoList" }.AddComponent<InfoMessageList>();
		s.use = meta.AddComponent<UseHiddenObjects>();
		s.use.sourcePosition = meta.transform;

		GameObject ui = new GameObject("TrayUI");
		ui.SetActive(false);
		s.manager = ui.AddComponent<HiddenObjectManager>();
		s.manager.parent = Child("Items", ui);
		s.manager.instansiatePos = Child("InstantiatePos", ui);
		s.manager.targetPos = Child("TargetPos", ui);
		s.manager.targetPos.transform.position = new Vector3(500, 600, 0);
		s.manager.eventGameObject = meta;
		ui.SetActive(true);

		s.tap = new GameObject("Tap").AddComponent<TapOnHiddenObjects>();
		s.tap.levelsHiddenObjects = new int[23];
		s.tap.tapSound = s.tap.gameObject.AddComponent<AudioSource>();

		s.cameraSwitch = new GameObject("CameraSwitch").AddComponent<CameraSwitch>();
		foreach (var f in typeof(CameraSwitch).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(s.cameraSwitch, Child(f.Name, s.cameraSwitch.gameObject));
		s.cameraSwitch.cam = cam.transform;
		s.cameraSwitch.thirdPersonCam = Point(cam.transform.position).transform;
		s.cameraSwitch.playerAnimator = s.cameraSwitch.player.AddComponent<Animator>();
		s.cameraSwitch.Tray = Panel("Tray", s.cameraSwitch.gameObject);
		s.spot = s.Place(new GameObject("Spot") { tag = "switchCam" });
		CameraShifting shift = s.spot.AddComponent<CameraShifting>();
		shift.cameraPosition = Point(cam.transform.position);
		shift.LoockAtPos = Point(Vector3.zero);
		return s;
	}

	public static GameObject Point(Vector3 position)
	{
		GameObject go = new GameObject("Point");
		go.transform.position = position;
		return go;
	}

	GameObject Place(GameObject go)
	{
		go.transform.position = new Vector3(-4 + 2 * (slots % 5), 3 - 3 * (slots / 5), 0);
		slots++;
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>A tappable item or puzzle of the given type and tag, wired to the tray.</summary>
	public T Add<T>(ObjectIdentifier.objectType type, string tag = "ObjectAction") where T : ObjectIdentifier
	{
		GameObject go = Place(new GameObject(type.ToString()) { tag = tag });
		go.AddComponent<ActionScript>();
		T item = go.AddComponent<T>();
		item.type = type;
		item.UITray = tray;
		item.hiddenObjects = use;
		item.Message = type + " hint";
		return item;
	}

	public ObjectIdentifier Pickup(ObjectIdentifier.objectType type)
	{
		return Add<ObjectIdentifier>(type, "ObjectPickUp");
	}

	public void Hint(ObjectIdentifier.objectType item)
	{
		info.messages.Add(new InfoMessageList.InfoMessage { item = item, message = item + " to do" });
	}

	/// <summary>A mouse tap on the screen point of a world position, over two frames.</summary>
	public static void TapAt(Vector3 world)
	{
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(world));
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}

	public static void Tap(Component target)
	{
		TapAt(target.transform.position);
	}

	public void TapNothing()
	{
		TapAt(new Vector3(0, -6, 0));
	}

	/// <summary>Taps the switch spot, into its first-person view.</summary>
	public void Enter()
	{
		Tap(spot.transform);
	}

	/// <summary>The live tray entry showing the item.</summary>
	public GameObject Entry(TrayItems.objectType type)
	{
		return manager.playerHiddenObject.FirstOrDefault(e => e != null && e.transform.Find("hiddenObjectSprite").GetComponent<tk2dSprite>().CurrentSprite.name == type.ToString());
	}

	public void Select(TrayItems.objectType type)
	{
		Entry(type).transform.Find("hiddenObjectSprite").GetComponent<tk2dUIItem>().SimulateClick();
	}

	/// <summary>The door keypad: four digit displays and buttons named "0" to "9".</summary>
	public UIManager Keypad()
	{
		GameObject go = new GameObject("UIManager");
		go.SetActive(false);
		keypad = go.AddComponent<UIManager>();
		keypad.enterCodeScreen = Child("EnterCodeScreen", go, false);
		keypad.enterCode = Enumerable.Range(0, 4).Select(i => Child("Digit" + i, keypad.enterCodeScreen).AddComponent<TextMesh>()).ToArray();
		keypad.digits = Child("Digits", keypad.enterCodeScreen);
		keypad.lockStatus = Child("Lock", keypad.enterCodeScreen).AddComponent<tk2dSprite>();
		keypad.totalTries = Child("Tries", keypad.enterCodeScreen).AddComponent<TextMesh>();
		keypad.totalTries.text = "3";
		keypad.enterCodeHand = Child("Hand", keypad.enterCodeScreen);
		keypad.alert = go.AddComponent<AudioSource>();
		keypad.dialNumber = go.AddComponent<AudioSource>();
		keypad.doorOpen = go.AddComponent<AudioSource>();
		keypad.codeResult = go.AddComponent<AudioSource>();
		keypad.rightCode = new AudioClip { name = "right" };
		keypad.wrongClip = new AudioClip { name = "wrong" };
		for (int d = 0; d < 10; d++)
		{
			tk2dUIItem button = Child(d.ToString(), keypad.enterCodeScreen).AddComponent<tk2dUIItem>();
			button.sendMessageTarget = go;
			button.SendMessageOnClickMethodName = "EnterCodeEvent";
		}
		go.SetActive(true);
		return keypad;
	}

	public string Shown { get { return string.Concat(keypad.enterCode.Select(t => t.text)); } }

	/// <summary>Presses the keypad buttons of each digit of the code.</summary>
	public void Dial(string code)
	{
		foreach (char c in code)
		{
			keypad.enterCodeScreen.transform.Find(c.ToString()).GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Frame();
		}
	}
}
