using UnityEngine;

/// <summary>
/// Keypad digit button; its GameObject name is the text it appends.
/// </summary>
public class passwordButton : MonoBehaviour {
	public TextMesh Password;
	private string temppasswword;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnNumberPressed()
	{
		// Caps the entry at four characters; further presses are ignored.
		if(Password.text.Length<4)
			Password.text+=this.gameObject.name;
	}
}
