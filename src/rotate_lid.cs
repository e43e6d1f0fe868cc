/*
 * Swings pivot about the y axis to angle over time seconds while an object tagged as the player is
 * inside this trigger. It swings back to 0 when that object leaves.
 */
using UnityEngine;

public class rotate_lid : MonoBehaviour {
    public GameObject pivot;
    public float angle;
    public float time;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            LeanTween.rotateY(pivot, angle, time);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(Constants.TANK3D_TAG_PLAYER))
        {
            LeanTween.rotateY(pivot, 0, time);
        }
    }
}
