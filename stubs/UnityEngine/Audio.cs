// Stand-in for UnityEngine's audio types (the Unity engine is not rebuilt; nothing sounds): an
// AudioSource records what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop, playOnAwake = true;
		public float volume = 1f, pitch = 1f, time, spatialBlend, minDistance = 1f, maxDistance = 500f;
		public bool isPlaying { get; private set; }
		/// <summary>The stand-in's record: every clip played, by Play or PlayOneShot, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { isPlaying = true; played.Add(clip); }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { played.Add(oneShot); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}
}
