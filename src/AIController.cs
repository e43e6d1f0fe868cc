/*
 * Drives one enemy. One second after start-up it copies its tuning from enemyType, finds its
 * target by tag, turns the NavMeshAgent back on a physics step later and starts the RandomAttack
 * loop. FixedUpdate handles detection: a ray from RayCastPositions[0] toward the target sets
 * isAlert and isNeedToChase; for non-firing enemies a heard shot or the alarm flag does the same.
 * Update waits ActivateAfter seconds, then, while enabled and not overridden, runs
 * OldEnemyBehaviour. That sets speed, facing and isAttacking and schedules startNav to steer the
 * agent, and RandomAttack reads isAttacking to fire animation triggers or the gun. freeze,
 * TurnToStatue and Unfreeze switch the animator, agent and sight cone together, guarded by
 * is_freezeLock.
 */
using UnityEngine;
using System;
using System.Collections;

// Controller for base enemies 
public class AIController : MonoBehaviour
{
    // Change animation type here please based on the Animation Enemy
    public enum animationType { fire, sword, stoneAge, Spear, rod, Dino }
   
	/// <summary>
	/// Turned on by freeze and off by Unfreeze; it may be left null.
	/// </summary>
	public GameObject freezeParticle;
    public EnemiesType enemyType;
    /// <summary>
    /// When true, an alerted enemy outside AttackThreshold starts InSight, which reports a hit to
    /// HudScript, instead of dropping its attack.
    /// </summary>
    public bool OnPlayerDetectedLevelFail = false;
    public Transform KillPosition;
    public Transform TVposition;
    /// <summary>
    /// Update lets timer pass this many seconds of unfrozen time before the enemy acts at all.
    /// </summary>
    public float ActivateAfter { get; set; }
	/// <summary>
	/// Pitch used only when a firing enemy plays holdSound; soundDelay puts back originalPitch.
	/// </summary>
	public float hold_pitch = 2f;
	private NavMeshAgent agent;
	/// <summary>
	/// Position recorded at the end of Start's first wait; MoveToDefaultLocation sends the agent
	/// back here.
	/// </summary>
	private Vector3 defaultLocation;
	/// <summary>
	/// Position from the previous call, so the distance to it is the travel fed into the animator's
	/// "Translate" float.
	/// </summary>
	private Vector3 prevLocation;
	public Animator Anim;
    private GameObject player;
    public bool is_prisoner;
    public bool have_gifts;
    public bool have_key;
    public bool have_card;
    public bool have_Gun;
    public bool is_firing_enemy;
    public bool Droping_Uniform;
    public bool hudOverride = false;
    public bool isDead = false;
    /// <summary>
    /// Update skips all behaviour while this is false; nothing in this class sets it.
    /// </summary>
    public bool isEnabled = false;
    public animationType type = animationType.fire;
    public bool SmartEnemy;
    /// <summary>
    /// Beyond this distance the enemy walks at shambleSpeed; within it, it sneaks at 0.5.
    /// </summary>
    public float SneakThreshHold;
    /// <summary>
    /// Set by the detection code in FixedUpdate; only while it is true does Update run
    /// OldEnemyBehaviour.
    /// </summary>
    public bool isNeedToChase = false;

    public float unfreezeTime = 7f;
    public float RaycastSightDistance = 1f;
    public float AttackThreshold = 2f;
    /// <summary>
    /// Within this distance the enemy turns alert, and the detection rays are cast.
    /// </summary>
    public float runThreshold = 4f;
    /// <summary>
    /// A non-firing enemy treats a player shot inside this distance as a reason to look for the
    /// player.
    /// </summary>
    public float firingSoundThreshold = 5f;
    public float movementThreshold = 1f;
    public GameObject[] RayCastPositions;
    public string Target_Tag = Constants.TANK3D_TAG_PLAYER;
    /// <summary>
    /// If this differs from the player tag, resetTarget runs every Update and picks the nearer of
    /// the two.
    /// </summary>
    public string PrimaryTarget_Tag = Constants.TANK3D_TAG_PLAYER;

