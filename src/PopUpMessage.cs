/*
 * Holds a pop-up TextMesh whose text setText replaces.
 */
using UnityEngine;

public class PopUpMessage : MonoBehaviour {

    public TextMesh PopUpText;

	// Use this for initialization
	void Start () {
	
	}
    
    void setText(string txt)
    {
        PopUpText.text = txt;
    }

}
