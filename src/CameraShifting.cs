using UnityEngine;

/// <summary>
/// On a "switchCam" spot: where the camera goes for this spot's first-person view and the point it
/// looks at. TapOnHiddenObjects hands both to CameraSwitch.
/// </summary>
public class CameraShifting : MonoBehaviour
{
	public GameObject cameraPosition;
	public GameObject LoockAtPos;
}
