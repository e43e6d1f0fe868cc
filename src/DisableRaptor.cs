using UnityEngine;

/// <summary>
/// Disables this object on start if the current level is listed.
/// </summary>
public class DisableRaptor : MonoBehaviour {
	public int[] levelNum;
	// Use this for initialization
	void Start () {
	for(int i=0; i<levelNum.Length; i++)
		{
			if(Constants.Selected_Level == levelNum[i])
			{
				
				gameObject.SetActive(false);
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
