// Stand-in for UnityEngine.NavMeshAgent, the old API (the Unity engine is not rebuilt; no navmesh):
// each frame the agent moves its transform straight towards its destination at its speed.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool moving;
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, baseOffset, radius = 0.5f, height = 2f;
		public bool updatePosition = true, updateRotation = true, autoBraking = true, isStopped;
		public Vector3 velocity { get; private set; }
		public bool hasPath { get { return moving; } }
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return true; } }
		public Vector3 nextPosition { get { return transform.position; } }
		public Vector3 steeringTarget { get { return target; } }

		public Vector3 destination { get { return moving ? target : transform.position; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			moving = true;
			return true;
		}
		public float remainingDistance { get { return moving ? Vector3.Distance(Flat(transform.position), Flat(target)) : 0f; } }
		public void Stop() { isStopped = true; velocity = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { isStopped = false; }
		public void ResetPath() { moving = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 position) { transform.position = position; moving = false; return true; }
		public void Move(Vector3 offset) { transform.position += offset; }

		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

		internal void Step(float deltaTime)
		{
			velocity = Vector3.zero;
			if (!moving || isStopped || !updatePosition) return;
			Vector3 to = Flat(target) - Flat(transform.position);
			float left = to.magnitude - stoppingDistance;
			if (left <= 0f) return;
			Vector3 step = to.normalized * Mathf.Min(speed * deltaTime, left);
			transform.position += step;
			if (deltaTime > 0) velocity = step / deltaTime;
			if (updateRotation && step != Vector3.zero) transform.rotation = Quaternion.LookRotation(step);
		}
	}

	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }
}
