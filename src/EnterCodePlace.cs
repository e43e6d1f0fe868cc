/*
 * A code-entry machine. A click disables its collider, stores that collider in the static
 * codeMachine and opens the code screen. CameraSwitch re-enables the stored collider when leaving
 * first person. On later levels the matching locked doors are unlocked automatically.
 */
using UnityEngine;

public class EnterCodePLace : ObjectIdentifier {

	public bool enableLevelTrueCondition;

	public int selectedCodeIndex;

	/// <summary>
	/// Static and shared by all machines, it holds the collider of the last machine clicked. It
	/// stays null until the first click.
	/// </summary>
	public static BoxCollider codeMachine = null;
	
	public override void performObjectAction ()
	{
		
		codeMachine = this.gameObject.GetComponent<BoxCollider>();
		// The collider is disabled so the machine cannot be clicked again while the code screen is
		// open.
		this.gameObject.GetComponent<BoxCollider> ().enabled = false;

		UIManager.instance.ShowCodeUIScreen (this.gameObject.GetComponent<EnterCodePLace> ());
		// Only machines with this box ticked count toward the level condition.
		if (enableLevelTrueCondition) {
			Constants.hiddenObjectCondition = true;
		}
		GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(type);
	}

	// Use this for initialization
	void Start () {
		if (Constants.Selected_Level > defaultLevelNumber 
		    && this.gameObject.CompareTag ("ObjectAction")) {
			Invoke ("DefaultAction", 1.5f);
		}
		// Only on its own level does the machine set the door code from the shared doorCodes
		// array. A GiveCode shows doorCodes[selectedIndex], so its index must equal
		// selectedCodeIndex for the shown code to match.
		if (Constants.Selected_Level == defaultLevelNumber)
			Constants.doorCode = Constants.doorCodes [selectedCodeIndex];
		Constants.isCodeScreen = false;				
	}

	void DefaultAction ()
	{
		// Every locked door whose doorLevel equals this level gets its unlock coroutine.
		for (int i = 0; i < lockedDoors.Length; ++i) {
						if (lockedDoors [i].GetComponent<doorIdentifier> ().doorLevel == defaultLevelNumber) {
				StartCoroutine (unlockDoorDefault (lockedDoors [i]));
						}
				}
	}
}
