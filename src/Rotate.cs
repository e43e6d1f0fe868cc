using UnityEngine;

/// <summary>
/// Spins its object by degreesPerSecond about each axis; HealthController turns it on for a
/// dropped enemy gun so the pickup turns in place.
/// </summary>
public class Rotate : MonoBehaviour
{
	public Vector3 degreesPerSecond = new Vector3(0f, 90f, 0f);

	void Update()
	{
		transform.Rotate(degreesPerSecond * Time.deltaTime);
	}
}
