using UnityEngine;

/// <summary>
/// The hiding spot behind the bed; SneakMode sets sneakMode when the player starts sneaking.
/// </summary>
public class MovePlayerBehindBed : MonoBehaviour
{
	public static bool sneakMode;
}
