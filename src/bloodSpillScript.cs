using UnityEngine;
using System.Collections;

/// <summary>
/// A killed enemy's blood pool: spillBloodHandler lays it on the ground under the enemy, free of
/// the body, and lets it spread to its full size over spreadTime.
/// </summary>
public class bloodSpillScript : MonoBehaviour
{
	public GameObject bloodPool;
	public float groundOffset = 0.02f;
	public float spreadTime = 1f;

	public void spillBloodHandler()
	{
		if (bloodPool == null)
		{
			return;
		}
		Vector3 fullScale = bloodPool.transform.localScale;
		bloodPool.transform.parent = null;
		Vector3 pos = transform.position;
		bloodPool.transform.position = new Vector3(pos.x, pos.y + groundOffset, pos.z);
		bloodPool.transform.localScale = fullScale * 0.1f;
		bloodPool.SetActive(true);
		StartCoroutine(Spread(bloodPool.transform, fullScale));
	}

	IEnumerator Spread(Transform pool, Vector3 fullScale)
	{
		float t = 0f;
		while (t < spreadTime && pool != null)
		{
			t += Time.deltaTime;
			pool.localScale = Vector3.Lerp(fullScale * 0.1f, fullScale, Mathf.Clamp01(t / spreadTime));
			yield return null;
		}
	}
}
