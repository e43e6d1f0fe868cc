/*
 * Sink action object. Tapping it with the required tray item selected pulls it once to
 * slipDestinationPoint, uses up the crowbar and clears its info entry; any other tap shows its
 * message. Above defaultLevelNumber it is pulled on its own.
 */
using UnityEngine;

public class Sink : ObjectIdentifier {

    /// <summary>
    /// Set once the sink is pulled, so later taps only show the message.
    /// </summary>
    bool sinkPulled = false;

	public override void performObjectAction()
	{

		if (UITray.selectedItem == conditionObject && sinkPulled==false) {
            sinkPulled = true;
			HiddenObjectManager.instance.RemovePlayerObject(TrayItems.objectType.Crowbar ,true);
			moveObject(gameObject,slipDestinationPoint,0.5f);
			gameObject.transform.localEulerAngles = slipDestinationPoint.transform.localEulerAngles;
			GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(type);
		} else
			ShowMessage ();
	}

    new void Start()
    {
        if (Constants.Selected_Level > defaultLevelNumber && gameObject.CompareTag("ObjectAction"))
        {
            Invoke("DefaultAction", 1.5f);

        }
    }

    void DefaultAction()
    {
        sinkPulled = true;
      
        moveObject(gameObject, slipDestinationPoint, 0.1f);
        gameObject.transform.localEulerAngles = slipDestinationPoint.transform.localEulerAngles;
    }
}
