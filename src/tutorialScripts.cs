/*
 * Runs the in-game tutorials, choosing one sequence by level in OnEnable. Each sequence is a chain
 * of coroutines: one polls a shared static counter, usually Constants.tutorialIncremental, until
 * other scripts raise it. It then swaps hint objects, message text, the overlay and joystick
 * state, and starts the next coroutine. Most chains end by saving a completion flag through
 * PreferenceManager, which OnEnable checks for some levels. Because the counters are shared
 * statics, a chain that resets one changes what every waiting coroutine sees.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tutorialScripts : MonoBehaviour {
	public GameObject magicStaffButton;
	public GameObject magicStaffButtonHand;
	public GameObject magicStaffColliders;
	public GameObject KeyArrows;
	public GameObject DoorArrows;
	public Camera cam;
	public GameObject SuperMoveButton;
	public GameObject SuperMoveHand;
	public GameObject HandFightButton;
	public GameObject HandFightHand;
	public GameObject KickFightButton;
	public GameObject KickFightHand;
	public GameObject firingJoystick;
	public GameObject EnemyPointer;
	public GameObject Player;
	public GameObject PropSciFiGun;
	public GameObject GuiObject;
	public GameObject FireExtinguisherHand;
	public GameObject AttackButton;
	public GameObject GolfCartHand;
	public GameObject GolfCartbtn;
	public GameObject JoystickTutorial; 
	public GameObject JoystickTutorial_right; 
	public GameObject JoystickTutorial_left; 
	public GameObject CameraMovementTutorial;
	public GameObject AttackTutorial;
	public GameObject TutorialMsg;
	public GameObject Joystick;
	public GameObject Camera;
	public bool tutorialCompleted;
	public CameraFollowExample CameraMovement;
	bool ispushtutorialCompleted = false;
	public GameObject playerArrow;
	public GameObject CameraForcedPath;
	public HudScript Hud;
	/// <summary>
	/// Looked up by name only in the movement branch of OnEnable and switched back on by
	/// endTutorial, so endTutorial depends on that branch having run first.
	/// </summary>
	private InteriorOnOff interiorOnOff;
	public GameObject Enemy1;
	public GameObject JumpTut;
	public GameObject JumpButton;
	public CameraFollowExample camFollow;
	public GameObject fireTutorialCollider;
	public GameObject useKeyHand;
	public GameObject blackScreen;
	public Level2Cinematics level2Cinematics;

	/// <summary>
	/// Enemy that FirmhandOnEnemy tracks; it has to be assigned before that coroutine starts.
	/// </summary>
	GameObject LastEnemy;
	float rotationY;


	/// <summary>
	/// Cart guide: waits frame by frame for Constants.is_inCart, sets stage 1, hides cart and
	/// combat buttons, locks the joystick, blinks the head arrow, then calls
	/// joyStickTutorialForCart.
	/// </summary>
	IEnumerator startguideForCart(){
		// Switching hudItems off and straight back on makes Unity run OnDisable and OnEnable again
		// on its components.
		Hud.hudItems.SetActive(false);
		Hud.hudItems.SetActive(true);
		GolfCartHand.SetActive(true);
		while(!Constants.is_inCart){
			yield return new WaitForEndOfFrame();
		}
		Constants.tutorialIncremental=1;
		GolfCartbtn.SetActive (false);
		GolfCartHand.SetActive(false);
		SuperMoveButton.SetActive(false);
		AttackButton.SetActive(false);
		Joystick.GetComponent<CNJoystick>().Disable();
		yield return new WaitForSeconds(.1f);
		TutorialMsg.GetComponent<TextMesh>().text="Follow Arrow on your head to move forward.";
		// Each pass hides the arrow for 0.5 s, then shows it for 0.5 s. With counter 2 that gives
		// two blinks over about 2 s, and the arrow ends visible.
		int counter=2;
		while(counter > 0){
			playerArrow.SetActive(false);
			yield return new WaitForSeconds(.5f);
			playerArrow.SetActive(true);
			yield return new WaitForSeconds(.5f);
			counter--;
		}
		joyStickTutorialForCart();
	}

	/// <summary>
	/// First movement step, started from OnEnable: logs Step1, hides firing and combat controls,
	/// locks the joystick, blinks the arrow twice, then calls JoyStickTutorial.
	/// </summary>
	IEnumerator Wait_Blinker(){
		Hud.hudItems.SetActive(false);
		Hud.hudItems.SetActive(true);
		firingJoystick.SetActive(false);
		KickFightButton.SetActive(false);
		HandFightButton.SetActive(false);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step1");
		SuperMoveButton.SetActive(false);
		AttackButton.SetActive(false);
		Joystick.GetComponent<CNJoystick>().Disable();
		yield return new WaitForSeconds(.1f);
		int counter=2;
		while(counter > 0){
			playerArrow.SetActive(false);
			yield return new WaitForSeconds(.5f);
			playerArrow.SetActive(true);
			yield return new WaitForSeconds(.5f);
			counter--;
		}
		JoyStickTutorial();
	}

	/// <summary>
	/// Shows the swipe hint, re-enables camera following and the forced camera path, and keeps the
	/// joystick locked while SecondRotation decides when to finish.
	/// </summary>
	private void rotationMovement(){
		this.CameraMovementTutorial.SetActive(true);
		this.camFollow.enabled = true;
		this.CameraForcedPath.SetActive(true);
		Joystick.GetComponent<CNJoystick>().Disable();

		// Slides the hint to local x 164 over 1 s; setLoopClamp restarts it from the beginning
		// each cycle.
		LeanTween.moveLocalX(CameraMovementTutorial,164f,1f).setLoopClamp().setUseEstimatedTime(true);
		StartCoroutine(SecondRotation());
	}

	/// <summary>
	/// Last movement step: clears overlay and camera hints, unlocks the joystick after 0.5 s, turns
	/// the interior on and saves the movement flag before waiting, so the flag is set even if stage
	/// 3 never comes.
	/// </summary>
	IEnumerator endTutorial(){
		blackScreen.SetActive (false);
		this.CameraMovementTutorial.SetActive(false);
		CameraForcedPath.SetActive(false);
		yield return new WaitForSeconds (.5f);
		Joystick.GetComponent<CNJoystick>().Enable();
		TutorialMsg.GetComponent<TextMesh>().text="Just move towards escape point.";

		interiorOnOff.InteriorOn();
		PreferenceManager.setMovementtutorial();
		// Polls each frame until another script raises tutorialIncremental to 3, then logs Step4
		// and hides the message.
		while(Constants.tutorialIncremental<3){
			yield return new WaitForEndOfFrame();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step4");
		TutorialMsg.SetActive(false);
	}




	/// <summary>
	/// Invoked one second after OnEnable on the fight level; hides both fight buttons unless the
	/// saved fight flag equals 1.
	/// </summary>
	void DisableButtons(){
		if (PreferenceManager.getFighttutorial() != 1) {
			KickFightButton.SetActive (false);
			HandFightButton.SetActive (false);
		}
	}

	/// <summary>
	/// Only the first matching branch runs. The movement, cart and magic branches also need their
	/// saved flag to differ from 1, so a finished one falls through. The fight, level 3 and
	/// super-move branches run on every enable.
	/// </summary>
	void OnEnable(){
			if (Constants.Selected_Level == Constants.movementTutorialLevel && PreferenceManager.getMovementtutorial() != 1) {

				firingJoystick.SetActive(false);
				camFollow.enabled = false;
				StartCoroutine (Wait_Blinker ());
  				 // Must happen before endTutorial, which calls InteriorOn on this reference after
  				 // InteriorOff here.
  				 interiorOnOff = GameObject.Find ("InteriorOnOff").GetComponent<InteriorOnOff> ();
				 interiorOnOff.InteriorOff();

			} else if (Constants.Selected_Level == Constants.fightTutorialLevel) {

			// Runs DisableButtons after 1 s; waitForEnemy1 and waitForEnemy2 later re-show the
			// punch and kick buttons at their own prompts.
			Invoke("DisableButtons",1f);
			TutorialMsg.SetActive(false);
			StartCoroutine(waitForEnemy1());
		}
		else if(Constants.Selected_Level == 3){
			TutorialMsg.SetActive(true);

			// Resets the shared stage counter so this level's stages start again from 0.
			Constants.tutorialIncremental=0;
		}
		else if (Constants.Selected_Level == Constants.laserTutorial && PreferenceManager.getcarttutorial() != 1) {
		
				Constants.tutorialIncremental = 0;

			}else if(Constants.Selected_Level == Constants.superMoveTutorial){
			Constants.tutorialIncremental = 0;
			}else if(Constants.Selected_Level == Constants.magicTutorial && PreferenceManager.getMagicMovetutorial() != 1) {
				StartCoroutine (wait4MagicStaff ());
			} else {
		
		}
		
	}

	void Update() {
		
	}

	/// <summary>
	/// For about one second of summed Time.deltaTime, keeps EnemyPointer 100 units left of
	/// LastEnemy at its local y; the pointer stays active afterwards.
	/// </summary>
	IEnumerator FirmhandOnEnemy(){
		EnemyPointer.SetActive(true);
		float elapsed = 0f;
		while(elapsed < 1f){
			EnemyPointer.transform.localPosition = new Vector3(LastEnemy.transform.localPosition.x - 100f,LastEnemy.transform.localPosition.y,EnemyPointer.transform.localPosition.z);
			elapsed+=Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Public attack prompt: logs Step3, wobbles the hint with a looping 5 degree z rotation, swaps
	/// the joystick hint for the attack button and locks the joystick.
	/// </summary>
	public void EnemyKillTutorial1(){
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step3");
		AttackTutorial.SetActive(true);
		LeanTween.rotateZ(AttackTutorial,5f,1f).setLoopClamp().setUseEstimatedTime(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap on attack button to kill \n the guard.";
		JoystickTutorial.SetActive(false);
		Joystick.GetComponent<CNJoystick>().Disable();
		AttackButton.SetActive(true);
	}

	/// <summary>
	/// Cart form of the joystick prompt, without the black overlay; it continues in moveRight_cart,
	/// which waits for stage 2.
	/// </summary>
	void joyStickTutorialForCart(){
		JoystickTutorial.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Use JoyStick to move forward.";
		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		Joystick.GetComponent<CNJoystick>().Enable();
		StartCoroutine(moveRight_cart());
	}

	/// <summary>
	/// Sets the overlay flag, shows overlay, hint and text, bounces the hint to local y -100 every
	/// second, unlocks the joystick, then waits in moveRight for stage 1.
	/// </summary>
	void JoyStickTutorial(){
		Constants.isBlackScreenTutorial1 = true;
		blackScreen.SetActive(true);
		JoystickTutorial.SetActive(true);
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Use JoyStick to move forward.";
		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		Joystick.GetComponent<CNJoystick>().Enable();
		StartCoroutine(moveRight());
	}

	/// <summary>
	/// The body runs once. localRotation.y is a quaternion component, not degrees, so 0.45 is about
	/// 53 degrees of pure yaw (2 × asin 0.45). Above that it hides the hint and stops camera
	/// following first; either way endTutorial starts.
	/// </summary>
	public IEnumerator SecondRotation(){
		while(true){
			Mathf.Clamp(Camera.transform.localRotation.y,0.35f,0.47f);
			if(Camera.transform.localRotation.y >0.45f){
				CameraMovementTutorial.SetActive(false);
				camFollow.enabled = false;
				StartCoroutine(endTutorial());
				break;
			}
			StartCoroutine(endTutorial());
			yield break;
		}
	}

	/// <summary>
	/// Checks each frame until the absolute quaternion y passes 0.5, about 60 degrees of yaw either
	/// way, then hides the hint, unlocks the joystick and hides the message.
	/// </summary>
	public IEnumerator RotationTut(){
		while(true){
			if(Mathf.Abs(Camera.transform.localRotation.y) > 0.5f){
				CameraMovementTutorial.SetActive(false);
				Joystick.GetComponent<CNJoystick>().Enable();
				TutorialMsg.gameObject.SetActive(false);
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// At stage 2 finds the object tagged PlayerGolfCart and freezes its rotation and all three
	/// position axes, so physics can no longer move or turn it, then hides hint and message.
	/// </summary>
	IEnumerator moveRight_cart(){
		
		while(Constants.tutorialIncremental < 2){
			yield return new WaitForEndOfFrame();
		}
		GameObject.FindGameObjectWithTag("PlayerGolfCart").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		JoystickTutorial.SetActive(false);
		TutorialMsg.SetActive(false);

	}

	/// <summary>
	/// At stage 1 logs Step2, hides the forward hint and starts moveLeft.
	/// </summary>
	IEnumerator moveRight(){
		while(Constants.tutorialIncremental < 1){
			yield return new WaitForEndOfFrame();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step2");
		
		JoystickTutorial.SetActive(false);
		StartCoroutine(moveLeft());
	}

	/// <summary>
	/// After 1 s shows the right-move hint, overlay and text, loops the hint to local x -270, and
	/// at stage 2 logs Step3 and starts SecondRotation.
	/// </summary>
	IEnumerator moveLeft(){
		yield return new WaitForSeconds(1f);
		JoystickTutorial_right.SetActive (true);
		Constants.isBlackScreenTutorial1 = true;
		blackScreen.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Move JoyStick right to move right side.";
		LeanTween.moveLocalX(JoystickTutorial_right,-270f,1f).setLoopClamp().setUseEstimatedTime(true);
		while (Constants.tutorialIncremental < 2) {
			yield return new WaitForEndOfFrame ();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step3");
		JoystickTutorial_right.SetActive (false);
		StartCoroutine (SecondRotation ());
	}

	/// <summary>
	/// Left-move prompt looping the hint to local x -300; at stage 2 logs Step4, hides hint and
	/// message and runs swipe.
	/// </summary>
	IEnumerator rotation(){
		yield return new WaitForSeconds(1f);
		JoystickTutorial_left.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Move JoyStick left to move left side.";
		LeanTween.moveLocalX(JoystickTutorial_left,-300f,1f).setLoopClamp().setUseEstimatedTime(true);
		while(Constants.tutorialIncremental<2){
			yield return new WaitForEndOfFrame();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step4");
		JoystickTutorial_left.SetActive(false);
		TutorialMsg.SetActive(false);
		StartCoroutine(swipe());
	}

	/// <summary>
	/// After a zero-length wait hides the joystick object, shows overlay and swipe text, logs Step3
	/// and hands over to rotationMovement.
	/// </summary>
	IEnumerator swipe(){
		yield return new WaitForSeconds(0f);
		Joystick.SetActive(false);
		Constants.isBlackScreenTutorial1 = true;
		blackScreen.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Swipe your finger to rotate the camera.";
		LeanTween.moveLocalY(JoystickTutorial_left,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Step3");
		JoystickTutorial_left.SetActive(false);

		rotationMovement();
	}

	/// <summary>
	/// Shows the jump button with a wobbling hint and message; JumpTutorialEnd hides message and
	/// hint but leaves the button shown.
	/// </summary>
	public void JumpTutorial(){
		LeanTween.rotateZ(JumpTut,5f,1f).setLoopClamp().setUseEstimatedTime(true);
		JumpButton.SetActive(true);
		TutorialMsg.gameObject.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap on Jump Button \n to Jump.";
		JumpTut.SetActive(true);
	}
	public void JumpTutorialEnd(){
		TutorialMsg.gameObject.SetActive(false);
		JumpTut.SetActive(false);
	}

	/// <summary>
	/// Start of the fight chain over stages 1 to 5: resets the counter, refreshes the HUD, waits 2
	/// s, then bounces the joystick hint until stage 1.
	/// </summary>
	IEnumerator waitForEnemy1(){
		Constants.tutorialIncremental=0;
		Hud.hudItems.SetActive(false);
		Hud.hudItems.SetActive(true);
		yield return new WaitForSeconds (2f);

		KickFightHand.SetActive(false);
		HandFightHand.SetActive(false);
		JoystickTutorial.SetActive(true);

		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		while(Constants.tutorialIncremental<1){
			yield return new WaitForEndOfFrame();
		}
		// Cancels the looping tween on the hint before hiding it; waitForEnemy2 starts a new one.
		LeanTween.cancel(JoystickTutorial);
		JoystickTutorial.SetActive(false);
		blackScreen.SetActive(true);
		HandFightButton.SetActive(true);
		HandFightHand.SetActive(true);
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap on punch button to attack.";

		StartCoroutine(p2hitEnemy1());
	}

	/// <summary>
	/// At stage 2 blanks the message, switches Controller3DExample off for 2.5 s, then back on with
	/// JamJoystick false, hides punch controls and starts waitForEnemy2.
	/// </summary>
	IEnumerator p2hitEnemy1(){
		yield return new WaitForSeconds(.1f);
		while(Constants.tutorialIncremental<2){
			yield return new WaitForEndOfFrame();
		}
		TutorialMsg.SetActive(false);
		TutorialMsg.GetComponent<TextMesh>().text=" ";
		Player.GetComponent<Controller3DExample>().enabled = false;
		yield return new WaitForSeconds (2.5f);
		Player.GetComponent<Controller3DExample>().enabled = true;
		Player.GetComponent<Controller3DExample>().JamJoystick = false;
		HandFightButton.SetActive(false);
		HandFightHand.SetActive(false);
		StartCoroutine(waitForEnemy2());

	}
	/// <summary>
	/// Bounces the joystick hint with the message shown until Constants.gotGift, then continues
	/// into waitForEnemy2.
	/// </summary>
	IEnumerator giftTutorial(){
		yield return new WaitForSeconds(1f);
		JoystickTutorial.SetActive(true);
		LeanTween.cancel(JoystickTutorial);
		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		TutorialMsg.SetActive(true);
		while(!Constants.gotGift){
			yield return new WaitForEndOfFrame();
		}
		TutorialMsg.SetActive(false);
		JoystickTutorial.SetActive(false);
		StartCoroutine(waitForEnemy2());
	}

	/// <summary>
	/// After 1 s hides hint and message, sets JamJoystick true, calls
	/// level2Cinematics.ActiveGameObjects and goes on to move4Checkpoint.
	/// </summary>
	IEnumerator GetHitGun(){
		yield return new WaitForSeconds(1f);
		JoystickTutorial.SetActive(true);
		LeanTween.cancel(JoystickTutorial);
		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		TutorialMsg.SetActive(false);
		JoystickTutorial.SetActive(false);
		Player.GetComponent<Controller3DExample>().JamJoystick = true;
		level2Cinematics.ActiveGameObjects ();
		StartCoroutine(move4Checkpoint());
	}

	/// <summary>
	/// Bounces the hint until stage 3, then shows the overlay, kick button and hand before
	/// p2hitEnemy2.
	/// </summary>
	IEnumerator waitForEnemy2(){

		yield return new WaitForSeconds(.1f);
		LeanTween.cancel(JoystickTutorial);
		JoystickTutorial.SetActive(true);
		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		while(Constants.tutorialIncremental<3){
			yield return new WaitForEndOfFrame();
		}
		LeanTween.cancel(JoystickTutorial);
		JoystickTutorial.SetActive(false);
		blackScreen.SetActive(true);
		KickFightButton.SetActive(true);
		KickFightHand.SetActive(true);

		StartCoroutine(p2hitEnemy2());
	}

	/// <summary>
	/// Kick prompt; at stage 4 blanks the text, sets JamJoystick false, hides kick controls and
	/// starts GetHitGun.
	/// </summary>
	IEnumerator p2hitEnemy2(){
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap on kick button to attack.";
		while(Constants.tutorialIncremental<4){
			yield return new WaitForEndOfFrame();
		}
		TutorialMsg.SetActive(false);
		TutorialMsg.GetComponent<TextMesh>().text=" ";
		Player.GetComponent<Controller3DExample>().JamJoystick = false;

		KickFightButton.SetActive(false);
		KickFightHand.SetActive(false);
		StartCoroutine(GetHitGun());
	}

	/// <summary>
	/// At stage 5 saves the fight flag; the bouncing hint is left shown.
	/// </summary>
	IEnumerator move4Checkpoint(){
		yield return new WaitForSeconds(.1f);
		JoystickTutorial.SetActive(true);
		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		while(Constants.tutorialIncremental < 5){
			yield return new WaitForEndOfFrame();
		}
		PreferenceManager.setfighttutorial();
	}

	/// <summary>
	/// Fire chain on Constants.fireExtinguisherTutorial and Constants.isFire: shows the collider
	/// and message, waits one frame, then starts FirstFire.
	/// </summary>
	IEnumerator FireExtinguisherTutorial(){
		fireTutorialCollider.SetActive (true);
		TutorialMsg.SetActive (true);
		TutorialMsg.GetComponent<TextMesh>().text="Grinches has set Factory on Fire.\n Get Fire Extinguisher.";
		yield return new WaitForEndOfFrame ();
		StartCoroutine (FirstFire ());
	}

	/// <summary>
	/// At fire stage 1 disables player control and the joystick, zeroes the Animator float
	/// Translate, and shows overlay, text and hand.
	/// </summary>
	IEnumerator FirstFire(){
		while(Constants.fireExtinguisherTutorial < 1){
			yield return new WaitForEndOfFrame();
		}
		Player.GetComponent<Controller3DExample>().enabled = false;
		Joystick.SetActive(false);
		Player.GetComponent<Animator>().SetFloat("Translate",0f);
		blackScreen.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap Fire Extinguisher Button";
		FireExtinguisherHand.SetActive(true);
		yield return new WaitForEndOfFrame ();
		StartCoroutine (FireTutorialEnds ());
	}

	/// <summary>
	/// Once isFire is true restores control and joystick, hides overlay and hand, blanks the text
	/// and waits for fire stage 2.
	/// </summary>
	IEnumerator FireTutorialEnds(){
		while (Constants.isFire == false) {
			yield return new WaitForEndOfFrame ();
		}
		Player.GetComponent<Controller3DExample>().enabled = true;
		Joystick.SetActive(true);
		blackScreen.SetActive (false);
		TutorialMsg.GetComponent<TextMesh> ().text = " ";
		FireExtinguisherHand.SetActive(false);
		StartCoroutine (FireExtinguisherTutorialCheckPoint ());
	}

	/// <summary>
	/// At fire stage 2 hides the collider and saves the fire flag.
	/// </summary>
	IEnumerator FireExtinguisherTutorialCheckPoint(){
		while(Constants.fireExtinguisherTutorial < 2){
			yield return new WaitForEndOfFrame();
		}
		fireTutorialCollider.SetActive (false);
		PreferenceManager.SetFireExtinguisherTutorial ();
	}

	/// <summary>
	/// Door chain over stages 1 to 4: stage 1 shows the key arrows, stage 2 the door arrows, stage
	/// 3 zeroes Translate and stage 4 ends it.
	/// </summary>
	IEnumerator wait4door(){
			Constants.tutorialIncremental=0;
			Hud.hudItems.SetActive(false);
			Hud.hudItems.SetActive(true);
			TutorialMsg.SetActive(false);
			yield return new WaitForSeconds (.1f);
			while (Constants.tutorialIncremental < 1) {
				yield return new WaitForEndOfFrame ();
			}
			TutorialMsg.SetActive(true);
			TutorialMsg.GetComponent<TextMesh> ().text = "Door is locked. Follow green arrows to key.";
			KeyArrows.SetActive(true);
			StartCoroutine (go2wrdKey ());
	}

	IEnumerator go2wrdKey(){
		yield return new WaitForSeconds (.1f);
		while (Constants.tutorialIncremental < 2) {
				yield return new WaitForEndOfFrame ();
		}
		KeyArrows.SetActive(false);
		TutorialMsg.GetComponent<TextMesh> ().text = "Now go towards door \nand use the key to open door.";
		DoorArrows.SetActive(true);
		StartCoroutine (openDoor ());
	}

	IEnumerator openDoor(){
		yield return new WaitForSeconds (.1f);
		while (Constants.tutorialIncremental < 3) {
				yield return new WaitForEndOfFrame ();
		}
		Player.GetComponent<Animator>().SetFloat("Translate",0f);
		StartCoroutine (moveForward ());
	}

	/// <summary>
	/// Shows overlay, hand and Use Key text; at stage 4 hides the hand and re-enables
	/// Controller3DExample and the joystick, leaving the overlay active.
	/// </summary>
	IEnumerator moveForward(){
		blackScreen.SetActive (true);
		useKeyHand.SetActive(true);
		TutorialMsg.SetActive (true);
		TutorialMsg.GetComponent<TextMesh> ().text = "Use Key";
		yield return new WaitForSeconds (.1f);
		while (Constants.tutorialIncremental < 4) {
				yield return new WaitForEndOfFrame ();
		}
		useKeyHand.SetActive(false);
		Player.GetComponent<Controller3DExample>().enabled = true;
		Joystick.SetActive (true);
	}

	/// <summary>
	/// Resets the counter after 0.1 s and polls every 0.1 s until stage 1, then restores the
	/// joystick and hides the hand; the button stays shown.
	/// </summary>
	IEnumerator superMoveTutorial(){
			yield return new WaitForSeconds (.1f);
			Joystick.SetActive (false);
			SuperMoveButton.SetActive(true);
			SuperMoveHand.SetActive (true);
			Constants.tutorialIncremental = 0;
			while (Constants.tutorialIncremental < 1) {
				yield return new WaitForSeconds (.1f);
			}
			Joystick.SetActive (true);
			SuperMoveHand.SetActive(false);
	}

	/// <summary>
	/// Each frame re-shows the message and reads Constants.playerAvoidLaser: 2 shows the hint with
	/// the off text, 3 hides it with the on text, any other value keeps the last state. Stage 2
	/// saves the cart flag.
	/// </summary>
	IEnumerator PlayerAvoidLaser(){
		Controller3DExample controller = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER).GetComponent<Controller3DExample>();
		LeanTween.moveLocalY(JoystickTutorial,-100f,1f).setLoopClamp().setUseEstimatedTime(true);
		while(Constants.tutorialIncremental<2){
			TutorialMsg.SetActive(true);
			yield return new WaitForEndOfFrame();
			if(Constants.playerAvoidLaser == 2){
				JoystickTutorial.SetActive(true);
				TutorialMsg.GetComponent<TextMesh>().text="Laser fence is off move forward.";
			}
			if(Constants.playerAvoidLaser == 3){
				JoystickTutorial.SetActive(false);
				TutorialMsg.GetComponent<TextMesh>().text="Laser fence is on do not move forward.";
			}
		}
		TutorialMsg.SetActive(false);
		JoystickTutorial.SetActive(false);
		PreferenceManager.setcarttutorial();
	}

	/// <summary>
	/// Magic-staff chain on Constants.magicMoveCount: resets it to 0, waits 2.5 s before the first
	/// message, then waits for count 1.
	/// </summary>
	IEnumerator wait4MagicStaff(){
				TutorialMsg.SetActive (false);
				magicStaffButton.SetActive (false);
				Constants.magicMoveCount = 0;
				yield return new WaitForSeconds (.5f);
				magicStaffButton.SetActive (false);

			yield return new WaitForSeconds(2f);
			TutorialMsg.SetActive (true);
			TutorialMsg.GetComponent<TextMesh> ().text = "Get magical staff to freeze enemies.";
		while (Constants.magicMoveCount < 1) {
			yield return new WaitForEndOfFrame ();
		}

		// Two seconds after count 1 jams the player's joystick and shows overlay, staff button,
		// hand and text until count 2.
		yield return new WaitForSeconds(2f);
					GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER).GetComponent<Controller3DExample>().JamJoystick = true;
					blackScreen.SetActive(true);
					magicStaffButton.SetActive (true);
					magicStaffButtonHand.SetActive (true);
					TutorialMsg.SetActive (true);
					TutorialMsg.GetComponent<TextMesh> ().text = "Tap button to freeze all enemies.";

		while (Constants.magicMoveCount < 2) {
			yield return new WaitForEndOfFrame ();
		}

		// At count 2 unjams the joystick, hides overlay, hand and colliders, saves the magic flag
		// and keeps the warning up for 5 s.
		TutorialMsg.GetComponent<TextMesh> ().text = "Enemies can unfreeze any time. So hurry up!!";
		blackScreen.SetActive (false);
		magicStaffButtonHand.SetActive (false);
		GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER).GetComponent<Controller3DExample>().JamJoystick = false;
		magicStaffColliders.SetActive (false);
		PreferenceManager.setMagicTutorial ();
		yield return new WaitForSeconds (5f);
		TutorialMsg.SetActive (false);
	}

}
