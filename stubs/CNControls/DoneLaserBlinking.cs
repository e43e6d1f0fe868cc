// Stand-in for DoneLaserBlinking, a sample script shipped with the outside packages: used by the
// project only as a component that gets switched off (enabled); it does nothing.
using UnityEngine;

public class DoneLaserBlinking : MonoBehaviour
{
}
