/*
 * Applies in the super-move tutorial level while the stored super-move tutorial value is not 1.
 * Under those conditions this object's colliders are enabled on Start and on each OnEnable. The
 * first player contact with its trigger then bumps Constants.tutorialIncremental and sets the
 * parent object's AIController to attacking.
 */
using UnityEngine;

public class EnemyWithGun : MonoBehaviour
{
    /// <summary>
    /// Latches after the first counted contact, so later trigger entries leave the counter alone.
    /// </summary>
    private bool local_Lock = false;
	void Start ()
    {
        if(Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1)
        {
            Collider[] colliders = gameObject.GetComponents<Collider>();
            foreach(Collider c in colliders)
		        c.enabled = true;
        }
	}

	void OnEnable ()
    {
        if(Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1)
        {
            Collider[] colliders = gameObject.GetComponents<Collider>();
            foreach(Collider c in colliders)
		        c.enabled = true;
        }
	}
   
	
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag(Constants.TANK3D_TAG_PLAYER) && Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1 && !(local_Lock))
        {
            local_Lock = true;
	        Constants.tutorialIncremental++;
	        GameObject enemy = gameObject.transform.parent.gameObject;
	        enemy.GetComponent<AIController>().isAttacking = true;
        }
    }
}
