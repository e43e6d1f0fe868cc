/*
 * Turns enemy deaths into pickups, death animations and level completion. Enemies reach giveBonus
 * through their HealthController onDeath event: Start wires the enemies it finds, SurvialOnDeath
 * and TutorialEnemies wire others, and WazirTransformation wires the knight it spawns. giveBonus
 * drops an immediate bonus, starts AnimateDeath, updates the kill counters and HUD, and counts
 * enemyCount down toward completion. AnimateDeath disables the body, clones gift and item
 * templates above it, then destroys it or, for a rebirth enemy, starts its ReBirth coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public class KillBonusManager : MonoBehaviour
{
	public GameObject tutorialGift;
	/// <summary>
	/// AnimateDeath rewrites gift1 to gift3 in place with the latest enemy's drop type and value
	/// before cloning one, so every clone carries the values of the most recent death.
	/// </summary>
	public GameObject gift1;
	public GameObject gift2;
	public GameObject gift3;
	/// <summary>
	/// key, card, Gun and Uniform are moved to 0.5 above a body and cloned there; a null field
	/// skips that drop.
	/// </summary>
	public GameObject key;
	public GameObject card;
	public GameObject Knight;
	public GameObject Cyclone;
	public GameObject HolyEffect;
	public GameObject Gun;
	public GameObject Uniform;

	private GameObject[] KillObjects;
	public HudScript hud;
	public GameObject healthBonus;
	public GameObject cashBonus;
	public GameObject TimeBonus;
	public TextMesh killedbar;

	/// <summary>
	/// Enemies left before the level completes: counted up in Start and down in giveBonus. In
	/// survival it is set to 10000, so completion would need that many counted deaths.
	/// </summary>
	private int enemyCount;
	public GameObject tutorial3CashPos;
	private int enemiesKilled;
	// Rebirth enemies already counted down: one rises again after each death, but counts once.
	private System.Collections.Generic.HashSet<GameObject> rebirthsCounted = new System.Collections.Generic.HashSet<GameObject> ();

	/// <summary>
	/// Subscribes two enemies directly without raising enemyCount; each needs a HealthController,
	/// or the subscription throws.
	/// </summary>
	public void TutorialEnemies(GameObject Enemy1, GameObject Enemy2)
	{
		Enemy1.GetComponent<HealthController> ().onDeath += giveBonus;
		Enemy2.GetComponent<HealthController> ().onDeath += giveBonus;
	}

	IEnumerator Start ()
	{
		// Only enemies that exist after this 1.2 s wait are found; later ones must be registered
		// through the other methods.
		yield return new WaitForSeconds (1.2f);
		KillObjects = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);
		foreach (GameObject KillObject in KillObjects) {
			// In survival the found enemies are not subscribed; their deaths reach giveBonus only
			// if SurvialOnDeath registered them.
			if (Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL) {
				enemyCount = 10000;
			} else {
				enemyCount++;
				KillObject.GetComponent<HealthController> ().onDeath += giveBonus;
			}
		}
	}

	public void SurvialOnDeath(GameObject go)
	{
		go.GetComponent<HealthController> ().onDeath += giveBonus;
	}

	void Update()
	{
	}

	/// <summary>
	/// GO is the dying object and isReBirthEnemy marks a death it will rise from. Example: a
	/// rebirth enemy killed twice adds 2 to enemiesKilled and the HUD, 0 to the session total, and
	/// lowers enemyCount once.
	/// </summary>
	void giveBonus(GameObject GO, bool isReBirthEnemy)
	{
		if (!isReBirthEnemy) {
			Constants.enemieskilledinSession++;
		}
		HealthController objHealth = GO.GetComponent<HealthController> ();
		// canGiveBonus gates only this immediate drop; AnimateDeath still runs and may drop gifts
		// and items.
		if (objHealth.canGiveBonus) {
			Vector3 position = new Vector3 (GO.transform.position.x, GO.transform.position.y, GO.transform.position.z);
			switch(GO.GetComponent<HealthController>().characterType)
			{
			// An enemy drops the one bonus prefab that matches its dropType, carrying its
			// dropValue.
			case HealthController.ObjectType.ENEMY:
				switch (objHealth.dropType) {
				case Bonus.BonusType.CASH:
					GameObject CashGift = (GameObject)Instantiate (cashBonus, position, GO.transform.rotation);
					CashGift.GetComponent<Bonus>().value = objHealth.dropValue;
					break;

				case Bonus.BonusType.HEALTH:
					GameObject HealthGift = (GameObject)Instantiate (healthBonus, position, GO.transform.rotation);
					HealthGift.GetComponent<Bonus>().value = objHealth.dropValue;
					break;

				case Bonus.BonusType.TIME:
					GameObject TimeGift = (GameObject)Instantiate (TimeBonus, position, GO.transform.rotation);
					TimeGift.GetComponent<Bonus>().value = objHealth.dropValue;
					break;
				}
				break;
		
			case HealthController.ObjectType.FURNITURE:
				if(UnityEngine.Random.Range(0.0f,1.0f)> 0.5f)
				{
					if(UnityEngine.Random.Range(0.0f,1.0f)== 0.6f)
					{
						Instantiate(healthBonus,position, GO.transform.rotation);
					}
					if(UnityEngine.Random.Range(0.0f,1.0f)== 0.6f)
					{
						Instantiate(TimeBonus,position,GO.transform.rotation);
					}
				}
				break;

			default:
				break;
			}


		}
		// The coroutine runs on this manager, so it continues after the body's components are
		// disabled, but stops if this manager's GameObject is deactivated or destroyed.
		StartCoroutine (AnimateDeath (GO, isReBirthEnemy));
		
		enemiesKilled++;
		if (Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL) {
			Constants.lastSurvKilled++;
		}

		//GA
		SingeltonBase <GAManager>.Instance.LogDesignEvent (Constants.Return_Game_Mode () + "Mission" + Constants.Selected_Level + ":Enemy" + enemiesKilled  + "Killed");
		// Each registered enemy decrements once per death, a rebirth enemy on its first death only; a
		// handler registered twice on one enemy would count its death twice.
		if (!isReBirthEnemy || rebirthsCounted.Add (GO)) {
			enemyCount--;
		}
		killedbar.text = enemiesKilled.ToString ();
		// Completion fires on the death that takes the count from 1 to 0; escape levels never
		// complete here.
		if (enemyCount == 0) {
			if (!hud.spawnManager.def.isEscapeLevel) {
				hud.lvlComplete(false);
			}
		}
	}
	/// <summary>
	/// Timing: a final death waits 1 s, spills blood, waits 1 s, drops items, waits 5 s and is
	/// destroyed, 7 s in all. A rebirth death waits 1 s, drops items, waits 5 s plus 1 s and then
	/// revives, also 7 s.
	/// </summary>
	IEnumerator AnimateDeath(GameObject GO, bool isReBirth = false)
	{
		// A rebirth enemy only loses AI, collider, line of sight and navigation and starts its
		// death animation; it is kept so ReBirth can restore it.
		if (isReBirth) {
			GO.GetComponent<AIController> ().enabled = false;
			GO.GetComponent<CapsuleCollider> ().enabled = false;
			if (GO.GetComponent<AIController> ().lineofsight != null) {
				GO.GetComponent<AIController> ().lineofsight.SetActive (false);
			}
			GO.GetComponent<NavMeshAgent> ().enabled = false;
			GO.GetComponent<Animator> ().SetInteger ("State", 2);
			GO.GetComponent<Animator> ().SetInteger ("DeathType", GO.GetComponent<HealthController> ().DeathType);
			yield return new WaitForSeconds (1.0f);
		} else {
		// A final death also marks the AI dead, stops random attacks, clears the anger and attack
		// flags and turns on root motion, so the animation moves the body.
		GO.GetComponent<AIController>().hudOverride = true;
		GO.GetComponent<AIController>().isDead = true;
		GO.GetComponent<AIController>().stopRandomAttack();
		GO.GetComponent<AIController> ().enabled = false;
		if (GO.GetComponent<AIController> ().lineofsight != null) {
			GO.GetComponent<AIController> ().lineofsight.SetActive (false);
		}
		GO.GetComponent<CapsuleCollider> ().enabled = false;
		GO.GetComponent<NavMeshAgent> ().enabled = false;
		GO.GetComponent<Animator> ().SetBool ("IsAngry", false);
		GO.GetComponent<Animator> ().SetBool ("Attacking", false);
		GO.GetComponent<Animator> ().SetInteger ("State", 2);
		GO.GetComponent<Animator> ().SetInteger ("DeathType", GO.GetComponent<HealthController> ().DeathType);
		GO.GetComponent<Animator> ().applyRootMotion = true;
		
		//code for blood staining
		yield return new WaitForSeconds(1.0f);
		GO.GetComponent<bloodSpillScript>().spillBloodHandler();
		
		yield return new WaitForSeconds(1.0f);
		}
		// The gift templates take this enemy's dropType and dropValue even when have_gifts is
		// false; the change then simply waits for the next clone.
		HealthController health = GO.GetComponent<HealthController> ();
		Vector3 bonusPosition = new Vector3 (GO.transform.position.x, GO.transform.position.y, GO.transform.position.z);
		switch(GO.GetComponent<HealthController>().characterType)
		{
		case HealthController.ObjectType.ENEMY:
			switch (health.dropType) {
			case Bonus.BonusType.CASH:
				gift1.GetComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
				gift1.GetComponent<Bonus>().value = health.dropValue;
				gift2.GetComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
				gift2.GetComponent<Bonus>().value = health.dropValue;
				gift3.GetComponent<Bonus>().bonusType = Bonus.BonusType.CASH;
				gift3.GetComponent<Bonus>().value = health.dropValue;
				break;
				
			case Bonus.BonusType.HEALTH:
				gift1.GetComponent<Bonus>().bonusType = Bonus.BonusType.HEALTH;
				gift1.GetComponent<Bonus>().value = health.dropValue;
				gift2.GetComponent<Bonus>().bonusType = Bonus.BonusType.HEALTH;
				gift2.GetComponent<Bonus>().value = health.dropValue;
				gift3.GetComponent<Bonus>().bonusType = Bonus.BonusType.HEALTH;
				gift3.GetComponent<Bonus>().value = health.dropValue;
				break;
				
			case Bonus.BonusType.TIME:
				gift1.GetComponent<Bonus>().bonusType = Bonus.BonusType.TIME;
				gift1.GetComponent<Bonus>().value = health.dropValue;
				gift2.GetComponent<Bonus>().bonusType = Bonus.BonusType.TIME;
				gift2.GetComponent<Bonus>().value = health.dropValue;
				gift3.GetComponent<Bonus>().bonusType = Bonus.BonusType.TIME;
				gift3.GetComponent<Bonus>().value = health.dropValue;
				break;
			}
			break;
				
		// Furniture drops are rolled here a second time, independently of the roll in giveBonus.
		case HealthController.ObjectType.FURNITURE:
			if(UnityEngine.Random.Range(0.0f,1.0f)> 0.5f)
			{
				if(UnityEngine.Random.Range(0.0f,1.0f)== 0.6f)
				{
					Instantiate(healthBonus,bonusPosition,GO.transform.rotation);
				}
				if(UnityEngine.Random.Range(0.0f,1.0f)== 0.6f)
				{
					Instantiate(TimeBonus,bonusPosition,GO.transform.rotation);
				}
			}
			break;
					
		default:
			break;
		}
		
		// Random.Range(0,3) returns 0, 1 or 2 because the integer upper bound is exclusive; all
		// three gift templates must be set or no gift drops.
		if (GO.GetComponent<AIController> ().have_gifts && gift1 != null && gift2 != null && gift3 != null) {
			int randomGift = UnityEngine.Random.Range(0,3);
			// On the super-move tutorial level, until Constants.gotGift is set, the tutorial gift
			// replaces the random one and appears at tutorial3CashPos instead of at the body.
			if(Constants.Selected_Level == Constants.superMoveTutorial && !Constants.gotGift)
			{
				GameObject HolyEffectObj2 = (GameObject)GameObject.Instantiate (HolyEffect,tutorial3CashPos.transform.position,Quaternion.identity);
				tutorialGift.transform.position = tutorial3CashPos.transform.position;
				Instantiate(tutorialGift);
			}
			else if (randomGift == 0) {
				GameObject HolyEffectObj = (GameObject)GameObject.Instantiate (HolyEffect,new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z),Quaternion.identity);
				// Instantiate copies the template's position, so the template is moved first.
				gift1.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z);
				Instantiate(gift1);
			} else if(randomGift == 1) {
				GameObject HolyEffectObj = (GameObject)GameObject.Instantiate (HolyEffect,new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z),Quaternion.identity);
				gift2.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z);
				Instantiate(gift2);
			} else if(randomGift == 2) {
				GameObject HolyEffectObj = (GameObject)GameObject.Instantiate (HolyEffect,new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z),Quaternion.identity);
				gift3.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z);
				Instantiate(gift3);
			}
		}

		
		// Each item flag on the AIController adds its own drop, so one death can drop several
		// items.
		if (GO.GetComponent<AIController>().have_key && key != null) {
			key.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z);
			Instantiate(key);
		}
		
		if (GO.GetComponent<AIController>().have_card && card != null) {
			  card.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z);
			Instantiate(card);
		}
		
		
		if (GO.GetComponent<AIController>().have_Gun && Gun != null) {
			Gun.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z);
			Instantiate(Gun);
		}
		
		if (GO.GetComponent<AIController>().Droping_Uniform && Uniform != null) {
			Uniform.transform.position = new Vector3(GO.transform.position.x,GO.transform.position.y + 0.5f,GO.transform.position.z);
			Instantiate(Uniform);
		}

		yield return new WaitForSeconds (5.0f);
		if (!isReBirth) {
			Destroy (GO);
		} else {
			yield return new WaitForSeconds(1.0f);
			// ReBirth runs on the enemy's HealthController; a rebirth enemy is never destroyed
			// here.
			StartCoroutine (health.ReBirth ());
		}
	}
	/// <summary>
	/// The Cyclone plays at GO for 4 s, then GO is deactivated rather than destroyed, and a Knight
	/// takes its place and pose. The Knight is subscribed to giveBonus, so its death is handled
	/// like that of any registered enemy.
	/// </summary>
	public IEnumerator WazirTransformation(GameObject GO)
	{
		GO.GetComponent<Collider> ().enabled = false;
		GO.GetComponent<AIController> ().enabled = false;
		GO.GetComponent<Animator> ().SetFloat ("Translate", 0);
		GameObject CycloneObj = (GameObject)GameObject.Instantiate (Cyclone);
		CycloneObj.transform.position = GO.transform.position;
		CycloneObj.transform.rotation = GO.transform.rotation;
		yield return new WaitForSeconds(4.0f);
		GameObject HolyEffectObj = (GameObject)GameObject.Instantiate (HolyEffect);
		HolyEffectObj.transform.position = GO.transform.position;
		HolyEffectObj.transform.rotation = GO.transform.rotation;
		GO.SetActive (false);
		GameObject knightObj = (GameObject)GameObject.Instantiate (Knight);
		knightObj.transform.position = GO.transform.position;
		knightObj.transform.rotation = GO.transform.rotation;
		knightObj.GetComponent<HealthController> ().onDeath += giveBonus;
	}
}
