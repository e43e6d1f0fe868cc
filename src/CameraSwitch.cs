/*
 * Moves the scene camera between a third-person position and a first-person position. Entering
 * first person hides the gameplay controls, the player and every object tagged "switchCam", slides
 * the tray to slot 0, and tweens and eases the camera toward firstPersonCam. SwitchTo3rdPersonView
 * reverses these steps and re-enables the stored tagged objects. It also stops the easing
 * coroutine by clearing the shared startLerp flag. The static is1stPersonView flag exposes the
 * current mode to other scripts.
 */
using UnityEngine;
using System.Collections;

public class CameraSwitch : MonoBehaviour {
	
	public Transform thirdPersonCam;
	public Transform firstPersonCam;
	public Transform lookAtPos;
	public Transform cam;
	public GameObject touchPad;
	public GameObject joystick;
	public Animator playerAnimator;
	public GameObject arrow;
	public GameObject player;
	public GameObject playerShadow;
	public GameObject scoreUI;
	public GameObject kickButton;
	public GameObject punchButton;
	public GameObject joystickButton;
	public GameObject avoidSideRayCast;
	public GameObject particleButton;
	public AnimateTweenUsingPositionArray Tray;
	
	/// <summary>
	/// Objects tagged "switchCam" that were found on entering first person. They are kept here
	/// because a tag search does not return inactive objects, so the way back re-enables them from
	/// this array. The field stays null until first person has been entered once, which is why both
	/// restore loops check it.
	/// </summary>
	private GameObject[] cameras_switch;
	
	private float distanceToThirdPerson;
	private float distanceToFirstPerson;
	
	public GameObject lockScreen;
	/// <summary>
	/// Static, so it is shared by all instances. It is set true on entering first person and false
	/// in both restoring branches of SwitchTo3rdPersonView.
	/// </summary>
	public static bool is1stPersonView = false;
	
	bool move;
	/// <summary>
	/// While this is true, rotateCameraAngle keeps turning the camera. Clearing it ends the
	/// coroutine on its next frame, so the coroutine stops pulling against the restored
	/// third-person rotation.
	/// </summary>
	bool startLerp;
	// Use this for initialization
	void Start () {
		// This overwrites any inspector value with the first object found with the "switchCam"
		// tag.
		particleButton = GameObject.FindGameObjectWithTag("switchCam");
	}
	
	// Update is called once per frame
	void Update ()
	{ 
		if (Input.GetKey (KeyCode.Escape)) {
			
		}
	}
	
	public void SwitchCamera ()
	{
		distanceToThirdPerson = Vector3.Distance (cam.position, thirdPersonCam.position);
		distanceToFirstPerson = Vector3.Distance (cam.position, firstPersonCam.position);
		
		SwitchTo1stPersonView ();
	}
	/// <summary>
	/// Invoke looks the method up by its string name, so renaming SwitchTo3rdPersonView would
	/// silently stop this delayed call.
	/// </summary>
	public void DelayInCameraSwitch ()
	{
		Invoke ("SwitchTo3rdPersonView", 0.4f);
	}
	
