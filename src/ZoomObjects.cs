/*
 * On start, shows the door code at seletedIndex in its text. Zoom and Reset tween the given object
 * over 0.5 s to screenMid or resetPoint.
 */
using UnityEngine;

public class ZoomObjects : MonoBehaviour {
	public GameObject screenMid;
	public GameObject resetPoint;
	
	private GameObject zoomedObject;
	
	
	public int seletedIndex;
	
	public TextMesh text;
	
	void Start () {
		
		text.text = Constants.doorCodes[seletedIndex].ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Zoom(GameObject obj)
	{
		
		zoomedObject = obj;
		
		LeanTween.move(obj,screenMid.transform.position,0.5f);
	}
	
	public void Reset(GameObject obj)
	{
		LeanTween.move(obj,resetPoint.transform.position,0.5f);
		
	}
}
