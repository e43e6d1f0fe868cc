// Stand-in for UnityEngine.Random (the Unity engine is not rebuilt; plain math for the project's scripts).
namespace UnityEngine
{
	// Backed by a System.Random; InitState re-creates it for reproducible runs.
	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		public static void InitState(int seed)
		{
			s_Rng = new System.Random(seed);
		}

		// Uniform in [0, 1], both ends included, like Unity.
		public static float value { get { return (float)(s_Rng.Next() / (double)(int.MaxValue - 1)); } }

		// Float version: max is inclusive.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// Int version: max is exclusive; returns min when min == max; with min > max it yields (max, min].
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return s_Rng.Next(min, max);
			return max + 1 + s_Rng.Next(min - max);
		}
	}
}
