/*
 * Static slots for the batteries and cassette objects, shared by every instance.
 */
using UnityEngine;

public class RemoveTapeRecorderStuff : MonoBehaviour {

    public static GameObject batteries;
    public static GameObject casette;
}
