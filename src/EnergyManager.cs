using UnityEngine;
using System;

/// <summary>
/// Energy to play levels: 0 to 10 points, one spent per level, one coming back every 10 minutes of
/// real time. The value and the time the next point started counting are kept in PlayerPrefs, so
/// energy refills while the game is closed. New players start full.
/// </summary>
public static class EnergyManager
{
	const int MAX_ENERGY = 10;
	const int SECONDS_PER_POINT = 600;

	const string VALUE_KEY = "ENERGY_VALUE";
	// UTC ticks of the moment the point being refilled started counting.
	const string TIME_KEY = "ENERGY_REFILL_TIME";

	public static int EnergyValue
	{
		get
		{
			Refill();
			return PlayerPrefs.GetInt(VALUE_KEY, MAX_ENERGY);
		}
	}

	public static float EnergyPercentage
	{
		get { return EnergyValue / (float)MAX_ENERGY; }
	}

	/// <summary>
	/// Seconds until energy is full: the time to the next point and 600 for each further missing
	/// point; 0 when full.
	/// </summary>
	public static int RemainingSeconds
	{
		get
		{
			int missing = MAX_ENERGY - EnergyValue;
			if (missing <= 0)
				return 0;
			double elapsed = (DateTime.UtcNow - RefillStart()).TotalSeconds;
			return Mathf.Max(0, (int)Math.Ceiling(SECONDS_PER_POINT - elapsed)) + (missing - 1) * SECONDS_PER_POINT;
		}
	}

	public static bool HasEnoughEnergyToPlay()
	{
		return EnergyValue >= 1;
	}

	public static void UseEnergy()
	{
		int value = EnergyValue;
		if (value <= 0)
			return;
		// Leaving full starts the refill clock.
		if (value >= MAX_ENERGY)
			SetRefillStart(DateTime.UtcNow);
		PlayerPrefs.SetInt(VALUE_KEY, value - 1);
	}

	public static void FillEnergy()
	{
		PlayerPrefs.SetInt(VALUE_KEY, MAX_ENERGY);
	}

	/// <summary>
	/// Adds the points that real time has earned since the refill clock started.
	/// </summary>
	static void Refill()
	{
		int value = PlayerPrefs.GetInt(VALUE_KEY, MAX_ENERGY);
		if (value >= MAX_ENERGY)
			return;
		DateTime now = DateTime.UtcNow;
		DateTime start = RefillStart();
		// A clock set back restarts the count from now.
		if (start > now)
		{
			SetRefillStart(now);
			return;
		}
		int points = (int)((now - start).TotalSeconds / SECONDS_PER_POINT);
		if (points <= 0)
			return;
		value = Mathf.Min(MAX_ENERGY, value + points);
		PlayerPrefs.SetInt(VALUE_KEY, value);
		SetRefillStart(start.AddSeconds((double)points * SECONDS_PER_POINT));
	}

	static DateTime RefillStart()
	{
		long ticks;
		if (!long.TryParse(PlayerPrefs.GetString(TIME_KEY, ""), out ticks))
		{
			DateTime now = DateTime.UtcNow;
			SetRefillStart(now);
			return now;
		}
		return new DateTime(ticks, DateTimeKind.Utc);
	}

	static void SetRefillStart(DateTime time)
	{
		PlayerPrefs.SetString(TIME_KEY, time.Ticks.ToString());
	}
}
