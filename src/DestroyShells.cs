using UnityEngine;

/// <summary>
/// Removes a spent shell one second after spawning.
/// </summary>
public class DestroyShells : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
		Invoke("DestroyMe",1.0f);
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DestroyMe(){
		Destroy(gameObject);
	}
}
