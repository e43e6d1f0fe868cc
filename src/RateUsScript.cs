using UnityEngine;

/// <summary>
/// The rating prompt of the level end screen: LevelCompleteFailScript activates its object to show it.
/// </summary>
public class RateUsScript : MonoBehaviour
{
}
