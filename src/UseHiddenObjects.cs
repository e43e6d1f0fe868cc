/*
 * Spawns the prefab named after an objectType from the JailBreakHiddenObjects resources folder at
 * sourcePosition. It copies the target's local scale onto the spawned object and tweens it to the
 * target's world position over speed seconds.
 */
using UnityEngine;

public class UseHiddenObjects : MonoBehaviour {
	
	
	public Transform sourcePosition;
	// Use this for initialization
	void Start () {
			
			
	}

	// Update is called once per frame
	void Update () {
	
	}
	
   public void UseObjects(TrayItems.objectType objectType,GameObject targetPosition,float speed,Quaternion objectRotation){
		GameObject spawnedObject =(GameObject)Instantiate(Resources.Load("JailBreakHiddenObjects/" + objectType.ToString()),sourcePosition.position,objectRotation);
		
		 spawnedObject.transform.localScale = targetPosition.transform.localScale;
		 
		 iTween.MoveTo(spawnedObject.gameObject, iTween.Hash("position", targetPosition.transform.position, "time",speed));
		
	}
}
