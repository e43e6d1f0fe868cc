// Stand-in for UnityEngine's physics types (the Unity engine is not rebuilt). No simulation:
// colliders, rigidbodies, joints and wheels keep their fields; Physics.Raycast finds the nearest
// enabled collider of an active object along the ray.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>The collider's box in its own space (before the transform's scale).</summary>
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox();
				Vector3 min = local.min, max = local.max;
				var b = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
				return b;
			}
		}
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
	public class MeshCollider : Collider { public bool convex; }
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public float slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 velocity { get; private set; }
		public bool isGrounded = true;
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2f, height, radius * 2f)); }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed)
		{
			Move(speed * Time.deltaTime);
			return isGrounded;
		}
	}
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, radius = 0.5f, mass = 20f;
		/// <summary>Read-only in Unity; the stand-in turns the wheel with its motor torque.</summary>
		public float rpm { get { return brakeTorque > 0 ? 0f : motorTorque; } }
		public bool isGrounded = true;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>The stand-in's record: the sum of the forces asked for.</summary>
		public Vector3 addedForce;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { addedForce += force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		public void AddTorque(Vector3 torque) { }
		public void AddExplosionForce(float force, Vector3 position, float radius) { }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce, torque, relativeTorque;
	}

	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public struct JointLimits { public float min, max; }
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right;
		public float breakForce = Mathf.Infinity;
	}
	public class HingeJoint : Joint
	{
		public bool useSpring, useMotor, useLimits;
		public JointSpring spring;
		public JointMotor motor;
		public JointLimits limits;
		public float angle;
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	/// <summary>What a collision message carries; the host builds it.</summary>
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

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
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray, out RaycastHit hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance, layerMask);
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
							{
				Bounds b = c.bounds;
				Vector3 near = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				if (c.enabled && Vector3.Distance(near, position) <= radius) found.Add(c);
			}
			return found.ToArray();
		}
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
	}
}
