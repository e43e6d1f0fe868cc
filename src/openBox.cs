/*
 * Opens a lid once, when an object tagged as the player enters this object's trigger. The trigger
 * colliders are switched off, and a coroutine eases the lid's z rotation toward rotationAngle each
 * frame. When the lid is within one degree of the target, the rotation stops and enableCollider is
 * activated, at most once.
 */
using UnityEngine;
using System.Collections;


public class openBox : MonoBehaviour
{
    public GameObject lid;
    bool  startRotate;
    bool isRotated;
    bool isCollidersEnabled;
    public GameObject enableCollider;
    public float rotationAngle = 10.0f;
    public float rotationSpeed = 1.0f;

	// Use this for initialization
	void Start () {
	
	}

    #region Co-ROUTINES

    #region lerpCoroutine

    /// <summary>
    /// Each frame z moves by the fraction Time.deltaTime of the remaining angle. With rotationAngle
    /// 10, z at 0 and deltaTime 0.02, z goes to 0.2, then about 0.396, and slows as it nears the
    /// target.
    /// </summary>
    private IEnumerator lerpCoroutine()
    {
        if(startRotate)
        {
            while(startRotate)
            {
                var rot = lid.transform.eulerAngles;
                rot = new Vector3(rot.x, rot.y, Mathf.LerpAngle(rot.z, rotationAngle, Time.deltaTime));
                lid.transform.eulerAngles = rot;
                // The lerp approaches the target ever more slowly, so a one-degree band ends the
                // loop; with rotationAngle 10 it stops once z is between 9 and 11.
                if (lid.transform.eulerAngles.z >= rotationAngle - 1 && (lid.transform.eulerAngles.z <= (rotationAngle + 1)))
                {
                    startRotate = false;
                    if (!isCollidersEnabled)
                    {
                        isCollidersEnabled = true;
                        enableCollider.SetActive(true);
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    #endregion

    #endregion

    // Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            // isRotated is never cleared, so only the first player entry opens the lid.
            if (!isRotated)
            {
                startRotate = true;
                isRotated = true;
                // Only trigger colliders are disabled, which stops further trigger events from
                // them while solid colliders stay active.
                Collider[] colliders = gameObject.GetComponents<Collider>();
                foreach (Collider ownCollider in colliders)
                {
                    if (ownCollider.isTrigger)
                    {
                        ownCollider.enabled = false;
                    }
                }

                StartCoroutine(lerpCoroutine());
            }
        }
    }
}
