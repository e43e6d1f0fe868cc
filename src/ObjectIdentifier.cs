/*
 * Base component for tappable scene objects. It holds the inspector data that subclasses read,
 * such as the object kind, the required tray item, a destination point, a message, doors and
 * switches. It also provides shared helpers for tweening, door rotation, shaking and starting the
 * generator. Subclasses override performObjectAction; the base version does nothing. A switch
 * toggle leads to shouldStartGenerator, which checks the switches and the electric box flag in
 * Constants and, when both pass, shakes envGenerator and spins fan without end. On levels above
 * defaultLevelNumber, objects tagged ObjectPickUp remove themselves one second after starting.
 */
using UnityEngine;
using System.Collections;

public class ObjectIdentifier : MonoBehaviour {

    public enum objectType
    {
        Poster, Towel, TowelStand, TowelandStand, Mug, Sink, Flush, ToiletPaper, Bed, Cassette, EnterCodePlace, GasBottle, TapeRecorder, Box, Batteries, ScrewDriver, FlushTank, Mirror, Pillow, GarbageCan, Crowbar, WoodenBox, CrackedWall, Key, Ladder, DBBox, Duct, Cabinet, ElectricBox, Extinguisher, Glass,GeneratorPanel ,ExaustFan,Switch,Computer,Brick,Lift,Fire,Calbe,ElectricPanelBox,MugDoor,Code,Slipable,Family, CellMate, GiveTapeRecorder, Pin
    }
    public objectType type;
    public TrayItems.objectType conditionObject;
    public GameObject slipDestinationPoint;
    public string Message;
    public AudioClip movementSound;
    public GameObject DBBoxDoor;
    public GameObject CabinetDoor;
    /// <summary>
    /// Compared with switchIdealState in shouldStartGenerator; Switch keeps this at 0 or 1, and
    /// PatternSpawner draws the ideal state from the same two values.
    /// </summary>
    public int switchCurrentState;
    public int switchIdealState;
    /// <summary>
    /// Zoom toggle flipped by the tap handler: false means the next tap zooms in, true means the
    /// next tap resets the zoom.
    /// </summary>
    public bool firstClick;
    public ActionsObjects action;
    
	public TrayItems UITray;
    public GameObject[] lockedDoors;
    public Switch[] switches;
    public UseHiddenObjects hiddenObjects;
    public GameObject fan;
    public GameObject Pin;
   
    /// <summary>
    /// A single flag shared by every rotateDBBox_Cabinet_Door loop on this component. unlockDoor
    /// sets it, and the first door to reach its angle clears it, which also ends the loop of any
    /// other door still turning.
    /// </summary>
    protected bool startRotate = false;
    /// <summary>
    /// Switch refuses a toggle while this is true; switchOnOff clears it once its turn reaches the
    /// target angle.
    /// </summary>
    protected bool switchAngle = false;
    public GameObject envGenerator;
    public virtual void performObjectAction()
    {

    }
    /// <summary>
    /// Levels above this number skip the manual steps: the Start methods here and in the subclasses
    /// finish objects by themselves after a delay.
    /// </summary>
    public int defaultLevelNumber =40;
    void Start()
    {
        // Example: Selected_Level 41 with tag ObjectPickUp queues callMoveObjects one second
        // later; at level 40 or below nothing is queued.
        if (Constants.Selected_Level > defaultLevelNumber && gameObject.CompareTag("ObjectPickUp"))
        {
            // Invoke finds the method by its name string, so renaming callMoveObjects stops this
            // call without any compile error.
            Invoke("callMoveObjects",1f);
        }
    }

    void callMoveObjects()
    {
        // Removing the tape recorder also sets isTowelGiven in Constants before the object is
        // destroyed.
        if (type == objectType.TapeRecorder)
        {
            Constants.isTowelGiven = true;
        }
        Destroy(gameObject);
    }

    public void ShowMessage()
    {
		UITray.ShowMessgae (Message);
    }

    void DisbaleMessage()
    {
		// Blanks the text before hiding tutorialMsg, so it shows empty if it is activated again.
		UITray.tutorialMsg.GetComponent<TextMesh>().text = " ";
		UITray.tutorialMsg.SetActive (false);
    }

    //Move Locked doors for this level
    public void shouldRotateDoor()
    {
        // Every entry needs a doorIdentifier; only doors whose doorLevel matches the current level
        // start unlocking, each in its own coroutine.
        for (int i = 0; i < lockedDoors.Length; i++)
        {
            if (lockedDoors[i].GetComponent<doorIdentifier>().doorLevel == Constants.Selected_Level)
            {
                StartCoroutine(unlockDoor(lockedDoors[i]));
            }
        }
    }


