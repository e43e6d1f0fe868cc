using UnityEngine;

/// <summary>
/// The join between a tap and a puzzle: TapOnHiddenObjects calls performAction on the tapped
/// object, which runs that object's own ObjectIdentifier.performObjectAction (Sink, DBBox, ...).
/// </summary>
public class ActionScript : MonoBehaviour
{
	public void performAction()
	{
		ObjectIdentifier puzzle = GetComponent<ObjectIdentifier>();
		if (puzzle != null)
		{
			puzzle.performObjectAction();
		}
	}
}
