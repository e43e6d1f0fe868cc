/*
 * Drives a player character in a Unity scene from two on-screen joysticks and a set of action
 * buttons. Each frame, Update reads the movement and firing sticks and applies a 0.2 dead zone. It
 * turns the player through CommonMovementMethod, FaceDirection and RotateCoroutine, and sets
 * Animator parameters for walking, firing and speed. All of this is skipped while isAttacking or
 * isDead is true. Button handlers set isAttacking and Animator triggers for attacks, the super
 * move, pull/push, climbing, extinguisher, hose and door unlocking, and their end steps run later
 * through Invoke or coroutines. Flags on Constants such as playerHasGun, is_playerFiring,
 * PullButtonPressed and PushButtonPressed carry this state to other scripts.
 */
using System;
using System.Collections;
using UnityEngine;


public class Controller3DExample : MonoBehaviour 
{
		
    public bool ifSneakMode=false;

    public AudioClip victorySound;
    public AudioClip victorySOund2;

    /// <summary>
    /// Counts taps in OnStabAtackStart, including taps made while attacks are disabled, and returns
    /// to 0 whenever the stab attack goes ahead.
    /// </summary>
    private int no_of_taps=0;
  
    public TrySelection tray;

    private AudioSource pull_sink;
    private AudioSource unloack_door_sound;

	public AudioSource footsteps;
 
    public Vector3 gravity = Vector3.zero;

	/// <summary>
	/// Radius in world units used by DelayFreeze: only enemies strictly closer than this are
	/// frozen, so with 20 an enemy at 19.9 freezes and one at 20.0 does not.
	/// </summary>
	public float freezeDistance = 20.0f;
	
	/// <summary>
	/// MovementJoystick feeds the walk animation and, when not firing, the facing direction;
	/// firingJoystick feeds firing and, while firing, the facing direction instead.
	/// </summary>
	public CNAbstractController MovementJoystick; 
	public CNAbstractController firingJoystick; 

    public GameObject HandAnim;

    public GameObject SuperMoveButton;
    public GameObject KickButton;
    public GameObject PunchButton;

    public CNJoystick playerjoystick;
	
    private CharacterController                 _characterController;
    /// <summary>
    /// Filled in Start; CommonMovementMethod turns stick input relative to this camera, so
    /// Camera.main must exist.
    /// </summary>
    private Transform                           _mainCameraTransform;
    private Transform                           _transformCache;
    private Transform                           _playerTransform;
	
	public Animator playerAnim;	
	
	public Transform characterControllerCenterSource;
	
	public Vector3 centerFixOffset;
	
	public bool isDead=false;
    public Transform ClimbDownPoint;
	/// <summary>
	/// Set by clearFireWithExtinguisher and cleared by stopFireWithExtinguisher; stopFire runs 0.5
	/// s later and only shuts the extinguisher if this is still false, so spraying again inside
	/// that window keeps it on.
	/// </summary>
	bool fireExtinguisher_lock=false;

    public bool is_sink_in_hand=false;
    public GameObject sinktohide;
	
    public GameObject DoorToUnlock;
    public GameObject ComboButton;

    public WeaponCollisionCheck[] weapons;
	int AttackID = 1;
	
	public tk2dUIProgressBar SuperMoveBar;
	public tk2dUIProgressBar fireExtBar;
	public tk2dClippedSprite clip;
	
	public float movementSpeed = 5.0f;
	/// <summary>
	/// Walking (State 1) needs the movement vector's magnitude to be strictly above this value.
	/// </summary>
	public float runThreshold = 1.0f;
	
	/// <summary>
	/// Passed as the t of Quaternion.Lerp, which clamps t to 0..1, so the default 2 reaches the
	/// target rotation in one frame; 0.5 would close half the remaining turn each frame.
	/// </summary>
	public float ROTATE_SPEED = 2;
	
