using UnityEngine;

/// <summary>
/// Per-enemy state that AIController keeps for others to read: isInsideDodgeArea is true while the
/// player is within the enemy's attack range.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public bool isInsideDodgeArea;
}
