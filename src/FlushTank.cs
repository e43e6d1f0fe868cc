/*
 * A toilet tank lid that slides to slipDestinationPoint when the condition item is selected. It
 * also raises codePaper to local y 3.9. On later levels it opens automatically.
 */
using UnityEngine;

public class FlushTank : ObjectIdentifier {

	public GameObject codePaper;
	public override void  performObjectAction ()
	{		
		if (UITray.selectedItem == conditionObject) {
			// The collider is turned off first, so the lid cannot be triggered twice.
			this.gameObject.GetComponent<Collider>().enabled = false;
			moveObject (this.gameObject, slipDestinationPoint, 1f);
			HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.ScrewDriver);
			LeanTween.moveLocalY (codePaper, 3.9f, 1f);
			Constants.hiddenObjectCondition = true;
			GameObject.FindGameObjectWithTag ("InfoList").GetComponent<InfoMessageList> ().RemoveItem (type);
		} else {
			ShowMessage ();
		}
	}
	// Use this for initialization
	void Start () {
		
		if (Constants.Selected_Level > defaultLevelNumber) 
		{
						if (this.gameObject.CompareTag ("ObjectAction")) {
								Invoke ("DefaultAction", 1.5f);
						}
		}
	}

	void DefaultAction ()
	{
		this.gameObject.GetComponent<Collider>().enabled = false;
		// This path takes half a second instead of one, and sets no condition or tray change.
		moveObject (this.gameObject, slipDestinationPoint, 0.5f);
		LeanTween.moveLocalY (codePaper, 3.9f, 0.5f);
	}
}
