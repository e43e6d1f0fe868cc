// Stand-in for the GameAnalytics manager component (outside analytics service): records every design
// event logged, in a static list kept across scene loads and cleared on Engine.Reset; sends nothing.
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;

public class GAManager : MonoBehaviour
{
	// The stand-in's record.
	public static readonly List<string> designEvents = new List<string>();

	static GAManager()
	{
		Engine.OnReset += () => { designEvents.Clear(); };
	}

	public void LogDesignEvent(string eventName)
	{
		designEvents.Add(eventName);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string part1, string part2, string part3, int value)
	{
	}
}
