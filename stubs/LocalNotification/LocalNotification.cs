// Stand-in for the local notification plugin (outside service): holds what is scheduled, by id, and
// removes it on cancel; nothing is ever delivered.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public class Notification
	{
		public long delaySeconds;
		public string message;
	}

	// The stand-in's records: what is scheduled now, by id, and every id whose cancel was asked.
	public static readonly Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();
	public static readonly List<int> cancelRequests = new List<int>();

	static LocalNotification()
	{
		Engine.OnReset += () => { scheduled.Clear(); cancelRequests.Clear(); };
	}

	public static void SendNotification(int id, long delaySeconds, string title, string message)
	{
		scheduled[id] = new Notification { delaySeconds = delaySeconds, message = message };
	}

	public static void CancelNotification(int id)
	{
		cancelRequests.Add(id);
		scheduled.Remove(id);
	}
}
