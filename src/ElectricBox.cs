/*
 * Places the electric box at electricBoxPlace and starts the generator. The isElectricBoxPlaced
 * and isGeneratorStarted flags it sets are what Computer checks before catching fire.
 */
using UnityEngine;

public class ElectricBox : ObjectIdentifier {

	public GameObject electricBoxPlace;
	public AudioSource source;
	// Use this for initialization
	void Start () {
		if (Constants.Selected_Level > defaultLevelNumber) {
			if (this.gameObject.CompareTag ("ObjectAction")) {
				Invoke ("DefaultAction", 1.5f);
			}
		} else {
			// At or below this object's level, both flags are reset so the box has to be placed in
			// play.
			Constants.isElectricBoxPlaced = false;	
			Constants.isGeneratorStarted = false;
		}
	}

	void DefaultAction ()
	{
		// The check stops the box from being placed twice.
		if (Constants.isElectricBoxPlaced == false) 
		{
			// Passes 0f where the player path passes 1f, and leaves the tray untouched.
			hiddenObjects.UseObjects (TrayItems.objectType.ElectricBox, electricBoxPlace, 0f, electricBoxPlace.transform.rotation);			
			Constants.isElectricBoxPlaced = true;	
			// The generator flag is set directly here, while the player path goes through
			// shouldStartGenerator.
			Constants.isGeneratorStarted = true;	
		}
	}

	public override void performObjectAction ()
	{
		if (UITray.selectedItem == conditionObject) {	

			if (Constants.isElectricBoxPlaced == false) {
				hiddenObjects.UseObjects (TrayItems.objectType.ElectricBox, electricBoxPlace, 1f, electricBoxPlace.transform.rotation);
				HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.ElectricBox);
				Constants.isElectricBoxPlaced = true;
			}
			// This runs even when the box is already placed. Repeating the action with the item
			// selected therefore replays the sound and the generator start.
			source.Play ();
			shouldStartGenerator ();
			GameObject.FindGameObjectWithTag ("InfoList").GetComponent<InfoMessageList> ().RemoveItem (type);
		} else {
			ShowMessage ();
		}
	}
}
