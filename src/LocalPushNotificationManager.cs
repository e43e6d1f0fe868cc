/*
 * Schedules five delayed local notifications when the app is paused and cancels them by id when it
 * resumes, so reminders appear only while the player is away.
 */
using UnityEngine;

public class LocalPushNotificationManager : SingeltonBase<LocalPushNotificationManager>
{
	string gameName = "Jailbreak: Amazing Stickman";

	/// <summary>
	/// Must equal the highest id used in RegisterNotification, because resuming cancels ids 1
	/// through this value; a sixth id would survive the loop.
	/// </summary>
	int totalNotifications = 5;//take care if there is more nootifications
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
			RegisterNotification();
		}
		else
		{
			for(int i=1 ; i<=totalNotifications;i++)
				LocalNotification.CancelNotification(i);
		}
	}

	void RegisterNotification()
	{
		//Notificaiton 1
		int id = 1;
		// Delays are in seconds: 600 is ten minutes, 3600 one hour.
		long delayInSec = 600L;
		LocalNotification.SendNotification(id, delayInSec, gameName, "Energy refilled, come back and play");

		//Notificaiton 2
		id = 2;
		delayInSec = 3600L;
		LocalNotification.SendNotification(id, delayInSec, gameName, "Stuck in prison, help me esacpe");

	
		//Notificaiton 3
		id = 3;
		delayInSec = 86400L;
		// The level is read when scheduling, so the text shows the level at the moment of pausing.
		LocalNotification.SendNotification(id, delayInSec, gameName, "Seems to be stuck at level " + PreferenceManager.getEscapeLevel() + ", clear it with fresh mind");
		

		//Notificaiton 4
		id = 4;
		delayInSec = 86400L * 2;
		LocalNotification.SendNotification(id, delayInSec, gameName, "Seems to be stuck at level " + PreferenceManager.getEscapeLevel() + ", clear it with fresh mind");

		//Notificaiton 5
		id = 5;
		// 604800 seconds is seven days.
		delayInSec = 604800L;
		LocalNotification.SendNotification(id, delayInSec, gameName, "Seems to be stuck at level " + PreferenceManager.getEscapeLevel() + ", clear it with fresh mind");

	}


}
