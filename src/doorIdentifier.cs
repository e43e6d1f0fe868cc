using UnityEngine;

/// <summary>
/// On a locked door: the level whose puzzle opens it (ObjectIdentifier.shouldRotateDoor and
/// EnterCodePLace open only the doors of their level).
/// </summary>
public class doorIdentifier : MonoBehaviour
{
	public int doorLevel;
}
