using UnityEngine;

/// <summary>
/// Both level branches are empty, so neither texture is applied yet.
/// </summary>
public class ChangePlayerTexture : MonoBehaviour {

	public Texture civilianTexture;
	public Texture prisonerTexture;

	// Use this for initialization
	void Start () 
	{
		if (Constants.Selected_Level > 2) 
		{
		} 
		else 
		{
		}
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
