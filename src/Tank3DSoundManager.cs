using UnityEngine;

/// <summary>
/// The tank's sounds: one AudioSource per Sound, played and stopped by name.
/// </summary>
public class Tank3DSoundManager : MonoBehaviour
{
	public enum Sound
	{
		TankMove
	}

	/// <summary>
	/// Indexed by Sound.
	/// </summary>
	public AudioSource[] sources;

	AudioSource SourceOf(Sound sound)
	{
		int i = (int)sound;
		return sources != null && i < sources.Length ? sources[i] : null;
	}

	/// <summary>
	/// Called every frame while the tank moves, so a sound already playing goes on undisturbed.
	/// </summary>
	public void Play(Sound sound)
	{
		AudioSource source = SourceOf(sound);
		if (source != null && !source.isPlaying)
			source.Play();
	}

	public void Stop(Sound sound)
	{
		AudioSource source = SourceOf(sound);
		if (source != null && source.isPlaying)
			source.Stop();
	}
}
