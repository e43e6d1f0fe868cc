/*
 * Jitters the object's local x and y within ±shakeAmount for shakeTime seconds, then puts it back
 * at its rest position. A second call restarts the shake without reading the rest position again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// On the camera holder: fireShakeCamera shakes it briefly around where it stands.
/// </summary>
public class CameraEffects : MonoBehaviour
{
	public float shakeTime = 0.3f;
	public float shakeAmount = 0.2f;
	Vector3 restPosition;
	bool shaking;

	public void fireShakeCamera()
	{
		// During a shake the position is jittered, so the rest position kept from the first call
		// is reused.
		if (shaking)
			StopCoroutine("Shake");
		else
			restPosition = transform.localPosition;
		StartCoroutine("Shake");
	}

	IEnumerator Shake()
	{
		shaking = true;
		float elapsed = 0f;
		while (elapsed < shakeTime)
		{
			transform.localPosition = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
			elapsed += Time.deltaTime;
			yield return null;
		}
		transform.localPosition = restPosition;
		shaking = false;
	}
}
