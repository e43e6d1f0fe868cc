// Stand-in for UnityEngine.Time (the Unity engine is not rebuilt): advanced by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		static double scaledTime;
		static float frameDelta;
		internal static bool inFixedStep;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Inside FixedUpdate Unity returns fixedTime here, but this stub always gives the frame
		/// clock.
		/// </summary>
		public static float time { get { return (float)scaledTime; } }
		internal static double timeAsDouble { get { return scaledTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta * timeScale; } }
		public static float unscaledDeltaTime { get { return frameDelta; } }

		internal static void Advance(float delta)
		{
			frameDelta = delta;
			frameCount++;
			scaledTime += (double)delta * timeScale;
		}
		internal static void Reset()
		{
			scaledTime = 0;
			frameDelta = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			inFixedStep = false;
		}
	}
}
