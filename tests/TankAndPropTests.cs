/*
 * Exercises the tank-level components by stepping frames and time through the test engine, then
 * checking wheel torque, steer angles, turret yaw, sounds and object state. Tank tests build a
 * player-tagged tank with six wheels and a turret. They then drive it through the on-screen stick,
 * touch and mouse drags, keys, the demo sticks or direct ControlChanged calls. The fields below
 * are filled only by BuildTank, so a test must build the tank, directly or through
 * BuildStickControls, before reading them. Later tests cover props: the guided-rocket sound, the
 * path arrows, the level-based player look and raptor, hand IK snapping, and timed destruction.
 */
using UnityEngine;
using Xunit;

public class TankAndPropTests : GameTest
{
	ShipController tank;
	/// <summary>
	/// Indexed 0 to 2 for left front, middle and back, and 3 to 5 for right front, middle and back,
	/// matching how BuildTank assigns them to the controller.
	/// </summary>
	WheelCollider[] wheels = new WheelCollider[6];
	AudioSource moveSound;
	CNJoystick stick;

	/// <summary>The tank level's objects: the tagged tank with six wheels and its turret, the
	/// camera holder, the sound manager and the on-screen stick.</summary>
	void BuildTank()
	{
		GameObject body = new GameObject("Tank");
		// The tag matters: later tests show an untagged tank neither drives its wheels nor plays
		// the rocket sound.
		body.tag = Constants.TANK3D_TAG_PLAYER;
		// Kept inactive while components are added and the wheels and turret are wired, so the
		// controller's Awake and OnEnable run only once every reference is set.
		body.SetActive(false);
		body.AddComponent<Rigidbody>();
		body.AddComponent<AudioSource>();
		tank = body.AddComponent<ShipController>();
		for (int i = 0; i < 6; i++)
		{
			GameObject w = new GameObject("Wheel" + i);
			w.transform.SetParent(body.transform);
			wheels[i] = w.AddComponent<WheelCollider>();
		}
		tank.leftFront = wheels[0]; tank.leftMiddle = wheels[1]; tank.leftBack = wheels[2];
		tank.rightFront = wheels[3]; tank.rightMiddle = wheels[4]; tank.rightBack = wheels[5];
		tank.toFollow = new GameObject("Turret");
		body.SetActive(true);

		GameObject holder = new GameObject("CameraHolder");
		// The keyboard test looks the holder up by this tag to watch the camera shake in its local
		// position.
		holder.tag = "cameraholder";
		holder.AddComponent<CameraEffects>();

		moveSound = new GameObject("MoveSound").AddComponent<AudioSource>();
		// The sound manager gets only the move sound, which is the one source the stick tests
		// check.
		new GameObject("Sounds").AddComponent<Tank3DSoundManager>().sources = new[] { moveSound };
		stick = new GameObject("Joystick").AddComponent<CNJoystick>();
	}

	/// <summary>
	/// Builds the tank, then adds the controls inactive so Tank is set before they start. One frame
	/// is run so their startup is done before a test feeds input.
	/// </summary>
	SingleJoyStickController BuildStickControls()
	{
		BuildTank();
		GameObject go = new GameObject("Controls");
		go.SetActive(false);
		SingleJoyStickController controls = go.AddComponent<SingleJoyStickController>();
		controls.Tank = tank;
		go.SetActive(true);
		Engine.Frame();
		return controls;
	}

	float TurretY()
	{
		// eulerAngles.y comes back in 0 to 360, so a small left turn reads as, say, 359.875;
		// folding values above 180 gives -0.125, and left turns compare as negatives.
		float y = tank.toFollow.transform.eulerAngles.y;
		return y > 180 ? y - 360 : y;
	}

	static Touch Finger(int id, float x, TouchPhase phase)
	{
		// Every touch sits at y 100, so only x changes and turret drags are purely horizontal.
		return new Touch { fingerId = id, position = new Vector2(x, 100), phase = phase };
	}

