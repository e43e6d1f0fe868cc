/*
 * Toggles the player between walking and sneaking each time the tap controller reports a finger
 * touch, but only outside first-person view. Sneaking sets the animator's SneakMode float to 1,
 * tells Controller3DExample and lowers both footstep volumes to 0.3; leaving sneak restores volume
 * 1. Constants.sneakMode and MovePlayerBehindBed.sneakMode record the entry into sneaking.
 * ChangeToSneak and ChangeToIdle ramp the float over frames instead of setting it at once.
 */
using UnityEngine;
using System.Collections;

public class SneakMode : MonoBehaviour {

    public CNAbstractController tapScreen;

    public Animator playerAnim;
    public AudioSource rightFootAudio;
    public AudioSource leftFootAudio;
    public GameObject RightFoot;
    public GameObject LeftFoot;

    public Transform standLeftPos, standRightPos;
    public Transform sneakLeftPos, sneakRightPos;

	// Use this for initialization
	void Start () {

        tapScreen.FingerTouchedEvent += (CNAbstractController obj) => {
            return;
        };

        tapScreen.FingerTouchedEvent += ModeChange;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ModeChange(CNAbstractController obj) {

        if (!CameraSwitch.is1stPersonView&&tapScreen!=null)
        
        {
            // The animator float itself holds the current mode: 0 means walking, and any other
            // value counts as sneaking and leads to the exit branch.
            if (playerAnim.GetFloat("SneakMode") == 0)
            {
                if (Constants.sneakMode == 0)
                {
                    Constants.sneakMode = 1;
                    // MovePlayerBehindBed.sneakMode is only set to true here; leaving sneak resets
                    // only Constants.sneakMode.
                    MovePlayerBehindBed.sneakMode = true;
                }
                playerAnim.SetFloat("SneakMode",1f);
                GetComponent<Controller3DExample>().ifSneakMode = true;
                rightFootAudio.volume = 0.3f;
                leftFootAudio.volume = 0.3f;
            }

            else
            {
                Constants.sneakMode = 0;
                playerAnim.SetFloat("SneakMode", 0f);
                GetComponent<Controller3DExample>().ifSneakMode = false;
                rightFootAudio.volume = 1f;
                leftFootAudio.volume = 1f;
            }
          
        }
 
	}

    IEnumerator ChangeToSneak()
    {
        float transition = 0f;
      
        // Rises by 0.05 per frame and stops once past 0.9, with no final set to 1.
        while (transition <= 0.9f)
        {
            yield return new WaitForEndOfFrame();
            transition += 0.05f;
            playerAnim.SetFloat("SneakMode", transition);
        }
         yield return null;
    }

    IEnumerator ChangeToIdle()
    {
        float transition = 1f;

        // Falls by 0.05 per frame until at or below 0.1, then sets exactly 0.
        while (transition > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transition -= 0.05f;
            playerAnim.SetFloat("SneakMode", transition);
        }
        transition = 0f;
        playerAnim.SetFloat("SneakMode", transition);
        yield return null;
        
    }

}
