using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's list of things still to do (tag "InfoList"), one hint message per item type. Done
/// items are ticked off with RemoveItem; showRandomMessage shows one of the remaining hints in
/// the tray popup.
/// </summary>
public class InfoMessageList : MonoBehaviour
{
	[System.Serializable]
	public class InfoMessage
	{
		public ObjectIdentifier.objectType item;
		public string message;
	}

	public List<InfoMessage> messages = new List<InfoMessage>();
	// The tray whose popup shows the hint; the "MetaData" object's when not set.
	public TrayItems tray;

	public void RemoveItem(ObjectIdentifier.objectType item)
	{
		messages.RemoveAll(m => m.item == item);
	}

	public void showRandomMessage()
	{
		if (messages.Count == 0)
		{
			return;
		}
		if (tray == null)
		{
			tray = GameObject.Find("MetaData").GetComponent<TrayItems>();
		}
		tray.ShowMessgae(messages[Random.Range(0, messages.Count)].message);
	}
}
