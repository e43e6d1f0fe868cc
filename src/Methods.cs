using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts: sounds that respect the sound setting, pausing by time
/// scale, and text updates.
/// </summary>
public static class Methods
{
	// Saved setting, on unless the player turned it off.
	public static bool isSoundEnabled
	{
		get { return PlayerPrefs.GetInt("SOUND_ENABLED", 1) == 1; }
		set { PlayerPrefs.SetInt("SOUND_ENABLED", value ? 1 : 0); }
	}

	public static void playSound(AudioSource source)
	{
		if (source != null && isSoundEnabled)
			source.Play();
	}

	public static void stopSound(AudioSource source)
	{
		if (source != null)
			source.Stop();
	}

	public static void pauseGame()
	{
		Time.timeScale = 0f;
	}

	public static void resumeGame()
	{
		Time.timeScale = 1f;
	}

	public static void UpdateText(TextMesh textMesh, string text)
	{
		if (textMesh != null)
			textMesh.text = text;
	}
}
