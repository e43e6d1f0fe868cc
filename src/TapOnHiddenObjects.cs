/*
 * Routes each new left click to the object under it, found by a raycast from the main camera and
 * chosen by tag. Pickups in first-person view go to MoveObjects and clear their info entry.
 * switchCam objects point CameraSwitch at their view, and action, family, cell-mate and
 * tape-recorder objects run ActionScript.performAction. Zoom objects toggle ZoomObjects, paper
 * codes toggle PaperCode, and codeGiven resets GiveCode. In the tutorial level, until its
 * preference is set, a tap counts only if its TutorialSteps number equals
 * HiddenObjectTutorial.tutorialSteps. Misses in first-person view eventually show a random hint.
 */
using UnityEngine;

public class TapOnHiddenObjects : MonoBehaviour {

    /// <summary>
    /// Total hidden objects per level, indexed by level number and read only to build the log
    /// strings.
    /// </summary>
    public int[] levelsHiddenObjects;
    public GameObject MovementPosition;
    public GameObject camera;
    public GameObject followObject;
    Vector3 destScale;
    GameObject tappedObject;
    float Scaletime;
    /// <summary>
    /// Misses allowed before a random hint; it starts at 8 and is later redrawn between 4 and 7.
    /// </summary>
    int count = 8;
    /// <summary>
    /// Misses in first-person view since the last hint or successful tap.
    /// </summary>
    int currentCount;
    /// <summary>
    /// Pickups made since Start; logged with each tap.
    /// </summary>
    int hiddenObjectCounter;
    public GameObject UI;
    public AudioSource tapSound;

	// Use this for initialization
	void Start () {
        hiddenObjectCounter = 0;
	}

    void Update()
    {
        // Runs Tap only on the frame the button goes down, not while it is held.
        if (Input.GetMouseButtonDown(0))
        {
            Tap();
        }
    }

    void resetRandomCount()
    {
        currentCount = 0;
        // The int overload excludes the maximum, so the next threshold is 4 to 7 misses.
        count = Random.Range(4, 8);
    }

    /// <summary>
    /// Returns true once currentCount reaches count and restarts the counter with a new threshold.
    /// Example: with count 5, the fifth miss in a row shows a hint and starts counting again from
    /// 0.
    /// </summary>
    bool isNeedToShowRandomMessage()
    {
        bool random = false;
        if (currentCount >= count)
        {
            random = true;
            resetRandomCount();
        }

        return random;
    }

