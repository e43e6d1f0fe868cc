// Stand-in for UnityEngine.Application (the Unity engine is not rebuilt): LoadLevel runs the scene
// builder the host registered with Engine.RegisterScene at the end of the frame; Quit and OpenURL
// record what was asked.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 3, Android = 5 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>Whether Quit was asked (the stand-in's record).</summary>
		public static bool quitRequested { get; private set; }
		/// <summary>Every URL asked to open (the stand-in's record).</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { openedURLs.Add(url); }

		internal static void Reset()
		{
			loadedLevelName = "";
			quitRequested = false;
			openedURLs.Clear();
			platform = RuntimePlatform.Android;
		}
	}
}
