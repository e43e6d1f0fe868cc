/*
 * Enables every collider on this object at Start and each time the object is enabled, but only on
 * the fight tutorial level while that tutorial is not recorded as done. Under the same conditions,
 * the first player trigger entry increments Constants.tutorialIncremental and sets isAttacking on
 * the parent's AIController.
 */
using UnityEngine;

public class tutorialEnemyCatch : MonoBehaviour
{
    /// <summary>
    /// Nothing clears local_Lock, so each instance reacts to the player only once.
    /// </summary>
    bool local_Lock;
    // Use this for initialization
    void Start()
    {
        if (Constants.Selected_Level == Constants.fightTutorialLevel)
        {
            if (PreferenceManager.getFighttutorial() != 1)
            {
                Collider[] colliders = gameObject.GetComponents<Collider>();

                foreach (Collider collider in colliders)
                {
                    collider.enabled = true;
                }
            }
        }
    }

    void OnEnable()
    {
        if (Constants.Selected_Level == Constants.fightTutorialLevel)
        {
            if (PreferenceManager.getFighttutorial() != 1)
            {
                Collider[] colliders = gameObject.GetComponents<Collider>();

                foreach (Collider collider in colliders)
                {
                    collider.enabled = true;
                }
            }
        }
            
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER) && Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial()!=1 && !local_Lock)
        {
            local_Lock = true;
            Constants.tutorialIncremental++;
            // The parent is assumed to carry an AIController, which this object's trigger switches
            // into attacking.
            GameObject enemy = gameObject.transform.parent.gameObject;
            enemy.GetComponent<AIController>().isAttacking = true;
        }
    }
}
