using UnityEngine;

/// <summary>
/// Walks the enemy from one patrol point to the next with its NavMeshAgent, looping, once its
/// AIController is enabled and while it is not chasing. CollideToPlayer is true while the player
/// touches the enemy, which makes AIController look for the player.
/// </summary>
public class EnemyPetrol : MonoBehaviour
{
	public Transform[] points = new Transform[0];
	public bool CollideToPlayer;
	// A point counts as reached within this distance.
	public float reachDistance = 0.5f;

	int currentPoint;
	NavMeshAgent agent;
	AIController ai;
	Animator anim;

	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		ai = GetComponent<AIController>();
		anim = GetComponent<Animator>();
	}

	void Update()
	{
		if (points.Length == 0 || agent == null || !agent.enabled)
		{
			return;
		}
		// An enemy not yet enabled, hit, alert (chasing) or frozen is left to AIController.
		if (ai != null && (!ai.isEnabled || ai.hudOverride || ai.isAlert || ai.freezeMe || ai.isDead))
		{
			// The AI chases with the stopping distance it takes from its enemy type.
			agent.stoppingDistance = ai.enemyType.NavAgentStoppingDistance;
			return;
		}
		// The patrol walks right up to its points.
		agent.stoppingDistance = 0f;
		if (Vector3.Distance(Flat(transform.position), Flat(points[currentPoint].position)) <= reachDistance)
		{
			currentPoint = (currentPoint + 1) % points.Length;
		}
		agent.SetDestination(points[currentPoint].position);
		if (anim != null)
		{
			anim.SetFloat("Translate", 0.03f);
		}
	}

	static Vector3 Flat(Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject != null && other.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
		{
			CollideToPlayer = true;
		}
	}

	void OnCollisionExit(Collision other)
	{
		if (other.gameObject != null && other.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
		{
			CollideToPlayer = false;
		}
	}
}
