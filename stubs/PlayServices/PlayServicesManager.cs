// Stand-in for the Play Services leaderboard manager (outside service): counts the leaderboard
// shows asked; shows nothing.
using UnityEngine;

public static class PlayServicesManager
{
	// The stand-in's record.
	public static int leaderboardShows;

	static PlayServicesManager()
	{
		Engine.OnReset += () => { leaderboardShows = 0; };
	}

	public static void ShowLeaderboard() { leaderboardShows++; }
}
