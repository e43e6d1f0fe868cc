using UnityEngine;

/// <summary>
/// The cell door that a thrown mug breaks (ObjectIdentifier.objectType.MugDoor). Its
/// defaultLevelNumber is the level that owns it: DoorBehaviors plays the smash sound only there.
/// </summary>
public class MugDoor : ObjectIdentifier
{
}
