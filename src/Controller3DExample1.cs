using UnityEngine;

/// <summary>
/// The menu's player character: switches between its two spots, e.g. inside and outside the door.
/// </summary>
public class Controller3DExample1 : MonoBehaviour
{
	public Transform firstPosition;
	public Transform secondPosition;
	bool atSecond;

	public void togglePosition()
	{
		atSecond = !atSecond;
		Transform spot = atSecond ? secondPosition : firstPosition;
		if (spot != null)
		{
			transform.position = spot.position;
			transform.rotation = spot.rotation;
		}
	}
}