	public Follow CameraFollowObject;
	public AttackAnimationEventReciever eventReceiver;
	/// <summary>
	/// Loop condition of decreaseExtinguisherCapacity; clearing it ends the drain after its current
	/// one-second wait.
	/// </summary>
	private bool fireExtDecreasing = false;

    public GameObject gun;
    public AudioSource firingSound;
    public bool playerHasGun;
    /// <summary>
    /// True while the firing stick is outside the dead zone; RotateCoroutine then adds
    /// Rotation_offset degrees to the target yaw.
    /// </summary>
    bool is_firing = false;

    public float Rotation_offset;
    public FireController fireController;
    public BoxCollider temp;
    public AudioSource superMoveSound;	
	
	public GameObject magicParticle;
	public Transform magicParticlePos;
    public AudioSource freezeOund;

    float x_axis;
    float y_axis;
    float x_prev;
    float y_prev;	
	int interval=0;
	public bool isAttacking = false;	

	/// <summary>
	/// While true, Update zeroes the movement stick so the player cannot walk; StopPlayerAnim and
	/// WinAnim set it and ReLivePlayerAnim clears it.
	/// </summary>
	public bool JamJoystick = false;


	void Awake()
	{
        int equippedTank = PreferenceManager.getItemEquipped() - 1;

        if (Constants.retryWithPromoTank && Constants.discountedWeaponInfo != null)
        {
            equippedTank = Constants.discountedWeaponInfo.id - 1; 
        }
		// Binds the first weapon to the animation event receiver, so weapons must hold at least
		// one element or this throws.
		GetComponent<AttackAnimationEventReciever>().weapon = weapons[0];
	}

