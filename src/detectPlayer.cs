using UnityEngine;

/// <summary>
/// Stops scripted walking once the player centre point reaches this trigger.
/// </summary>
public class detectPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag(Constants.playerCentrePoint) && Constants.startWalking)
		{
			Constants.startWalking = false;
		}
	}
}
