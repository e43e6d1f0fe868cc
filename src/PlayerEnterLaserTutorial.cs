using UnityEngine;

public class PlayerEnterLaserTutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Marks laser progress as 5 when the player enters.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
		{
			Constants.playerAvoidLaser = 5;
		}
	}
	
}
