using UnityEngine;

/// <summary>
/// The short scene that closes level 2's fight tutorial: its objects are shown for duration
/// seconds while the joystick stays jammed, then hidden again and the joystick freed.
/// </summary>
public class Level2Cinematics : MonoBehaviour
{
	public GameObject[] cinematicObjects = new GameObject[0];
	public float duration = 5f;

	public void ActiveGameObjects()
	{
		foreach (GameObject item in cinematicObjects)
		{
			if (item != null)
			{
				item.SetActive(true);
			}
		}
		Invoke("EndCinematics", duration);
	}

	void EndCinematics()
	{
		foreach (GameObject item in cinematicObjects)
		{
			if (item != null)
			{
				item.SetActive(false);
			}
		}
		Controller3DExample player = FindObjectOfType<Controller3DExample>();
		if (player != null)
		{
			player.JamJoystick = false;
		}
	}
}
