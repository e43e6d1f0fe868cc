using System;
using UnityEngine;

/// <summary>
/// The player of a level: times the level from its start (timer.stopTime gives the seconds taken)
/// and raises OnGameOver, which the HUD answers by failing the level.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	public class LevelTimer
	{
		float startedAt;
		float stoppedAt = -1f;

		public void startTime()
		{
			startedAt = Time.time;
			stoppedAt = -1f;
		}

		/// <summary>
		/// Stops the timer and returns the seconds since startTime; later calls return the same.
		/// </summary>
		public float stopTime()
		{
			if (stoppedAt < 0f)
				stoppedAt = Time.time;
			return stoppedAt - startedAt;
		}
	}

	public static event Action OnGameOver;

	public LevelTimer timer = new LevelTimer();

	void Start()
	{
		timer.startTime();
	}
}
