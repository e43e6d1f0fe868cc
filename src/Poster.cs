/*
 * Poster destroyed when its action runs, or on its own 1.5 seconds after start on levels above
 * defaultLevelNumber when tagged ObjectAction.
 */
using UnityEngine;

public class Poster : ObjectIdentifier {

	public override void performObjectAction()
	{
		Destroy (gameObject);
	}
    // Use this for initialization
    new void Start () {

        if (Constants.Selected_Level > defaultLevelNumber && gameObject.CompareTag("ObjectAction"))
        {
            Invoke("DefaultAction", 1.5f);

        }
	
	}

    void DefaultAction()
    {
        Destroy(gameObject);
    }    
    
}
