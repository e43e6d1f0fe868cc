/*
 * Reacts to the player's trigger contacts with tagged scene objects, which include pickups,
 * hazards, hint markers, locked doors, alarm lights and the escape checkpoint. OnTriggerEnter
 * checks the other object's tag and changes static Constants fields, HUD objects and enemy AI
 * settings, and it starts coroutines for timed sequences. Reaching the escape checkpoint sets
 * escapeChkPtLock and starts walkCentrePoint, which keeps the player facing a central point until
 * Constants.startWalking turns false. It then plays the win animation and runs WinCamera and
 * WinCamera_lerp, which share the isWinCam flag. Several methods are called by name through Invoke
 * or StartCoroutine, so renaming them makes those calls find nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class StickManEscape : MonoBehaviour
{

    /// <summary>
    /// When true, the escape checkpoint counts only once the session's kill count reaches
    /// Constants.totalEnemies, and the tutorial counters for that checkpoint are skipped.
    /// </summary>
    public bool KillAllthenEscape = false; 
    public TextMesh HealthPowerUp;
    public GameObject SecondCamera;
    public GameObject Level2playerJailPos;
    public GameObject Level2JailCameraPos;
    public GameObject Strangling_button;
    public GameObject BribeButton;
    public GameObject BribedEnemy;

    public SkinnedMeshRenderer PLayerMesh;
    public Material policemanmat;

    public AudioSource alarm_sound;
    public AudioSource alarm_sound2;

    public AudioClip CollectSound;
    public AudioClip alarmSound;
    public AudioClip alarmSound2;
    public AudioClip ComputerOffSound;

    public TextMesh EquipedText;
    public GameObject HolyEffect;
    public AnimateTweenUsingPositionArray EquipPanel;
    public TextMesh text;
    public HintsSerialActivation CurrentHint;
    private bool CameraTutorial;
    public HudScript hud;
    public GameObject AttackButton;
    public GameObject Bat;
    public GameObject knife;
    public GameObject BatButton;
    public GameObject KeyButton;
    public GameObject lightoffEffect;
    public Transform finalcheckpointposition;
    public GameObject FadeIn;
    public GameObject EscapeCheckPoint;
    public TextMesh finalroom;
    public GameObject CylinderIcon;
    public GameObject TimeBombIcon;
    public AnimateTweenUsingPositionArray SearchLightDetailPanel;
    public AnimateTweenUsingPositionArray PasswordPanel;
    /// <summary>
    /// When true, Start launches the polling coroutine that stops the player's animation once every
    /// enemy is killed.
    /// </summary>
    public bool level_complete_all_enemies_killed = false;
    private bool isEnemiesAlive = false;
  
    public Controller3DExample player_controller;
    public AudioSource hohoSound;
    //=============public Camera Variables=================
    public GameObject camTarget;
    public GameObject[] showEnemyLevels;
    public GameObject camReset;
    public GameObject cam;
    public GameObject msg;
    public GameObject freezeButton, magicalStaff;
    //=======================================================
    private bool firsttime = true;
    
    /// <summary>
    /// Start runs as a coroutine. The kill poll is started by its string name, so the method name
    /// must match exactly.
    /// </summary>
    IEnumerator Start()
    {
        if(level_complete_all_enemies_killed)
        {
            StartCoroutine ("level_complete_on_enemies_killed");
        }

        yield return new WaitForSeconds(0.1f);
      
    }

    /// <summary>
    /// Checks the session's kills against the total once per second instead of every frame. When
    /// the kills reach the total it stops the player's animation and ends; it does not mark the
    /// level complete itself.
    /// </summary>
    IEnumerator level_complete_on_enemies_killed()
    {
        while(true)
        {
            if(Constants.enemieskilledinSession >= Constants.totalEnemies)
            {
                GetComponent<Controller3DExample>().StopPlayerAnim();
                break;
            }

            yield return new WaitForSeconds(1.0f);
        }

    }

    /// <summary>
    /// Plays the clip as a one-shot on this object's own AudioSource, so overlapping clips do not
    /// cut each other off.
    /// </summary>
    private void playSound(AudioClip sound)
    {
        // Check there is a sound to play
        if (sound != null)
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
    }

    void Update()
    {
    }

    /// <summary>
    /// Leaving a tile clears the flag and unparents the player, so the player stops moving with
    /// that tile.
    /// </summary>
    void OnTriggerExit(Collider collision)
    {
       
        if (collision.gameObject.tag.Equals("Tile"))
        {
            Constants.StandingOnTiles = false;
            this.transform.parent = null;
        }

        if (collision.gameObject.tag.Equals("LockedDoor"))
        {
            // Clearing this ends the lerpCoroutine loop at its next frame, so the camera stops
            // turning once the player walks away from the door.
            lerpCoBool = false;
            player_controller.DoorToUnlock = null;
        }
    }
    /// <summary>
    /// OnTriggerStay runs every physics step for each overlapping collider, so its effects repeat
    /// for as long as the contact lasts.
    /// </summary>
    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag.Equals("Lava"))
        {
            // Lava hurts only while no tile is under the player. With Unity's default 0.02 s fixed
            // step, that is 50 calls a second, or 2.5 damage a second.
            if (!Constants.StandingOnTiles)
            {

                gameObject.GetComponent<HealthController>().getHitWithDamage(0.05f,0,false);
            }
        }
        if (collision.gameObject.tag.Equals("Tile"))
        {
            Constants.StandingOnTiles = true;
            // Parenting the player to the tile makes the player move with the tile; OnTriggerExit
            // undoes it.
            this.transform.parent = collision.gameObject.transform;
        }
    }

    /// <summary>
    /// Shared between lerpCoroutine, which loops while it is true, and OnTriggerExit, which clears
    /// it to stop the turn.
    /// </summary>
    bool lerpCoBool = true;
    bool lockBool = true;
    /// <summary>
    /// Turns the camera pivot's yaw toward 90 while the player stays at a locked door with the key.
    /// It ends inside 89 to 91, or when OnTriggerExit clears lerpCoBool. Each door entry sets the
    /// flag again, and so does the end of the turn.
    /// </summary>
    IEnumerator lerpCoroutine()
    {
        if (lockBool == true)
        {
            GameObject objCam = GameObject.FindGameObjectWithTag("CameraPivot");
            // Set before the loop, so a clear left over from an earlier door exit does not end
            // this turn at once.
            lerpCoBool = true;
            while (lerpCoBool == true)
            {

                Vector3 rot = objCam.transform.eulerAngles;
                // Each frame the yaw moves toward 90 by a Time.deltaTime fraction of the gap. At
                // yaw 0 and a 0.02 s frame the first step gives 1.8 degrees, and the steps shrink
                // as the gap closes.
                rot = new Vector3(rot.x, Mathf.LerpAngle(rot.y, 90, Time.deltaTime), rot.z);
                objCam.transform.eulerAngles = rot;

                if (objCam.transform.eulerAngles.y >= 89 && objCam.transform.eulerAngles.y <= 91)
                {
                    lerpCoBool = false;
                }

                yield return new WaitForEndOfFrame();
            }

            lerpCoBool = true;
        }
        
    }

    /// <summary>
    /// Shared by WinCamera and WinCamera_lerp: both loop while it is true, so the first one to
    /// reach its target clears it and can end the other loop early.
    /// </summary>
    bool isWinCam = false; 
    public IEnumerator  WinCamera()
    {
        bool turnToZero = false;
        GameObject objCam = GameObject.FindGameObjectWithTag("CameraPivot");
        Vector3 rot = objCam.transform.eulerAngles;
        // A yaw between 100 and 260 is near 180, so the camera turns toward 0; any other yaw turns
        // toward 180. For example, 200 goes to 0, and 30 goes to 180.
        if (rot.y>=100 && rot.y<=260)
        {
            turnToZero = true;
        }

        yield return new WaitForEndOfFrame();
        while (isWinCam == true)
        {
            if (turnToZero == true)
            {
                rot = objCam.transform.eulerAngles;
                // LerpAngle takes the shorter way round. From 200 it climbs toward 360, and from
                // 120 it falls toward 0.
                rot = new Vector3(rot.x, Mathf.LerpAngle(rot.y, 0, Time.deltaTime), rot.z);
                objCam.transform.eulerAngles = rot;

                // Turning down through 360 the yaw nears 0 from above 359.
                if (objCam.transform.eulerAngles.y >= 359 || objCam.transform.eulerAngles.y <= 1)
                {
                    isWinCam = false;
                }

            }
            else
            {
                rot = objCam.transform.eulerAngles;
                rot = new Vector3(rot.x, Mathf.LerpAngle(rot.y, 180, Time.deltaTime), rot.z);
                objCam.transform.eulerAngles = rot;

                if (objCam.transform.eulerAngles.y >= 179 && objCam.transform.eulerAngles.y <= 181)
                {
                    isWinCam = false;
                }
            }

            yield return new WaitForEndOfFrame();

        }

        // Set back to true at the end, so a later WinCamera or WinCamera_lerp run can loop again.
        isWinCam = true;
    }

    public IEnumerator  WinCamera_lerp()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
        Camera cam = obj.GetComponent<Camera>();
        yield return new WaitForEndOfFrame();
        while (isWinCam == true)
        {
            // The field of view eases toward 27 by a Time.deltaTime fraction per frame, for
            // example 60 becomes 59.34 at a 0.02 s frame. The loop stops below 28 because the lerp
            // only nears 27 and never quite reaches it.
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 27, Time.deltaTime);
            if(cam.fieldOfView<28)
            {
                isWinCam = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Runs the end-of-level sequence. It takes input away from the player, keeps the player facing
    /// the central point while the walk flag stays set, then starts the win animation, the camera
    /// coroutines and the HUD's level-complete state.
    /// </summary>
    IEnumerator walkCentrePoint()
    {
        Constants.startWalking = true;
        // With the controller disabled, the joystick no longer steers the player. The walking
        // animation value of 3 is set right after.
        gameObject.GetComponent<Controller3DExample>().enabled = false;
        gameObject.GetComponent<Animator>().SetFloat("Translate", 3);
        yield return new WaitForSeconds(0.5f);

        GameObject arrow = GameObject.FindGameObjectWithTag("arrow");
        if (arrow)
            arrow.SetActive(false);
        GameObject centre = GameObject.FindGameObjectWithTag(Constants.EscapeCentralPoint);
        while (Constants.startWalking == true)
        {
            // Only the yaw from LookAt is kept; pitch and roll are put back, so the player turns
            // without tilting toward a lower or higher point. The loop only re-aims once a second
            // and does not move the player itself.
            Vector3 savedRot = gameObject.transform.eulerAngles;
            gameObject.transform.LookAt(centre.transform.position);
            gameObject.transform.eulerAngles = new Vector3(savedRot.x, gameObject.transform.eulerAngles.y, savedRot.z);

            yield return new WaitForSeconds(1);
        }
        GameObject gun = GameObject.FindGameObjectWithTag("PlGun");
        if (gun)
            gun.SetActive(false);
        gameObject.GetComponent<Animator>().SetFloat("Translate", 0);
        // Invoke by name, so the delayed call depends on the method keeping this exact name.
        Invoke("missionCompleteSound",4.5f);

        gameObject.GetComponent<Controller3DExample>().WinAnim();
        isWinCam = true;
        StartCoroutine(WinCamera());
        StartCoroutine(WinCamera_lerp());
        // Cleared here, so a later ShowLevelComplete call does not repeat the walk.
        firsttime = false;
        hud.lvlComplete(true);

        yield return new WaitForSeconds(2);

    }
   

    void OnTriggerEnter(Collider collision)
    {
        // Set by the tag checks below and acted on further down, once both checkpoint modes have
        // been tested.
        bool escapingCheckpoint = false;

        if (KillAllthenEscape)
        {
            if ((collision.gameObject.tag.Equals(Constants.TANK3D_TAG_ESCAPE_CHECKPOINT)) && Constants.enemieskilledinSession >= Constants.totalEnemies)
            {
                escapingCheckpoint = true;
            }
        }
        else
        {
            if (collision.gameObject.tag.Equals(Constants.TANK3D_TAG_ESCAPE_CHECKPOINT))
            {
                // Tutorial counters go up only when the stored preference shows that tutorial has
                // not been marked as seen, which means any value other than 1.
                if (Constants.Selected_Level == Constants.fightTutorialLevel)
                {
                    if (PreferenceManager.getFighttutorial() != 1)
                    {
                        Constants.tutorialIncremental++;
                    }
                }
                if (Constants.Selected_Level == 3)
                {
                    if (PreferenceManager.GetFireExtinguisherTutorial() != 1)
                    {
                        Constants.fireExtinguisherTutorial++;
                    }
                }

                escapingCheckpoint = true;
            }
        }




        if (collision.gameObject.tag.Equals("LockedDoor"))
        {
            // In the key tutorial level, the first locked-door contact sets keyTutorialLock. The
            // Key pickup later reads that lock to equip the key and advance the tutorial.
            if (Constants.Selected_Level == Constants.KeyTutorialLevel && Constants.keyTutorialLock == false)
            {
                Constants.keyTutorialLock = true;
                Constants.tutorialIncremental++;
            }

            // The camera turns to the door only when a key is equipped, but the door is handed to
            // the controller in either case.
            if (Constants.isKeyEquipped)
            {
                StartCoroutine(lerpCoroutine());
            }
            player_controller.DoorToUnlock = collision.gameObject;
        }

        // escapeChkPtLock is never reset in this class, so the checkpoint sequence can start only
        // once for each component.
        if (escapingCheckpoint && escapeChkPtLock == false)
        {
            escapeChkPtLock = true;
            Constants.isLevelComplete = true;

            // The walk starts only if no walk is already running.
            if (Constants.startWalking == false)
            {
                StartCoroutine(walkCentrePoint());
            }

        }

        if (collision.gameObject.tag.Equals("Hint"))
        {
            
                
            if (Constants.Selected_Level == 4)
            {
                // scnarioSteps stops increasing at 2, while hintsTaken and hintNumber grow with every
                // hint.
                if (Level4Scenario.scnarioSteps < 2)
                    Level4Scenario.scnarioSteps++;
                Level4Scenario.hintsTaken++;
                ArrowGuiding.hintNumber++;
            }

            // For levels up to 8, every hint advances tutorialIncremental. The super move tutorial
            // fires when that count reaches exactly 1 after the increment, for example 0 becomes 1
            // on the first hint in that level.
            if (Constants.Selected_Level <= 8)
            {
                Constants.tutorialIncremental++;
                if (Constants.Selected_Level == Constants.superMoveTutorial && Constants.tutorialIncremental == 1)
                {
                    bool isTutorialNotSeen = false;

                    // For a super move tutorial not yet seen, the joystick is jammed and the walk
                    // animation stopped, so the player stands still. The super move colliders are
                    // also switched off while the tutorial runs.
                    if (PreferenceManager.getSuperMovetutorial() != 1)
                    {
                        isTutorialNotSeen = true;
                        gameObject.GetComponent<Controller3DExample>().JamJoystick = true;
                        gameObject.GetComponent<Animator>().SetFloat("Translate", 0);
                    }
                    GameObject.FindGameObjectWithTag("superMoveObj").GetComponent<supermoveintroduction>().pingTutorial = true;
                    GameObject.FindGameObjectWithTag("superMoveObj").GetComponent<supermoveintroduction>().isTutorial = isTutorialNotSeen;

                    if (isTutorialNotSeen)
                    {
                        GameObject.FindGameObjectWithTag("supermoveColliders").SetActive(false);
                        isTutorialNotSeen = false;
                    }
                }

            }
            if (Constants.Selected_Level == 0)
            {
                Constants.tutorial_state++;
            }
            // A hint restores 5 health only at 95 or below. At 95 the HUD gets +5; at 96 it gets
            // nothing.
            if (gameObject.GetComponent<HealthController>().health <= 95)
            {
                hud.onHealthPicked(5);

                // The popup starts only when it is not already showing, so quick repeat hints do
                // not restart its tween. HideCashText puts it back after the 1 s rise.
                if (!HealthPowerUp.gameObject.activeSelf)
                {
                    HealthPowerUp.text = "Health    +5";
                    HealthPowerUp.gameObject.SetActive(true);
                    LeanTween.moveLocalY(HealthPowerUp.gameObject, 6000f, 1.0f).setOnComplete(HideCashText);
                }

            }

            // Logged before currentHintnumber is increased further down, so the +1 names the hint
            // just taken. With the counter at 0, the event reads CheckPoint1.
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + Constants.Selected_Level + ":CheckPoint" + (CurrentHint.currentHintnumber + 1));

            finalroom.text = Constants.finalroom.ToString();
            Constants.ColorChangedVariable = true;
            playSound(CollectSound);
            string desc = Constants.ResolveTextSize(collision.gameObject.GetComponent<HintDesc>().desc, 25);
            EquipedText.text = desc;
            // The HintDesc component can still be read after the object is deactivated below,
            // because GetComponent works on inactive objects.
            collision.gameObject.GetComponent<HintDesc>().IsAcTive = false;
            collision.gameObject.SetActive(false);
            if (collision.gameObject.GetComponent<HintDesc>().ShoutIconHint == true)
            {
                // Removing every Rigidbody constraint lets physics move the main door freely.
                GameObject.FindGameObjectWithTag("maindoor1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            }
            CurrentHint.currentHintnumber++;
            if (collision.gameObject.GetComponent<HintDesc>().EnemyKillTutorial1)
            {
                // Invoked by name after a short delay, so the tutorial call runs outside this
                // trigger callback.
                Invoke("EnemyKillTutorial1", 0.01f);
                
            }
            if (collision.gameObject.GetComponent<HintDesc>().JumpHint)
            {
               
               Invoke("JumpTutorial", 0.01f);
            }
        }
        if (collision.gameObject.tag.Equals("gift"))
        {

            playSound(CollectSound);
            // Each pickup spawns the effect 0.5 units above where the item stood.
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
        }
        if (collision.gameObject.tag.Equals("Key"))
        {
            // The key finishes the key tutorial only if a locked door was touched first in that
            // level. This is the only place in this class that sets isKeyEquipped, the flag the
            // door camera turn checks.
            if (Constants.keyTutorialLock == true)
            {
                Constants.isKeyEquipped = true;
                Constants.keyTutorialLock = false;
                Constants.tutorialIncremental++;
            }
            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
            KeyButton.SetActive(true);
            // KeyEquipped is a separate flag from isKeyEquipped: a real key sets it to true, and
            // WrongKey sets it to false while still showing the key button.
            Constants.KeyEquipped = true;
        }
        if (collision.gameObject.tag.Equals("FirstAid"))
        {

            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);

        }
        if (collision.gameObject.tag.Equals("FoodItem"))
        {

            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);

        }

        if (collision.gameObject.tag.Equals("WrongKey"))
        {
            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
            KeyButton.SetActive(true);
            Constants.KeyEquipped = false;
        }

        if (collision.gameObject.tag.Equals(Constants.TANK3D_TAG_Bat_Prop))
        {
            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
            // Switches the controller to weapon 1, hides the knife and swaps the attack button for
            // the bat button.
            gameObject.GetComponent<Controller3DExample>().UpdateWeapon(1);
            knife.SetActive(false);
            BatButton.SetActive(true);
            AttackButton.SetActive(false);
        }
        
        if (collision.gameObject.tag.Equals("TelePortThing"))
        {
            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
            StartCoroutine(TeleportFunction());
        }
        if (collision.gameObject.tag.Equals("GameComplete"))
        {
            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
            // Stores 22 through setEscapeLevel and goes straight to the HUD's level-complete
            // state, without the walk sequence.
            PreferenceManager.setEscapeLevel(22);
            hud.lvlComplete(true);
        }
        if (collision.gameObject.tag.Equals("Lever"))
        {
            playSound(CollectSound);
        	UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            // The lever's collider is disabled instead of hiding the lever, so it stays visible
            // while it rotates 20 degrees on X over 1 s and cannot trigger again.
            collision.gameObject.GetComponent<Collider>().enabled = false;
            LeanTween.rotateX(collision.gameObject, 20, 1f);
          	StartCoroutine(Remove_Dragon_Fire());

        
        }
        if (collision.gameObject.tag.Equals("Gun"))
        {
            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
            // Picking up the gun switches on the escape checkpoint object, so the exit becomes
            // reachable only after this pickup.
            EscapeCheckPoint.SetActive(true);
        }
        if (collision.gameObject.tag.Equals("CCTVLight"))
        {
            // isAlarmSoundPlaying stays true for 7 seconds after playSoundForAlarm starts, so
            // repeated contacts in that time do not restart the alarm.
            if (isAlarmSoundPlaying == false)
            {
                alarm_sound2.Play();
                StartCoroutine(playSoundForAlarm());
            }

            GameObject[] gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
            if (gos != null && gos.Length > 0)
            {
                for (int i = 0; i < gos.Length; i++)
                {
                    // Every object tagged as an enemy must carry AIController and
                    // AttackAnimationEventReciever, or these lines throw. Each enemy chases with
                    // runThreshold 50 and a weapon hit damage of 5.
                    gos[i].GetComponent<AIController>().runThreshold = 50;
                    gos[i].GetComponent<AIController>().isNeedToChase = true;
                    gos[i].GetComponent<AttackAnimationEventReciever>().weapon.hitDamage = 5;
                }
            }
        }
        if (collision.gameObject.tag.Equals("LaserFence"))
        {
            // Without the card, the fence deals 110 damage and raises the alarm. With the card, it
            // turns off its blinking script, mesh and light but keeps its collider.
            if (Constants.CardEquiped == false)
            {
                gameObject.GetComponent<HealthController>().getHitWithDamage(110,0,true);
                if (alarmSound2 != null)
                    this.gameObject.GetComponent<AudioSource>().PlayOneShot(alarmSound2);
                if (isAlarmSoundPlaying == false)
                {
                    StartCoroutine(playSoundForAlarm());
                }

            }

            else
            {
                collision.gameObject.GetComponent<DoneLaserBlinking>().enabled = false;
                collision.gameObject.GetComponent<MeshRenderer>().enabled = false;
                collision.gameObject.GetComponent<Light>().enabled = false;
            }


        }

        if (collision.gameObject.tag.Equals("InfraRedLight"))
        {
            Debug.Log("Collide with  Infra red Light");

            // Infrared light deals 3 damage, but only once the HUD reports that the mission has
            // started.
            if (GetComponent<StickManEscape>().hud.missionStarted == true)
            {
                GetComponent<HealthController>().getHitWithDamage(3,0,true);
            }
        }

        if (collision.gameObject.tag.Equals("ElectricFence"))
        {
            GetComponent<HealthController>().getHitWithDamage(110,0,true);
        }
        // Unlike the CCTV light, the one-shot alarm clip plays on every contact; only the looping
        // alarm is held back by the flag.
        if (collision.gameObject.tag.Equals("SniperLight"))
        {
            if (alarmSound2 != null)
                this.gameObject.GetComponent<AudioSource>().PlayOneShot(alarmSound2);
            if (isAlarmSoundPlaying == false)
            {
                StartCoroutine(playSoundForAlarm());
            }


            GameObject[] gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
            if (gos != null && gos.Length > 0)
            {
                for (int i = 0; i < gos.Length; i++)
                {
                    gos[i].GetComponent<AIController>().runThreshold = 50;
                    gos[i].GetComponent<AIController>().isNeedToChase = true;
                    gos[i].GetComponent<AttackAnimationEventReciever>().weapon.hitDamage = 5;
                }
            }


        }
        if (collision.gameObject.tag.Equals("SearchLight"))
        {
            if (alarmSound2 != null)
                this.gameObject.GetComponent<AudioSource>().PlayOneShot(alarmSound2);
            if (isAlarmSoundPlaying == false)
            {
                StartCoroutine(playSoundForAlarm());
            }

            StartCoroutine(SearchLightFunctionality());
            EquipPanel.MoveToPostion(1);
            // Turning off the light's collider stops this search light from triggering again.
            collision.collider.enabled = false;
        }
       if (collision.gameObject.tag.Equals("ComputerRoom"))
        {
            playSound(ComputerOffSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            // The password panel is shown first, and PauseGame pauses the game one second later.
            PasswordPanel.MoveToPostion(0);
            StartCoroutine(PauseGame());
        }
        if (collision.gameObject.tag.Equals("Uniform"))
        {
            playSound(CollectSound);
            collision.gameObject.SetActive(false);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            PLayerMesh.material = policemanmat;
            // The uniform also sets CardEquiped, so laser fences are passed as if the card had
            // been picked up.
            Constants.CardEquiped = true;
            GameObject[] gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
            if (gos != null && gos.Length > 0)
            {
                for (int i = 0; i < gos.Length; i++)
                {
                    // Each enemy gets runThreshold 0 and loses its lineofsight reference, while
                    // isNeedToChase is still set to true.
                    gos[i].GetComponent<AIController>().runThreshold = 0;
                    gos[i].GetComponent<AIController>().isNeedToChase = true;
                    gos[i].GetComponent<AIController>().lineofsight = null;
                }
            }
        }
        if (collision.gameObject.tag.Equals("LaserCard"))
        {
            playSound(CollectSound);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            collision.gameObject.SetActive(false);
            Constants.CardEquiped = true;
        }
        if (collision.gameObject.tag.Equals("GasCylinder"))
        {
            playSound(CollectSound);
            collision.gameObject.SetActive(false);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            CylinderIcon.SetActive(true);
        }
        if (collision.gameObject.tag.Equals("TimeBomb"))
        {
            playSound(CollectSound);
            collision.gameObject.SetActive(false);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            TimeBombIcon.SetActive(true);
        }
        if (collision.gameObject.tag.Equals("Knife"))
        {
            playSound(CollectSound);
            collision.gameObject.SetActive(false);
            UnityEngine.Object.Instantiate(HolyEffect, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
            knife.SetActive(true);
        }
        if (collision.gameObject.tag.Equals(Constants.magicalStuff))
        {
            // The magical staff pickup is destroyed, not deactivated. Each pickup adds one to
            // Constants.magicMoveCount.
            Destroy(collision.gameObject);
            freezeButton.SetActive(true);
            magicalStaff.SetActive(true);
            Constants.magicMoveCount += 1;
            playSound(CollectSound);
        }
    }
    #region cameraTutorials
    /// <summary>
    /// Takes the camera off its Follow script and moves it to camTarget over 4 s. CamReset runs by
    /// name 5 s later, after the move has finished.
    /// </summary>
    void ShowEnemyALive()
    {
        cam.GetComponent<Follow>().enabled = false;
        msg.SetActive(true);
        msg.GetComponent<TextMesh>().text = "Find this cell mate to get inner prision code!!!";
        cam.gameObject.transform.LookAt(camTarget.transform);
        cam.gameObject.transform.localEulerAngles = camTarget.transform.localEulerAngles;
        iTween.MoveTo(cam.gameObject, iTween.Hash("position", camTarget.transform.localPosition, "time", 4));
        Invoke("CamReset", 5.0f);
    }

    /// <summary>
    /// Destroys every object tagged as an enemy, moves the camera back to camReset over 4 s, then
    /// runs ShowLevelComplete after the same 4 s.
    /// </summary>
    void CamReset()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        for (int i = 0; i < gos.Length; i++)
        {
            Destroy(gos[i]);
        }

        iTween.MoveTo(cam.gameObject, iTween.Hash("position", camReset.transform.position, "time", 4));
        cam.gameObject.transform.localEulerAngles = camReset.transform.localEulerAngles;
        isEnemiesAlive = true;
        Invoke("ShowLevelComplete", 4.0f);

    }
    void ShowLevelComplete()
    {
        // Starts the walk only if none is running and no earlier walk has finished.
        if (Constants.startWalking == false && firsttime)
        {
            StartCoroutine(walkCentrePoint());
        }

    }

    #endregion

    IEnumerator SearchLightFunctionality()
    {
        // The joystick is disabled at once, the detail panel slides in after 1 s, and the pause
        // follows after another second.
        GameObject.FindObjectOfType<CNJoystick>().Disable();
        yield return new WaitForSeconds(1);
        SearchLightDetailPanel.MoveToPostion(0);
        StartCoroutine(PauseGame());
    }
    IEnumerator TeleportFunction()
    {

        gameObject.GetComponent<Animator>().SetTrigger("Drink");
        yield return new WaitForSeconds(2.0f);
        FadeIn.SetActive(true);
        // The NavMeshAgent is off while the transform is set directly, and it is turned back on 3
        // s later at the new spot.
        gameObject.GetComponent<NavMeshAgent>().enabled = false;
        gameObject.transform.position = finalcheckpointposition.position;
        yield return new WaitForSeconds(3);
        gameObject.GetComponent<NavMeshAgent>().enabled = true;

    }
    bool isAlarmSoundPlaying = false;
    /// <summary>
    /// The flag is set only when alarm_sound exists. Without it, each alarm contact starts a new
    /// 7-second coroutine.
    /// </summary>
    IEnumerator playSoundForAlarm()
    {
        if (alarm_sound != null)
        {
            alarm_sound.Play();
            isAlarmSoundPlaying = true;
        }
       
        yield return new WaitForSeconds(7);
        isAlarmSoundPlaying = false;

    }

    /// <summary>
    /// Waits one second before pausing, so a panel that was just shown can slide into place first.
    /// </summary>
    IEnumerator PauseGame()
    {
        yield return new WaitForSeconds(1.0f);
        Methods.pauseGame();
    }
    void cam_tutorial()
    {
        // Enables the tutorial script at most once; the flag is cleared after the first call.
        if (CameraTutorial == true)
            GameObject.FindGameObjectWithTag("CameraTutorial").GetComponent<tutorialScripts>().enabled = true;
        CameraTutorial = false;
    }
    void EnemyKillTutorial1()
    {
        GameObject.FindGameObjectWithTag("CameraTutorial").GetComponent<tutorialScripts>().EnemyKillTutorial1();
    }
    void JumpTutorial()
    {
        GameObject.FindGameObjectWithTag("CameraTutorial").GetComponent<tutorialScripts>().JumpTutorial();
    }
    /// <summary>
    /// Moves the equip panel back to position 1, resumes the game, and enables the camera tutorial
    /// once if it is still pending.
    /// </summary>
    void ResumeGame()
    {
        EquipPanel.MoveToPostion(1, false, 0);
        Methods.resumeGame();

        if (CameraTutorial == true)
            GameObject.FindGameObjectWithTag("CameraTutorial").GetComponent<tutorialScripts>().enabled = true;
        CameraTutorial = false;
    }
    /// <summary>
    /// Sets runThreshold on every object tagged as an enemy to the value passed in.
    /// </summary>
    void updateEnemiesThreshould(int damage)
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        if (gos != null && gos.Length > 0)
        {
            for (int i = 0; i < gos.Length; i++)
            {
                gos[i].GetComponent<AIController>().runThreshold = damage;
            }
        }
    }
    /// <summary>
    /// Resumes play with every enemy alerted and chasing. After 12 s it fades, moves the player's
    /// parent to the jail point, resets the player's local pose, the guiding arrow and the camera,
    /// shows the bribe button and swaps the enemies for the bribed one.
    /// </summary>
    IEnumerator OnDetailScreenContinue()
    {
        Strangling_button.SetActive(false);
        SearchLightDetailPanel.MoveToPostion(1);
        Methods.resumeGame();

        // The enemy list is taken here, before the 12-second wait, so only these enemies are
        // hidden later; any tagged afterwards stay active.
        GameObject[] GOs = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        if (GOs != null && GOs.Length > 0)
        {
            for (int i = 0; i < GOs.Length; i++)
            {
                GOs[i].GetComponent<AIController>().isNeedToChase = true;
                GOs[i].GetComponent<AIController>().isAlert = true;
            }
        }
        yield return new WaitForSeconds(12);
        FadeIn.SetActive(true);
        gameObject.GetComponent<NavMeshAgent>().enabled = false;
        // The parent is moved, then the player's local position is zeroed, so the player ends up
        // exactly on the jail point.
        gameObject.transform.parent.transform.position = Level2playerJailPos.transform.position;
        gameObject.transform.localPosition = new Vector3(0, 0, 0);

        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        FindObjectOfType<NewGuidingArrow>().transform.localPosition = new Vector3(0.18f, 1.9f, 0);
        FindObjectOfType<Follow>().transform.localEulerAngles = new Vector3(0, 0, 0);
        FindObjectOfType<CameraFollowExample>().transform.localPosition = Level2JailCameraPos.transform.localPosition;
        BribeButton.SetActive(true);
        if (GOs != null && GOs.Length > 0)
        {
            for (int i = 0; i < GOs.Length; i++)
            {
                GOs[i].SetActive(false);
            }
        }
        BribedEnemy.SetActive(true);

        // The NavMeshAgent comes back one second after the move.
        yield return new WaitForSeconds(1);
        gameObject.GetComponent<NavMeshAgent>().enabled = true;

    }
    void hideKey()
    {

    }
    /// <summary>
    /// Called by name through Invoke, 4.5 s after walkCentrePoint's walk ends.
    /// </summary>
    void missionCompleteSound()
    {
        Methods.playSound(hohoSound);
    }
    /// <summary>
    /// Shows the second camera for 2 s, hides every object tagged DragonFire, then keeps the camera
    /// on for 2 more seconds before switching it off.
    /// </summary>
    IEnumerator Remove_Dragon_Fire()
    {

        SecondCamera.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        GameObject[] gos = GameObject.FindGameObjectsWithTag("DragonFire");
        foreach (GameObject Go in gos)
        {
            Go.SetActive(false);
        }
        yield return new WaitForSeconds(2.0f);
        SecondCamera.SetActive(false);

    }
    /// <summary>
    /// One-way flag that keeps the escape checkpoint sequence from starting a second time.
    /// </summary>
    bool escapeChkPtLock = false;

    void HideCashText()
    {
        // Puts the popup back at its resting local position before hiding it, so the next
        // 6000-unit rise starts from the same spot.
        HealthPowerUp.gameObject.transform.localPosition = new Vector3(-43.9f, 5616f, 9.82f);

        HealthPowerUp.gameObject.SetActive(false);
    }
}
