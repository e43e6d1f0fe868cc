using UnityEngine;

public class DestroyMagicParticle : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Removes the particle object one second after spawning.
		Destroy (gameObject, 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
