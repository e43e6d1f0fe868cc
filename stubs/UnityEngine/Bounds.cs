// Stand-in for UnityEngine.Bounds (the Unity engine is not rebuilt; plain math for the project's scripts).
using System;

namespace UnityEngine
{
	// Axis-aligned box stored as center and extents (half the size), as in Unity.
	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 min
		{
			get { return m_Center - m_Extents; }
			set { SetMinMax(value, max); }
		}

		public Vector3 max
		{
			get { return m_Center + m_Extents; }
			set { SetMinMax(min, value); }
		}

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		// Slab method. The distance is to the entry point along the ray; like Unity it is
		// negative when the ray starts inside the box. Boxes entirely behind the origin are missed.
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t0 = (lo[i] - o[i]) / d[i];
				float t1 = (hi[i] - o[i]) / d[i];
				if (t0 > t1)
				{
					float tmp = t0;
					t0 = t1;
					t1 = tmp;
				}
				if (t0 > tMin) tMin = t0;
				if (t1 < tMax) tMax = t1;
				if (tMin > tMax) return false;
			}
			if (tMax < 0f) return false;
			distance = tMin;
			return true;
		}

		public bool Equals(Bounds other) { return m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents); }
		public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
		public override int GetHashCode() { return m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2); }

		public override string ToString()
		{
			return "Center: " + m_Center + ", Extents: " + m_Extents;
		}
	}
}
