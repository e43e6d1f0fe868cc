using UnityEngine;

/// <summary>
/// Enabled on a bribed enemy once its patrol and AI are off and its agent has been sent to the
/// idle spot: keeps the agent walking there, and on arrival stops the walk animation and switches
/// itself off.
/// </summary>
public class MoveToIdlePosition : MonoBehaviour
{
	public float arriveDistance = 0.2f;
	NavMeshAgent agent;
	int waitInc;

	void OnEnable()
	{
		agent = GetComponent<NavMeshAgent>();
		waitInc = 0;
		if (agent != null)
		{
			agent.enabled = true;
		}
	}

	void Update()
	{
		// Arrival counts only after a few frames, once the new destination has been given, and
		// within arriveDistance of where the agent stops (its stopping distance).
		waitInc++;
		if (agent == null || waitInc <= 5 || agent.remainingDistance > agent.stoppingDistance + arriveDistance)
		{
			return;
		}
		Animator anim = GetComponent<Animator>();
		if (anim != null)
		{
			anim.SetFloat("Translate", 0f);
		}
		enabled = false;
	}
}
