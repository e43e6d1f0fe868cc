using UnityEngine;

/// <summary>
/// Marks the level's meta data object (named "MetaData"), which holds the hidden-object helpers
/// (TrayItems, MoveObjects). UIManager and ObjectIdentifier keep a reference to it and call
/// nothing on it.
/// </summary>
public class ActionsObjects : MonoBehaviour
{
}
