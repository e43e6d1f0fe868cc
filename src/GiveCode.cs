/*
 * Shows one entry of Constants.doorCodes on a text mesh. It tweens its object to screenMid to zoom
 * in and back to resetPoint.
 */
using UnityEngine;

public class GiveCode : MonoBehaviour {


	public GameObject screenMid;
	public GameObject resetPoint;
	private GameObject resetPosition;

	public int selectedIndex;

	public TextMesh text;

	// Use this for initialization
	void Start () {
		// selectedIndex must be a valid index into Constants.doorCodes.
		text.text = Constants.doorCodes [selectedIndex].ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Zoom ()
	{
		LeanTween.move (this.gameObject, screenMid.transform.position, 0.5f);
	}
	public void Reset ()
	{
		LeanTween.move (this.gameObject, resetPoint.transform.position, 0.5f);
	}



}
