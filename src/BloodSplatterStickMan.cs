using UnityEngine;

/// <summary>
/// The blood splatter on a stick man, switched on by HealthController when the enemy dies: each
/// time it is shown it plays its particle systems.
/// </summary>
public class BloodSplatterStickMan : MonoBehaviour
{
	void OnEnable()
	{
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
		{
			particles.Play();
		}
	}
}
