using UnityEngine;

/// <summary>
/// The menu's top bar: some parts show only on the menu's start screen, others only on the rest
/// of the screens (level list, IAP screen).
/// </summary>
public class TopBarManipulator : MonoBehaviour
{
	public GameObject[] menuScreenItems;
	public GameObject[] restScreenItems;

	public void SetMenuScreenBar(bool isMenuScreen)
	{
		gameObject.SetActive(true);
		Show(menuScreenItems, isMenuScreen);
		Show(restScreenItems, !isMenuScreen);
	}

	public void SetRestScreenBar()
	{
		SetMenuScreenBar(false);
	}

	static void Show(GameObject[] items, bool show)
	{
		if (items == null)
			return;
		foreach (GameObject item in items)
		{
			if (item != null)
				item.SetActive(show);
		}
	}
}
