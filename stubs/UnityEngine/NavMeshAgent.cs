// Stand-in for UnityEngine.NavMeshAgent, the old API (the Unity engine is not rebuilt; no navmesh):
// each frame the agent moves its transform straight towards its destination at its speed.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool moving;
		public float speed = 3.5f, acceleration = 8f, stoppingDistance, baseOffset;
		public bool updatePosition = true, updateRotation = true;

		public Vector3 destination { get { return moving ? target : transform.position; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			moving = true;
			return true;
		}
		public float remainingDistance { get { return moving ? Vector3.Distance(Flat(transform.position), Flat(target)) : 0f; } }

		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

		internal void Step(float deltaTime)
		{
			if (!moving || !updatePosition) return;
			Vector3 to = Flat(target) - Flat(transform.position);
			float left = to.magnitude - stoppingDistance;
			if (left <= 0f) return;
			Vector3 step = to.normalized * Mathf.Min(speed * deltaTime, left);
			transform.position += step;
			if (updateRotation && step != Vector3.zero) transform.rotation = Quaternion.LookRotation(step);
		}
	}
}