	/// <summary>
	/// The back button is ignored while Constants.moveLock is set. HiddenObjectManager.MoveUpUp
	/// sets that lock during a tray slide.
	/// </summary>
	public void BackButtonTray ()
	{
		if (!Constants.moveLock) {
				SwitchTo3rdPersonView ();
		}
	}
	
	
	/// <summary>
	/// There are three outcomes. In the hidden-objects tutorial with its preference at 0, the
	/// restore runs only at tutorial step 11 and advances that step to 12. Otherwise the restore
	/// runs unless the level is 4 and the enter-code preference is 0. Example: on level 4, when 4
	/// is not the tutorial level and getEnterCodeTutorial() returns 0, neither branch runs and the
	/// view stays first person.
	/// </summary>
	public void SwitchTo3rdPersonView ()
	{
		Constants.isCodeScreen = false;
		// On level 4 the joystick jam is lifted on every call, whichever branch follows.
		if (Constants.Selected_Level == 4) {
			GameObject.FindObjectOfType<Controller3DExample>().JamJoystick = false;
		}
		if (Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() == 0) {
			if (HiddenObjectTutorial.tutorialSteps == 11) {
				if (EnterCodePLace.codeMachine != null) {
					EnterCodePLace.codeMachine.enabled = true;
				}
				HiddenObjectTutorial.tutorialSteps++;
			
				lockScreen.SetActive (false);
				is1stPersonView = false;
				scoreUI.SetActive (false);
				avoidSideRayCast.SetActive (true);
				kickButton.SetActive (true);
				punchButton.SetActive (true);
				// The joystick button returns only from the super-move tutorial level onward.
				if (Constants.Selected_Level >= Constants.superMoveTutorial) {
						joystickButton.SetActive (true);
				}
				playerAnimator.enabled = true;
				arrow.SetActive (true);
			
				player.SetActive (true);
				playerShadow.SetActive (true);
				touchPad.SetActive (true);
				joystick.SetActive (true);
			
				startLerp = false;
				// The position tweens over 1 second while the rotation on the next line snaps
				// immediately.
				iTween.MoveTo (cam.gameObject, iTween.Hash ("position", thirdPersonCam.position, "time", 1));
				cam.localEulerAngles = thirdPersonCam.localEulerAngles;
				// Slot 1 is the third-person tray position; first person uses slot 0.
				Tray.MoveToPostion (1, false, 0.5f);
				if (cameras_switch != null) {
					foreach (GameObject item in cameras_switch) {
						item.SetActive (true);
					}
				}
			}
		} else if (PreferenceManager.getEnterCodeTutorial() != 0 || Constants.Selected_Level != 4) {
			if (EnterCodePLace.codeMachine != null) {
				EnterCodePLace.codeMachine.enabled = true;
			}
		
			lockScreen.SetActive (false);
			is1stPersonView = false;
			scoreUI.SetActive (false);
			avoidSideRayCast.SetActive (true);
			// On level 4 the kick and punch buttons stay hidden in this branch.
			if (Constants.Selected_Level != 4) {
				kickButton.SetActive (true);
				punchButton.SetActive (true);
			}
			if (Constants.Selected_Level >= Constants.superMoveTutorial) {
					joystickButton.SetActive (true);
			}
			playerAnimator.enabled = true;
			arrow.SetActive (true);
		
			player.SetActive (true);
			playerShadow.SetActive (true);
			touchPad.SetActive (true);
			joystick.SetActive (true);
		
			startLerp = false;
			iTween.MoveTo (cam.gameObject, iTween.Hash ("position", thirdPersonCam.position, "time", 1));
			cam.localEulerAngles = thirdPersonCam.localEulerAngles;
			Tray.MoveToPostion (1, false, 0.5f);
			if (cameras_switch != null) {
				foreach (GameObject item in cameras_switch) {
					item.SetActive (true);
				}
			}
		}

	}

	/// <summary>
	/// Each frame this covers deltaTime × 1.5 of the remaining rotation. At 60 fps that is about
	/// 0.025 per frame, so the camera approaches the target rotation ever more slowly. It keeps
	/// running until startLerp is cleared.
	/// </summary>
	IEnumerator rotateCameraAngle (){
		
		startLerp = true;
		float speed = 1.5f;
		while (startLerp) {
			cam.transform.rotation = Quaternion.Lerp (cam.transform.rotation, firstPersonCam.transform.rotation, Time.deltaTime * speed);
			yield return new WaitForEndOfFrame ();
		}
		
	}

	
	void SwitchTo1stPersonView ()
	{
		if (Constants.Selected_Level == 4) {
			// On level 4, every entry into first person advances the enter-code tutorial step.
			Level4EnterCodeTutorial.steps++;
		}
		is1stPersonView = true;
		
		scoreUI.SetActive (false);
		avoidSideRayCast.SetActive (false);
		kickButton.SetActive (false);
		punchButton.SetActive (false);
		joystickButton.SetActive (false);
		playerAnimator.enabled = false;
		arrow.SetActive (false);
		
		player.SetActive (false);
		playerShadow.SetActive (false);
		
		Vector3 pos = cam.transform.eulerAngles;
		
		Tray.MoveToPostion (0, false, 0.5f);
		
		// The camera first snaps to face lookAtPos, then the coroutine eases it toward
		// firstPersonCam's rotation.
		cam.transform.LookAt (lookAtPos.position);
		StartCoroutine (rotateCameraAngle ());
		
		joystick.SetActive (false);
		
		// This move takes 2 seconds, against 1 second for the move back.
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", firstPersonCam.position, "time", 2));
		
		Invoke ("Delay", 1.5f);
		// The search must run before these objects are deactivated, because once inactive they are
		// no longer found by tag.
		cameras_switch = GameObject.FindGameObjectsWithTag ("switchCam");
		foreach (GameObject item in cameras_switch) {
			item.SetActive (false);
		}

	}
	
	
	void Delay ()
	{
	}
}