	public void Tap ()
    {

        // Uses Camera.main, so a camera tagged MainCamera must exist.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // A tap that hits no collider does nothing and does not count as a miss.
        if(Physics.Raycast(ray,out hit))
        {
            tappedObject = hit.collider.gameObject;
            //Object Pick hidden state
            if (tappedObject.CompareTag("ObjectPickUp") && CameraSwitch.is1stPersonView && Constants.isCodeScreen==false)
            {
                // Tutorial gate: applies only in the tutorial level while its stored preference
                // still reads 0.
                if (Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() == 0)
                {
                    // Out-of-order taps are ignored entirely: no sound, no log and no miss count.
                    if (HiddenObjectTutorial.tutorialSteps == tappedObject.GetComponent<TutorialSteps>().tutorialStepNo)
                    {
                        // levelsHiddenObjects is indexed by level number, so it must have an entry
                        // for every level played. Each pickup counts one more object found.
                        hiddenObjectCounter++;
                        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                        tapSound.Play();
                       
                        GameObject.FindGameObjectWithTag("metaData").GetComponent<MoveObjects>().Move(tappedObject.gameObject, true);
                        // The step advances only after the pickup, so the next object in the
                        // sequence becomes the tappable one.
                        HiddenObjectTutorial.tutorialSteps++;
                        ObjectIdentifier obj_identification = tappedObject.gameObject.GetComponent<ObjectIdentifier>();
                        GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(obj_identification.type);
                        currentCount = 0;

                    }
                }
                else
                {
                    hiddenObjectCounter++;
                    SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                    tapSound.Play();
                  
                    GameObject.FindGameObjectWithTag("metaData").GetComponent<MoveObjects>().Move(tappedObject.gameObject, true);
                    // Pickup objects need an ObjectIdentifier; its type is the entry removed from
                    // the info list.
                    ObjectIdentifier obj_identification = tappedObject.gameObject.GetComponent<ObjectIdentifier>();
                    GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(obj_identification.type);

                    // A successful tap restarts the miss count toward the next hint.
                    currentCount = 0;
                }
                }
            //Camera Change
            else if (tappedObject.CompareTag("switchCam"))
            {
                if (Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() == 0)
                {
                    // In the tutorial only step 0 allows a camera change, and the switch's
                    // collider is turned off so that switch cannot be tapped again.
                    if (HiddenObjectTutorial.tutorialSteps == 0)
                    {
                        CameraSwitch globalSwitch = FindObjectOfType<CameraSwitch>();
                        tappedObject.gameObject.GetComponent<BoxCollider>().enabled = false;
                        globalSwitch.firstPersonCam = tappedObject.GetComponent<CameraShifting>().cameraPosition.transform;
                        globalSwitch.lookAtPos = tappedObject.GetComponent<CameraShifting>().LoockAtPos.transform;
                        globalSwitch.SwitchCamera();
                        HiddenObjectTutorial.tutorialSteps++;
                    }
                }
                else
                {
                    CameraSwitch globalSwitch = FindObjectOfType<CameraSwitch>();
                    // CameraShifting supplies the view position and the look target; SwitchCamera
                    // runs only after both are set.
                    globalSwitch.firstPersonCam = tappedObject.GetComponent<CameraShifting>().cameraPosition.transform;
                    globalSwitch.lookAtPos = tappedObject.GetComponent<CameraShifting>().LoockAtPos.transform;
                    globalSwitch.SwitchCamera();
                }
                }
            //Object Action
       
            else if ( (tappedObject.CompareTag("ObjectAction") && CameraSwitch.is1stPersonView)  || tappedObject.CompareTag("Family") || (tappedObject.CompareTag("cellMate") && CameraSwitch.is1stPersonView) || (tappedObject.CompareTag("tapeRecorderGiven") && CameraSwitch.is1stPersonView)  )
            {
                // Family-tagged objects pass without first-person view and the other action tags
                // need it; no action runs while the code screen is up.
                if (Constants.isCodeScreen == false)
                {
                    if (Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() == 0)
                    {
                        if (HiddenObjectTutorial.tutorialSteps == tappedObject.GetComponent<TutorialSteps>().tutorialStepNo)
                        {
                            // Logs without raising hiddenObjectCounter, so action taps do not
                            // count as found objects.
                            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                            tapSound.Play();
                            // The tapped object must carry an ActionScript, which holds the
                            // object's behaviour.
                            tappedObject.gameObject.GetComponent<ActionScript>().performAction();
                            HiddenObjectTutorial.tutorialSteps++;
                            currentCount = 0;
                        }
                    }
                    else
                    {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                        tapSound.Play();
                        tappedObject.gameObject.GetComponent<ActionScript>().performAction();
                        currentCount = 0;
                    }
                }
                }
            //Zoom
                else if (tappedObject.CompareTag("ObjectZoom") && CameraSwitch.is1stPersonView && Constants.isCodeScreen == false)
                {
                    if (Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() == 0)
                    {
                        tapSound.Play();
                        // The tutorial zoom is tied to steps 7 and 8: zoom in at step 7 and reset
                        // at step 8. Any other tap only plays the sound and clears the miss count.
                        if ((!tappedObject.GetComponent<ObjectIdentifier>().firstClick && HiddenObjectTutorial.tutorialSteps == 7))
                        {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                            tappedObject.GetComponent<ObjectIdentifier>().firstClick = true;
                            tappedObject.GetComponent<ZoomObjects>().Zoom(tappedObject.gameObject);
                            HiddenObjectTutorial.tutorialSteps++;
                        }
                        else if (tappedObject.GetComponent<ObjectIdentifier>().firstClick && HiddenObjectTutorial.tutorialSteps == 8)
                        {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                            tappedObject.GetComponent<ObjectIdentifier>().firstClick = false;
                            tappedObject.GetComponent<ZoomObjects>().Reset(tappedObject.gameObject);
                            HiddenObjectTutorial.tutorialSteps++;
                        }
                        currentCount = 0;

                    }
                    else
                    {
                        tapSound.Play();
                        // The ObjectIdentifier's firstClick records whether the object is zoomed,
                        // so taps alternate between Zoom and Reset.
                        if (!tappedObject.GetComponent<ObjectIdentifier>().firstClick)
                        {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                            tappedObject.GetComponent<ObjectIdentifier>().firstClick = true;
                            tappedObject.GetComponent<ZoomObjects>().Zoom(tappedObject.gameObject);

                        }
                        else
                        {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.Selected_Level + ":" + hiddenObjectCounter + ":" + levelsHiddenObjects[Constants.Selected_Level]);
                            tappedObject.GetComponent<ObjectIdentifier>().firstClick = false;
                            tappedObject.GetComponent<ZoomObjects>().Reset(tappedObject.gameObject);
                        }
                        currentCount = 0;
                    }
                    }
                //Code Place
                else if (tappedObject.CompareTag("paperCode") && Constants.isCodeScreen == false)
                {
                    tapSound.Play();
                    // Paper codes react in any view; PaperCode.firstClick makes taps alternate
                    // between ShowCode and DisableCode.
                    if (tappedObject.GetComponent<PaperCode>().firstClick == false)
                    {
                        tappedObject.GetComponent<PaperCode>().firstClick = true;
                        //FoundCode
                        tappedObject.GetComponent<PaperCode>().ShowCode();
                       

                    }
                    else
                    {
                        tappedObject.GetComponent<PaperCode>().firstClick = false;
                        tappedObject.GetComponent<PaperCode>().DisableCode();

                    }
                
                currentCount = 0;
            }
                else if (tappedObject.CompareTag("codeGiven") && Constants.isCodeScreen == false)
                {

                    // codeGiven taps play no sound and log nothing.
                    tappedObject.GetComponent<GiveCode>().Reset();
                currentCount = 0;
            }

                else if (CameraSwitch.is1stPersonView && Constants.isCodeScreen == false)
                {
                    // Any other hit in first-person view, while the code screen is closed, counts
                    // as a miss toward the random hint.
                    currentCount++;

                if (isNeedToShowRandomMessage())
                {
                    // The hint shows on the threshold miss; isNeedToShowRandomMessage has already
                    // reset the counter.
                    GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().showRandomMessage();
                }
            }

        }
	}
}
