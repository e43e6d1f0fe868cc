/*
 * Drives the end-of-level win or fail panel. Each time the panel is enabled, OnEnable stops enemy
 * audio, starts the stat and button tweens, grades the run time into a medal, resets the spawn
 * totals, fills in the texts and buttons, and may show a rate prompt. The button handlers slide
 * the panel out and then reload gameplay through the loading scene, return to the menu, open level
 * selection, or continue through OnContinuePressed. Tweens use estimated time, so they run
 * regardless of Time.timeScale.
 */
using UnityEngine;
using System;

public class LevelCompleteFailScript : MonoBehaviour
{
	public RateUsScript rateUs;
	public HudScript hud;
	public PlayerScript player;
	public AudioSource failSound;
	public AudioSource completeSound;
	EnemySpawnManager spawnManager;

	/// <summary>
	/// Raised by OnNext; with no subscriber, OnNext only hides the panel and leaves Current_Scene
	/// unchanged.
	/// </summary>
	public static event Action OnContinuePressed;
	bool IslevelFail = true;
	int Cash = 200;
	int Coins = 3;
	int PlayerHealth = 100;
	int EnemyScore = 20;
	int TankScore = 3;
	int HelicopterScore = 2;

	public TextMesh CashText, CoinsText, PlayerHealthText,
	Plane1KillCount,
	Plane2KillCount,
	Plane3KillCount,
	Plane4KillCount,
	Plane5KillCount,
	Plane6KillCount;

	public GameObject WinText, FailText, btnRetry, btnContinue;
	public GameObject MedalsRoot;
	public GameObject GoldMedal;
	public GameObject SilverMedal;
	public GameObject BrawnsMedal;
	Constants.Medals MEDAL;
	public float tweenTime = 0.5f;

	private int counter;
	public tk2dCamera CameraLevelWinFail;
	public GameObject medalParent;
	public GameObject LevelSelectionPanel;
	public GameObject OtherRoot;

	public GameObject[] DestroySections;
	public GameObject[] DestroyText;
	public GameObject Home_Btn;
	public GameObject Continue_Btn;
	public GameObject Retry_Button;

	void Start ()
	{

	}

	void OnEnable ()
	{
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		stopAllEnemySounds ();
		counter = 0;
		animateStats ();
		// Must run before totalEnemies is zeroed below, because the thresholds depend on it, and
		// before setValues, which reads MEDAL.
		MEDAL = calculateMedals (player.timer.stopTime ());	
		
		
		Constants.totalEnemies = 0;
		Constants.totalSpawn = 0;
		setValues ();

		if (!PreferenceManager.HasRatedUs) {
			Constants.RATEUS_COUNTER++;
			// Counts showings of the panel while not rated; with SHOW_RATEUS_VALUE of 3, the
			// prompt appears on the 3rd, 6th and later multiples.
			if (Constants.RATEUS_COUNTER % Constants.SHOW_RATEUS_VALUE == 0) {
				rateUs.gameObject.SetActive (true);			
			}	
		}
	}

	/// <summary>
	/// The time budget is totalEnemies times TIME_PER_KILL. Gold needs at most half of it, rounded
	/// up, and silver at most 80 percent; anything slower is bronze. Example: a budget of 15 gives
	/// gold up to 8 and silver up to 12. With no enemies, both thresholds are 0.
	/// </summary>
	Constants.Medals calculateMedals (float levelTime)
	{
		float totalMaxLevelTime = Constants.totalEnemies * Constants.TIME_PER_KILL;
		float goldvalue = Mathf.Ceil (totalMaxLevelTime * 0.5f);
		float silvervalue = Mathf.Ceil (totalMaxLevelTime * 0.8f);
		if (levelTime <= goldvalue) {
			return Constants.Medals.GOLD;
		} else if (levelTime <= silvervalue) {
			return Constants.Medals.SILVER;
		}
		return Constants.Medals.BRONZE;
	}


