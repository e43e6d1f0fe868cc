/*
 * Shows one door code from Constants.doorCodes on a paper. It moves the paper to the screen middle
 * and back as the tap handler toggles firstClick.
 */
using UnityEngine;

public class PaperCode : MonoBehaviour {
    public GameObject screenMidPoint;
    public GameObject resetPoint;
    public TextMesh text;
    public int selectedIndex=0;
    public bool firstClick;
	// Use this for initialization
	void Start () {
        // selectedIndex must be a valid index into Constants.doorCodes.
        text.text = Constants.doorCodes[selectedIndex].ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowCode()
    {
        Vector3 rot = gameObject.transform.localEulerAngles;
        // Lays the paper at -90 on z while it travels to screenMidPoint; DisableCode sets z back
        // to 0.
        rot.z = -90f;
        gameObject.transform.localEulerAngles = rot;
        LeanTween.move(this.gameObject, screenMidPoint.transform.position, 0.5f);
    }

    public void DisableCode()
    {
        Vector3 rot = gameObject.transform.localEulerAngles;
        rot.z = 0f;
        gameObject.transform.localEulerAngles = rot;
        LeanTween.move(this.gameObject, resetPoint.transform.position, 0.5f);
    }
}
