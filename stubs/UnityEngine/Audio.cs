// Stand-in for UnityEngine's audio types (the Unity engine is not rebuilt; nothing sounds): an
// AudioSource records what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>The stand-in's record: every clip played, by Play or PlayOneShot, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { isPlaying = true; played.Add(clip); }
		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
		public void Stop() { isPlaying = false; }
	}
}
