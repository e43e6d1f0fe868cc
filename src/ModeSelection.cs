/*
 * Handles the mode buttons of the main menu: each button stores its mode in Constants. Survival
 * then loads gameplay at once at level 1, while escape and riot slide the mode screen to slot 1
 * and their own level screen to slot 0.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour {

    public MainMenu menu;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public AnimateTweenUsingPositionArray LevelScreen;
    public AnimateTweenUsingPositionArray RiotLevelScreen;
    public AnimateTweenUsingPositionArray ModeScreen;

    public void OnSurvivalPressed()
    {

        Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
        Constants.Selected_Level = 1;
        menu.loadGameplayScene();
    }

    public void OnEscapePressed() {
        // Caps the saved level at 22, the level at which the bar in ModeIni is full.
        if (PreferenceManager.getEscapeLevel() > 22) {
            PreferenceManager.setEscapeLevel(22);   
        }
        Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE;
        ModeScreen.MoveToPostion(1, false);
        LevelScreen.MoveToPostion(0, false,0.5f);
        menu.currentView = MainMenu.View.LEVELS;
    }

    public void OnRiotPressed() {
        if (PreferenceManager.getRiotLevel() > 22) {
            PreferenceManager.setRiotLevel(22);
        }
        Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
        ModeScreen.MoveToPostion(1, false);
        RiotLevelScreen.MoveToPostion(0, false, 0.5f);
        menu.currentView = MainMenu.View.LEVELS;

    }
}
