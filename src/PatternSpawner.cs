/*
 * After a two-second delay, gives each switch a random ideal state of 0 or 1 and shows that state
 * on the matching pattern.
 */
using UnityEngine;
using System.Collections;

public class PatternSpawner : MonoBehaviour {


    public GameObject[] patterns;
    public Switch[] switches;
    // Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < switches.Length; i++)
        {
            // The int overload excludes 2, so the result is 0 or 1; patterns needs one entry per
            // switch.
            int number    = Random.Range(0, 2);
            switches[i].switchIdealState = number;
            patterns[i].GetComponent<patternCondition>().setPattern(number);  
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
