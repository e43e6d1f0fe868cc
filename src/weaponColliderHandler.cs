using UnityEngine;

/// <summary>
/// Turns all weapon colliders on or off together. Every entry needs a Collider, or the loop throws.
/// </summary>
public class weaponColliderHandler : MonoBehaviour {

	public GameObject[] weapons;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void enable_weapon_collider(){

		foreach(GameObject weapon in weapons){
			weapon.GetComponent<Collider>().enabled = true;
		}
	}

	void disable_weapon_collider(){
		
		foreach(GameObject weapon in weapons){
			weapon.GetComponent<Collider>().enabled = false;
		}

	}
}
