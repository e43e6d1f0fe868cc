using UnityEngine;

/// <summary>
/// The stick-man levels' spawn manager: at mission start it lets the enemies and the kids
/// (the family members) act; def says what kind of level this is.
/// </summary>
public class StickManSpawnManager : EnemySpawnManager
{
	[System.Serializable]
	public class LevelDefinition
	{
		/// <summary>
		/// Escape levels end at the escape point, not when the last enemy dies.
		/// </summary>
		public bool isEscapeLevel;
	}

	public LevelDefinition def = new LevelDefinition();

	public void EnableEnemiesAndKids()
	{
		EnableEnemies();
		Enable(GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_FAMILY));
	}
}
