using UnityEngine;

/// <summary>
/// Holds the scale and height offsets and their durations for other components to read.
/// </summary>
public class ComponentScaleData : MonoBehaviour {

	public float scaleAddition = 0.1f;
	public float scaleAdditionTime = 1f;

	public float UpPosition = 0.001f;
	public float UpPositionTime = 1f;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
