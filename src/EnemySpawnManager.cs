using UnityEngine;

/// <summary>
/// The level's spawn manager (its object is tagged "SpawnManager"): lets the level's enemies act
/// and counts them as the level's total.
/// </summary>
public class EnemySpawnManager : MonoBehaviour
{
	protected void EnableEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		Constants.totalEnemies = enemies.Length;
		Enable(enemies);
	}

	/// <summary>
	/// AIController only acts once isEnabled is set.
	/// </summary>
	protected static void Enable(GameObject[] characters)
	{
		foreach (GameObject character in characters)
		{
			AIController ai = character.GetComponent<AIController>();
			if (ai != null)
				ai.isEnabled = true;
		}
	}
}