    /// <summary>
    /// Starts at 100 so the enemy counts as far away until the first measurement.
    /// </summary>
    private float DistanceFromPlayer = 100f;
    public float oldAnimatorSpeed = 1f;
    public float Acceleration = 8f;
    /// <summary>
    /// UpdateScale maps hit distances from minimumDistance to this value onto a sight-cone height
    /// between the two scales below.
    /// </summary>
    private float maximumDistance = 14.5f;
    private float minimumDistanceScale = 0.005f;
    private float maximumDistanceScale = 1f;
    /// <summary>
    /// True while no dodge is playing; PlayDodge sets it back after one second.
    /// </summary>
    private bool isDadge = true;
    private bool casual_mode = false;
    public bool isAlert = false;
    private EnemyPetrol enemyPetrolController;
    /// <summary>
    /// One-shot flag: MovetoTVposition raises it and Update clears it after a single MoveToTv call.
    /// </summary>
    private bool casual_mode_initiated = false;
    private EnemyShooting enemy_shoot;
    private EnemyGunFire enemy_gun_fire;
	public float bullet_damage = 1f;
    public float shambleSpeed;
    public bool is_tutorial = false;
    public AudioClip holdSound;
    /// <summary>
    /// May be null, and every sound path checks for that.
    /// </summary>
    private AudioSource audio;
    /// <summary>
    /// Once set, holdSound is not played again by this enemy, since nothing here clears it.
    /// </summary>
    private bool onceplayed = false;
    /// <summary>
    /// Guards InSight so only one runs at a time.
    /// </summary>
    private bool inSightRunning = false;
    private float originalPitch;
    public bool freezeMe = false;
    public bool is_superMoveEnemy = false;
	private float timer = 0.0f;
	/// <summary>
	/// Set only for the Dino type by lockMovement; while set, startNav does not steer.
	/// </summary>
	private bool lockEnemyMovement = false;
    /// <summary>
    /// Stops freeze or TurnToStatue from running again until Unfreeze clears it.
    /// </summary>
    private bool is_freezeLock = false;
    /// <summary>
    /// Lets a non-firing enemy treat the player as found even when no ray hits.
    /// </summary>
    public bool isAlertEnemies = false;
    private int rayCastInterval;
    private int rayCastInterval2;
    public GameObject lineofsight;
    
    private float minimumDistance = 0f;
    /// <summary>
    /// Call counter used to update the animator only on every 5th or 10th call.
    /// </summary>
    private int interval = 0;
    
    public bool isAttacking = false;
    private int attackID = 0;
    /// <summary>
    /// Kept so stopRandomAttack can stop this exact coroutine instance.
    /// </summary>
    private IEnumerator randomAttackRoutine;

    /// <summary>
    /// Runs as a coroutine, so for the first second agent, player and enemyPetrolController remain
    /// unassigned.
    /// </summary>
    System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds (1f);


		Acceleration = enemyType.Acceleration;
        shambleSpeed = enemyType.Shamble;
        AttackThreshold = enemyType.AttackThreshHold;

        // Firing enemies need an EnemyGunFire on this object and at least one EnemyShooting in
        // children; the first one found is used, and an empty array throws.
        if (enemyType.is_firing)
        {
            enemy_gun_fire = gameObject.GetComponent<EnemyGunFire>();
            enemy_shoot = gameObject.GetComponentsInChildren<EnemyShooting>()[0];
            is_firing_enemy = true;
        }
        Target_Tag = PrimaryTarget_Tag;
        // The first object with the tag becomes the target; resetTarget may replace it later.
        player = GameObject.FindGameObjectWithTag(Target_Tag);
        agent = gameObject.GetComponent<NavMeshAgent>();
        agent.stoppingDistance = enemyType.NavAgentStoppingDistance;
        defaultLocation = gameObject.transform.position;
        prevLocation = defaultLocation;
        // The agent is off until the next physics step, so guarded SetDestination calls are
        // skipped meanwhile; patrol starts when the agent comes back on.
        agent.enabled = false;
        enemyPetrolController = GetComponent<EnemyPetrol>();
        yield return new WaitForFixedUpdate();
        agent.enabled = true;
        enemyPetrolController.enabled = true;
        randomAttackRoutine = RandomAttack();
        StartCoroutine(randomAttackRoutine);
        
