using UnityEngine;

/// <summary>
/// Animation-event hooks toggling the shared IK flag for all IKControl instances.
/// </summary>
public class activateIk : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void activateIkControl()
	{
		IKControl.ikActive = true;
	}
	
	public void deActivateIkControl()
	{
	
		IKControl.ikActive = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
