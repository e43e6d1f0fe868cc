// Stand-in for UnityEngine.Input (the Unity engine is not rebuilt): keys, mouse and touches that the
// host sets with the Set... methods; they take effect at the next Engine.Frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static Vector3 pendingMouse, mouse;
		static Touch[] pendingTouches = new Touch[0], currentTouches = new Touch[0];
		static readonly Dictionary<string, float> pendingAxes = new Dictionary<string, float>(), axes = new Dictionary<string, float>();

		public static bool multiTouchEnabled = true;
		public static Vector3 acceleration;

		/// <summary>The host's part: holds a key (or mouse button, KeyCode.Mouse0..) down from the next frame, or lets it go.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) pendingKeys.Add(key); else pendingKeys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
		public static void SetMousePosition(Vector3 position) { pendingMouse = position; }
		public static void SetTouches(params Touch[] touches) { pendingTouches = touches ?? new Touch[0]; }
		public static void SetAxis(string axis, float value) { pendingAxes[axis] = value; }

		internal static void NextFrame()
		{
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			keys.Clear();
			keys.UnionWith(pendingKeys);
			mouse = pendingMouse;
			currentTouches = pendingTouches;
			axes.Clear();
			foreach (var a in pendingAxes) axes[a.Key] = a.Value;
		}
		internal static void Reset()
		{
			pendingKeys.Clear(); keys.Clear(); lastKeys.Clear();
			pendingMouse = mouse = Vector3.zero;
			pendingTouches = currentTouches = new Touch[0];
			pendingAxes.Clear(); axes.Clear();
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFor(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFor(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFor(name)); }
		static KeyCode KeyFor(string name)
		{
			foreach (KeyCode k in System.Enum.GetValues(typeof(KeyCode))) if (k.ToString().ToLowerInvariant() == name.Replace(" ", "").ToLowerInvariant()) return k;
			return KeyCode.None;
		}
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKey { get { return keys.Count > 0; } }
		public static bool anyKeyDown { get { return keys.Any(k => !lastKeys.Contains(k)); } }
		public static Vector3 mousePosition { get { return mouse; } }

		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }

		public static float GetAxis(string axis) { return axes.TryGetValue(axis, out float v) ? v : 0f; }
		public static float GetAxisRaw(string axis) { return GetAxis(axis); }
		public static bool GetButton(string button) { return GetAxis(button) != 0f; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Menu = 319
	}
}