    public IEnumerator rotateDBBox_Cabinet_Door(GameObject door, float rotationAngle, float time = 1f)
    {
        if (startRotate == true)
        {
            while (startRotate == true)
            {
                Vector3 rot = door.transform.eulerAngles;
                // rotating right way only 
                rot = new Vector3(rot.x, Mathf.LerpAngle(rot.y, rotationAngle, Time.deltaTime * time), rot.z);
                door.transform.eulerAngles = rot;
                // Each frame moves y by the fraction deltaTime*time of the remaining angle, about
                // 1.7 percent at 60 fps with time 1, so the door slows as it nears the target. The
                // loop ends within one degree either side of rotationAngle.
                if (door.transform.eulerAngles.y >= rotationAngle - 1f && door.transform.eulerAngles.y <= rotationAngle + 1)
                {
                    startRotate = false;
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    protected void AddPin()
    {
        // Hands Pin to MoveObjects on the metaData-tagged object, the same call the tap handler
        // uses for picked-up items.
        GameObject.FindGameObjectWithTag("metaData").GetComponent<MoveObjects>().Move(Pin, true);
    }


    protected void shouldStartGenerator()
    {
        bool canStartGenerator = true;

        // Stops at the first switch whose current state differs from its ideal one; with an empty
        // array the check passes.
        for (int i = 0; i < switches.Length && canStartGenerator; i++)
        {
            if (switches[i].switchIdealState != switches[i].switchCurrentState)
                canStartGenerator = false;
        }

        // The Switch info entry is removed as soon as the switches match, even if the electric box
        // is not yet placed.
        if (canStartGenerator)
            GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(objectType.Switch);

        //Extra one
        if (!Constants.isElectricBoxPlaced)
            canStartGenerator = false;
        else
            GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(objectType.ElectricPanelBox);
        // The generator needs both matching switches and a placed electric box; removing the panel
        // box entry depends only on the box flag.
        if(canStartGenerator)
        {
            Constants.hiddenObjectCondition = true;

			startGenerator();
        }

    }


	IEnumerator rotateExaustFan(GameObject fan, float Speed)
	{
		// Turns Speed degrees per second about local z, so 100 gives 100 degrees per second. It
		// loops until this component's object is destroyed or disabled.
		while (true) {
			fan.transform.Rotate (0, 0, Speed * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
	}


    void startGenerator()
    {
        //Only For effects 
        StartCoroutine(viberateObject(envGenerator, 2.0f/100, 4));
        //Other things 
        StartCoroutine(rotateExaustFan(fan, 100));
        // Switch checks this flag and refuses further toggles once the generator runs.
        Constants.isGeneratorStarted = true;
        
    }

    protected IEnumerator viberateObject(GameObject obj, float viberateLimit, float time)
    {
        int count = 0;
        // time is in seconds: each pass takes four 0.05 s waits and adds 4 to count. Example: time
        // 4 becomes 80, giving 20 passes of 0.2 s, which is 4 s.
        time *= 20;
        // Captured once, so every step offsets from the start position and the final line restores
        // it exactly.
        Vector3 objPos = obj.transform.localPosition;
        while (count < time)
        {
            // Shifts x and y together by viberateLimit in the order +, -, -, + on each pass; z
            // stays fixed.
            obj.transform.localPosition = new Vector3(objPos.x + viberateLimit, objPos.y + viberateLimit, objPos.z);
            yield return new WaitForSeconds(0.05f);
            obj.transform.localPosition = new Vector3(objPos.x - viberateLimit, objPos.y - viberateLimit, objPos.z);
            yield return new WaitForSeconds(0.05f);
            obj.transform.localPosition = new Vector3(objPos.x - viberateLimit, objPos.y - viberateLimit, objPos.z);
            yield return new WaitForSeconds(0.05f);
            obj.transform.localPosition = new Vector3(objPos.x + viberateLimit, objPos.y + viberateLimit, objPos.z);
            yield return new WaitForSeconds(0.05f);
            count = count + 4;
        }
        obj.transform.localPosition = objPos;
    }

    public void moveObject(GameObject obj_Src, GameObject destination, float time)
    {
        // The target is destination's world position read now; later moves of destination are not
        // followed.
        LeanTween.move(obj_Src, destination.transform.position, time);
    }


    protected void rotateDBBox_Cabinet_Door1(GameObject obj, float angle)
    {


        // Snaps y in a single frame and keeps x and z.
        obj.transform.eulerAngles = new Vector3(obj.transform.eulerAngles.x, angle, obj.transform.eulerAngles.z);

    }


  protected IEnumerator unlockDoor(GameObject door)
    {
        yield return new WaitForSeconds(1.0f);
        // After one second the Rigidbody constraints are lifted and any hinge spring is turned off
        // before the turn toward y 90 starts.
        door.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        HingeJoint hinge = door.GetComponent<HingeJoint>();
        if (hinge)
        {
            hinge.useSpring = false;
        }
        // Must be set before the coroutine starts, because its loop runs only while this is true.
        startRotate = true;
        StartCoroutine(rotateDBBox_Cabinet_Door(door, 90f, 1f));
    }

    /// <summary>
    /// Shorter variant: waits half a second, frees the constraints and snaps y to 90 without
    /// animation.
    /// </summary>
    protected IEnumerator unlockDoorDefault(GameObject door)
    {
        yield return new WaitForSeconds(0.5f);
        door.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        rotateDBBox_Cabinet_Door1(door, 90f);
    }
}
