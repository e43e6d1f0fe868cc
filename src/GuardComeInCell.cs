/*
 * Once Constants.copComeToCell is set, for example by DoorBehaviors, this guard stops its patrol
 * and AI. It then walks by NavMeshAgent to the object tagged "guardComeInCellTarget". On arrival
 * it raises the super-move enemy count, clears the flag and turns to face y -140.
 */
using UnityEngine;

public class GuardComeInCell : MonoBehaviour {

	public Transform target;
	NavMeshAgent agent;
	Animator anim;
	int waitInc;
	public bool startFollow;

	public AudioClip holdSound;
	bool onceplayed = false;
	// Use this for initialization
	void Start () {
		// This overwrites any inspector target and needs exactly such a tagged object in the
		// scene.
		target = GameObject.FindGameObjectWithTag ("guardComeInCellTarget").gameObject.transform;
		agent = this.gameObject.GetComponent<NavMeshAgent> ();
		anim = this.gameObject.GetComponent<Animator> ();
	}

	void soundDelay ()
	{
		// Clearing the shared flag after 2 seconds lets other guards play their hold sound.
		Constants.enemySound = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Constants.copComeToCell == true) {
			// onceplayed is never cleared, so each guard plays its sound at most once.
			if (Constants.enemySound == false && onceplayed == false && holdSound != null) {
				onceplayed = true;
								Constants.enemySound = true;
								audio.PlayOneShot (holdSound);
				Invoke("soundDelay" ,2f);
						}

			this.gameObject.GetComponent<EnemyPetrol> ().enabled = false;
			this.gameObject.GetComponent<AIController>().enabled = false;
			
			// waitInc counts the frames since the flag was seen.
			waitInc++;
		
			agent.enabled = true;
			anim.SetFloat ("Translate", 0.03f);
			
			agent.destination = target.position;
			// remainingDistance can read 0 in the first frames after a destination is set, before
			// a path exists. Requiring waitInc above 5 keeps that from counting as arrival.
			if(agent.remainingDistance <= 0.2f )
			{
				if(waitInc>5)
				{
					// Clearing copComeToCell makes Update skip this block from the next frame on.
					Constants.superMoveEnemyCount++;
					Invoke ("stopEnemy", 0.15f);
					Constants.copComeToCell = false;

				}
			}
		}
	}

	/// <summary>
	/// Runs 0.15 seconds after arrival, turning the guard to y -140 and stopping its walk
	/// animation.
	/// </summary>
	void stopEnemy ()
	{
		Vector3 angles = transform.localEulerAngles;
		angles.y = -140f;
		transform.localEulerAngles = angles;
		anim.SetFloat ("Translate", 0f);

	}
}
