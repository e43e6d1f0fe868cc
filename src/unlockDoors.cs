using UnityEngine;

/// <summary>
/// Removes all rigidbody constraints only on levels listed in levels. An empty array changes
/// nothing.
/// </summary>
public class unlockDoors : MonoBehaviour {

	public int[] levels;


	// Use this for initialization
	void Start () {
		for(int a =0;a<levels.Length;a++){
			if(levels[a] == (Constants.Selected_Level)){
				gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
