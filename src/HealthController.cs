/*
 * Tracks hit points for a character and runs what follows each hit. getHitWithDamage is the single
 * entry point. It subtracts damage, disables colliders once health drops below zero and rescales
 * the health bar. It then branches on the object's tag: the player gets a hit sound or scream, an
 * animation and a HUD update, while an enemy counts attack sequences, plays a hit reaction or the
 * death sequence and raises onHit or onDeath. ReBirth later restores a revived enemy, and the
 * other public methods play clips through the object's one AudioSource.
 */
using UnityEngine;
using System.Collections;

public class HealthController : MonoBehaviour
{
	public enum ObjectType
    {
		ENEMY,
		FURNITURE,
		PLAYER
	};
	/// <summary>
	/// Makes the wazir transformation start at most once per object, even when later hits also land
	/// at 10 health or below.
	/// </summary>
	private bool FirstTimeWazirTransformation = true;
	public float health = 100;
	public bool is_superMoveEnemy;
	public GameObject redHealthBar;
	public bool isWazir;
	public BloodSplatterStickMan BloodSplatter;
	private int hits;
	public AudioClip hitSound;
	public AudioClip DeathSound;
	public AudioClip attackSound;
	public AudioClip attackSound2;
	public AudioClip hitVoice;
	public AudioClip strangleSound;
	public AudioClip stabSound;
	/// <summary>
	/// Static, so a stab or strangle on any instance sets it for all of them; the enemy death path
	/// clears it.
	/// </summary>
	private static bool isStabbed = false;
	private float totalHealth;
	public bool canGiveBonus;
	public bool is_playerCanDie = true;
	/// <summary>
	/// Both callbacks start as empty delegates, so they can be invoked with no subscribers;
	/// onDeath's bool carries is_relive_enemy.
	/// </summary>
	public System.Action<GameObject, bool> onDeath = (GO, isRebirth) => { };
	public System.Action<GameObject> onHit = (GO) => { };
	
	public GameObject healthBar;
	public int DeathType;
	public bool freezeMe;
	public bool is_relive_enemy;
	/// <summary>
	/// Counts attack sequences, not single hits. It rises once per stretch of
	/// Constants.is_attacking, gated by is_first_hit_flow, which Update clears when the attack
	/// ends. A kill with a count of 1 shows the critical shot.
	/// </summary>
	private int hit_count;
	private GameObject HUD;
	private bool is_first_hit_flow;
	private GameObject cashCollect;
	public GameObject gunPos;
	public ObjectType characterType;
	public Bonus.BonusType dropType;
	public int dropValue;
	public GameObject enemyGun;
	private bool isHitSound;
	public AudioClip sword_clash;
	public AudioClip footsteps;
	public AudioClip snowWalk;
	private float TimeToReclaim = 5f;


    public float TotalHealth
    {
        get { return totalHealth; }
    }

