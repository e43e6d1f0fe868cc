// Stand-in for UnityEngine.Random (the Unity engine is not rebuilt; plain math for the project's scripts).
using System;

namespace UnityEngine
{
	// Backed by a System.Random; InitState (or setting seed) re-creates it for reproducible runs.
	public static class Random
	{
		static System.Random s_Rng = new System.Random();
		static int s_Seed;

		public static void InitState(int seed)
		{
			s_Seed = seed;
			s_Rng = new System.Random(seed);
		}

		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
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

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f) return p;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (p.sqrMagnitude <= 1f) return p;
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					float sq = p.sqrMagnitude;
					if (sq > 0.0001f && sq <= 1f) return p / (float)Math.Sqrt(sq);
				}
			}
		}

		// Uniformly distributed rotation (Shoemake's method).
		public static Quaternion rotation
		{
			get
			{
				double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * 2.0 * Math.PI, u3 = s_Rng.NextDouble() * 2.0 * Math.PI;
				double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
				return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
			}
		}

		public static Quaternion rotationUniform { get { return rotation; } }
	}
}