        // Clears the shared flag that lets only one enemy play holdSound at a time.
        Constants.enemySound = false;
		// In the fight or super-move tutorial level, while its preference is not 1, the enemy
		// still turns alert but never chases, and its sight cone is hidden.
		if ((Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial () != 1) ||
			(Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial () != 1)) {
			is_tutorial = true;
			lineofsight.SetActive (false);
		}
        audio = gameObject.GetComponent<AudioSource>();
        // Saved so soundDelay can restore the pitch after a raised one-shot.
        if (audio != null) originalPitch = audio.pitch;
    }

    /// <summary>
    /// Picks the nearer of the player and the object tagged PrimaryTarget_Tag: player at 5 m and
    /// primary at 8 m gives the player. With no primary object its distance stays 10000000, so the
    /// player wins; on an exact tie the primary is kept.
    /// </summary>
    void resetTarget()
    {
        //set default player always
        GameObject PlayerTarget = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);

        float playerDist = Vector3.Distance(gameObject.transform.position, PlayerTarget.transform.position);
        GameObject PrimaryTarget = GameObject.FindGameObjectWithTag(PrimaryTarget_Tag);
        float primaryTargetDist = 10000000f;
        if (PrimaryTarget)
        {
            primaryTargetDist = Vector3.Distance(gameObject.transform.position, PrimaryTarget.transform.position);
        }
        if (playerDist < primaryTargetDist)
        {
            Target_Tag = Constants.TANK3D_TAG_PLAYER;
            player = PlayerTarget;
        }
        else if (PrimaryTarget)
        {

            Target_Tag = PrimaryTarget_Tag;
            player = GameObject.FindGameObjectWithTag(Target_Tag);
        }

    }
	/// <summary>
	/// Order per frame: frozen check, activation delay, target choice, chase, then the one-shot TV
	/// move.
	/// </summary>
	void Update()
	{
		if (!freezeMe) {
			// For example, with ActivateAfter 2 the enemy idles until timer exceeds 2 s; time
			// spent frozen does not count.
			if (timer <= ActivateAfter) {
				timer += Time.deltaTime;
				return;
			}
			if (!hudOverride && isEnabled) {
                if (PrimaryTarget_Tag != Constants.TANK3D_TAG_PLAYER)
                {
                    resetTarget();
                }
                if (isNeedToChase)
                {
                    OldEnemyBehaviour ();
                }
				if (casual_mode && casual_mode_initiated) {
					MoveToTv ();
					casual_mode_initiated = false;
				}
			}
		}
    }

	/// <summary>
	/// Update calls this once per MovetoTVposition, so the turn is a single partial Slerp step, and
	/// Translate is set only if interval is then a multiple of 10. The agent's destination does the
	/// actual travel.
	/// </summary>
	void MoveToTv()
    {
		float travelDist = Vector3.Distance (gameObject.transform.position, prevLocation);
		prevLocation = gameObject.transform.position;
		Anim.SetBool ("SneakMode", true);
        agent.speed = 1f;
		if (agent && agent.enabled) {
			agent.SetDestination (TVposition.position);
		}
		float rotationSpeed = 2f;
		Quaternion _rot = Quaternion.LookRotation (TVposition.position - gameObject.transform.position);
		gameObject.transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, _rot, Time.deltaTime * rotationSpeed);
		if (interval % 10 == 0) {
			Anim.SetFloat ("Translate", travelDist);
		}
		interval++;
	}
	/// <summary>
	/// Chase step. It sets speed by distance, sends a non-alert enemy without patrol points home,
	/// and once alert turns toward the target, choosing attack, dodge, InSight or release every 5th
	/// call.
	/// </summary>
	void OldEnemyBehaviour()
    {
        DistanceFromPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
        float travelDist = Vector3.Distance(gameObject.transform.position, prevLocation);
        prevLocation = gameObject.transform.position;
        // With SneakThreshHold 3, a target 5 m away gives shambleSpeed and one 2 m away gives 0.5.
        if (DistanceFromPlayer > SneakThreshHold)
        {
            Anim.SetBool("SneakMode", false);
            agent.acceleration = Acceleration;
			agent.speed = shambleSpeed;
        }
        else
        {
            Anim.SetBool("SneakMode", true);
            agent.speed = 0.5f;
        }
		// Nothing in this class sets isAlert back to false, so after the first alert this
		// return-home branch no longer runs.
		if (DistanceFromPlayer > runThreshold && !isAlert && GetComponent<EnemyPetrol>().points.Length == 0) {
			stopAttack();
            MoveToDefaultLocation();
            Anim.SetFloat("Translate", 0f);
        }
        // Alert latches here, and the sight cone is tinted red at 0.1 alpha.
        if (DistanceFromPlayer <= runThreshold || isAlert)
        {
            isAlert = true;
			if (isAlert) {
				Color sightColor = Color.red;
                sightColor.a = 0.1f;
               
				if( lineofsight != null && lineofsight.activeSelf ) {                    
                    lineofsight.GetComponent<tk2dSprite>().color = sightColor;
				}
            }
            float rotationSpeed = 2f;
			Quaternion _rot = Quaternion.LookRotation (player.transform.position - gameObject.transform.position);
			gameObject.transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, _rot, Time.deltaTime * rotationSpeed);
			if (interval % 5 == 0) {
                if (DistanceFromPlayer <= AttackThreshold)
                {
                    GetComponent<EnemyController>().isInsideDodgeArea = true;
                    if (Constants.isAttackStart && SmartEnemy)
                    {
                        // Range(0, 10) yields 0 to 9, so values 6 to 9 dodge, a 4-in-10 chance.
                        if (UnityEngine.Random.Range(0, 10) > 5)
                        {
                            Dodge();

                        }
                        else
                        {
							isAttacking = true;
							Anim.SetFloat("Translate", travelDist);
						}
					} 
                    else
                    {
						isAttacking = true;
						Anim.SetFloat("Translate", travelDist);
					}
				} 
				else if(OnPlayerDetectedLevelFail)
                {
                        // Started by name every 5th call while out of range; one InSight runs at a
                        // time and reports a hit a second later.
                        if (!inSightRunning)
                        {
                            inSightRunning = true;
                            StartCoroutine("InSight");
                        }
                } 
                else
                {
                    // Out of attack range with no level-fail rule: the enemy drops its attack and
                    // plays the walk blend at 1.
                    GetComponent<EnemyController>().isInsideDodgeArea = false;
                    stopAttack();
					isAttacking = false;
                        Anim.SetFloat("Translate", 1f);
                }
			}
			// Scheduled on every alerted call, so startNav keeps renewing the destination 0.2 s
			// behind.
			Invoke ("startNav", 0.2f);
		}
        interval++;
    }
    void lockMovement()
    {
        if (type == animationType.Dino)
        {
            lockEnemyMovement = true;
            return;
        }
    }
    void unLockMovement()
    {
        lockEnemyMovement = false;
    }
    /// <summary>
    /// Each call redraws acceleration between 1 and Acceleration (1 to 8 with the default), giving
    /// uneven pursuit, and clears "IsAngry".
    /// </summary>
    void startNav()
    {
       if (agent && agent.enabled && !lockEnemyMovement && !Constants.isLevelComplete)
		{
			agent.SetDestination(player.transform.position);
			agent.acceleration = UnityEngine.Random.Range (1f, Acceleration);
			Anim.SetBool ("IsAngry", false);
        }
    }

    /// <summary>
    /// After one second, reports a 0-damage hit with the target's current health to the HUD, then
    /// allows the next InSight.
    /// </summary>
    IEnumerator InSight()
    {
        yield return new WaitForSeconds(1f);
        HealthController playerHealth = player.GetComponent<HealthController>();
        FindObjectOfType<HudScript>().onPlayerHit(0f, playerHealth.health);
        inSightRunning = false;
    }
    /// <summary>
    /// Ends the 2 s window that started with holdSound: clears the shared flag so another enemy can
    /// play, and restores pitch.
    /// </summary>
    void soundDelay()
    {
        Constants.enemySound = false;
        audio.pitch = originalPitch;
    }
    /// <summary>
    /// Reverses freeze or TurnToStatue: animator, agent and sight cone on, lock released.
    /// </summary>
    public void Unfreeze()
    {
        freezeMe = false;
        gameObject.GetComponent<HealthController>().freezeMe = false;
        gameObject.GetComponent<Animator>().enabled = true;
        lineofsight.SetActive(true);
        gameObject.GetComponent<NavMeshAgent>().enabled = true;
        is_freezeLock = false;
        if (freezeParticle != null)
			freezeParticle.SetActive (false);
    }
	/// <summary>
	/// Ignored while already frozen, so the unfreeze timer is not restarted. Except on level 21,
	/// Unfreeze runs by itself after unfreezeTime seconds.
	/// </summary>
	public void freeze()
    {
        if (!is_freezeLock)
        {
            is_freezeLock = true;
            freezeMe = true;
            gameObject.GetComponent<HealthController>().freezeMe = true;
            gameObject.GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<NavMeshAgent>().enabled = false;
            lineofsight.SetActive(false);
            if (Constants.Selected_Level != 21)
            {
                Invoke("Unfreeze", unfreezeTime);
            }
            if (freezeParticle != null)
                freezeParticle.SetActive(true);
        }
    }
    /// <summary>
    /// Same as freeze but with no timer or particle, so the enemy stays stopped until Unfreeze is
    /// called.
    /// </summary>
    public void TurnToStatue()
    {
        if (!is_freezeLock)
        {
            is_freezeLock = true;
            freezeMe = true;
            gameObject.GetComponent<HealthController>().freezeMe = true;
            gameObject.GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<NavMeshAgent>().enabled = false;
            lineofsight.SetActive(false);            
        }
    }
    /// <summary>
    /// Detection runs per physics step while unfrozen and a sight cone is set; firing and
    /// non-firing enemies use different triggers.
    /// </summary>
    void FixedUpdate()
	{
		if (!freezeMe && lineofsight != null) {
			if (is_firing_enemy) {

				if (player != null) {
					DistanceFromPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
				}

                if (enemyPetrolController != null)
                {
                    // A firing enemy checks sight only when touching the player via patrol or
                    // inside runThreshold, and never as a super-move enemy.
                    if (enemyPetrolController.CollideToPlayer || DistanceFromPlayer < runThreshold)
                    {
                        if (!is_superMoveEnemy)
                        {
                            RaycastHit hit;
                            Vector3 direction = (player.transform.position - RayCastPositions[0].transform.position);

                            // The ray aims one unit above the straight line to the target and
                            // reaches RaycastSightDistance; only a first hit tagged as the player
                            // counts, so walls block it.
                            if (Physics.Raycast(RayCastPositions[0].transform.position, direction + new Vector3(0f, 1f, 0f), out hit, RaycastSightDistance))
                            {
                                GameObject hitPlayer = hit.collider.gameObject;
                                if (hitPlayer.tag.Equals(Constants.TANK3D_TAG_PLAYER))
                                {
                                    Color sightColor = Color.red;
                                    sightColor.a = 0.4f;
                                    if (lineofsight != null)
                                    {
                                        lineofsight.GetComponent<tk2dSprite>().color = sightColor;
                                    }
                                    isAlert = true;
                                    if (!is_tutorial)
                                    {
                                        // The shared enemySound flag lets one enemy at a time play
                                        // the hold sound, and only after
                                        // Constants.isContinuePressed.
                                        if (!Constants.enemySound && !onceplayed && holdSound != null && Constants.isContinuePressed && audio != null)
                                        {
                                            onceplayed = true;
                                            Constants.enemySound = true;

                                            // The pitch is raised for this one-shot and put back
                                            // when its 2 s window ends (soundDelay).
                                            audio.pitch = hold_pitch;
                                            audio.PlayOneShot(holdSound);

                                            Invoke("soundDelay", 2f);
                                        }
                                        isNeedToChase = true;
                                    }
                                    else
                                    {
                                        // Tutorial enemies still turn alert and tinted but do not
                                        // chase.
                                        isNeedToChase = false;
                                    }
                                }
                            }
                        }

                    }
                }
			} else if (player != null) {

				DistanceFromPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
                // Reads as (patrol present and (touch, inside runThreshold, or a shot inside
                // firingSoundThreshold) and not super-move) or isAlertEnemies. With
                // firingSoundThreshold 5 and runThreshold 4, a shot from 4.5 m triggers the check.
                if (enemyPetrolController != null && ((enemyPetrolController.CollideToPlayer || DistanceFromPlayer < runThreshold || (Constants.is_playerFiring && DistanceFromPlayer < firingSoundThreshold)) && !is_superMoveEnemy) || isAlertEnemies)
                {
                    RaycastHit hit;
                    Vector3 direction = (player.transform.position - RayCastPositions[0].transform.position);

                    // A shot heard or the alarm with no ray hit counts as the player found.
                    if (Physics.Raycast(RayCastPositions[0].transform.position, direction + new Vector3(0f, 1f, 0f), out hit, RaycastSightDistance) || Constants.is_playerFiring || isAlertEnemies)
                    {
                        // When the ray missed, hit.collider is null and the target itself is
                        // tested, so a shot or alarm counts only if the target carries the player
                        // tag.
                        GameObject hitPlayer = hit.collider != null ? hit.collider.gameObject : player;
                        if (hitPlayer.tag.Equals(Constants.TANK3D_TAG_PLAYER))
                        {
                            Color sightColor = Color.red;
                            sightColor.a = 0.4f;
                            if (lineofsight != null)
                            {
                                lineofsight.GetComponent<tk2dSprite>().color = sightColor;
                            }
                            isAlert = true;
                            if (!is_tutorial)
                            {
                                if (!Constants.enemySound && !onceplayed && holdSound != null && Constants.isContinuePressed && audio != null)
                                {
                                    onceplayed = true;
                                    Constants.enemySound = true;
                                    audio.PlayOneShot(holdSound);
                                    Invoke("soundDelay", 2f);
                                }
                                isNeedToChase = true;
                            }
                            else
                            {
                                isNeedToChase = false;
                            }
                        }
                    }
                }
			}

		}
	}

	/// <summary>
	/// On every second call, casts the same raised ray toward the target, scales the sight cone to
	/// the hit distance and alerts as FixedUpdate does.
	/// </summary>
	private void FindAndRaycastToPlayerSide()
	{

		rayCastInterval++;

		if (rayCastInterval % 2 == 0) {

			RaycastHit hit;
			Vector3 direction = (player.transform.position - RayCastPositions [0].transform.position);
			if (Physics.Raycast (RayCastPositions [0].transform.position, direction + new Vector3(0f,1f,0f), out hit, RaycastSightDistance)) {
				GameObject hitPlayer = hit.collider.gameObject;


				Debug.DrawLine (RayCastPositions [0].transform.position, hit.point);
				float hitDistance = Vector3.Distance (RayCastPositions [0].transform.position, hit.point);
				UpdateScale (hitDistance);
				if (hitPlayer.tag.Equals (Constants.TANK3D_TAG_PLAYER)) {
                    Color sightColor = Color.red;
                    sightColor.a = 0.4f;
                   

                    if (lineofsight != null)
                    {
                        lineofsight.GetComponent<tk2dSprite>().color = sightColor;
                    }
					isAlert = true;
					if (!is_tutorial) {
						if (!Constants.enemySound && !onceplayed && holdSound != null && Constants.isContinuePressed && audio != null) {
							onceplayed = true;
							Constants.enemySound = true;
							audio.PlayOneShot (holdSound);
							Invoke ("soundDelay", 2f);
						}
						isNeedToChase = true;
					} else {
						isNeedToChase = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// On every second call, casts along the facing direction only to size the sight cone; chasing
	/// starts whenever the target is inside runThreshold, hit or not.
	/// </summary>
	private void RayCastToAllSide()
	{
		if (player != null) {
			DistanceFromPlayer = Vector3.Distance (gameObject.transform.position, player.transform.position);
		}


        rayCastInterval2++;
        
        if (rayCastInterval2 % 2 == 0)
        {
            RaycastHit hit;
            Vector3 direction = transform.forward;
            if (Physics.Raycast(RayCastPositions[0].transform.position, direction, out hit, RaycastSightDistance))
            {
                Debug.DrawLine(RayCastPositions[0].transform.position, hit.point);
                float hitDistance = Vector3.Distance(RayCastPositions[0].transform.position, hit.point);
                UpdateScale(hitDistance);
			} 
        }
        if (DistanceFromPlayer <= runThreshold)
        {
            isNeedToChase = true;
        }
    }

	/// <summary>
	/// Only the y scale changes. With maximumDistance 14.5, a hit at 7.25 m gives 0.5 and a height
	/// of 0.005 + 0.5 × 0.995 = 0.5025; 14.5 m or more clamps to 1.
	/// </summary>
	void UpdateScale(float distance)
	{
		float distanceDiff = (distance - minimumDistance) / (maximumDistance - minimumDistance);
		distanceDiff = Mathf.Clamp01 (distanceDiff);
		Vector3 maximumScale = Vector3.one * maximumDistanceScale;
		Vector3 minimumScale = Vector3.one * minimumDistanceScale;
        if (lineofsight != null)
        {
            lineofsight.transform.localScale = new Vector3(1f, Vector3.Lerp(minimumScale, maximumScale, distanceDiff).y, 1f);
        }
	}

	/// <summary>
	/// Calls made while a dodge is playing are dropped.
	/// </summary>
	void Dodge()
	{
		if (isDadge) {
			isDadge = false;
			StartCoroutine (PlayDodge ());
		}
	}
	private IEnumerator PlayDodge()
	{
		gameObject.GetComponent<Animator> ().SetTrigger ("Dodge");
		yield return new WaitForSeconds (1.0f);
		isDadge = true;

	}
	private void stopAttack()
	{
		attackID = 0;
		Anim.SetBool ("Attacking", false);
	}
	IEnumerator updatePrevLocation()
	{
		yield return new WaitForSeconds (1.0f);
        prevLocation = gameObject.transform.position;
	}

	/// <summary>
	/// Loops for the object's lifetime. Each pass, if attacking and alive, fires the type's trigger
	/// or gun, sets "Attacking" and an AttackID of 0 or 1, then waits a random 0 to 3 s.
	/// </summary>
	IEnumerator RandomAttack()
	{
		
		while (true) 
		{
			if (isAttacking && !isDead)
			{
				if (type == animationType.fire) 
				{
					// Uses enemy_gun_fire, which Start assigns only when enemyType.is_firing.
					enemy_gun_fire.OnGunFired (bullet_damage);
				}
				else if (type == animationType.Spear)
				{
					Anim.SetTrigger ("spear");
				}
				else if (type == animationType.stoneAge)
				{
					Anim.SetTrigger ("stoneAge");
				}
				else if (type == animationType.sword)
				{
					Anim.SetTrigger ("sword");
				}
				else if (type == animationType.rod)
				{
					Anim.SetTrigger ("TriggerAttack1");
				}
				else if (type == animationType.Dino)
				{
					Anim.SetTrigger ("RaptorAttack");
				}

				attackID = UnityEngine.Random.Range (0, 2);
				Anim.SetBool ("Attacking", true);
				Anim.SetFloat ("AttackID", (float)attackID);
			}
			// Only the local value resets; the animator keeps the AttackID last sent.
			attackID = 0;
			var randomwait = UnityEngine.Random.Range (0f, 3f);
			yield return new WaitForSeconds (randomwait);
		}

	}

	public void stopRandomAttack()
	{
		if (randomAttackRoutine != null)
		{
			StopCoroutine (randomAttackRoutine);
		}
	}
	/// <summary>
	/// Public hooks that set isAttacking, the flag RandomAttack polls.
	/// </summary>
	public void OnAttackStart()
	{
		isAttacking = true;
		UpdateAttackStateMachine();
	}

	public void OnAttackEnd()
	{
		isAttacking = false;
		UpdateAttackStateMachine();
	}

	private void UpdateAttackStateMachine()
	{
        
	}
	public void MoveToDefaultLocation()
	{
		if (agent && agent.enabled)
		{
			agent.SetDestination (defaultLocation);
		}
	}
	private void PlayerIsNear()
	{
		if (agent && agent.enabled) {
			agent.SetDestination (player.transform.position);
		}
	}
	/// <summary>
	/// Latches alert, so the next chase step turns and pursues.
	/// </summary>
	public void AttractEnemy()
	{
		isAlert = true;
	}
	public void casual_mode_off()
	{
		casual_mode = false;
	}
	public bool is_casual_mode()
	{
		return casual_mode;
	}

	/// <summary>
	/// Update performs the single MoveToTv call on its next run after activation.
	/// </summary>
	public void MovetoTVposition()
	{
		casual_mode = true;
		casual_mode_initiated = true;
	}
	/// <summary>
	/// Needs enemy_shoot, which Start sets only for firing enemies.
	/// </summary>
	public void animFireEvent()
	{
		enemy_shoot.Shoot(bullet_damage);
	}
}