	private void animateStats ()
	{
		for (int i = 0; i < DestroySections.Length; i++) {
			// Sections pop to 1.2 scale 0.5 s apart. Their tweens share one duration, so they
			// finish in order and animDone's counter matches each section.
			LeanTween.scale (DestroySections [i].gameObject, new Vector3 (1.2f, 1.2f, 1f), 0.3f).setUseEstimatedTime (true).setDelay (i * 0.5f).setOnComplete (animDone);
		}
        
		LeanTween.moveLocalX (Continue_Btn, 109f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Retry_Button, 109f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Home_Btn,	-222f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
	}

	/// <summary>
	/// DestroyText needs at least as many entries as DestroySections; counter restarts at 0 in
	/// OnEnable.
	/// </summary>
	void animDone ()
	{
		DestroyText [counter].SetActive (true);
		LeanTween.scale (DestroySections [counter].gameObject, new Vector3 (1, 1, 1), 0.1f).setUseEstimatedTime (true);
		counter++;
	}

	void ShowMopub ()
	{
		Debug.Log ("****************Mopub");
	}

	void setValues ()
	{
		spawnManager = GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<EnemySpawnManager> ();
		int cash = 0;
		int coins = 0;
		CashText.text = cash.ToString ();
		CoinsText.text = coins.ToString ();

		// isGameOver picks the fail layout with retry, or the win layout with continue and a medal
		// that slides in after 1 s.
		if (Constants.isGameOver) {
			coins = 0;
			WinText.gameObject.SetActive (false);
			btnRetry.SetActive (true);
			btnContinue.SetActive (false);
			FailText.gameObject.SetActive (true);
			WinText.gameObject.SetActive (false);
			CoinsText.text = coins.ToString ();
			
		} else {
			WinText.gameObject.SetActive (true);
			FailText.gameObject.SetActive (false);
			btnRetry.SetActive (false);
			btnContinue.SetActive (true);
			MedalsRoot.gameObject.SetActive (true);
			if (MEDAL == Constants.Medals.BRONZE) {
				BrawnsMedal.gameObject.SetActive (true);
				GoldMedal.gameObject.SetActive (false);
				SilverMedal.gameObject.SetActive (false);
			} else if (MEDAL == Constants.Medals.GOLD) {
				GoldMedal.gameObject.SetActive (true);
				BrawnsMedal.gameObject.SetActive (false);
				SilverMedal.gameObject.SetActive (false);
			} else if (MEDAL == Constants.Medals.SILVER) {
				SilverMedal.gameObject.SetActive (true);
				GoldMedal.gameObject.SetActive (false);
				BrawnsMedal.gameObject.SetActive (false);
			}
			LeanTween.moveY (medalParent, -70f, 1f).setEase (LeanTweenType.easeInBack).setDelay (1f).setUseEstimatedTime (true);
		}

		// Adds the cash and coins values set above to the saved balances.
		PreferenceManager.incrementPlayerCoins (coins);
		PreferenceManager.incrementPlayerCash (cash);

		Plane1KillCount.text = Constants.kill_count_classic1.ToString ();
		Plane2KillCount.text = Constants.kill_count_classic2.ToString ();
		Plane3KillCount.text = Constants.kill_count_planeMg.ToString ();
		Plane4KillCount.text = Constants.kill_count_planeRocket.ToString ();
		Plane5KillCount.text = Constants.kill_count_copter.ToString ();
		Plane6KillCount.text = Constants.kill_count_bomberMirage.ToString ();
	}

	public void OnRetry ()
	{
		// Buttons slide back out to 525 and -570, mirroring the 109 and -222 positions from
		// animateStats.
		LeanTween.moveLocalX (Continue_Btn, 525f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Retry_Button, 525f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Home_Btn,	-570f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveY (medalParent, 240f, 0.1f).setEase (LeanTweenType.easeOutBack).setDelay (0.1f).setUseEstimatedTime (true);
		Constants.isGotHit = false;
		// Unlike OnHome, retry also calls Constants.reset before leaving.
		Constants.reset ();
		Methods.resumeGame ();
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		SwitchScreenScript.Target = "Stickman Jail Break Escape";
		Application.LoadLevel ("LoadingScene");
	}

	public void OnHome ()
	{
		LeanTween.moveY (medalParent, 240f, 0.1f).setEase (LeanTweenType.easeOutBack).setDelay (0.1f).setUseEstimatedTime (true);
		Constants.isGotHit = false;
		Methods.resumeGame ();
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		SwitchScreenScript.Target = "Menu";
		Application.LoadLevel ("LoadingScene");
	}

	public void onLevelSelection ()
	{
		LeanTween.moveLocalX (Continue_Btn, 525f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Retry_Button, 525f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		LeanTween.moveLocalX (Home_Btn,	-570f, 0.5f).setEase (LeanTweenType.easeOutBack).setUseEstimatedTime (true);
		Constants.LevelSwitchFromMenu = false;		
		LevelSelectionPanel.SetActive (true);
		OtherRoot.SetActive (false);
	}

	public void OnNext ()
	{
		LeanTween.moveY (medalParent, 240f, 0.1f).setEase (LeanTweenType.easeOutBack).setDelay (0.1f).setUseEstimatedTime (true);
		Constants.isGotHit = false;
		if (OnContinuePressed != null) {				
			Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
			OnContinuePressed ();			
		}
		Methods.stopSound (completeSound);
		// Because the panel is hidden, OnEnable repeats its whole setup the next time it is shown.
		gameObject.SetActive (false);
	}

	private void animateText (TextMesh txt, float val)
	{
		// Counts the text up from 0 to val over 2 s after a 1 s delay, passing the TextMesh to
		// valueChanged as the update parameter.
		LeanTween.value (this.gameObject, valueChanged, 0f, val, 2f).setUseEstimatedTime (true).setOnUpdateParam (txt).setDelay (1);
	}

	void valueChanged (float val, object obj)
	{		
		TextMesh text = (TextMesh)obj;
		// The cast truncates, so 199.7 shows as 199.
		text.text = ((int)val).ToString ();
	}

	void stopAllEnemySounds ()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag (Constants.TANK3D_TAG_ENEMY);
		for (int i = 0; i < enemies.Length; i++) {
			// Only the AudioSources on each enemy's own GameObject are stopped, not those on its
			// children.
			AudioSource[] audioSources = enemies [i].GetComponents<AudioSource> ();
			for (int j = 0; j < audioSources.Length; j++)
				Methods.stopSound (audioSources [j]);
		}
	}
}
