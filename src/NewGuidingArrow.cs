using UnityEngine;

/// <summary>
/// The arrow over the player's head; StickManEscape places it.
/// </summary>
public class NewGuidingArrow : MonoBehaviour
{
}
