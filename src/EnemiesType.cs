/*
 * Holds per-enemy data: an enemyType category numbered from Guards = 0, an is_firing flag, and
 * four tuning floats with inspector-editable defaults.
 */
using UnityEngine;

public class EnemiesType : MonoBehaviour {
	
	public enemyType type;
	public bool is_firing ; 
	public enum enemyType
	{
		Guards = 0,
		British,
		Egyptions,
		Cave_Stickman,
		Red_Indians,
		Cowboy,
		Dino
	}
	
	public float NavAgentStoppingDistance = 3.5f;
	public float AttackThreshHold = 3.5f;
	public float Acceleration = 8.0f;
	public float Shamble = 2.0f;
	
}
