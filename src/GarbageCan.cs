/*
 * A garbage can that tips over on any click, with no item needed. It schedules AddPin one second
 * later. On later levels it tips over automatically without the pin step.
 */
using UnityEngine;

public class GarbageCan : ObjectIdentifier {
	
	public override void  performObjectAction ()
	{
				this.gameObject.GetComponent<Collider> ().enabled = false;
				moveObject (this.gameObject, slipDestinationPoint, 0.5f);
				// The move takes 0.5 seconds while the rotation snaps at once to the destination's
				// angles.
				this.gameObject.transform.localEulerAngles = slipDestinationPoint.transform.localEulerAngles;
				// The one-second delay lets the 0.5-second move finish first.
				Invoke ("AddPin", 1f);
		GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(type);
	}

	// Use this for initialization
	void Start () {
		if (Constants.Selected_Level > defaultLevelNumber) {
						if (this.gameObject.CompareTag ("ObjectAction")) {
								Invoke ("DefaultAction", 1.5f);
						}
		} 
	}

	void DefaultAction ()
	{
		this.gameObject.GetComponent<Collider> ().enabled = false;
		moveObject (this.gameObject, slipDestinationPoint, 0.5f);
		this.gameObject.transform.localEulerAngles = slipDestinationPoint.transform.localEulerAngles;
	}
}
