// Stand-in for 2D Toolkit's tk2dCamera (outside 2D sprite/UI package): the UI camera component,
// only held in fields by the project; it keeps no state and draws nothing.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
