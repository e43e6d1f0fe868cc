using UnityEngine;

/// <summary>
/// The hidden-object tray's selection as the player controller holds it (Controller3DExample.tray);
/// nothing in the game calls on it.
/// </summary>
public class TrySelection : MonoBehaviour
{
}
