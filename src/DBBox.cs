/*
 * A distribution box whose door rotates to -50 when the condition item is selected, then stops
 * taking clicks. On later levels the box opens automatically.
 */
using UnityEngine;

public class DBBox : ObjectIdentifier {


	public override void  performObjectAction ()
	{
		// startRotate is never cleared, so the door can start rotating only once.
		if (UITray.selectedItem == conditionObject && startRotate == false) {
						startRotate = true;
						StartCoroutine (rotateDBBox_Cabinet_Door (DBBoxDoor, -50, 1f));
						// The collider is turned off so the box cannot be clicked again.
						this.gameObject.GetComponent<BoxCollider> ().enabled = false;
						HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.ScrewDriver);
			GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(type);
		} else {
				ShowMessage ();
		}
	}

	// Use this for initialization
	void Start () {
		if (Constants.Selected_Level > defaultLevelNumber) {
			if (this.gameObject.CompareTag ("ObjectAction")) {
				Invoke ("DefaultAction", 1.5f);
			}
		}
	}

	/// <summary>
	/// This path skips the item check, the tray removal and the info-list update.
	/// </summary>
	void DefaultAction ()
	{
		rotateDBBox_Cabinet_Door1 (DBBoxDoor, -50);
		this.gameObject.GetComponent<BoxCollider> ().enabled = false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
