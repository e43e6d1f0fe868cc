using UnityEngine;

/// <summary>
/// The menu's store: marks the equipped item among its items and opens the in-app purchase panel.
/// </summary>
public class NewStoreScript : MonoBehaviour
{
	/// <summary>
	/// One mark per store item, in item order: entry 0 belongs to item 1.
	/// </summary>
	public GameObject[] equippedMarks;
	public GameObject inAppPanel;

	public void refreshItems()
	{
		if (equippedMarks == null)
			return;
		int equipped = PreferenceManager.getItemEquipped();
		for (int i = 0; i < equippedMarks.Length; i++)
		{
			if (equippedMarks[i] != null)
				equippedMarks[i].SetActive(i + 1 == equipped);
		}
	}

	public void ShowInAppPanel(bool show)
	{
		if (inAppPanel != null)
			inAppPanel.SetActive(show);
	}
}
