using UnityEngine;

public class AssignHandIK : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Points the player's IK hand targets at this object's rightSnap and leftSnap children.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == Constants.TANK3D_TAG_PLAYER)
		{
			other.GetComponent<IKControl>().rightHandObj = transform.Find("rightSnap");
			other.GetComponent<IKControl>().leftHandObj = transform.Find("leftSnap");			
		
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
}
