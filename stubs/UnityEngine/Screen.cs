// Stand-in for UnityEngine.Screen (the Unity engine is not rebuilt): a fixed-size screen the host may change.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 160f;
		public static int sleepTimeout;
		internal static void Reset() { width = 1280; height = 720; }
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
