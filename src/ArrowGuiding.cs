using UnityEngine;

/// <summary>
/// Points the guiding arrow at the next place to go: targets[hintNumber]. Taking a level 4 hint or
/// giving the towel to the cellmate moves hintNumber on; past the last target the arrow hides.
/// </summary>
public class ArrowGuiding : MonoBehaviour
{
	public static int hintNumber;
	// The arrow object, a child: hiding it leaves this component running.
	public GameObject arrow;
	public Transform[] targets = new Transform[0];

	void Start()
	{
		hintNumber = 0;
	}

	void Update()
	{
		if (arrow == null)
		{
			return;
		}
		bool guiding = hintNumber < targets.Length && targets[hintNumber] != null;
		arrow.SetActive(guiding);
		if (guiding)
		{
			// Turns about the vertical axis only, so the arrow stays level.
			Vector3 target = targets[hintNumber].position;
			target.y = arrow.transform.position.y;
			arrow.transform.LookAt(target);
		}
	}
}
