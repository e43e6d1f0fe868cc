/*
 * A cellmate that takes the condition item once, removes it from the tray and tweens the code
 * object to target. Above level 8 the code is handed over automatically 1.5 seconds after start.
 */
using UnityEngine;

public class GiveTapeRecorder : ObjectIdentifier {
	public GameObject code;
	public GameObject target;

	public GiveCode giveCode;

	/// <summary>
	/// This flag is one-way: once set, later clicks only reach ShowMessage.
	/// </summary>
	bool tapeRecorderGiven;
	// Use this for initialization
	void Start () {
		// This fixed value of 8 replaces any inspector value before the level test.
		defaultLevelNumber = 8;
		if (Constants.Selected_Level > defaultLevelNumber 
		    && this.gameObject.CompareTag ("ObjectAction")) {
			Invoke ("DefaultAction", 1.5f);
		}
	}

	void DefaultAction ()
	{
		tapeRecorderGiven = true;
		GiveCode ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void removeBattery ()
	{
		HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.Batteries);
		Invoke ("removeCasset", 2f);
	}

	void removeCasset ()
	{
		HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.Cassette);
	}

	public override void performObjectAction ()
	{
		// The tray is fetched again on each click instead of once at start.
		UITray = GameObject.Find ("MetaData").GetComponent<TrayItems> ();
		if (UITray.selectedItem == conditionObject && tapeRecorderGiven == false) {
			Message = "Thanks my nigga here is your code";
			ShowMessage ();
			tapeRecorderGiven = true;

			// Passing TapeRecorder also makes RemovePlayerObject remove the stored battery and
			// cassette tray entries.
			HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.TapeRecorder);

			GiveCode();
			GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(type);
		} else {
			ShowMessage ();
		}
	}

	void Delay ()
	{
		HiddenObjectManager.instance.RemovePlayerObject (TrayItems.objectType.Batteries);
	}

	public void GiveCode()
	{

		// The move to target takes half a second.
		LeanTween.move (code.gameObject, target.transform.position, 0.5f);

	}

}