    /// <summary>
    /// weaponIndex indexes weapons directly and must be within its bounds.
    /// </summary>
    public void UpdateWeapon(int weaponIndex)
    {
        // The previously bound weapon is not deactivated here; only the new one is bound, marked
        // as the player's and activated.
        GetComponent<AttackAnimationEventReciever>().weapon = weapons[weaponIndex];
        GetComponent<AttackAnimationEventReciever>().weapon.SetIsPlayer(true);
        weapons[weaponIndex].gameObject.SetActive(true);
    }
	
	
	// Use this for initialization
	void Start () 
    {
        // Levels 9 through 18 inclusive show the firing joystick and gun, so level 18 has them and
        // level 19 does not.
        if (Constants.Selected_Level >= 9 && Constants.Selected_Level <= 18)
        {
            firingJoystick.gameObject.SetActive(true);
            gun.SetActive(true);
        }



		// Needs an active object tagged PullPushSound; when none exists the lookup yields null and
		// this line throws.
		pull_sink = GameObject.FindGameObjectWithTag("PullPushSound").GetComponent<AudioSource>();

		
		
		_characterController = GetComponent<CharacterController>();
		_mainCameraTransform = Camera.main.GetComponent<Transform>();
		_transformCache = GetComponent<Transform>();
		_playerTransform = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // While an attack animation runs or the player is dead, no input is read, so facing, walk
        // state and firing stay as they were.
        if (isAttacking || isDead)
        {
            return;
        }


            float horizontal = MovementJoystick.GetAxis("Horizontal");
            float vertical = MovementJoystick.GetAxis("Vertical");

            float horizontalR = firingJoystick.GetAxis("Horizontal");
            float verticalR = firingJoystick.GetAxis("Vertical");

            // Only an exact zero on both firing axes mutes the sound and turns IK off; small
            // nonzero readings are handled by the dead zone below.
            if (horizontalR == 0 && verticalR == 0)
            {
                firingSound.mute = true;
                IKControl.ikActive = false;
                
            }
            // Camera following is switched on every frame and switched off again in the idle
            // branch below, so it stays enabled only while walking.
            CameraFollowObject.State = Follow.ObjecState.ENABLED;

            if (JamJoystick)
            {
                 horizontal = 0;
                 vertical = 0;
            }
            
            // A reading is inside the dead zone only when both axes are below 0.2 in absolute
            // value, so (0.1, 0.3) still counts as firing.
            if (Mathf.Abs(horizontalR) < 0.2f && Mathf.Abs(verticalR) < 0.2f)
            {
                horizontalR = 0;
                verticalR = 0;
                is_firing = false;
                Constants.playerHasGun = false;
                Constants.is_playerFiring = false;
                playerAnim.SetBool("fire", false);
                Constants.isGunStraight = false;
                fireController.gunLine.enabled = false;
            }
			    else
			    {
                // Firing: IK and the firing sound are switched on, the fire animation is set once,
                // and Delay and fireBullets are called on every frame the stick is held.
                if(!IKControl.ikActive)
                    IKControl.ikActive=true;
				    firingSound.mute = false;
				    if (!playerAnim.GetBool("fire"))
				    {
					    playerAnim.SetBool("fire", true);
				    }
				    Constants.is_playerFiring = true;
				    fireController.Delay();
				    fireController.fireBullets();
				    Constants.playerHasGun = true;
				    is_firing = true;
			    }
	
			    // The same per-axis 0.2 dead zone is applied to the movement stick before it is
			    // used.
			    if (Mathf.Abs(horizontal) < 0.2f && Mathf.Abs(vertical) < 0.2f)
			    {
				    horizontal = 0;
				    vertical = 0;
			    }
			    else
			    {
				    x_prev = horizontal;
				    y_prev = y_prev;
			    }
				
				
    		
			    Vector3 downMove;
			    Vector3 upMove;
    		
			    downMove = new Vector3(horizontalR, 0, verticalR);
			    upMove = new Vector3(horizontal, 0, vertical);
    		
			    // Constants.playerHasGun was set in the firing block just above, so while firing
			    // the player faces the firing stick and otherwise the movement stick.
			    if (!Constants.playerHasGun)
			    {
				    CommonMovementMethod(upMove);
			    }
			    else
			    {
				    CommonMovementMethod(downMove);
			    }
    		
    			
			    if (Constants.isBlackScreenTutorial1)
			    {
				    // Only when both movement axes are nonzero after the dead zone, so a purely
				    // sideways push of (0.8, 0) leaves the tutorial black screen up.
				    if (horizontal != 0 && vertical != 0)
				    {
					    GameObject.Find("Tutorial").GetComponent<tutorialScripts>().blackScreen.SetActive(false);
					    Constants.isBlackScreenTutorial1 = false;
				    }
			    }
    			
			    // Walk state always follows the movement stick, even when facing follows the
			    // firing stick; with runThreshold 1.0, (0.8, 0.7) has magnitude about 1.06 and
			    // walks, while (0.6, 0.6) at about 0.85 stays idle.
			    if(upMove.magnitude>runThreshold)
			    {
				    playerAnim.SetInteger("State",1);
			    }
			    else
			    {
				    footsteps.Stop();
                    

				    playerAnim.SetInteger("State",0);
				    CameraFollowObject.State = Follow.ObjecState.DISABLED;
			    }

			    if (interval % 10 == 0)
			    {
				    float stickMagnitude = (Mathf.Abs(upMove.z)>Mathf.Abs(upMove.x))?Mathf.Abs(upMove.z):Mathf.Abs(upMove.x);
				    // Euclidean stick length, with values between 0 and 0.4 forced to 0 and the
				    // result scaled by 6: (0.3, 0.4) gives 0.5 and Translate 3.0, while (0.3, 0)
				    // gives 0.3 and Translate 0.
				    stickMagnitude = Mathf.Sqrt(upMove.z*upMove.z + upMove.x*upMove.x);
				    if (stickMagnitude > 0 && stickMagnitude < 0.4f)
				    {
					    stickMagnitude = 0;
				    }
				    playerAnim.SetFloat("Translate", stickMagnitude*6);
			    }
		     
	}
	
