using UnityEngine;

public class PlayerTextureChange : MonoBehaviour {

    public Texture civilianTexture;
    public Texture prisonerTexture;
    public GameObject player;
	// Use this for initialization
	void Start () {
        // Levels 1 and 2 use the civilian texture; every later level uses the prisoner texture.
        if (Constants.Selected_Level <= 2)
            player.GetComponent<SkinnedMeshRenderer>().material.mainTexture = civilianTexture;
        else
            player.GetComponent<SkinnedMeshRenderer>().material.mainTexture = prisonerTexture;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
