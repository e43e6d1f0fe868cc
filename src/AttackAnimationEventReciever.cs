/*
 * Sits on a player or enemy character and handles pickups, weapon colliders, attack Animator
 * parameters, the magic move, fire-fighting tools and carrying a family member. Touching a tagged
 * pickup equips an item, either through enableComponent over playerHandComponents or through the
 * Hammer, FireExtingusher and CandyStick objects directly. Each pickup also shows the matching UI
 * buttons. Attack start methods set Animator parameters and arm a WeaponCollisionCheck, and the
 * matching end methods disarm it and write 0 back to AttackType. Shared state lives in static
 * Constants flags (AttackEnabled, isAttackStart, is_attacking), which every instance writes.
 * isPlayer chooses between enemy attack flags and player sounds and flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AttackAnimationEventReciever : MonoBehaviour
{
    /// <summary>
    /// Private and not serialized, so it is only set in Start; methods that use it fail if they run
    /// before Start has cached it.
    /// </summary>
    Animator PlayerAnim;
    private NavMeshAgent PlayerAgent;
    public GameObject attackButtoon,FiringJoyStick;
    public GameObject magicMoveButton;
    public GameObject Hammer,HammerButton;
    public GameObject FireExtingusher,FireExtingusherButton;
    public GameObject CandyStick, SuperMoveButton;
    /// <summary>
    /// Lets only the first family trigger set Girl_; later family triggers are ignored.
    /// </summary>
    private bool OnlyOnce = true;
    public WeaponCollisionCheck sword2;
    public AudioSource swingSound, PunchSound, kickSound, fire_clear_sound;
    public AudioClip collectsound;
    /// <summary>
    /// The numeric values (fire_extinguisher = 0 up to axe = 11) are used as indices into
    /// playerHandComponents, so the array order in the inspector must match this order.
    /// </summary>
    public enum playerComponents
    {
        fire_extinguisher, hose, hammer, candyStick, punch, magicMove, Gun, sword, staff, skull, StoneAge, axe
    };
    public GameObject[] playerHandComponents;
    GameObject Girl_;
    /// <summary>
    /// Activates the entry at component_number and deactivates every other entry except the punch
    /// slot (index 4), which keeps whatever state it had. Example: 6 (Gun) turns index 6 on, leaves
    /// 4 alone and turns the other ten off. An index outside the array turns everything but punch
    /// off. Every entry must be non-null.
    /// </summary>
    public void enableComponent(int component_number)
    {        
         for (int i = 0; i < playerHandComponents.Length; i++)
         {
            if (i == component_number)
                playerHandComponents[i].SetActive(true);
            else if(i != (int)playerComponents.punch)
                playerHandComponents[i].SetActive(false);
         }
    }
    /// <summary>
    /// Runs as a coroutine and waits 0.1 s before caching components, so for that first 0.1 s
    /// PlayerAnim and PlayerAgent are still unset.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        if (!PlayerAnim)
        {
            PlayerAnim = this.gameObject.GetComponent<Animator>();
        }
        if (!PlayerAgent)
        {
            PlayerAgent = this.gameObject.GetComponent<NavMeshAgent>();
        }
        // Passes isPlayer down to the weapon colliders, so the value set in the inspector must be
        // right before Start runs.
        if (weapon != null)
        {
            weapon.SetIsPlayer(isPlayer);
        }
        if (LegWeapon != null)
        {
            LegWeapon.SetIsPlayer(isPlayer);
        }    

        // Puts the extinguisher into its rest pose at spawn, but only on the object named
        // "player_character" (see the guard in that method).
        disable_fire_exting_E();
             
    }

    /// <summary>
    /// Turns movement input back on by enabling the CharacterController and Controller3DExample on
    /// this object.
    /// </summary>
    private void EnableMyControlls()
    {
        gameObject.GetComponent<CharacterController>().enabled = true;
        gameObject.GetComponent<Controller3DExample>().enabled = true;
    }
    public WeaponCollisionCheck playerWeapons;
    public WeaponCollisionCheck weapon;
    public WeaponCollisionCheck punch2Weapon;
    public WeaponCollisionCheck LegWeapon;
    public int magic_range = 20;
    public bool isPlayer = true;
    private float blendVal;

    public void TimeToPickGirl()
    {
        PlayerAnim.SetTrigger("BentDown");
    }
    public void PlayerLeverPullAnim()
    {
        PlayerAnim.SetBool("LeverPull",true);
    }
    public void DisableLeverAnim()
    {
        PlayerAnim.SetBool("LeverPull", false);
    }
    /// <summary>
    /// Every tag is tested in its own if block rather than an else-if chain. All pickup branches
    /// also require this object to carry the player tag, but the family branch at the end does not.
    /// Each pickup is identified by comparing tags with Constants values.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag(Constants.Gun) && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            // The firing joystick appears only when the super-move tutorial preference reads 1,
            // while the attack button is always hidden for the gun.
            if(PreferenceManager.getSuperMovetutorial() == 1)
            FiringJoyStick.SetActive(true);
            attackButtoon.SetActive(false);
                PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            // Spawns the HolyEffect 0.5 units above the pickup. This must happen before the pickup
            // is deactivated below, though its transform stays readable after that.
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);
            
            // The gun branch equips the hand object but leaves playerWeapons unchanged, unlike the
            // melee branches.
            int playerCompNumber = (int)playerComponents.Gun;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag(Constants.Sword) && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            FiringJoyStick.SetActive(false);
            attackButtoon.SetActive(true);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);

            int playerCompNumber = (int)playerComponents.sword;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
            // Points playerWeapons at the collider checker on the chosen hand object, so the basic
            // attack methods arm the weapon now held.
            gameObject.GetComponent<AttackAnimationEventReciever>().playerWeapons = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[playerCompNumber].GetComponent<WeaponCollisionCheck>();
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag(Constants.Staff) && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            FiringJoyStick.SetActive(false);
            attackButtoon.SetActive(true);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);

            int playerCompNumber = (int)playerComponents.staff;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
            gameObject.GetComponent<AttackAnimationEventReciever>().playerWeapons = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[playerCompNumber].GetComponent<WeaponCollisionCheck>();
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag(Constants.skull) && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            FiringJoyStick.SetActive(false);
            attackButtoon.SetActive(true);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);

            int playerCompNumber = (int)playerComponents.skull;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
            gameObject.GetComponent<AttackAnimationEventReciever>().playerWeapons = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[playerCompNumber].GetComponent<WeaponCollisionCheck>();
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag(Constants.StoneAge) && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            FiringJoyStick.SetActive(false);
            attackButtoon.SetActive(true);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);

            int playerCompNumber = (int)playerComponents.StoneAge;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
            gameObject.GetComponent<AttackAnimationEventReciever>().playerWeapons = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[playerCompNumber].GetComponent<WeaponCollisionCheck>();
            other.gameObject.SetActive(false);

        }

        if (other.CompareTag(Constants.Axe) && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            FiringJoyStick.SetActive(false);
            attackButtoon.SetActive(true);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);

            int playerCompNumber = (int)playerComponents.axe;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
            gameObject.GetComponent<AttackAnimationEventReciever>().playerWeapons = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[playerCompNumber].GetComponent<WeaponCollisionCheck>();

            other.gameObject.SetActive(false);

        }
        // This branch plays the pickup's own AudioSource and hides the pickup 0.5 s later instead
        // of at once, because deactivating the object would cut the sound off.
        if (other.tag == Constants.TANK3D_TAG_HAMMER_Prop && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            other.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(WaitforSoundtoOff(other.gameObject));

            // The hammer is equipped through the dedicated objects, not enableComponent, and it is
            // the only pickup that sets IdelEmptyHandorNot to 1.
            Hammer.SetActive(true);
            HammerButton.SetActive(true);
            CandyStick.SetActive(false);
            FireExtingusher.SetActive(false);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 1);

            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);
        }
        if (other.tag == Constants.TANK3D_Fire_Extingusher && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            // Level 0 is the tutorial level here, so collecting the extinguisher moves the shared
            // tutorial step on by one.
            if(Constants.Selected_Level == 0){
                Constants.tutorial_state++;
            }


            gameObject.GetComponent<Controller3DExample>().setFireExtinguisherCapacity();
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            other.gameObject.SetActive(false);
            

            FireExtingusher.SetActive(true);
            FireExtingusherButton.SetActive(true);
            Hammer.SetActive(false);
            CandyStick.SetActive(false);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            // Resets the spray and pose, and on "player_character" deactivates
            // playerHandComponents[0] 0.6 s later through TurnOffFireExtinguisher.
            disable_fire_exting_E();
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);
        }
        // Unlike the other pickups, the hose plays no collect sound. It hides the held items and
        // leaves the hose in its rest pose with its spray off.
        if (other.tag == Constants.TANK3D_Water_Hose && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            other.gameObject.SetActive(false);
            Hammer.SetActive(false);
            CandyStick.SetActive(false);
            FireExtingusher.SetActive(false);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            disable_fire_hose_E();
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);
        }
        if (other.tag == Constants.TANK3D_CandyStick && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            other.gameObject.SetActive(false);
            // In the super-move tutorial level with the tutorial preference not yet 1, the
            // joystick is jammed and Translate is zeroed so the character stops. The tutorial
            // object is then told it is in tutorial mode.
            if (Constants.Selected_Level == Constants.superMoveTutorial){
                bool stop_attack_for_supertutorial = false;
                if (PreferenceManager.getSuperMovetutorial() != 1)
                {
                    stop_attack_for_supertutorial = true;
                    gameObject.GetComponent<Controller3DExample>().JamJoystick = true;
                    gameObject.GetComponent<Animator>().SetFloat("Translate", 0);
                }
                    

                // FindGameObjectWithTag returns only active objects, so an object tagged
                // "superMoveObj" must be active in the scene or this line fails.
                GameObject.FindGameObjectWithTag("superMoveObj").GetComponent<supermoveintroduction>().pingTutorial = true;
                GameObject.FindGameObjectWithTag("superMoveObj").GetComponent<supermoveintroduction>().isTutorial = stop_attack_for_supertutorial;
                if(stop_attack_for_supertutorial){
                    // Hides the super-move colliders object while the tutorial is running; once it
                    // is inactive, the same search would no longer find it.
                    GameObject.FindGameObjectWithTag("supermoveColliders").SetActive(false);
                    stop_attack_for_supertutorial = false;
                }
            }

            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            Hammer.SetActive(false);
            FireExtingusher.SetActive(false);
            CandyStick.SetActive(true);
            SuperMoveButton.SetActive(true);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);
            disable_fire_hose_E();
            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);
        }
        if (other.tag == Constants.TANK3D_magicMove && gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            other.gameObject.SetActive(false);
            magicMoveButton.SetActive(true);
            // Destroy is deferred to the end of the frame, so the pickup's transform can still be
            // read for the effect position below.
            Destroy(other.gameObject);
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(collectsound);
            PlayerAnim.SetFloat("IdelEmptyHandorNot", 0);

            GameObject HolyEffect = this.gameObject.GetComponent<StickManEscape>().HolyEffect;
            var spawnedEffect = Instantiate(HolyEffect, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);
        }
        // Stores the first family member touched so BentDownDone can reach its Animator later.
        if (other.tag == Constants.TANK3D_TAG_FAMILY && OnlyOnce)
        {
            
                Girl_ = other.gameObject;
                OnlyOnce = false;
            
            
        }
    }
    /// <summary>
    /// Deactivates obj after 0.5 s, long enough for the sound started on it to be heard.
    /// </summary>
    IEnumerator WaitforSoundtoOff(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);
    }
    /// <summary>
    /// Needs Girl_ to be set by a family trigger first. It sets InHand on the first Animator found
    /// on the girl or her children.
    /// </summary>
    private void BentDownDone()
    {
            Animator girlAnimator = Girl_.GetComponentInChildren<Animator>();
            girlAnimator.SetBool("InHand", true);
    }
    /// <summary>
    /// Starts the carrying animation state and switches the NavMeshAgent on.
    /// </summary>
    private void MakeGripForFamily()
    {
        PlayerAnim.SetBool("isFamilyCarried", true);
        PlayerAgent.enabled = true;
    }
    
    IEnumerator PickUpGirl()
    {
        PlayerAnim.SetTrigger("BentDown");
        yield return 0;
    }
   
   /// <summary>
   /// Starts the water spray on every active descendant tagged "waterSpray" and enables its
   /// collider. It then moves the extinguisher into its spraying pose in the hand and starts the
   /// loop sound. GetComponentsInChildren skips inactive objects by default, so spray children
   /// under an inactive object are not reached.
   /// </summary>
   public void enable_fire_exting_E(){
        GameObject Fire_exting = playerHandComponents[(int)playerComponents.fire_extinguisher];
        Transform[] children = Fire_exting.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.CompareTag("waterSpray")){
                child.gameObject.GetComponent<ParticleSystem>().Play();
                child.gameObject.GetComponent<Collider>().enabled = true;
            }
        }

        Fire_exting.transform.localPosition = new Vector3(-0.135f, 0.031f, -0.226f);
        Fire_exting.transform.localRotation = Quaternion.Euler(new Vector3(-21.3293f, 45.01883f, 12.91092f));
        fire_clear_sound.Play();
   }
   public void disable_fire_exting_E(){
       // Only the object named exactly "player_character" runs this reset; on any other object the
       // call does nothing.
       if(this.gameObject.name == "player_character")
       {
            fire_clear_sound.Stop();
            GameObject Fire_exting = playerHandComponents[(int)playerComponents.fire_extinguisher];
            Transform[] children = Fire_exting.GetComponentsInChildren<Transform>();
            foreach (Transform child in children)
            {
                if (child.gameObject.CompareTag("waterSpray")){
                    child.gameObject.GetComponent<ParticleSystem>().Stop();
                }
            }
            // Rest pose in the hand. The numbers pair with the spraying pose in
            // enable_fire_exting_E.
            Fire_exting.transform.localPosition = new Vector3(-0.206f, 0.001f, -0.248f);
            Fire_exting.transform.localRotation = Quaternion.Euler(new Vector3(-10.36926f, 42.75993f, 2.145119f));
            StartCoroutine(TurnOffFireExtinguisher(Fire_exting));
            
        }
   }
   /// <summary>
   /// Hides OBJ after 0.6 s, letting the stopped particles fade before the object disappears.
   /// </summary>
   IEnumerator TurnOffFireExtinguisher(GameObject OBJ){
        yield return new WaitForSeconds(0.6f);
        OBJ.SetActive(false);
   }

    /// <summary>
    /// Starts the hose spray and its colliders, then moves the hose into its spraying pose, in the
    /// same way as the extinguisher version.
    /// </summary>
    void enable_fire_hose_E(){
        GameObject Fire_hose = playerHandComponents[(int)playerComponents.hose];
        Transform[] children = Fire_hose.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.CompareTag("waterSpray")){
                child.gameObject.GetComponent<ParticleSystem>().Play();
                child.gameObject.GetComponent<Collider>().enabled = true;
            }
        }

        Fire_hose.transform.localPosition = new Vector3(0.055f, -0.094f, -0.208f);
        Fire_hose.transform.localRotation = Quaternion.Euler(new Vector3(-37.6145f, -20.4714f, -124.504f));
   }
   /// <summary>
   /// Stops the hose spray, disables its colliders and puts the hose into its rest pose. It is
   /// called on every hose or candy pickup, so it must work while the hose is inactive.
   /// </summary>
   public void disable_fire_hose_E(){
        GameObject Fire_hose = playerHandComponents[(int)playerComponents.hose];
        Transform[] children = Fire_hose.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.gameObject.CompareTag("waterSpray")){
                child.gameObject.GetComponent<ParticleSystem>().Stop();
                child.gameObject.GetComponent<Collider>().enabled = false;
            }
        }

        Fire_hose.transform.localPosition = new Vector3(-0.288f, -0.086f, 0.045f);
        Fire_hose.transform.localRotation = Quaternion.Euler(new Vector3(-22.1542f, 106.42f, 124.905f));
   }
   /// <summary>
   /// Arms the leg collider for the kick. Enemies flag the hit as an enemy attack, and the player
   /// instead plays the kick sound.
   /// </summary>
   private void OnKickAttackStart()
   {
       LegWeapon.enableCollider();
       LegWeapon.canHit = true;
       if (!isPlayer)
           LegWeapon.setEnemyAttack(true);
       else
            kickSound.Play();
   }

   /// <summary>
   /// Disarms the leg collider. Unlike the start, it checks for a missing LegWeapon first.
   /// </summary>
   private void OnKickAttackEnd()
   {
       if (LegWeapon != null)
       {
            LegWeapon.disableCollider();
            LegWeapon.canHit = false;
            if (!isPlayer)
                LegWeapon.setEnemyAttack(false);
       }
   }
   /// <summary>
   /// During the down-defense animation the weapon collider is switched off and the weapon is told
   /// it is in that animation; OnDownDefenseEnd undoes both.
   /// </summary>
   private void OnDownDefenseStart()
   {
        weapon.disableCollider();
        weapon.SetIsDownAnim(true);
   }
   private void OnDownDefenseEnd()
   {
       weapon.enableCollider();
       weapon.SetIsDownAnim(false);
   }
   /// <summary>
   /// Shows the magic-move hand object, hiding the other hand items except punch, and fires the
   /// MagicMoveT trigger.
   /// </summary>
   public void startMagic()
   {
        int playerCompNumber = (int)playerComponents.magicMove;
        gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
        PlayerAnim.SetTrigger("MagicMoveT");
   }

   /// <summary>
   /// Hits every active enemy-tagged object whose distance from this character is at most
   /// magic_range with getHitWithDamage(100, 0, true). With the default of 20, an enemy 20 units
   /// away is hit and one 20.1 units away is not. Each such enemy must have a HealthController.
   /// </summary>
   void endMagic()
   {
        GameObject[] all_enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
        foreach(GameObject go in all_enemies)
        {
            if(Vector3.Distance(this.gameObject.transform.position , go.transform.position) <= magic_range)
            {
                go.gameObject.GetComponent<HealthController>().getHitWithDamage(100, 0, true);

            }
        }
        // Returns to the bare-hand state: punch on and every other hand item off, then the magic
        // button is hidden because the move has been used.
        int playerCompNumber = (int)playerComponents.punch;
        gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(playerCompNumber);
        magicMoveButton.SetActive(false);

   }

   /// <summary>
   /// Runs only when at least one punch flag is false. If both are false, Random.Range(0, 2)
   /// returns 0 or 1 (the upper bound is excluded), and 0 picks punch2 while 1 picks punch1. If one
   /// flag is already set, that punch is replayed without a new roll. If both are set, nothing
   /// happens.
   /// </summary>
   void startPunching()
    {
        if (!punch1 || !punch2) {
            if (!punch1 && !punch2)
            {
             int select_punch = Random.Range(0, 2);
             if (select_punch == 0)
                punch2 = true;
             else
                punch1 = true;
            }
            if (punch1)
            {
                // This variant writes AttackType 40 and arms punch2Weapon.
                PlayerAnim.SetBool("Attacking", true);
                PlayerAnim.SetInteger("AttackType", 40);
                OnPunch2AttackStart();
            }
            if (punch2)
            {
                
                // This variant shows the punch hand object and makes its checker the current
                // weapon, so OnWeaponAttackStart arms the fist and not an earlier weapon.
                int playerCompNumber = (int)playerComponents.punch;
                gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[playerCompNumber].SetActive(true);
                gameObject.GetComponent<AttackAnimationEventReciever>().weapon = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[playerCompNumber].GetComponent<WeaponCollisionCheck>();
                PlayerAnim.SetBool("Attacking", true);
                PlayerAnim.SetInteger("AttackType", 1);
                OnWeaponAttackStart();
            }
        }
   }

   /// <summary>
   /// Ends the punch1 variant. It clears punch1 so the next startPunching rolls again, and writes 0
   /// back to AttackType.
   /// </summary>
   void EndPunching2()
   {
        punch1 = false;
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnPunch2AttackEnd();
   }
   /// <summary>
   /// Ends the punch2 variant. It clears punch2 and disarms weapon (and sword2), the pair armed by
   /// that start.
   /// </summary>
   void EndPunching()
   {
        punch2 = false;
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnWeaponAttackEnd();
   }

   /// <summary>
   /// The basic weapon attack writes AttackType -4 and arms playerWeapons, which the melee pickups
   /// set.
   /// </summary>
   void startPlayerAttack()
   {
        PlayerAnim.SetBool("Attacking", true);
        PlayerAnim.SetInteger("AttackType", -4);
        OnPlayerBasicWeaponAttackStart();
   }

   void EndPlayerAttackE()
   {
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnPlayerBasicWeaponAttackEnd();
   }

   /// <summary>
   /// The kick writes AttackType 4, and endKickingE writes 0 back.
   /// </summary>
   void startKicking()
   {
        PlayerAnim.SetBool("Attacking", true);
        PlayerAnim.SetInteger("AttackType", 4);
        OnKickAttackStart();
   }

   void endKickingE()
   {
        PlayerAnim.SetBool("Attacking", false);
        PlayerAnim.SetInteger("AttackType", 0);
        OnKickAttackEnd();
   }

   /// <summary>
   /// Disarms the picked-up weapon. For the player it also clears the shared isAttackStart flag.
   /// </summary>
   void OnPlayerBasicWeaponAttackEnd()
   {
        if (playerWeapons != null)
        {
            playerWeapons.disableCollider();
            playerWeapons.canHit = false;
            if (!isPlayer)
            {
                playerWeapons.setEnemyAttack(false);
            }
            else
            {
                Constants.isAttackStart = false;
            }
        }
   }

   void OnPlayerBasicWeaponAttackStart()
   {
        // Blocks further attacks through the shared flag. The named coroutine is stopped and
        // started again so that its 3 s timer counts from the latest attack and AttackEnabled
        // comes back even if changeAttackState never runs. StopCoroutine with a string only stops
        // coroutines started with that same string.
        Constants.AttackEnabled = false;
        StopCoroutine("EnableAttackOnException");
        StartCoroutine("EnableAttackOnException");
        if (playerWeapons != null)
        {
            playerWeapons.enableCollider();
            playerWeapons.canHit = true;
            if (!isPlayer)
            {
                playerWeapons.setEnemyAttack(true);
            }
            else
            {
                Constants.isAttackStart = true;

            }
        }
   }


   /// <summary>
   /// Arms weapon and, if it is present and active, sword2. The player plays the swing sound only
   /// when the weapon-equipped preference reads 1.
   /// </summary>
   void OnWeaponAttackStart()
   {
        Constants.AttackEnabled = false;
        StopCoroutine("EnableAttackOnException");
        StartCoroutine("EnableAttackOnException");
        if (weapon != null)
        {
            weapon.enableCollider();
            weapon.canHit = true;
            // sword2 is armed only while its object is active, whereas OnWeaponAttackEnd disarms
            // it whenever it exists.
            if (sword2 != null && sword2.gameObject.activeSelf){
                sword2.enableCollider();
                sword2.canHit = true;
            }
            AIController EnemyAI = GetComponent<AIController>();
            if (!isPlayer)
            {           
                weapon.setEnemyAttack(true);
            }
            else
            {
                Constants.isAttackStart = true;
                if (PreferenceManager.getWeaponEquipped() == 1)
                {

                    swingSound.Play();
                }
            }
        }
   }

   /// <summary>
   /// Arms punch2Weapon. The player hears the swing sound when the weapon-equipped preference is 1,
   /// and the punch sound otherwise.
   /// </summary>
   void OnPunch2AttackStart()
   {
        Constants.AttackEnabled = false;
        StopCoroutine("EnableAttackOnException");
        StartCoroutine("EnableAttackOnException");
        if (punch2Weapon != null)
        {
            punch2Weapon.enableCollider();
            punch2Weapon.canHit = true;
            AIController EnemyAI = GetComponent<AIController>();
            if (!isPlayer)
            {
                
                punch2Weapon.setEnemyAttack(true);
            }
            else
            {
                Constants.isAttackStart = true;
                if (PreferenceManager.getWeaponEquipped()==1)
                {

                    swingSound.Play();
                }
                else
                {
                    PunchSound.Play();
                }
            }
        }
   }
   /// <summary>
   /// Marks an attack animation as playing in the shared flag; changeAttackState clears it.
   /// </summary>
   void attackAnimationStart()
   {
        Constants.is_attacking = true;
   }


   /// <summary>
   /// Disarms weapon and sword2. Enemies clear their attack flag, and the player clears
   /// isAttackStart.
   /// </summary>
   void OnWeaponAttackEnd()
   {
	    if (weapon != null)
	    {
		    weapon.disableCollider();
		    weapon.canHit = false;
            if (sword2 != null)
            {
                sword2.disableCollider();
                sword2.canHit = false;
            }
            if (!isPlayer)
            {
                weapon.setEnemyAttack(false);
            }
            else
            {
                Constants.isAttackStart = false;
            }
	    }
   }

   void OnPunch2AttackEnd()
   {
        if (punch2Weapon != null)
        {
            punch2Weapon.disableCollider();
            punch2Weapon.canHit = false;
            if (!isPlayer)
            {
                punch2Weapon.setEnemyAttack(false);
            }
            else
            {
                Constants.isAttackStart = false;
            }
        }
   }

   /// <summary>
   /// These flags track which punch variant is in progress: punch1 runs the punch2Weapon attack and
   /// punch2 runs the fist weapon.
   /// </summary>
   bool punch1, punch2;
   public GameObject LightningEffect;
   /// <summary>
   /// Destroys the whole weapon GameObject. Unity then treats the field as null, so the weapon null
   /// checks in the attack start and end methods skip it. The methods without a check, such as the
   /// down-defense pair, would fail.
   /// </summary>
   public void disableWeaponObject()
   {
        weapon.canHit = false;
        Destroy(weapon.gameObject);
   }
   /// <summary>
   /// Clears is_attacking and re-enables attacks, ending the block set by the attack start methods
   /// before the 3 s fallback fires.
   /// </summary>
   void changeAttackState()
   {
        Constants.is_attacking = false;
        Constants.AttackEnabled = true;
   }

   /// <summary>
   /// Fallback that re-enables attacks 3 s after the latest attack start, when changeAttackState
   /// has not done it first.
   /// </summary>
   public IEnumerator EnableAttackOnException()
   {
        yield return new WaitForSeconds(3.0f);
        Constants.AttackEnabled = true;
   }

}
