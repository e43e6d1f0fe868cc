/*
 * A cellmate that takes the condition item once, removes it from the tray and tweens the code
 * object to target. Above level 8 it hands the code over automatically 1.5 seconds after start.
 */
using UnityEngine;

public class GiveTissue : ObjectIdentifier {
	public GameObject code;
	public GameObject target;
	/// <summary>
	/// This flag is one-way: once set, only ShowMessage runs on later clicks.
	/// </summary>
	bool toiletPaperGiven;
	// Use this for initialization
	void Start () {
		// This fixed value of 8 replaces any inspector value.
		defaultLevelNumber = 8;
		if (Constants.Selected_Level > defaultLevelNumber 
		    && this.gameObject.CompareTag ("ObjectAction")) {
			Invoke ("DefaultAction", 1.5f);
		}
	}

	void DefaultAction ()
	{
		toiletPaperGiven = true;
		GiveCode ();
	}
	// Update is called once per frame
	void Update () {
		
	}

	public override void performObjectAction ()
	{
		
		// The tray is looked up again on every click.
		UITray = GameObject.Find ("MetaData").GetComponent<TrayItems> ();		
		if (UITray.selectedItem == conditionObject && toiletPaperGiven == false) {
			
			Message = "You can Get Code";
			ShowMessage ();
			toiletPaperGiven = true;
			// In normal flow this removes the entry held in TrayItems.OBJECT and resets the tray
			// selection.
			HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.ToiletPaper);
			GiveCode();
			GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(type);
		} else {
			ShowMessage ();
		}
	}

	public void GiveCode()
	{
		
		LeanTween.move (code.gameObject, target.transform.position, 0.5f);
		
	}
}
