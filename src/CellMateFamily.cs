/*
 * A cellmate that accepts the condition item once, sets Constants.isTowelGiven and advances the
 * hint and level-4 scenario counters. On levels above 7 the flag is set automatically 1.5 seconds
 * after start.
 */
using UnityEngine;

public class CellMateFamily : ObjectIdentifier {
	// Use this for initialization
	void Start () {

		// This fixed value of 7 replaces any inspector value before the level test.
		defaultLevelNumber = 7;
		if (Constants.Selected_Level > defaultLevelNumber) {
						if (this.gameObject.CompareTag ("ObjectAction")) {
								Invoke ("DefaultAction", 1.5f);
						}
		} else {
				// At or below level 7 the flag is reset, so the hand-over has to be done in play.
				Constants.isTowelGiven = false;	

		}

	}

	void DefaultAction ()
	{
		Constants.isTowelGiven = true;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public override void performObjectAction ()
	{
		UITray = GameObject.Find ("MetaData").GetComponent<TrayItems> ();
		
		// Only the first correct hand-over succeeds; once the flag is set, further clicks reach
		// the else branch.
		if (UITray.selectedItem == conditionObject && Constants.isTowelGiven == false) {		
			ArrowGuiding.hintNumber++;
			Message = "Pick up the tape recorder";
			ShowMessage ();
			Constants.isTowelGiven = true;		
			if (Constants.Selected_Level == 4) {
					Level4Scenario.scnarioSteps = 3;
			}
			// In normal flow, RemovePlayerObject removes the tray entry in TrayItems.OBJECT. The
			// type passed here is used only to check for TapeRecorder.
			HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.TowelStand);
			Constants.hiddenObjectCondition = true;
		} else {				
			ShowMessage ();		
		}
	}
}
