using System.Collections;
using UnityEngine;

/// <summary>
/// Lights arrows one at a time at ArrowsPerSecond, then hides them all and starts again.
/// </summary>
public class Tank3DAnimator : MonoBehaviour
{
	public Transform[] Arrows;				// our array of arrows
	public int ArrowsPerSecond;				// speed

	private void OnEnable()
	{
		HideArrows();						// hide arrows
		StartCoroutine("AnimateArrows");	// start visual on path
	}

	private void OnDisable()
	{
		// When disabled, the animation stops (OnEnable starts it again) and all arrows are left
		// showing.
		StopCoroutine("AnimateArrows");
		foreach (Transform t in Arrows)
		{
			if (t != null)
				t.gameObject.SetActive(true);
		}
	}

	// animate the visual feedback based on the speed set above
	private IEnumerator AnimateArrows()
	{
		int index = 0;

		while (true)
		{
			// ArrowsPerSecond must be above zero, since at zero the wait becomes infinite.
			yield return new WaitForSeconds(1.0f / (float)ArrowsPerSecond);

			Arrows[index++].gameObject.SetActive(true);

			// disable visual and set index at 0 so it loops
			if (index == Arrows.Length) 
			{ 
				index = 0; 
				HideArrows(); 
			}
		}
	}

	// convenience method to hide visual
	private void HideArrows()
	{
		// Unlike OnDisable, this has no null check, so a null slot in Arrows throws.
		foreach (Transform t in Arrows)
		{
			t.gameObject.SetActive(false);
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
