/*
 * When the player enters this trigger during any level listed in levelsToAvtive, every frozen
 * enemy is unfrozen and given a runThreshold of 50. Enemies that are not frozen are left
 * unchanged.
 */
using UnityEngine;

public class CoinsTable : MonoBehaviour {

	public int[] levelsToAvtive;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag(Constants.TANK3D_TAG_PLAYER))
		{
			for(int i=0; i<levelsToAvtive.Length; i++)
			{
				if(levelsToAvtive[i] == Constants.Selected_Level)
				{
					GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
					foreach(GameObject obj in enemies)
					{
						AIController script = obj.GetComponent<AIController>();
						if(script.freezeMe)
						{
							script.Unfreeze();
							script.runThreshold = 50.0f;
						}
					}

				}
			}
		}
	}
}
