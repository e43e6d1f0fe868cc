// Stand-in for UnityEngine.Input (the Unity engine is not rebuilt): keys, mouse and touches that the
// host sets with the Set... methods; they take effect at the next Engine.Frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static Vector3 pendingMouse, mouse;
		static Touch[] pendingTouches = new Touch[0], currentTouches = new Touch[0];

		/// <summary>The host's part: holds a key (or mouse button, KeyCode.Mouse0..) down from the next frame, or lets it go.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) pendingKeys.Add(key); else pendingKeys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
		public static void SetMousePosition(Vector3 position) { pendingMouse = position; }
		public static void SetTouches(params Touch[] touches) { pendingTouches = touches ?? new Touch[0]; }

		internal static void NextFrame()
		{
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			keys.Clear();
			keys.UnionWith(pendingKeys);
			mouse = pendingMouse;
			currentTouches = pendingTouches;
		}
		internal static void Reset()
		{
			pendingKeys.Clear(); keys.Clear(); lastKeys.Clear();
			pendingMouse = mouse = Vector3.zero;
			pendingTouches = currentTouches = new Touch[0];
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get { return mouse; } }

		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }
	}

	public enum KeyCode
	{
		Escape = 27, Space = 32, A = 97, D = 100,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323
	}
}
