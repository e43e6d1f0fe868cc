/*
 * Refreshes every level button, then sets the chapter groups and shows the buttons of one chapter,
 * chosen either from saved escape progress or from a clicked chapter.
 */
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour
{
	public GameObject[] chapters;
	public LevelButtonController[] levels;
	public bool isEscapeLevel;
	public int levelsInChap = 10;

	void Start ()
	{
		refreshLevels ();
	}

	public void refreshLevels ()
	{
		foreach (LevelButtonController lv in levels) {
			lv.refreshLevel ();
		}
		setChapterData (true);
	}
	
	public void setChapterData (bool isDefault = true, int Chaplevel = 1)
	{
		int tmpLevel = 1;

		if (isDefault) {
			tmpLevel = PreferenceManager.getEscapeLevel ();
		} else {
			tmpLevel = Chaplevel * levelsInChap;
		}
		// Converts a 1-based level to a 0-based chapter index. Example: level 23 with 10 per
		// chapter gives 22 / 10 = 2, the third chapter; level 0 gives -1 / 10 = 0, since integer
		// division truncates.
		tmpLevel--;
		int levelIdx = tmpLevel / levelsInChap;
		if (isDefault) {
			for (int i = 0; i<chapters.Length; i++) {
				if (i < levelIdx) {
					chapters [i].GetComponent<LevelGroup> ().setChapState (true, false);
				} else if (i == levelIdx) {
					chapters [i].GetComponent<LevelGroup> ().setChapState (true, true);
					InitializeChapLevels (i + 1);
				} else if (i > levelIdx) {
					chapters [i].GetComponent<LevelGroup> ().setChapState (false, false);
				}
			}
		} else {
			InitializeChapLevels (levelIdx + 1);
			for (int i = 0; i<chapters.Length; i++) {
				chapters [i].GetComponent<LevelGroup> ().highLightClickedChapter (Chaplevel);
			}
		}
	}
	void InitializeChapLevels (int chapNumber)
	{
		// Buttons are shown in blocks of the literal 10: chapter 3 shows indices 20 to 29 and
		// hides all the rest.
		int start = (chapNumber - 1) * 10;
		int end = chapNumber * 10;
		for (int i =0; i< levels.Length; i++) {
			if (i >= start && i < end) {
				levels [i].gameObject.SetActive (true);
			} else {
				levels [i].gameObject.SetActive (false);
			}
		}
	}
}
