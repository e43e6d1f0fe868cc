// Stand-in for CameraFollowExample, a sample script of the CN Controls package: used by the
// project only as a component (enabled, transform); it does nothing.
using UnityEngine;

public class CameraFollowExample : MonoBehaviour
{
}
