/*
 * Wall switch in the generator puzzle. The first toggle needs the ladder selected in the tray and
 * places it; later toggles need only Constants.isLadderPlaced. Each toggle flips
 * switchCurrentState between 0 and 1, snaps to the matching local angle and calls
 * shouldStartGenerator. Once the generator runs, taps only show the message. Above
 * defaultLevelNumber each ObjectAction-tagged switch sets itself to its ideal state 1.5 seconds
 * after start.
 */
using UnityEngine;
using System.Collections;

public class Switch : ObjectIdentifier {
    public GameObject ladderPlace;

	public override void performObjectAction()
    {

        if (UITray.selectedItem == conditionObject || Constants.isLadderPlaced)
        {
			if (!switchAngle && !Constants.isGeneratorStarted)
			{
				if (Constants.isLadderPlaced == false)
				{
					// Moves the ladder to ladderPlace through UseHiddenObjects and removes it from
					// the player's items. The flag then lets the other switches skip the tray
					// check.
					hiddenObjects.UseObjects(TrayItems.objectType.Ladder, ladderPlace, 1f,ladderPlace.transform.rotation);
					HiddenObjectManager.instance.RemovePlayerObject(TrayItems.objectType.Ladder,true);
					Constants.isLadderPlaced = true;
				}

				Vector3 angle;
				if (switchCurrentState == 0)
				{
					switchCurrentState = 1;
					// State 1 uses the pose with x at +26.65, state 0 the pose with x at -27.6;
					// DefaultAction uses the same two poses.
					angle = new Vector3(26.65f, 2.197091e-05f, -89.99908f);
				}
				else
				{
					switchCurrentState = 0;
					angle = new Vector3(-27.60001f, 1.830471e-05f, -89.99866f);
				}
				float AnchorYvalue = gameObject.transform.eulerAngles.y;
				 gameObject.transform.localEulerAngles = angle;
				// Called after every toggle, so the generator starts on the toggle that makes the
				// last switch match.
				shouldStartGenerator();
			} 
			else
				ShowMessage();
		}
        else
            ShowMessage();

    }


    IEnumerator switchOnOff(GameObject door, float rotationAngle,  float speed)
    {
        if (switchAngle == true)
        {
            while (switchAngle == true)
            {
                Vector3 rot = door.transform.localEulerAngles;
                // rotating right way only 
                rot = new Vector3(Mathf.LerpAngle(rot.x, rotationAngle, Time.deltaTime * speed), rot.y, rot.z);
                door.transform.localEulerAngles = rot;
                if (door.transform.localEulerAngles.x >= rotationAngle - 1 && door.transform.localEulerAngles.x <= rotationAngle + 1)
                {
                    switchAngle = false;
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    new void Start () {
        if (Constants.Selected_Level > defaultLevelNumber)
        {
            if (gameObject.CompareTag("ObjectAction"))
                Invoke("DefaultAction", 1.5f);
        }
        else
        {
            // On levels up to defaultLevelNumber, every switch's Start clears the ladder flag, so
            // the first toggle there needs the ladder again.
            Constants.isLadderPlaced = false;
        }
	
	}

    void DefaultAction()
    {
        if (Constants.isLadderPlaced == false)
        {
            // Time 0 places the ladder at once; unlike a tap, this does not remove it from the
            // player's items.
            hiddenObjects.UseObjects(TrayItems.objectType.Ladder, ladderPlace, 0f, ladderPlace.transform.rotation);
            Constants.isLadderPlaced = true;
        }
        Vector3 angle;
        // Copies the ideal state into the current state, so this switch passes the match check in
        // shouldStartGenerator.
        if (switchIdealState == 1)
        {

            switchCurrentState = 1;
            
            angle = new Vector3(26.65f, 2.197091e-05f, -89.99908f);
        }
        else
        {

            switchCurrentState = 0;
            
            angle = new Vector3(-27.60001f, 1.830471e-05f, -89.99866f);
        }
        gameObject.transform.localEulerAngles = angle;
    }
    // Update is called once per frame
    void Update () {
	}
}