    /// <summary>
    /// For enemies flagged for the super-move tutorial: once that tutorial's preference is 1 the
    /// enemy is hidden; otherwise it stays, but loses its sight sprite and navigation and its AI is
    /// put in tutorial mode.
    /// </summary>
    private void superMoveEnemyCheck()
    {
        if (is_superMoveEnemy)
        {
            if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() == 1)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.transform.FindChild("sightviewSprite").gameObject.SetActive(false);
                this.gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
                this.gameObject.GetComponent<AIController>().is_tutorial = true;

            }
        }

    }

	private void Start ()
	{
	    HUD = GameObject.FindGameObjectWithTag ("Hud");
		cashCollect = GameObject.FindGameObjectWithTag ("cash");
		is_first_hit_flow = false;
		//net hit count
		hit_count = 0;
		// The health set in the inspector becomes the full-bar reference. With 100 at start, a
		// later health of 40 draws the bar at scale 0.4.
		totalHealth = health;
        // Random.Range with ints excludes the upper bound, so this is a coin flip between the two
        // attack clips, fixed for the object's lifetime.
        if (attackSound2 != null && Random.Range(0, 2) == 0)
            attackSound = attackSound2;
	}

	void Update()
	{
		if (!Constants.is_attacking && is_first_hit_flow) {
			is_first_hit_flow = false;
		}

	}

	private void DelayHitSound()
	{
		// Ends the 0.3 second window that keeps hitVoice from playing on every hit.
		isHitSound = false;
	}

	public void getHitWithDamage (float damage, int DeathT, bool sound)
	{



		// A frozen object ignores hits entirely; one already at zero health only records DeathType
		// and returns.
		if (!freezeMe) {
			DeathType = DeathT;

			if( health <= 0 )
				return;

			// In sneak mode any hit on an enemy becomes 1000 damage, enough to kill from the
			// default 100.
			if( this.gameObject.CompareTag(Constants.TANK3D_TAG_ENEMY) && ( Constants.sneakMode == 1 ))
			{
				damage = 1000;
			}

			
			health -= ( damage );

			// When the player cannot die, health is floored at 10: 15 health and 20 damage leaves
			// 10, not -5.
			if (!is_playerCanDie && health < 10) {
				health = 10;
			}

			if( health < 0 )
			{
				health = 0;
				if( redHealthBar )
				redHealthBar.SetActive(false);
				Collider [] colliders = this.gameObject.GetComponents<Collider>();
				foreach( Collider col in colliders)
				{
					col.enabled = false;
				}

			BoxCollider [] childBoxColliders = this.gameObject.GetComponentsInChildren<BoxCollider>();
			foreach( BoxCollider boxCollider in childBoxColliders)
			{
				boxCollider.enabled = false;
			}

			}
			if( healthBar != null )
			{
				// X scale tracks the remaining fraction of totalHealth. At zero the bar is also
				// flattened in Y and Z and the red bar is hidden.
				healthBar.transform.localScale = new Vector3( health / totalHealth,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
				if (health == 0) {
					healthBar.transform.localScale = new Vector3( health / totalHealth, 0f,0);
					if( redHealthBar )
					redHealthBar.SetActive(false);
				}

			}
			if (this.gameObject.CompareTag (Constants.TANK3D_TAG_PLAYER)) {
				if (health > 0) {
					// sound chooses between the hitSound clip and the shared scream source, which
					// is not restarted while it is still playing.
					if (sound) {
						playSound (hitSound,0.4f,1);
					} else {
						GameObject screamObj = GameObject.FindGameObjectWithTag ("Scream").gameObject;
						if (screamObj != null && !screamObj.GetComponent<AudioSource> ().isPlaying) {
							screamObj.GetComponent<AudioSource> ().Play ();
						}
					}
					this.gameObject.GetComponentInChildren<Animator>().SetBool("GotHits",true);
					// GotHits stays raised for 0.1 seconds until DisableHit lowers it.
					Invoke("DisableHit",0.1f);
				}  else {
					if (is_playerCanDie) {
                        playSound(DeathSound, 0.4f, 2);
						this.gameObject.GetComponentInChildren<Controller3DExample>().isDead = true;
						this.gameObject.GetComponentInChildren<Animator> ().SetBool ("Attacking", false);
						this.gameObject.GetComponentInChildren<Animator> ().applyRootMotion = true;
						this.gameObject.GetComponentInChildren<Animator> ().SetInteger ("State", 2);

					} else {
						health = 10;
					}

				}
				// The HUD is told about every player hit, fatal ones included.
				FindObjectOfType<HudScript>().onPlayerHit(health,totalHealth);
				
			}//*********************** TANK3D_TAG_PLAYER enbd ********************




			if (this.gameObject.CompareTag (Constants.TANK3D_TAG_ENEMY)) {

				if (Constants.is_attacking && !is_first_hit_flow) {
					is_first_hit_flow = true;
					hit_count++;
				}

				// Any hit on an enemy dismisses the tutorial's black screen.
				if (GameObject.Find ("Tutorial").GetComponent<tutorialScripts> ().blackScreen) {
					GameObject.Find ("Tutorial").GetComponent<tutorialScripts> ().blackScreen.SetActive (false);
				}

			
				this.gameObject.GetComponent<AudioSource>().Play ();
				// At 10 health or below a wazir transforms instead of playing the hit reaction.
				// Since 0 also qualifies, a killing blow can start the transformation and still
				// run the death block below.
				if ((health <= 10) && isWazir && FirstTimeWazirTransformation) {	
					FirstTimeWazirTransformation = false;				
					StartCoroutine(FindObjectOfType<KillBonusManager> ().WazirTransformation (gameObject));
				}  else if( health > 0 )
                
				    {
						if( onHit != null )
							onHit(gameObject);

						if( !isHitSound )
						{
						  isHitSound = true;
						  playSound(hitVoice);
					   	 // isHitSound stays set for 0.3 seconds, so hits inside that window play
					   	 // no voice.
					   	 Invoke("DelayHitSound",0.3f);
						}
				    StartCoroutine( playHitAnimation() );

				    }
				if (health <= 0) {
					// A reviving enemy keeps its navigation offset, weapon and root-motion setup
					// for ReBirth; other enemies are grounded, bloodied and disarmed.
					if (!is_relive_enemy) {
						this.gameObject.GetComponent<UnityEngine.NavMeshAgent> ().baseOffset = 0;
						if (BloodSplatter != null) {
							BloodSplatter.gameObject.SetActive (true);
						}
						this.gameObject.GetComponentInChildren<Animator> ().applyRootMotion = true;
						GetComponent<AttackAnimationEventReciever> ().disableWeaponObject ();
					}

					if (isStabbed) {
						isStabbed = false;
					}
					if( !isHitSound )
					{
						isHitSound = true;
						playSound(hitVoice);
						Invoke("DelayHitSound",0.3f);
					}
					// With zero delay the death sound runs after this call returns; it first stops
					// the clip started by the Play call above.
					Invoke ("PlayEnemyDeathSound", 0f);
					if (!is_relive_enemy) {
						this.gameObject.transform.FindChild ("Sky001").gameObject.SetActive (false);
						this.gameObject.transform.FindChild ("tutorialCollider").gameObject.SetActive (false);
					

						// The gun is dropped one second after death.
						Invoke ("RemoveGunParent", 1f);
					}
					// Raises onDeath at once, passing is_relive_enemy.
					DelayedDestroy ();
					if (hit_count == 1) {
						StartCoroutine ("displayCriticalShot", 0f);
					}
					// In the fight tutorial, until its preference is 1, each kill advances the
					// tutorial step. In the super-move tutorial a kill sets enemyWithGun.
					if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial () != 1) {
						Constants.tutorialIncremental++;
					}
					if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial () != 1) {
						Constants.enemyWithGun = true;

					}
				}

			}
		
		}
	}
	/// <summary>
	/// Restores a revived enemy. Animator states go back to alive at once, but colliders, AI,
	/// sight, navigation and health return only after two seconds. Health is reset to a fixed 100,
	/// so with a totalHealth of 200 the bar shows half.
	/// </summary>
	public IEnumerator ReBirth ()
	{
		this.gameObject.GetComponent<Animator>().SetInteger ("State", 0);
		this.gameObject.GetComponent<Animator>().SetInteger ("DeathType", 0);
		GetComponent<Animator> ().SetTrigger ("rebirth");
		GetComponent<Animator> ().SetTrigger ("alive"); 
		yield return new WaitForSeconds (2f);
		BoxCollider [] collider = GetComponents <BoxCollider> ();
		for (int i = 0; i < collider.Length; i++) {
			collider [i].enabled = true;
		}

		this.gameObject.GetComponent<AIController> ().enabled = true;
		this.gameObject.GetComponent<AIController> ().isAlert = false;
		this.gameObject.GetComponent<CapsuleCollider> ().enabled = true;
		if (this.gameObject.GetComponent<AIController> ().lineofsight != null)
			this.gameObject.GetComponent<AIController> ().lineofsight.SetActive (true);
		this.gameObject.GetComponent<UnityEngine.NavMeshAgent> ().enabled = true;
		health = 100;
		if (healthBar != null) {
			healthBar.transform.localScale = new Vector3 (health / totalHealth, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
		}
	}

	/// <summary>
	/// Plays the critical-shot cue, shows the banner and a copy of the cash text that rises to Y
	/// 6000 over one second, and credits 10 to the HUD. Two seconds later it destroys the copy and
	/// hides the banner.
	/// </summary>
	IEnumerator displayCriticalShot ()
	{
		GameObject.FindGameObjectWithTag("CriticalShot").GetComponent<AudioSource>().Play ();
		Constants.critical_shot_count++;
		HUD.GetComponent<HudScript> ().CriticalShot.SetActive (true);
		GameObject cashText = null;
		if (cashCollect!=null) {
			cashText = (GameObject)Instantiate(cashCollect);
			cashText.transform.position = new Vector3 (214, 5812, 0);
			cashText.GetComponent<TextMesh>().text = "Silver 10";
			cashText.SetActive(true);
			LeanTween.moveLocalY(cashText,6000, 1);
		}

		HUD.GetComponent<HudScript> ().onCashPicked (10);
		yield return new WaitForSeconds (2f);
        HideCashText(cashText);
		HUD.GetComponent<HudScript> ().CriticalShot.SetActive (false);
	}

    private void HideCashText(GameObject obj)
    {
        Destroy(obj);
    }

    void PlayEnemyDeathSound ()
	{
		this.gameObject.GetComponent<AudioSource> ().Stop ();
		playSound (DeathSound,0.4f,1);
	}

	void DisableHit ()
	{
		this.gameObject.GetComponentInChildren<Animator>().SetBool("GotHits",false);
	}



	/// <summary>
	/// Pitch and volume are written to the shared AudioSource, so they also apply to its later Play
	/// calls until changed; the player's death sound plays at pitch 2.
	/// </summary>
	void playSound (AudioClip sound, float vol = 0.4f,float pitch = 1)
	{
		this.gameObject.GetComponent<AudioSource>().pitch=pitch;
		this.gameObject.GetComponent<AudioSource>().volume=vol;
		this.gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
	}

	/// <summary>
	/// Turns the held weapon into a pickup. Only a gun with a BoxCollider is detached and has its
	/// collider and optional Rotate enabled. While the super-move tutorial is not yet completed, it
	/// is moved to the gunPos marker; in every case it is then lifted 0.5 units.
	/// </summary>
	void RemoveGunParent ()
	{
		if (enemyGun != null) {
			if(enemyGun.GetComponent<BoxCollider>())
			{
				if(enemyGun.GetComponent<Rotate>())
				{
					enemyGun.GetComponent<Rotate>().enabled=true;
				}
				enemyGun.GetComponent<BoxCollider>().enabled=true;
				enemyGun.transform.parent = null;
				if(Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1){
					gunPos = GameObject.FindGameObjectWithTag ("gunPos");
					enemyGun.transform.position = gunPos.transform.position;
				}
				Vector3 gunPosition = enemyGun.transform.position  ;
				gunPosition.y+=0.5f;
				enemyGun.transform.position = gunPosition;
			}
		}


	}

	void DelayedDestroy ()
	{
		onDeath(gameObject,is_relive_enemy);
	
	}

	IEnumerator playHitAnimation()
	{
		// hudOverride is held for 1.12 seconds while the GotHit trigger plays.
		this.gameObject.GetComponent<AIController>().hudOverride = true;
		this.gameObject.GetComponent<Animator> ().SetBool ("Attacking", false);
		this.gameObject.GetComponent<Animator> ().SetTrigger ("GotHit");
		yield return new WaitForSeconds (1.12f);
		this.gameObject.GetComponent<AIController>().hudOverride = false;	
	}

	public void playSwordClashSound()
	{
		// At zero the clip plays and the shared counter is reset to a value from 5 to 34; each
		// later call counts down. After a reset to 7, the next 7 calls are silent and the eighth
		// plays.
		if (Constants.randum_number_sword == 0) {
			if(sword_clash != null)
			{
				playSound(sword_clash);
			}
			Constants.randum_number_sword = Random.Range(5,35);
		}
		else{
			Constants.randum_number_sword--;
		}

	}
	public void playWalkSound()
	{
	}

    public void stopWalkingSound()
    {
    }
	
	public void playAttackSound()
	{
		playSound(attackSound);
	}
	
	public void playStrangledSound()
	{
		// Both stab and strangle set the static isStabbed flag; the stab clip starts 0.1 seconds
		// later.
		isStabbed=true;
		playSound(strangleSound);
		StartCoroutine (stopStabSound());
	}
	
	public void playStabSound()
	{
		isStabbed=true;
		Invoke ("StabSound", 0.1f);
		
	}
	void StabSound(){
		playSound(stabSound);
		StartCoroutine (stopStabSound());
	}
	
	IEnumerator stopStabSound()
	{
		yield return new WaitForSeconds (5f);
	}


}
