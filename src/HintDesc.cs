using UnityEngine;

/// <summary>
/// Data on a hint pickup: the text shown when the player takes it and what else taking it starts.
/// </summary>
public class HintDesc : MonoBehaviour
{
	public string desc;
	// Cleared once the hint is taken, so it is never shown again.
	public bool IsAcTive = true;
	// Frees the main door when taken.
	public bool ShoutIconHint;
	// Start the attack tutorial or the jump tutorial when taken.
	public bool EnemyKillTutorial1;
	public bool JumpHint;
}
