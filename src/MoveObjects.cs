using UnityEngine;

/// <summary>
/// On the level's meta data object (tag "metaData"): moves a picked item out of the scene and,
/// when showInTray is set, into the tray through HiddenObjectManager.ShowInUI.
/// </summary>
public class MoveObjects : MonoBehaviour
{
	public void Move(GameObject item, bool showInTray)
	{
		// The tray entry is made first, while the item's ObjectIdentifier still names its type.
		if (showInTray)
		{
			HiddenObjectManager.instance.ShowInUI(item);
		}
		Collider itemCollider = item.GetComponent<Collider>();
		if (itemCollider != null)
		{
			itemCollider.enabled = false;
		}
		item.SetActive(false);
	}
}
