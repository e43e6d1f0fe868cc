// Stand-in for UnityEngine.Screen (the Unity engine is not rebuilt): a fixed-size screen the host may change.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280, height = 720;
		internal static void Reset() { width = 1280; height = 720; }
	}
}