	public void FiringJoyStickControl()
	{
	}
	
	void MoveWithEvent(Vector3 inputMovement)
	{
		// The 2D input's y is mapped onto world z, so a stick reading (x, y) becomes (x, 0, y)
		// before the shared movement path.
		Vector3 movement = new Vector3(inputMovement.x, 0, inputMovement.y);
		CommonMovementMethod(movement);
	}
	
	/// <summary>
	/// Turns a stick direction into a flat, camera-relative unit vector and starts facing it;
	/// zeroing y keeps camera pitch from tilting the player, and a zero input stays zero after
	/// Normalize.
	/// </summary>
	void CommonMovementMethod(Vector3 movement)
	{
    	movement = _mainCameraTransform.TransformDirection(movement);
			movement.y = 0.0f;
			movement.Normalize();
			
			FaceDirection(movement);		
	}
	
    /// <summary>
    /// Update calls this every frame, so the running rotation is stopped by name before a new one
    /// starts and at most one RotateCoroutine runs at a time.
    /// </summary>
    public void FaceDirection(Vector3 direction)
    {
		StopCoroutine("RotateCoroutine");
        StartCoroutine("RotateCoroutine", direction);
    }
	
    IEnumerator RotateCoroutine(Vector3 direction)
    {
        // A zero direction, such as a released stick, leaves the current facing unchanged.
        if (direction == Vector3.zero)
        {
            yield break;
        }
		Quaternion lookRotation = Quaternion.LookRotation(direction);
		// The firing offset is added to the look rotation afresh each frame, and the loop ends
		// when the player faces that target.
		Quaternion target;
		// The loop ends when the squared distance between the target's and the player's forward
		// unit vectors is at most 0.2, which is a remaining angle of about 26 degrees.
		do
		{
			target = lookRotation;
			if (is_firing)
			{
				target.eulerAngles = new Vector3(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y + Rotation_offset, lookRotation.eulerAngles.z);
			}
			else
			{
				lookRotation.eulerAngles = new Vector3(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y, lookRotation.eulerAngles.z);
			}
			_playerTransform.rotation = Quaternion.Lerp(_playerTransform.rotation, target, ROTATE_SPEED);
			
			yield return null;
			
		} while ((target * Vector3.forward - _playerTransform.forward).sqrMagnitude > 0.2f);
    }
	
	/// <summary>
	/// The animation trigger starts at once, the particle appears 0.8 s later and the freeze lands
	/// 1.3 s later; both delayed steps are called by name through Invoke.
	/// </summary>
	public void FreezeEnemies()
	{
		playerAnim.SetTrigger("freezeEnemy");
		Invoke("MagicPartilce",0.8f);
		Invoke("DelayFreeze",1.3f);
	}
	
	void MagicPartilce()
	{
        freezeOund.Play();
		GameObject particle = Instantiate(magicParticle, magicParticlePos.position, Quaternion.identity) as GameObject;
		particle.transform.parent = magicParticlePos.transform;
	}
	
	void DelayFreeze()
	{
		// Counts every use of the freeze move, whether or not any enemy is in range.
		Constants.magicMoveCount++;
		
		GameObject[] enemyList = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);