	[Fact]
	public void OnScreenStickDrivesTheTankAndPlaysTheMoveSound()
	{
		BuildStickControls();

		// Two frames with the stick half right and fully forward are expected to give full torque
		// on all six wheels. The back wheels steer -5 while the front ones stay straight.
		stick.SimulateTouch();
		for (int i = 0; i < 2; i++)
		{
			stick.SimulateMove(0.5f, 1f);
			Engine.Frame();
		}

		foreach (WheelCollider w in wheels)
			Assert.Equal(500f, w.motorTorque);
		Assert.Equal(-5f, tank.leftBack.steerAngle);
		Assert.Equal(-5f, tank.rightBack.steerAngle);
		Assert.Equal(0f, tank.leftFront.steerAngle);
		Assert.True(moveSound.isPlaying);

		// After the lift and 0.1 s, the move sound is expected to stop and the back wheels to
		// re-centre.
		stick.SimulateLift();
		Engine.Run(0.1f);
		Assert.False(moveSound.isPlaying);
		Assert.Equal(0f, tank.leftBack.steerAngle);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// The rows fit a steer of -10 times x once |x| passes 0.3: 0.31 gives -3.1, -0.4 gives 4, and
	/// the first stick test's 0.5 gives -5. Rows with |x| up to 0.29 expect no steer and no sound.
	/// </summary>
	[Theory]
	[InlineData(0.29f, 0.05f, 0f, false)]
	[InlineData(-0.29f, -0.09f, 0f, false)]
	[InlineData(0.31f, 0.15f, -3.1f, true)]
	[InlineData(-0.4f, -0.11f, 4f, true)]
	public void SmallStickMovesNeitherSteerNorKeepTheSoundOn(float x, float y, float steer, bool sound)
	{
		BuildStickControls();
		// Three frames of the same input, so the result reflects a held stick.
		for (int i = 0; i < 3; i++)
		{
			stick.SimulateMove(x, y);
			Engine.Frame();
		}
		Assert.Equal(steer, tank.rightBack.steerAngle, 4);
		Assert.Equal(sound, moveSound.isPlaying);
	}

	[Fact]
	public void PullingAgainstTheSpinBrakesAndTheSpeedCapCutsTheTorque()
	{
		BuildTank();
		// Full forward input gives 500 torque per wheel, the figure the brake below is measured
		// against.
		tank.ControlChanged(new Vector3(0, 1, 0));
		Engine.Frame();
		Assert.Equal(500f, tank.leftMiddle.motorTorque);

		// Spinning forward at 500 rpm, past the cap: no drive torque, a pull back brakes.
		tank.ControlChanged(new Vector3(0, -0.5f, 0));
		Engine.Frame();
		// The 250 brake is the pull's 0.5 times that 500, with drive torque cut to 0.
		Assert.Equal(0f, tank.rightBack.motorTorque);
		Assert.Equal(250f, tank.rightBack.brakeTorque);

		// An untagged tank leaves its wheels alone.
		tank.tag = "Untagged";
		tank.ControlChanged(new Vector3(0, 1, 0));
		Engine.Frame();
		Assert.Equal(0f, tank.rightBack.motorTorque);
	}

	[Fact]
	public void SecondFingerTurnsTheTurretButTheJoystickFingerDoesNot()
	{
		BuildStickControls();
		float right = 0, left = 0;
		// These static callbacks record the factor passed for each turn direction.
		SingleJoyStickController.OnTurnTurretRight = f => right = f;
		SingleJoyStickController.OnTurnTurretLeft = f => left = f;

		// Finger 0 is taken by the joystick, so only finger 1 should count as a turret drag.
		stick.SimulateTouch(Finger(0, 0, TouchPhase.Began));
		Input.SetTouches(Finger(0, 0, TouchPhase.Began), Finger(1, 100, TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(Finger(0, 500, TouchPhase.Moved), Finger(1, 180, TouchPhase.Moved));
		Engine.Frame();
		// 80 pixels of a 1280 wide screen: a quarter turn factor.
		Assert.Equal(0.25f, right, 4);
		// A 0.25 factor turns the turret 0.125 degrees, half the factor.
		Assert.Equal(0.125f, TurretY(), 3);

		// Finger 1 moves back 160 pixels, giving a -0.5 factor through the left callback. At half
		// that, the turret goes from 0.125 to -0.125.
		Input.SetTouches(Finger(0, 500, TouchPhase.Moved), Finger(1, 20, TouchPhase.Moved));
		Engine.Frame();
		Assert.Equal(-0.5f, left, 4);
		Assert.Equal(-0.125f, TurretY(), 3);

		// The drag finger lifts; the joystick's finger starting again drags no turret.
		Input.SetTouches(Finger(1, 20, TouchPhase.Ended));
		Engine.Frame();
		Input.SetTouches(Finger(0, 20, TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(Finger(0, 300, TouchPhase.Moved));
		Engine.Frame();
		// Finger 0 moving 280 pixels leaves the yaw unchanged.
		Assert.Equal(-0.125f, TurretY(), 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MouseDragTurnsTheTurretOnlyWhileTheStickIsFree()
	{
		// Selects the editor platform, under which mouse drags are expected to turn the turret.
		Application.platform = RuntimePlatform.WindowsEditor;
		SingleJoyStickController controls = BuildStickControls();
		Input.SetMousePosition(new Vector3(100, 100, 0));
		Input.SetMouseButton(0, true);
		Engine.Frame();
		// The stick is touched after the button goes down, so the drag to x 500 leaves the turret
		// at 0.
		stick.SimulateTouch();
		Input.SetMousePosition(new Vector3(500, 100, 0));
		Engine.Frame();
		Assert.Equal(0f, TurretY());

		// Freed, the drag goes on from where the mouse went down.
		stick.SimulateLift();
		Input.SetMousePosition(new Vector3(180, 100, 0));
		Engine.Frame();
		// Counted from the press at x 100, the mouse has moved 80 pixels, giving the same 0.125 as
		// the touch drag.
		Assert.Equal(0.125f, TurretY(), 3);

		// Disabled controls hear the stick no more.
		controls.gameObject.SetActive(false);
		// This touch happens while the controls are inactive, so they are not told about it. The
		// move from 180 to 260 then adds another 0.125, reaching 0.25.
		stick.SimulateTouch();
		controls.gameObject.SetActive(true);
		Input.SetMousePosition(new Vector3(260, 100, 0));
		Engine.Frame();
		Assert.Equal(0.25f, TurretY(), 3);
	}

	[Fact]
	public void KeysTurnTheTurretAndSpaceShakesTheCamera()
	{
		BuildTank();
		tank.gameObject.AddComponent<KeyBoardController>().Tank = tank;
		Transform holder = GameObject.FindGameObjectWithTag("cameraholder").transform;
		Input.SetKey(KeyCode.D, true);
		Input.SetKey(KeyCode.Space, true);
		Engine.Frame();
		Engine.Frame();
		// Two frames holding D put the turret at 1 degree, and Space has moved the camera holder
		// off zero.
		Assert.Equal(1f, TurretY(), 3);
		Assert.NotEqual(Vector3.zero, holder.localPosition);

		Input.SetKey(KeyCode.D, false);
		Input.SetKey(KeyCode.A, true);
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Run(1f);
		// A full second with A swings the turret to -24. By then the shake has settled back to
		// zero.
		Assert.Equal(-24f, TurretY(), 3);
		Assert.Equal(Vector3.zero, holder.localPosition);
		// The arrow keys drive the wheels: left spins the sides against each other, up drives both
		// forward, letting go idles them.
		Assert.True(tank.leftMiddle.motorTorque < 0 && tank.rightMiddle.motorTorque > 0);
		Input.SetKey(KeyCode.LeftArrow, false);
		Input.SetKey(KeyCode.UpArrow, true);
		Engine.Frame();
		Engine.Frame();
		// Two frames of the up arrow give forward torque on both sides.
		Assert.True(tank.leftFront.motorTorque > 0 && tank.rightBack.motorTorque > 0);
		Input.SetKey(KeyCode.UpArrow, false);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(0f, tank.leftFront.motorTorque);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DemoSticksTurnTheTurretPastTheirThresholds()
	{
		BuildTank();
		GameObject go = new GameObject("Sticks");
		go.SetActive(false);
		DoubleJoyStickController sticks = go.AddComponent<DoubleJoyStickController>();
		sticks.Tank = tank;
		sticks.TankControlJoyStick = go.AddComponent<UMJDemo_Joystick>();
		sticks.TurretControlJoyStick = new GameObject("TurretStick").AddComponent<UMJDemo_Joystick>();
		go.SetActive(true);

		// Each row is turret stick force, direction x and expected yaw. A value of 30 in either
		// force or direction leaves the turret still. 31 in both turns it 0.5 with the direction's
		// sign.
		float[][] cases = { new[] { 31f, 31f, 0.5f }, new[] { 30f, 80f, 0f }, new[] { 80f, 30f, 0f }, new[] { 31f, -31f, -0.5f } };
		foreach (float[] c in cases)
		{
			// The rotation is reset so each row is measured from zero.
			tank.toFollow.transform.rotation = Quaternion.identity;
			sticks.TurretControlJoyStick.JSK_TouchForce = c[0];
			sticks.TurretControlJoyStick.JSK_Direction = new Vector2(c[1], 0);
			Engine.Frame();
			Assert.Equal(c[2], TurretY(), 3);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GuidedRocketSoundOnlyOnThePlayerTankWithSoundOn()
	{
		BuildTank();
		AudioSource rocket = tank.GetComponent<AudioSource>();
		// Sound off with the player tag, then sound on without the tag: both must stay silent.
		// Only the tagged tank with sound on plays.
		Methods.isSoundEnabled = false;
		tank.fireGuidedRocket();
		Assert.False(rocket.isPlaying);
		tank.tag = "Untagged";
		Methods.isSoundEnabled = true;
		tank.fireGuidedRocket();
		Assert.False(rocket.isPlaying);
		tank.tag = Constants.TANK3D_TAG_PLAYER;
		tank.fireGuidedRocket();
		Assert.True(rocket.isPlaying);
	}

	[Fact]
	public void PathArrowsLightOneByOneInALoopAndAllShowWhenDisabled()
	{
		GameObject go = new GameObject("Path");
		go.SetActive(false);
		Tank3DAnimator animator = go.AddComponent<Tank3DAnimator>();
		// At 10 arrows per second, each 0.1 s run below is one animation step.
		animator.ArrowsPerSecond = 10;
		animator.Arrows = new Transform[3];
		for (int i = 0; i < 3; i++)
			animator.Arrows[i] = new GameObject("Arrow" + i).transform;
		go.SetActive(true);

		// One character per arrow: 1 when active, 0 when not.
		string Lit() { string s = ""; foreach (Transform t in animator.Arrows) s += t.gameObject.activeSelf ? "1" : "0"; return s; }
		Assert.Equal("000", Lit());
		string seen = "";
		for (int i = 0; i < 4; i++)
		{
			Engine.Run(0.1f);
			seen += Lit() + " ";
		}
		// The arrows light one more per step, then all go dark, so three arrows loop every three
		// steps.
		Assert.Equal("100 110 000 100 ", seen);

		go.SetActive(false);
		// Disabling the animator shows every arrow, and they stay lit while it is disabled.
		Assert.Equal("111", Lit());
		Engine.Run(0.5f);
		Assert.Equal("111", Lit());
	}

	[Theory]
	[InlineData(1, "civilian", true)]
	[InlineData(2, "civilian", false)]
	[InlineData(3, "prisoner", true)]
	[InlineData(5, "prisoner", false)]
	public void PlayerLookAndRaptorFollowTheLevel(int level, string texture, bool raptorShown)
	{
		// The rows expect the civilian texture on levels 1 and 2 and the prisoner texture on 3 and
		// 5. The raptor is hidden exactly on the levels listed in levelNum.
		Constants.Selected_Level = level;
		GameObject player = new GameObject("Player");
		SkinnedMeshRenderer skin = player.AddComponent<SkinnedMeshRenderer>();
		PlayerTextureChange change = new GameObject("Look").AddComponent<PlayerTextureChange>();
		change.player = player;
		change.civilianTexture = new Texture { name = "civilian" };
		change.prisonerTexture = new Texture { name = "prisoner" };
		GameObject raptor = new GameObject("Raptor");
		raptor.AddComponent<DisableRaptor>().levelNum = new[] { 2, 5 };
		Engine.Frame();
		Assert.Equal(texture, skin.material.mainTexture.name);
		Assert.Equal(raptorShown, raptor.activeSelf);
	}

	[Fact]
	public void HandsSnapToThePropAndTheAnimationSwitchesIk()
	{
		GameObject player = new GameObject("Player");
		player.tag = Constants.TANK3D_TAG_PLAYER;
		IKControl ik = player.AddComponent<IKControl>();
		Collider body = player.AddComponent<BoxCollider>();
		GameObject stranger = new GameObject("Guard");
		stranger.AddComponent<IKControl>();
		GameObject prop = new GameObject("Prop");
		prop.AddComponent<AssignHandIK>();
		Transform right = new GameObject("rightSnap").transform, left = new GameObject("leftSnap").transform;
		right.SetParent(prop.transform);
		left.SetParent(prop.transform);

		// A collider on a non-player object with IKControl gets no hand targets. The tagged player
		// gets the prop's rightSnap and leftSnap children.
		prop.SendMessage("OnTriggerEnter", stranger.AddComponent<BoxCollider>());
		Assert.Null(stranger.GetComponent<IKControl>().rightHandObj);
		prop.SendMessage("OnTriggerEnter", body);
		Assert.Same(right, ik.rightHandObj);
		Assert.Same(left, ik.leftHandObj);

		player.AddComponent<activateIk>();
		player.SendMessage("activateIkControl");
		// ikActive is static, so its state is shared by every IKControl.
		Assert.True(IKControl.ikActive);
		player.SendMessage("deActivateIkControl");
		Assert.False(IKControl.ikActive);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MagicParticleAndShellGoAfterOneSecond()
	{
		GameObject particle = new GameObject("Magic");
		particle.AddComponent<DestroyMagicParticle>();
		GameObject shell = new GameObject("Shell");
		shell.AddComponent<DestroyShells>();
		// Both are alive at 0.9 s and gone by 1.1 s. The null checks use Unity's overloaded
		// equality, which treats destroyed objects as null.
		Engine.Run(0.9f);
		Assert.True(particle != null && shell != null);
		Engine.Run(0.2f);
		Assert.True(particle == null);
		Assert.True(shell == null);
	}
}
