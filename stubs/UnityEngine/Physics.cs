// Stand-in for UnityEngine's physics types (the Unity engine is not rebuilt). No simulation:
// colliders, rigidbodies, joints and wheels keep their fields; Physics.Raycast finds the nearest
// enabled collider of an active object along the ray.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The collider's box in its own space (before the transform's scale).</summary>
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		internal bool Hit(Ray ray, out float distance)
		{
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			Vector3 through = transform.InverseTransformPoint(ray.origin + ray.direction);
			distance = 0f;
			// As in Unity, a ray that starts inside a collider does not hit it.
			if (!LocalBox().IntersectRay(new Ray(origin, through - origin), out float local) || local < 0f) return false;
			distance = Vector3.Distance(ray.origin, transform.TransformPoint(origin + (through - origin).normalized * local));
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * radius * 2f); }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		internal override Bounds LocalBox()
		{
			float d = radius * 2f, h = Mathf.Max(height, d);
			return new Bounds(center, new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d));
		}
	}
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2f, height, radius * 2f)); }
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;
		/// <summary>Read-only in Unity; the stand-in turns the wheel with its motor torque.</summary>
		public float rpm { get { return brakeTorque > 0 ? 0f : motorTorque; } }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}
	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		/// <summary>The stand-in's record: the sum of the forces asked for.</summary>
		public Vector3 addedForce;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { addedForce += force; }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 relativeForce;
	}

	public class Joint : Component
	{
	}
	public class HingeJoint : Joint
	{
		public bool useSpring;
	}

	public struct ContactPoint
	{
		public Vector3 normal { get; set; }
	}

	/// <summary>What a collision message carries; the host builds it.</summary>
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Hit(ray, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
	}
}
