using UnityEngine;
using System.Collections;

/// <summary>
/// Toggles the eye on and off every waittime seconds for as long as the object is active.
/// </summary>
public class skulleyeanimat : MonoBehaviour {
    public float waittime;
    public GameObject eye;
    private bool eyeShown;
	// Use this for initialization
	void Start () {
        StartCoroutine(eyeAnimation());
	}

   
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator eyeAnimation() { 
     while( true ) {
         eye.SetActive(!eyeShown);
         eyeShown = !eyeShown;
         // A waittime of zero toggles once per frame.
         yield return new WaitForSeconds( waittime ) ;
         }
    }
}
