/*
 * A computer that, once the generator flag is set, vibrates and catches fire 4 seconds later. On
 * later levels the same effect replays automatically without marking the level condition.
 */
using UnityEngine;

public class Computer : ObjectIdentifier {
	public GameObject fire;
	public AudioSource audioSource;
	public override void performObjectAction ()
	{
		// Nothing happens until ElectricBox has set Constants.isGeneratorStarted.
		if (Constants.isGeneratorStarted) 
		{
			StartCoroutine (viberateObject (this.gameObject, 0.01f, 8f));
			Invoke ("startFire", 4f);			
			Constants.hiddenObjectCondition = true;			
			GameObject.FindGameObjectWithTag ("InfoList").GetComponent<InfoMessageList> ().RemoveItem (type);
		} 
		else 
		{
		}
	}

	void startFire ()
	{
		audioSource.Play ();
		fire.SetActive (true);		
	}

	// Use this for initialization
	void Start () {
		if (Constants.Selected_Level > defaultLevelNumber) {
			if (this.gameObject.CompareTag ("ObjectAction")) {
				Invoke ("DefaultAction", 2.5f);
			}
		}
	}

	/// <summary>
	/// This depends on ElectricBox's own default action, scheduled at 1.5 seconds, having set the
	/// generator flag before this 2.5-second call.
	/// </summary>
	void DefaultAction ()
	{
		if (Constants.isGeneratorStarted) 
		{
			StartCoroutine (viberateObject (this.gameObject, 0.01f, 8f));
			Invoke ("startFire", 4f);
		}
	}
}
