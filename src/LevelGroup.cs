using UnityEngine;

/// <summary>
/// One chapter of ten levels in the level list: shown locked or unlocked, and highlighted when it
/// is the current chapter or the one clicked. A click on the chapter shows its level buttons.
/// </summary>
public class LevelGroup : MonoBehaviour
{
	public int chapterNumber = 1;
	public GameObject lockedState;
	public GameObject unlockedState;
	public GameObject selectedState;

	public void setChapState(bool unlocked, bool current)
	{
		Show(lockedState, !unlocked);
		Show(unlockedState, unlocked);
		Show(selectedState, current);
	}

	public void highLightClickedChapter(int chapter)
	{
		Show(selectedState, chapter == chapterNumber);
	}

	void OnChapterPressed()
	{
		GetComponentInParent<LevelButtonsInitializer>().setChapterData(false, chapterNumber);
	}

	static void Show(GameObject item, bool show)
	{
		if (item != null)
			item.SetActive(show);
	}
}
