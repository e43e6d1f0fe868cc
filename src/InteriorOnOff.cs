using UnityEngine;

/// <summary>
/// Shows or hides the room's interior objects; the movement tutorial hides them while it runs and
/// puts them back at its end. Found by the name "InteriorOnOff".
/// </summary>
public class InteriorOnOff : MonoBehaviour
{
	public GameObject[] interiorObjects = new GameObject[0];

	public void InteriorOn()
	{
		SetInterior(true);
	}

	public void InteriorOff()
	{
		SetInterior(false);
	}

	void SetInterior(bool show)
	{
		foreach (GameObject item in interiorObjects)
		{
			if (item != null)
			{
				item.SetActive(show);
			}
		}
	}
}
