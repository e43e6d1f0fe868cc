using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Slides a panel between fixed local positions (index 0 shown, 1 hidden). Runs on unscaled time,
/// so panels still move while the game is paused; a new move replaces a running one.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[] positions;
	// Seconds a move takes; 0 moves at once.
	public float time = 0.5f;

	// Raised by every move, so an older slide sees it was replaced and stops.
	int moveId;

	/// <summary>
	/// Moves to positions[index] after delay seconds, then calls onDone. With instant set the
	/// object is placed there at once.
	/// </summary>
	public void MoveToPostion(int index, bool instant = false, float delay = 0f, Action onDone = null)
	{
		moveId++;
		// A coroutine cannot run on an inactive object, so it is placed there at once.
		if (instant || !gameObject.activeInHierarchy)
		{
			transform.localPosition = positions[index];
			if (onDone != null)
				onDone();
			return;
		}
		StartCoroutine(Slide(moveId, positions[index], delay, onDone));
	}

	IEnumerator Slide(int id, Vector3 target, float delay, Action onDone)
	{
		float waited = 0f;
		while (waited < delay)
		{
			yield return null;
			if (id != moveId)
				yield break;
			waited += Time.unscaledDeltaTime;
		}
		Vector3 start = transform.localPosition;
		float elapsed = 0f;
		while (elapsed < time)
		{
			transform.localPosition = Vector3.Lerp(start, target, elapsed / time);
			yield return null;
			if (id != moveId)
				yield break;
			elapsed += Time.unscaledDeltaTime;
		}
		transform.localPosition = target;
		if (onDone != null)
			onDone();
	}
}