        for (int i = 0; i < enemyList.Length; i++)
        {
            if (Vector3.Distance(enemyList[i].transform.position, transform.position) < freezeDistance)
            {
                // Each enemy found under the tag must carry an AIController or this call throws.
                enemyList[i].GetComponent<AIController>().freeze();
            }
        }
	}	
	
	/// <summary>
	/// Switches to the magic hand, plays attack type 3 and blocks the Combo, Punch and SuperMove
	/// button colliders and the joystick. EnableButtons ends the attack and restores Combo, Punch
	/// and the joystick after 1 s. The SuperMove collider comes back only when EnableSuperMove
	/// finishes, about 10 s later.
	/// </summary>
	public void  OnSuperMoveStart(){

        int weaponHandId = (int)WeaponTypes.Magic;
       gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(weaponHandId);
        gameObject.GetComponent<AttackAnimationEventReciever>().weapon = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[weaponHandId].GetComponent<WeaponCollisionCheck>();

         

        // Needs an object named Tutorial with tutorialScripts in the scene.
        GameObject.Find("Tutorial").GetComponent<tutorialScripts>().blackScreen.SetActive(false);
        isAttacking = true;
		UpdateAttackStateMachine();
		playerAnim.SetInteger("AttackType",3);

        Invoke("EnableButtons", 1f);

        if (ComboButton.activeSelf)
        {
            ComboButton.GetComponentInChildren<BoxCollider>().enabled = false;
        }
        if (PunchButton.activeSelf)
        {
            PunchButton.GetComponentInChildren<BoxCollider>().enabled = false;
        }
        SuperMoveButton.GetComponentInChildren<BoxCollider>().enabled = false;

		
		StartCoroutine(EnableSuperMove());

        playerjoystick.enabled = false;


        HandAnim.SetActive(false);
		superMoveSound.Play();

	}

    public void EnableButtons()
    {
        // Ends the attack state first, so Update resumes reading input before the buttons are
        // re-enabled.
        OnSuperMoveEnd();
        if (ComboButton.activeSelf)
        {
            ComboButton.GetComponentInChildren<BoxCollider>().enabled = true;
        }
        if (PunchButton.activeSelf)
        {
            PunchButton.GetComponentInChildren<BoxCollider>().enabled = true;
        }
        if (playerjoystick.gameObject.activeSelf)
        {
            playerjoystick.enabled = true;
        }
    }

	public void  OnSuperMoveEnd(){
		// Clearing isAttacking lets Update read input again, and resetting AttackVal returns the
		// attack blend to zero.
		isAttacking = false;
		UpdateAttackStateMachine();
		playerAnim.SetFloat ("AttackVal", 0);

        playerjoystick.enabled = true;
        gameObject.GetComponent<Controller3DExample>().enabled = true;
	}

     /// <summary>
     /// Runs 1 s after OnPull and closes the pull window. If the sink is held, it is parked at the
     /// origin of the BrokenSink object with only its rotation frozen, and OnSinkPullEnd throws it
     /// 2 s later.
     /// </summary>
     public void OnSinkPullStart(){

         OnPullEnd();
        
         if (is_sink_in_hand)
         {
             sinktohide.transform.parent = GameObject.FindGameObjectWithTag("BrokenSink").transform;
             sinktohide.transform.localPosition = Vector3.zero;
             sinktohide.transform.localRotation = Quaternion.identity;
             sinktohide.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
             sinktohide.GetComponent<Rigidbody>().constraints = 
                 RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                 RigidbodyConstraints.FreezeRotationZ;
             Invoke("OnSinkPullEnd", 2);
         }
     }

     public void OnPull()
     {
         playerAnim.SetTrigger("Pull");
         // Stays true for 1 s, until OnSinkPullStart calls OnPullEnd.
         Constants.PullButtonPressed = true;
         if (is_sink_in_hand)
         {
             pull_sink.Play();
         }
         Invoke("OnSinkPullStart", 1);

     }

     public void OnPush()
     {
         playerAnim.SetTrigger("Push");

         // Stays true for 2 s, until OnPushEnd runs.
         Constants.PushButtonPressed = true;
         Invoke("OnPushEnd", 2);
     }

     public void OnPushEnd()
     {
         Constants.PushButtonPressed = false;
     }

     public void OnPullEnd()
     {
         Constants.PullButtonPressed = false;
     }

     public void OnClimb()
     {
         // The nav agent and joystick are off while the player is lifted 0.5 units over 3 s, so
         // neither moves the player during the climb.
         gameObject.GetComponent<NavMeshAgent>().enabled = false;
         playerjoystick.enabled = false;
         playerAnim.SetTrigger("Climb");
         LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y + 0.5f, 3);
         StartCoroutine(climbforward());
     }

     /// <summary>
     /// Waits for the 3 s lift, turns to ClimbDownPoint's yaw over 0.5 s, then starts a 1 s move to
     /// it and re-enables the nav agent and joystick as that move begins.
     /// </summary>
     public IEnumerator climbforward()
     {
         yield return new WaitForSeconds(3.0f);
         LeanTween.rotateY(gameObject, ClimbDownPoint.rotation.eulerAngles.y, 0.5f);
         yield return new WaitForSeconds(0.5f);
         LeanTween.move(gameObject, ClimbDownPoint.position, 1);
         gameObject.GetComponent<NavMeshAgent>().enabled = true;
         playerjoystick.enabled = true;
     }

     public void OnWrench()
     {
         playerAnim.SetTrigger("Wrench");
     }

     public void OnFile()
     {
         // The file animation plays only inside the door trigger and while file cuts remain above
         // 0.
         if (Constants.InDoorCollider)
         {
             if (Constants.FileCutRemains > 0)
             {
                 playerAnim.SetTrigger("File");
             }
         }
     }

     public void HitWithRod()
     {
         playerAnim.SetTrigger("Rod");
     }

     /// <summary>
     /// Lowers the clip's top edge by 0.05 each second, so a full 1.0 empties in about 20 s. When
     /// it reaches 0 the spray stops, the clip is refilled to 1 and the extinguisher button is
     /// hidden.
     /// </summary>
     IEnumerator decreaseExtinguisherCapacity()
     {
         fireExtDecreasing = true;

         while (fireExtDecreasing)
         {
             Vector2 topRight = clip.clipTopRight;
             topRight.y -= 0.05f;
             clip.clipTopRight = topRight;
             if (clip.clipTopRight.y <= 0f)
             {
                 stopFireWithExtinguisher();
                 topRight.y = 1f;
                 clip.clipTopRight = topRight;
                 gameObject.GetComponent<AttackAnimationEventReciever>().FireExtingusherButton.SetActive(false);
             }
             yield return new WaitForSeconds(1f);
         }
     }

     public void setFireExtinguisherCapacity()
     {
         Vector2 topRight = clip.clipTopRight;
         topRight.y = 1f;
         clip.clipTopRight = topRight;
     }

     public void clearFireWithExtinguisher()
     {
         // Started by name so a restart stops the drain still waiting from the last spray.
         StopCoroutine("decreaseExtinguisherCapacity");
         StartCoroutine("decreaseExtinguisherCapacity");

         // Switches the hand to the extinguisher, starts its animation, enables the spray collider
         // and sets the lock that stopFire checks.
         playerAnim.SetFloat("IdelEmptyHandorNot", 0);
         int weaponHandId = (int)WeaponTypes.FireExtinguisher;
         gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(weaponHandId);
         playerAnim.SetBool("clearFireWithExtinguisher", true);
         temp.enabled = true;
         fireExtinguisher_lock = true;
     }

     public void stopFireWithExtinguisher()
     {
         // Ends the drain loop and releases the lock; the actual shutdown waits 0.5 s in stopFire.
         fireExtDecreasing = false;

         fireExtinguisher_lock = false;
         Invoke("stopFire", 0.5f);
     }

     void stopFire()
     {
         // Skipped if a new spray began during the 0.5 s delay, since that sets the lock again.
         if (!fireExtinguisher_lock)
         {
             temp.enabled = false;
             eventReceiver.disable_fire_exting_E();
             playerAnim.SetBool("clearFireWithExtinguisher", false);
             eventReceiver.disable_fire_exting_E();
         }
     }

     /// <summary>
     /// Unlike the extinguisher, the hose has no capacity drain and no collider toggle here.
     /// </summary>
     public void clearFireWithHose()
     {
         playerAnim.SetFloat("IdelEmptyHandorNot", 0);
         int weaponHandId = (int)WeaponTypes.HoseSprinkler;
         gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(weaponHandId);
         playerAnim.SetBool("clearFireWithHose", true);
     }

     public void stopFireWithHose()
     {
         playerAnim.SetBool("clearFireWithHose", false);
         eventReceiver.disable_fire_hose_E();
     }

     public void OnJump()
     {
         playerAnim.SetTrigger("Jump");
     }

     public void HitWithHammer()
     {
         playerAnim.SetTrigger("Hammer");
     }

     public void OnDoorUnlocked()
     {
         // Nothing happens without a door assigned. Otherwise the file animation plays, the hammer
         // and extinguisher are hidden and the door is released 3 s later.
         if (DoorToUnlock != null)
         {
             GameObject.Find("Tutorial").GetComponent<tutorialScripts>().blackScreen.SetActive(false);
        
             StartCoroutine(DoorUnlocked(DoorToUnlock.gameObject));
             playerAnim.SetTrigger("File");
             playerAnim.SetFloat("IdelEmptyHandorNot", 0);
             eventReceiver.Hammer.SetActive(false);
             eventReceiver.FireExtingusher.SetActive(false);
         }
     }

     /// <summary>
     /// After 3 s, advances the tutorial on the key tutorial level, frees the door's rigidbody,
     /// hides the active KeyButton-tagged object (which must exist) and plays the door's own
     /// AudioSource.
     /// </summary>
     IEnumerator DoorUnlocked(GameObject DoorToUnlocK)
     {
         yield return new WaitForSeconds(3);
         if (Constants.Selected_Level == Constants.KeyTutorialLevel)
         {
             Constants.tutorialIncremental++;
         }

         DoorToUnlocK.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

         GameObject.FindGameObjectWithTag("KeyButton").SetActive(false);
         unloack_door_sound = DoorToUnlocK.GetComponent<AudioSource>();
         unloack_door_sound.Play();
         Constants.firsttimedoorunlocked = true;
     }

    public void OnSinkPullEnd()
    {
        // Turns the sink solid, detaches it and pushes it along the player's forward with force
        // 2000 under gravity; from here the player no longer holds it.
        sinktohide.GetComponent<Collider>().isTrigger = false;
        sinktohide.transform.parent = null;
        sinktohide.GetComponent<Rigidbody>().AddForce(transform.forward * 2000);
        sinktohide.GetComponent<Rigidbody>().useGravity = true; 
        is_sink_in_hand = false;
    }

	public void  OnAtackStart()
	{
        // Does nothing when no Animator is assigned; otherwise it equips the sword hand and plays
        // attack type 0.
        if (playerAnim)
        {
            playerAnim.SetFloat("IdelEmptyHandorNot", 1);
            int weaponHandId = (int)WeaponTypes.Sword;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(weaponHandId);
            isAttacking = true;
            UpdateAttackStateMachine();
            playerAnim.SetInteger("AttackType", 0);
        }

	}
		
    public void OnStabAtackStart()
    {
        no_of_taps++;

        // Attack type 5 plays only while Constants.AttackEnabled is true.
        if (Constants.AttackEnabled)
        {
            int type = 0;
            isAttacking = true;
            UpdateAttackStateMachine();

            type = 5;
            playerAnim.SetInteger("AttackType", type);
            no_of_taps = 0;

        }
  
    }

	public void  OnStrangleAtackStart()
	{
		// Runs only when KillEnemyRange reports an enemy in range; that enemy is killed with the
		// strangle kind as the animation starts.
		if((playerAnim.gameObject.GetComponentInChildren<KillEnemyRange>().EnemyInKillRange != null))
		{
			isAttacking = true;
        	UpdateAttackStateMachine();
			playerAnim.SetInteger("AttackType", 6);		
			playerAnim.gameObject.GetComponentInChildren<KillEnemyRange>().KillEnemy(KillEnemyRange.STRANGLED);
		}
	}
	
    public void  OnKickAtackStart()
	{
		isAttacking = true;
        UpdateAttackStateMachine();
		playerAnim.SetInteger("AttackType", 1);
	}

    /// <summary>
    /// Each attack end handler clears isAttacking, mirrors it to the Animator and resets AttackVal
    /// so Update resumes.
    /// </summary>
    public void  OnKickAtackEnd()
	{
		isAttacking = false;
        UpdateAttackStateMachine();
		playerAnim.SetFloat ("AttackVal", 0);
	}

	public void  OnAtackEnd()
	{
		isAttacking = false;
        UpdateAttackStateMachine();
		playerAnim.SetFloat ("AttackVal", 0);
	}
	
	public void  OnStrangleAtackEnd()
	{
		isAttacking = false;
        UpdateAttackStateMachine();
		playerAnim.SetFloat ("AttackVal", 0);
	}
	
	public void  OnDownDefenseStart()
	{
		isAttacking = true;
        UpdateAttackStateMachine();
		playerAnim.SetInteger("AttackType", 2);
	}
	
	public void  OnDownDefenseEnd()
	{
		isAttacking = false;
        UpdateAttackStateMachine();
		playerAnim.SetFloat ("AttackVal", 0);
	}
	
	public int RandomKick()
	{
		// Range with ints returns 0..99, so values 51..99 give 1 (49 of 100) and 0..50 give 4 (51
		// of 100).
		int roll = UnityEngine.Random.Range(0,100);
		return ((roll > 50)? 1:4);
	}
	
	IEnumerator EnableSuperMove()
	{
		int i = 0;
		float barValue = 1;
		// Runs 101 times, from i = 0 through 100, lowering the bar by 0.01 every 0.1 s from 1 to
		// about 0, which takes about 10 s before the button collider is restored.
		while(i<=100)
		{
			SuperMoveBar.Value = barValue;
			barValue = barValue - 0.01f;
			i++;
			yield return new WaitForSeconds(0.1f);
		}
		
		if(SuperMoveButton != null)
		{
			if(( SuperMoveButton.activeSelf) && (SuperMoveButton.GetComponentInChildren<BoxCollider>() != null))
			{
				SuperMoveButton.GetComponentInChildren<BoxCollider>().enabled = true;
			}
		}
	}

	
    /// <summary>
    /// Copies isAttacking into the Animator's Attacking bool; every change to isAttacking is
    /// followed by this call.
    /// </summary>
    private void UpdateAttackStateMachine()
    {
		Debug.Log("playerAnim.GetFloat('AttackVal'): " + playerAnim.GetFloat("AttackVal"));
        playerAnim.SetBool("Attacking", isAttacking);
    }
	
	
	/// <summary>
	/// Jams the movement stick and zeroes Translate, so the player stays still until
	/// ReLivePlayerAnim.
	/// </summary>
	public void StopPlayerAnim()
	{
        JamJoystick = true;
        playerAnim.SetFloat("Translate", 0);
	}

    public void WinAnim()
    {
        // Stops walking input, plays the victory animation and plays a sound 0.5 s later.
        JamJoystick = true;
        playerAnim.SetTrigger("playerVictory");
        Invoke("victorySoundFn", 0.5f);
    }

    void victorySoundFn()
    {
        AudioSource soundSource = gameObject.GetComponent<AudioSource>();
        // Integer Range excludes the upper bound, so this gives 0 or 1 with equal chance, choosing
        // between the two victory clips on this object's AudioSource.
        int clipChoice = UnityEngine.Random.Range(0, 2);
        if (clipChoice == 0)
        {
            soundSource.PlayOneShot(victorySound);
        }
        else
        {
            soundSource.PlayOneShot(victorySOund2);
        }


    }

    public void ReLivePlayerAnim()
    {
        // Only releases the movement stick; isDead and isAttacking are left unchanged.
        JamJoystick = false;
    }
}
