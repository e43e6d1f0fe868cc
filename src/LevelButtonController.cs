/*
 * Shows one level-select button as locked or unlocked from saved progress, lights the stars earned
 * on escape levels, and starts its level when played.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour
{
	/// <summary>
	/// Shared by every button: the highest unlocked level number, read from each button's
	/// GameObject name. It only ever grows.
	/// </summary>
	public static int MaxUnlockedLevel = 1;
	public int level = 1;
	public GameObject[]Active_Stars;
	public GameObject activeState;
	public GameObject lockedState;
	LevelButtonsInitializer initHandler;

	public TextMesh missionNoTxt;
	public bool isEscapeLevel;
	public MainMenu menu;
	public GameObject SelectedState;

	void Start ()
	{
		refreshLevel ();
	}
	public void refreshLevel()
	{
		if (isEscapeLevel) {
			if (PreferenceManager.getEscapeLevel () >= level) {
				activeState.SetActive (true);
				lockedState.SetActive (false);
				// Stars are the sum of three saved per-level entries and are lit from index 0, so
				// Active_Stars needs at least that many elements.
				int starCount = (PreferenceManager.getLevelStars (level, 1) + PreferenceManager.getLevelStars (level, 2) + PreferenceManager.getLevelStars (level, 3));
				for (int i = 0; i < starCount; i++) {
					Active_Stars [i].SetActive (true);
				}
                
				// The newest unlocked level shows its selected state instead of its active one.
				if (PreferenceManager.getEscapeLevel () == level) {					
					activeState.SetActive (false);					
					SelectedState.SetActive (true);					
				}
				// The GameObject name must be a plain integer, or int.Parse throws a
				// FormatException.
				if (int.Parse (this.gameObject.name) > MaxUnlockedLevel) {
					MaxUnlockedLevel = int.Parse (this.gameObject.name);
				}

			} else {
				activeState.SetActive (false);
				lockedState.SetActive (true);
			}
		} else {
			if (PreferenceManager.getRiotLevel () >= level) {
				activeState.SetActive (true);
				lockedState.SetActive (false);
				if (int.Parse (this.gameObject.name) > MaxUnlockedLevel) {
					MaxUnlockedLevel = int.Parse (this.gameObject.name);
				}
			} else {
				activeState.SetActive (false);
				lockedState.SetActive (true);
			}
		}
	}

	void OnPlayPressed()
	{
		Constants.Selected_Level = level;
		menu.loadGameplayScene ();
	}
}
