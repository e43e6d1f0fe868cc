/*
 * A door that frees its rigidbody when an object tagged "MUG" enters its trigger. It raises
 * copComeToCell, which GuardComeInCell watches to send the guard to the cell.
 */
using UnityEngine;

public class DoorBehaviors : MonoBehaviour {
	public AudioSource source;
	public AudioClip MugSmashSound;
	// Use this for initialization
	void Start () {
		// The flag is reset at scene start so the guard does not set off from an earlier state.
		Constants.copComeToCell = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
				if (other.gameObject.CompareTag("MUG"))
				 {
			// Removing every constraint lets physics move and turn the door freely.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                          // The same object must carry a MugDoor component, which is read for its
                          // level. The sound plays only on that level.
                          if ((source!=null) && (MugSmashSound != null) && (Constants.Selected_Level == GetComponent<MugDoor>().defaultLevelNumber)) 
					{
						source.PlayOneShot (MugSmashSound);
					}
					Constants.copComeToCell = true;
					Constants.playerThroughCup = true;
					
				}

						
	}
}
