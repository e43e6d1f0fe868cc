using UnityEngine;

/// <summary>
/// The door the menu's player character walks through; while overrideMovement is true the door
/// scene drives the character, and the menu clears it to hand the character back.
/// </summary>
public class EnterExitDoor : MonoBehaviour
{
	public bool overrideMovement = true;
}
