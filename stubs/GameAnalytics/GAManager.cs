// Stand-in for the GameAnalytics manager component (outside analytics service): records every event
// logged, in static lists kept across scene loads and cleared on Engine.Reset; sends nothing.
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;

public class GAManager : MonoBehaviour
{
	public class ProgressionEvent
	{
		public GAProgressionStatus status;
		public string part1, part2, part3;
		public int value;
	}

	// The stand-in's records.
	public static readonly List<string> designEvents = new List<string>();
	public static readonly List<ProgressionEvent> progressionEvents = new List<ProgressionEvent>();

	static GAManager()
	{
		Engine.OnReset += () => { designEvents.Clear(); progressionEvents.Clear(); };
	}

	public void LogDesignEvent(string eventName)
	{
		designEvents.Add(eventName);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string part1, string part2, string part3, int value)
	{
		progressionEvents.Add(new ProgressionEvent { status = status, part1 = part1, part2 = part2, part3 = part3, value = value });
	}
}
