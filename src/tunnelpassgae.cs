/*
 * Moves the player through a tunnel. When the player tag enters the trigger, it shows a fade
 * object, plays the fade sound, disables the player's NavMeshAgent and shifts the player's parent
 * by end_position_offset. After 0.3 seconds, a coroutine restores the player's saved local
 * position and re-enables the agent. The fade object is hidden and its sprite colour reset eleven
 * seconds after entry.
 */
using UnityEngine;
using System.Collections;

public class tunnelpassgae : MonoBehaviour
{
    public Vector3 end_position_offset;
    public GameObject fadeIn;
    AudioSource fadeInSound;
    Vector3 savedLocalPosition;
    // Use this for initialization
    void Start ()
    {
        fadeInSound = GameObject.FindGameObjectWithTag("FadeSound").GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == Constants.TANK3D_TAG_PLAYER)
        {
            savedLocalPosition = other.gameObject.transform.localPosition;
            fadeIn.SetActive(true);
            // The agent stays off during the jump so that it does not move the transform, and
            // EnableNavMesh turns it back on.
            other.gameObject.GetComponent<NavMeshAgent>().enabled = false;
            fadeInSound.Play();
            Invoke("tempfunction",1.0f);
            other.gameObject.transform.parent.transform.position += end_position_offset;
            StartCoroutine(EnableNavMesh(other));
        }
        
    }

    IEnumerator EnableNavMesh(Collider obj)
    {
        yield return new WaitForSeconds(0.3f);
        obj.gameObject.transform.localPosition = savedLocalPosition;
        obj.gameObject.GetComponent<NavMeshAgent>().enabled = true;

    }

    /// <summary>
    /// Chains into ResetFade, which gives 1 + 10 = 11 seconds from entry until the fade is reset.
    /// </summary>
    void tempfunction()
    {
        Invoke("ResetFade", 10);
    }

    void ResetFade()
    {
        fadeIn.SetActive(false);
        Color fadeColor = Color.black;
        fadeColor.a= 255;
        fadeIn.GetComponent<tk2dSprite>().color = fadeColor;
    }

}
