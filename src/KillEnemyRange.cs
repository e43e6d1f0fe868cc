using UnityEngine;

/// <summary>
/// The strangle range around the player: keeps the enemy standing in it, and kills that enemy
/// when the player strangles.
/// </summary>
public class KillEnemyRange : MonoBehaviour
{
	/// <summary>
	/// The death type of a strangled enemy (the animator's DeathType).
	/// </summary>
	public const int STRANGLED = 2;

	public GameObject EnemyInKillRange;

	void OnTriggerEnter(Collider other)
	{
		HealthController enemy = other.GetComponentInParent<HealthController>();
		if (enemy != null && enemy.CompareTag(Constants.TANK3D_TAG_ENEMY) && enemy.health > 0)
			EnemyInKillRange = enemy.gameObject;
	}

	void OnTriggerExit(Collider other)
	{
		HealthController enemy = other.GetComponentInParent<HealthController>();
		if (enemy != null && enemy.gameObject == EnemyInKillRange)
			EnemyInKillRange = null;
	}

	public void KillEnemy(int deathType)
	{
		if (EnemyInKillRange == null)
			return;
		HealthController enemy = EnemyInKillRange.GetComponent<HealthController>();
		EnemyInKillRange = null;
		if (enemy == null || enemy.health <= 0)
			return;
		if (deathType == STRANGLED)
			enemy.playStrangledSound();
		// More than any enemy's health, so the enemy dies at once.
		enemy.getHitWithDamage(1000f, deathType, false);
	}
}
