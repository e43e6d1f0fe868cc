using UnityEngine;

/// <summary>
/// The camera's follow: while enabled and ENABLED it keeps the camera at its starting offset from
/// the target (the player); DISABLED holds it where it is.
/// </summary>
public class Follow : MonoBehaviour
{
	public enum ObjecState
	{
		ENABLED,
		DISABLED
	}

	public ObjecState State = ObjecState.ENABLED;
	public Transform target;
	Vector3 offset;
	bool hasOffset;

	void Start()
	{
		if (target == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
			if (player != null)
				target = player.transform;
		}
		if (target != null)
		{
			offset = transform.position - target.position;
			hasOffset = true;
		}
	}

	void LateUpdate()
	{
		if (State != ObjecState.ENABLED || target == null)
			return;
		if (!hasOffset)
		{
			offset = transform.position - target.position;
			hasOffset = true;
		}
		transform.position = target.position + offset;
	}
}
