// Stand-in for the Upsight ad manager (outside ad service): a component found by tag
// "UpsightManager"; nothing on it is called.
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
}
