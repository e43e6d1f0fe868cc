/*
 * Runs the in-level heads-up display and the flow around it: intro camera moves, mission start,
 * countdown, pickups, pause and resume, the win or fail screens, and scene loads for the menu,
 * next level or retry. State is shared through the static Constants and PreferenceManager values
 * and through the private levelOver flag, which gameOver and both end-screen coroutines set and
 * the revive clears. A mission begins when onMissionContinuePressed either starts it at once or
 * runs a camera intro that ends in MissionStart. Either way, enemies are enabled and the two timer
 * coroutines are launched. At level end an ad is requested, and the result panel comes from the
 * ad's close event, or at once when no ad is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HudScript : MonoBehaviour
{
	#region PUBLIC

	/// <summary>
	/// Holds lvlComplete's argument so ShowLevelCompleteFailScreen, which the ad-close event calls
	/// with no parameters, can pass it on.
	/// </summary>
	public bool Is_Escapelevel;
	
	public GameObject pauseBtn;

	public SkinnedMeshRenderer person_cap_mesh;
	public SkinnedMeshRenderer person_body_mesh;
	private bool reviveloadflag = false;

	public bool missionStarted ;
	public GameObject PropPositions ;

	public GameObject CriticalShot ;
	public AudioSource FollowMe ;
	
	/// <summary>
	/// Seconds for the countdown. startTimer and TimerProgress read it only when they start, so
	/// changing it later does not affect a running timer.
	/// </summary>
	public int timeToComplete = 60;
	public GameObject cameraEffect;
	public GameObject cameraEffect2;
	public tk2dCamera hudCamera;
	public tk2dClippedSprite TimerSprite;
	public TextMesh timerText;
	public AudioSource playerWin, playerLoose, BGMusic;

	public GameObject KickButton ;
	
	public GameObject SuperMove;
	//-------------------------
	//COMMON HUD
	//-------------------------
	public tk2dUIProgressBar healthBar;
	public GameObject timepanel;
	public GameObject player;
	public TextMesh txtCash, txtCoin, txtLvl;
	
	//-------------------------
	//BATTLE HUD
	//-------------------------
	public TextMesh txtEnemyCount;
	public TextMesh txtEscapeCount;

	public TextMesh missionDetail;
	public TextMesh missionDetail1;

	public GameObject HealthBar, PowerBar ;
	public tk2dSprite hBarSprite ;
	public GameObject levelFailComplete;
	public GameObject hudItems;
	public GameObject gameItems;
	private float currentPower ;
	
	public AudioSource plusBtnSound;
	public StickManSpawnManager spawnManager;
	
	/// <summary>
	/// Cash picked up in this level only. UpdateCash shows it and lvlComplete adds it to the saved
	/// total, while Constants.cashcollected counts the same picks for the fire-rate rule.
	/// </summary>
	private int collectedCash = 0;

	public AnimateTweenUsingPositionArray RateUs;
	public AnimateTweenUsingPositionArray LevelUp;
	public AnimateTweenUsingPositionArray MissionScreen;
	public AnimateTweenUsingPositionArray EquipPanel;
	public AnimateTweenUsingPositionArray pausePanel_;
	public TextMesh levelUpScreenVal;
	public AudioSource levelUpSound;
	public bool GameCompleteEarned = false;
	
	public static event System.Action OnRefillBtnPressed ;

	public GameObject fistbutton;
	/// <summary>
	/// Also set by the completion coroutine, so a lethal hit after a win does not start the fail
	/// flow.
	/// </summary>
	private bool levelOver;
	
	public void setLevelOver()
	{
		levelOver = true;
	}
	public bool getLevelOver()
	{
		return levelOver;
	}

	public GameObject GunBuuton ;
	public string zoneId ;
	public GameObject freezeButton ;
	public GameObject cam ;
	public GameObject camTarget ;
	public GameObject camReset ;
	public GameObject[] showEnemyLevels ;
	
	public tk2dSprite OverLay ;
	public GameObject fireButtons;
	#endregion
	

	/// <summary>
	/// Keeps RotateCamToBack looping until the camera yaw reads between 89 and 90 degrees.
	/// </summary>
	private bool lerpCoBool = true;
	private bool lockBool = true;
	void Awake()
	{
		// Both ad components ask this HUD for the level through their CurrentLevel delegate, which
		// returns the static selection.
		GetComponent<TapdaqCaller>().CurrentLevel += getCurrentLevel;
		GetComponent<ShowTapdaq>().CurrentLevel += getCurrentLevel;
	}
	public int getCurrentLevel()
	{
		return Constants.Selected_Level;
	}
	
	/// <summary>
	/// Resets the per-level statics each time the HUD is enabled, before Start runs.
	/// </summary>
	private void OnEnable()	
	{
		Constants.isLevelComplete = false;
		Constants.IsGamePause = false;
		if(Constants.Selected_Level == 4)
		{
			UnlockLevel4doors();
		}
		if(Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL)
		{
			// Survival hides the countdown display, but MissionStart still launches the timer
			// coroutines in every mode.
			timepanel.SetActive (false);
			
		}
		
		if(Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
		{
		}

		if(PreferenceManager.getSuperMovetutorial() == 1)
		{
		}
		// Subscribed here and removed in OnDisable, so a disabled HUD does not react to the
		// player's death event.
		PlayerScript.OnGameOver += gameOver;
		// Asks for an interstitial early, so it may be loaded by the time a menu, next or retry
		// button checks its state.
		AdManager.LoadMopub();

		Constants.cashcollected = 0;
        Constants.lastSurvKilled = 0;

		// Starts true so the countdown's end calls gameOver. showLvlCompleteAfterDelay sets it
		// false after a win, which keeps startTimer from failing a finished level.
		Constants.isGameOver = true;
	}

	/// <summary>
	/// Frees every door tagged Level4Door to move under physics by clearing all of its rigidbody
	/// constraints.
	/// </summary>
	private void UnlockLevel4doors()
	{
		GameObject[] doors = GameObject.FindGameObjectsWithTag("Level4Door");
        foreach (var door in doors)
        {
            door.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
	}
	void OnDisable()
	{
		PlayerScript.OnGameOver -= gameOver;
	}
	
	/// <summary>
	/// Counts down once per second and writes mm:ss, so 75 shows as 01:15. The body also runs at 0,
	/// so with 60 it writes 61 values and reaches the fail check about 61 scaled seconds later.
	/// </summary>
	private IEnumerator startTimer()
	{
		TimeToComplete_Timer = timeToComplete;
		
		while (TimeToComplete_Timer >= 0) 
		{
			int mins = TimeToComplete_Timer / 60;
			int secs = TimeToComplete_Timer % 60; 
			timerText.text = mins.ToString("00") + ":" + secs.ToString("00") ;
			TimeToComplete_Timer--;
			yield return new WaitForSeconds (1f);
		}
		if(Constants.isGameOver)
			gameOver();
	}
	
	private int TimeToComplete_Timer ;
	private float rate = 0f;
	private float i_timerBar = 0f;
	/// <summary>
	/// Shrinks the clipped timer sprite's width from 1 to 0 by deltaTime times rate each frame.
	/// With 60 seconds the rate is 1/60, so the bar empties in about 60 seconds of scaled time.
	/// </summary>
	private IEnumerator TimerProgress() {
		
		rate = 1f/(timeToComplete * 1f);
		i_timerBar = 1f;
		while (i_timerBar > 0) {
			i_timerBar -= Time.deltaTime * rate;
			
			TimerSprite.ClipRect = new Rect(0, 0, i_timerBar,1f);
			yield return 0;
		}
	}


	/// <summary>
	/// Hides the gameplay HUD and shows the mission screen; play waits for
	/// onMissionContinuePressed.
	/// </summary>
	private void Start () 
	{
		Constants.isLevelComplete = false;
		UpdateCash();		
		hudItems.SetActive (false);
		MissionScreen.MoveToPostion(0,false,0f);
		Constants.isContinuePressed = false;

	}

	/// <summary>
	/// Adds to both the level total and the static total; only the static one drives the fire-rate
	/// step.
	/// </summary>
	public void onCashPicked(int val)
	{
		collectedCash += val;
		Constants.cashcollected += val;

    	// This fires only when the running total lands exactly on a multiple of 10. Picks of 7 and
    	// 7 pass from 7 to 14 and skip it. Each hit lowers the fire rate by 0.1, not below 0.2.
    	if ((Constants.cashcollected % 10) == 0 && Constants.gunFireRate > 0.2)
       	{
           Constants.gunFireRate = Mathf.Max(0.2f, Constants.gunFireRate - 0.1f);
        }
		UpdateCash();
	}

	/// <summary>
	/// Heals only while health is above zero and below TotalHealth. The bar is refreshed with the
	/// health ratio even when nothing was added.
	/// </summary>
	public void onHealthPicked(int val)
	{
		HealthController health = GameObject.FindGameObjectWithTag (Constants.TANK3D_TAG_PLAYER).GetComponent<HealthController>();
		
		if (health != null) 
		{
			if(health.health != 0 && (health.health < health.TotalHealth))
			{
				health.health += val;
			}
			updateHealthBar(health.health / health.TotalHealth);
		}
	}

	public void onTimePicked(int val)
	{
		// The current rate is recomputed from the new remaining time, so what is left of the bar
		// now drains over that time. With 30 s and half the bar left and +15, rate becomes 0.5/45.
		TimeToComplete_Timer += val;
		rate = i_timerBar/(TimeToComplete_Timer * 1f);
	}
	
	/// <summary>
	/// Takes current and maximum health. At zero or below it ends the level through gameOver, whose
	/// levelOver guard makes repeat lethal hits return early.
	/// </summary>
	public void onPlayerHit(float health, float MaxHealth)
	{
		
		updateHealthBar(health/MaxHealth);
		
		{
			if(health <= 0) 
			{
				gameOver();
				if(Constants.SelectedGameMode == Constants.GAME_MODE.SURVIVAL)
				{
					// In survival, this run's kill count is saved as the last score and copied to
					// the best score when it is higher.
					PreferenceManager.setSurvLast(Constants.lastSurvKilled);
					if(PreferenceManager.getSurvLast() > PreferenceManager.getSurvivalMax())
					{
						PreferenceManager.setSurvivalMax(PreferenceManager.getSurvLast());
					}
				}
			}
		}
	}
	
	public void updateHUD() 
	{
	}


	/// <summary>
	/// Acts only once the mission has started. The panel slides in at once, and the game freezes
	/// after the 0.9 s wait in GamePauseCoroutine.
	/// </summary>
	public void OnPausePressed()
	{
		if(missionStarted)
		{
			Constants.IsGamePause = true ;
			hudItems.SetActive(false);
			pausePanel_.MoveToPostion(0, false, 0f);
			// By name, so a resume within the 0.9 s stops it, and a pause stops a resume's wait.
			StopCoroutine("GameResumeCoroutine");
			StartCoroutine("GamePauseCoroutine");
		}
	}
	
	/// <summary>
	/// Freezes through Methods.pauseGame only if OnResumePressed has not stopped this coroutine
	/// first.
	/// </summary>
	private IEnumerator GamePauseCoroutine()
	{
		yield return new WaitForSeconds(0.9f);
		Methods.pauseGame();
	}
	/// <summary>
	/// Brings the HUD back after 0.9 s, and only while a mission is running.
	/// </summary>
	private IEnumerator GameResumeCoroutine()
	{
		yield return new WaitForSeconds(0.9f);
		if (missionStarted) {
			hudItems.SetActive (true);
		}
	}
	/// <summary>
	/// Resumes at once, while the HUD returns later through GameResumeCoroutine. The null check
	/// lets this run when no pause panel is assigned.
	/// </summary>
	public void OnResumePressed()
	{
		Constants.IsGamePause = false ;
		if (pausePanel_ != null) {
			pausePanel_.MoveToPostion(1, false, 0f);
		}
		StopCoroutine("GamePauseCoroutine");
		StartCoroutine("GameResumeCoroutine");
		Methods.resumeGame();
	}
	
	/// <summary>
	/// Restores normal time, the background volume and Escape as the selected mode before
	/// onMenuPressedRoutine loads the menu.
	/// </summary>
	public void OnMenuPressed()
	{
		resetTimeScale();
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume = 0.69f ;
		Constants.SelectedGameMode = Constants.GAME_MODE.ESCAPE ;
		Methods.resumeGame();
		StartCoroutine("onMenuPressedRoutine");
	}
	
	private void hideWinFail()
	{
	}
	/// <summary>
	/// Shows a loaded interstitial, or else waits one physics step, then loads the loading scene
	/// targeted at the menu. The promo branch differs only by clearing the retry flag and marking
	/// the promo as played.
	/// </summary>
	private IEnumerator onMenuPressedRoutine()
	{
		hideWinFail();
		if(MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.AD_LOADED)
		{
			showAd();
		}
		else yield return new WaitForFixedUpdate();
		if(Constants.retryWithPromoTank)
		{
			Constants.retryWithPromoTank = false;
			Constants.hasPlayedWithPromo = true;
			SwitchScreenScript.Target = "Menu";
			Application.LoadLevel("LoadingScene");
			yield break;
		}
		SwitchScreenScript.Target = "Menu";
		Application.LoadLevel("LoadingScene");
	}
	
	/// <summary>
	/// Level 0 and levels 22 and up go back to the menu instead of advancing.
	/// </summary>
	public void onNextPressed()
	{
		resetTimeScale();
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume = 0.69f ;
		Methods.resumeGame();
		if(Constants.Selected_Level == 0 || Constants.Selected_Level >= 22)
		{
			StartCoroutine("onMenuPressedRoutine");
		}
		else
		{
			StartCoroutine("onNextPressedRoutine");
		}
	}
	
	/// <summary>
	/// The level index is raised before the energy check, so even when energy is short and the menu
	/// loads, the selection already points at the next level.
	/// </summary>
	private IEnumerator onNextPressedRoutine()
	{
		hideWinFail();
		yield return new WaitForEndOfFrame();
		if(MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.AD_LOADED)
		{
			showAd();
		}
		else yield return new WaitForFixedUpdate();
		
		Constants.Selected_Level++;

		SingeltonBase<GAManager>.Instance.LogDesignEvent("MissionComplete:Continue");

		// Energy is spent only when enough is available. Riot mode loads its hint scene; other
		// modes load the loading scene.
		if(EnergyManager.HasEnoughEnergyToPlay())
		{
			EnergyManager.UseEnergy();
			{
				//MODE SELECTION
				if(Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
				{
					Application.LoadLevel("hintMode");
				}
				else
				{
					Application.LoadLevel ("LoadingScene");
				}
			}
		}
		else
		{
			SwitchScreenScript.Target = "Menu";
			Application.LoadLevel("LoadingScene");
		}
	}
	
	private void showAd()
	{
		AdManager.ShowMopub();
	}
	
	private void UpdateCash()
	{
		Methods.UpdateText(txtCash, collectedCash.ToString());
	}
	/// <summary>
	/// Takes health as a 0..1 fraction and stores its complement, so the bar fills as damage grows:
	/// 0.75 health shows 0.25.
	/// </summary>
	public void updateHealthBar(float hp)
	{
		healthBar.Value = 1f - hp ;
		if(hp < 0.5)
		{
		}
	}

	

	
	public bool ispolice ;

	/// <summary>
	/// Resumes play, plays the lose sound and asks for an ad. The fail panel then comes from the
	/// ad-close handler or, when no ad is loaded, from the coroutine started here.
	/// </summary>
	public void gameOver()
	{
		// Runs once per level end; the revive clears the flag.
		if (getLevelOver())
			return;
		setLevelOver();
		Methods.resumeGame();
		playerLoose.Play();
		// Background volume is restored 5 seconds later.
		Invoke("ResumeBgMusic",5f);
		//****Show Ad And Then Game Over COROUTINE ******
		GetComponent<ShowTapdaq>().onAdClose += showGameoverAfterDelay2;
		GetComponent<ShowTapdaq>().ShowTapDaqAd();
		if(!GetComponent<ShowTapdaq>().tapdaqManager.PH2_Ad.isloaded)
		{
			StartCoroutine(showGameoverAfterDelay());
		}
		// playermovementdisabled switches off player input and movement 0.5 s later.
		Invoke ("playermovementdisabled", 0.5f);
	}
	private void showGameoverAfterDelay2()
	{
		StartCoroutine(showGameoverAfterDelay());
	}
	/// <summary>
	/// Stops every enemy's attack and alert state, marks the game over and, when cameraEffect2
	/// exists, detaches it and spins it while time runs at one fifth speed. The spin's end restores
	/// the time scale.
	/// </summary>
	private IEnumerator showGameoverAfterDelay()
	{
		// Shown now, by the ad's close or without an ad, so the close handler goes.
		GetComponent<ShowTapdaq>().onAdClose -= showGameoverAfterDelay2;
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		foreach (GameObject Enemy in Enemies) 
		{
			Enemy.GetComponent<AIController>().hudOverride = true;
			Enemy.GetComponent<AIController>().isAlert = false;
			Enemy.GetComponent<AIController>().OnAttackEnd();
		}

		setLevelOver();
		Constants.isGameOver = true;
		hudItems.SetActive(false);
        if (cameraEffect2 != null)
        {
            cameraEffect2.transform.parent = null;
            
            // At a time scale of 0.2, the 0.1 s wait below lasts about 0.5 s of real time.
            Time.timeScale = 0.2f;
		    cameraEffect2.SetActive (true);

			LeanTween.rotateY (cameraEffect2,-500,1f).onComplete += resetTimeScale;
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }

		levelFailComplete.gameObject.SetActive(true);
		levelFailComplete.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0,false,0f);

		// Logs the failure under two design event names and as a progression Fail event for this
		// mission number.
		SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen:Mission" + Constants.Selected_Level + ":Fail");
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission"+ Constants.Selected_Level +":Fail");
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail,"Castle","MissionFail","Mission"+ Constants.Selected_Level ,0);
		
	}
	
	/// <summary>
	/// Same setup as the menu path, then onRetryPressedRoutine reloads the level scene.
	/// </summary>
	void onRetryPressed()
	{
		Time.timeScale = 1f;
		GameObject.FindGameObjectWithTag("BackGroundMusic").GetComponent<AudioSource>().volume = 0.69f ;
		Methods.resumeGame();
		StartCoroutine("onRetryPressedRoutine");
	}
	
	IEnumerator onRetryPressedRoutine()
	{
		hideWinFail();
		if(MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.AD_LOADED)
		{
			showAd();
		}
		else yield return new WaitForFixedUpdate();
		if(Constants.retryWithPromoTank)
		{
			Constants.retryWithPromoTank = false;
			Constants.hasPlayedWithPromo = true;
			SwitchScreenScript.Target = "Menu";
			Application.LoadLevel("LoadingScene");
			yield break;
		}
		if(EnergyManager.HasEnoughEnergyToPlay())
		{
			// On the laser tutorial level, before that tutorial is done, a retry costs no energy.
			if(Constants.Selected_Level == Constants.laserTutorial && PreferenceManager.getcarttutorial() != 1)
			{
			}
			else
			{
				EnergyManager.UseEnergy();
			}

			if(Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
			{
				Application.LoadLevel("hintMode");
			}
			else
			{
				Application.LoadLevel ("Stickman Jail Break Escape");
			}
		}
		else 
		{
			SwitchScreenScript.Target = "Menu";
			Application.LoadLevel("LoadingScene");
		}
	}

	/// <summary>
	/// Writes the mission text plus a second line made from the level number, so level 5 gives
	/// "Night  5".
	/// </summary>
	public void setMissionDetailText(string txt)
	{
		Methods.UpdateText(missionDetail, txt);
		Methods.UpdateText(missionDetail1, "Night  " + Constants.Selected_Level);
	}

	/// <summary>
	/// Starts the dance intro chain: the camera glides toward camTarget over 4 seconds, spins in
	/// ShowCaveAround, moves back in CamReset, turns toward yaw 90 in RotateCamToBack, and then
	/// MissionStart is called.
	/// </summary>
	public void ShowCavemanDance()
	{
		Debug.LogError("ShowCavemanDance");
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camTarget.transform.localPosition, "time", 4));
		StartCoroutine (ShowCaveAround ());
	}

	public IEnumerator ShowCaveAround()
	{
		Debug.LogError("ShowCaveAround");
		yield return new WaitForSeconds (2f);
		// 500 frames at 0.4 degrees turn the camera 200 degrees in all.
		for (var i = 0; i < 500; i++)
        {
            cam.transform.Rotate(Vector3.up * 0.4f);
            yield return new WaitForEndOfFrame();
        }
		yield return new WaitForSeconds (1f);
		CamReset ();
	}

	public void CamReset()
	{
		Debug.LogError("CamReset");
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camReset.transform.position, "time", 4));
		StartCoroutine (RotateCamToBack ());
	}

	IEnumerator RotateCamToBack ()
	{

		// LerpAngle moves the yaw a deltaTime fraction of the way to 90 each frame, so it closes
		// in gradually until the 89 to 90 check ends the loop.
		while (lerpCoBool) {
			Vector3 rot = cam.transform.eulerAngles;
			rot = new Vector3 (rot.x, Mathf.LerpAngle(rot.y, 90f, Time.deltaTime), rot.z);
			cam.transform.eulerAngles = rot;
			if (cam.transform.eulerAngles.y >= 89) {
				if (cam.transform.eulerAngles.y <= 90)
					lerpCoBool = false;
			}
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds (1f);
		MissionStart ();
	}
	
	/// <summary>
	/// Hands the camera back to its follow script and starts play. The pause button stays hidden on
	/// any listed tutorial level whose tutorial is not yet done.
	/// </summary>
	public void MissionStart()
	{
		cam.GetComponent<Follow> ().enabled = true;
		missionStarted = true;
		Constants.isContinuePressed = true;
		hudItems.SetActive (true);
		if (Constants.Selected_Level == Constants.movementTutorialLevel && PreferenceManager.getMovementtutorial () != 1) {
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial() != 1) {
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == 3 && PreferenceManager.GetFireExtinguisherTutorial() != 1) {
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == Constants.laserTutorial && PreferenceManager.getcarttutorial() != 1) {
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1) {
			pauseBtn.SetActive (false); 
		}
		// Enemies appear and both timers start. They are started by name so OnRevivePressed can
		// stop and restart them.
		spawnManager.EnableEnemiesAndKids();
		StartCoroutine ("TimerProgress");
		StartCoroutine ("startTimer");
	}

	/// <summary>
	/// Level 3 intro: 320 frames of 0.6 degrees, 192 degrees in all, followed by a zoom out and
	/// back.
	/// </summary>
	IEnumerator RotateCameraToShowPrisioner ()
	{
		yield return new WaitForSeconds (2f);
		for (var i = 0; i < 320; i++)
		{
			cam.transform.Rotate(Vector3.up * 0.6f);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds (1f);
		PlayerZoomOutIntro ();
	}

	public void PlayerZoomOutIntro()
	{
		// The current camera position is saved in camReset so PlayerZoomInIntro can return to it.
		camReset.transform.position = cam.transform.position ;
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camTarget.transform.localPosition, "time", 4));
		// The return move starts after 3 seconds, before the 4-second outward move has finished.
		Invoke ("PlayerZoomInIntro", 3f);
	}

	public void PlayerZoomInIntro()
	{
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camReset.transform.position, "time", 4));
	
		StartCoroutine (CameraRotateBack ());
	}

	/// <summary>
	/// 285 frames of 0.6 degrees give 171 degrees. The switchCam object hidden in
	/// onMissionContinuePressed is shown again before play starts.
	/// </summary>
	public IEnumerator CameraRotateBack()
	{
		
		yield return new WaitForSeconds (2f);
		for (var i = 0; i < 285; i++)
		{
			cam.transform.Rotate(Vector3.up * 0.6f);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds (1f);
		camShiftPoint.SetActive (true);
		MissionStart ();
		
	}

	/// <summary>
	/// Found by its switchCam tag only on level 3 and kept here, because FindGameObjectWithTag does
	/// not return inactive objects, so CameraRotateBack could not find it again.
	/// </summary>
	private GameObject camShiftPoint;

	/// <summary>
	/// Chooses how the mission begins from the selected level: most levels start at once, 11 and 13
	/// show an enemy first, 3 runs the prisoner camera sweep, and the remaining case, the dance
	/// level, runs the dance intro.
	/// </summary>
	public void onMissionContinuePressed()
	{
		Constants.isLevelComplete = false;
		if(Constants.Selected_Level != Constants.enemyDanceLevel && Constants.Selected_Level != 3 && Constants.Selected_Level != 11 && Constants.Selected_Level != 13)
		{
			missionStarted = true;
			Constants.isContinuePressed = true;
			MissionScreen.MoveToPostion(1,false,0f);
			hudItems.SetActive (true);
			// This list of tutorial checks differs from the one in MissionStart.
			if (Constants.Selected_Level == Constants.movementTutorialLevel && PreferenceManager.getMovementtutorial () != 1) 
			{
				pauseBtn.SetActive (false);
			} 
			else if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial() != 1) 
			{
				pauseBtn.SetActive (false);
			} 
			else if (Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() != 1) 
			{
				pauseBtn.SetActive (false);
			} 
			else if (Constants.Selected_Level == 4 && PreferenceManager.getEnterCodeTutorial() != 1) 
			{
				pauseBtn.SetActive (false);
			}
			else if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1) 
			{
				pauseBtn.SetActive (false); 
			}
			spawnManager.EnableEnemiesAndKids();
			StartCoroutine ("TimerProgress");
			StartCoroutine ("startTimer");
		}
		
		else if(Constants.Selected_Level == 11 || Constants.Selected_Level == 13)
		{
			missionStarted = true;
			Constants.isContinuePressed = true;
			MissionScreen.MoveToPostion(1,false,0f);
			// Saving the current position lets CamResetFromIntroLevel bring the camera back.
			camReset.transform.position = cam.transform.position ;
			// The target is the entry whose object name equals the level number, such as an object
			// named "11" for level 11. With no match, camTarget keeps its assigned value.
			for(int i=0; i < showEnemyLevels.Length; i++)
			{
				if(showEnemyLevels[i].name == Constants.Selected_Level.ToString())
				{
					camTarget = showEnemyLevels[i];
				}
			}
			Invoke ("ShowEnemyALive", 1f);
		}
		else if (Constants.Selected_Level == 3) 
		{
			for(int i=0; i < showEnemyLevels.Length; i++)
			{
				if(showEnemyLevels[i].name == Constants.Selected_Level.ToString())
				{
					camTarget = showEnemyLevels[i];
				}
			}
			MissionScreen.MoveToPostion(1,false,0f);
			camShiftPoint = GameObject.FindGameObjectWithTag ("switchCam");
			camShiftPoint.SetActive (false);
			StartCoroutine (RotateCameraToShowPrisioner ());
		}
		else
		{
			MissionScreen.MoveToPostion(1,false,0f);
			Invoke("Delay",1f);
		}
	}
	
	/// <summary>
	/// Takes the camera off its follow script, copies the target's rotation and glides to it over 4
	/// seconds. Five seconds later, CamResetFromIntroLevel moves it back.
	/// </summary>
	private void ShowEnemyALive()
	{
		cam.GetComponent<Follow> ().enabled = false;
		cam.gameObject.transform.LookAt (camTarget.transform);
		cam.gameObject.transform.localEulerAngles = camTarget.transform.localEulerAngles;
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camTarget.transform.localPosition, "time", 4));
		Invoke ("CamResetFromIntroLevel", 5f);
	}
	/// <summary>
	/// The rotation is restored at once while the position tweens back over 4 seconds, and the
	/// mission starts without waiting for that move.
	/// </summary>
	private void CamResetFromIntroLevel()
	{
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camReset.transform.position, "time", 4));
		cam.gameObject.transform.localEulerAngles = camReset.transform.localEulerAngles;
		MissionStart ();
	}
	
	/// <summary>
	/// Runs one second after the mission screen leaves, aiming the freed camera at camTarget before
	/// the dance intro.
	/// </summary>
	private void Delay()
	{
		cam.GetComponent<Follow> ().enabled = false;
		cam.gameObject.transform.LookAt (camTarget.transform);
		ShowCavemanDance ();
	}
	
	public void playfollowme()
	{
		Methods.playSound(FollowMe);
	}

	/// <summary>
	/// Cuts input and movement and sets the animator's Translate value to zero.
	/// </summary>
	public void playermovementdisabled()
	{
		player.GetComponent<CharacterController>().enabled = false;
		player.GetComponent<Controller3DExample>().enabled = false;
		player.GetComponent<Animator>().SetFloat("Translate",0);
	}
	
	public void DisableAllEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyTank") ;
		foreach(GameObject enemy in enemies)
		{
			enemy.SetActive(false);
		}
	}
	
	/// <summary>
	/// Saves the stars, banks this level's cash plus the value of every object still tagged
	/// CashBonus, and unlocks the next level when the finished one is the furthest reached in its
	/// mode.
	/// </summary>
	public void lvlComplete(bool isescapelevel)
	{
		PreferenceManager.setLevelStars(Constants.Selected_Level,Constants.StarsEarned);
		// Enemies are hidden 2 seconds later on every level except the fight tutorial.
		if(Constants.Selected_Level != Constants.fightTutorialLevel 
		   )
		{
		 	Invoke("DisableAllEnemies",2f);
		}

		playerWin.Play();
		Invoke("ResumeBgMusic",3f);
		Invoke ("playermovementdisabled", 0.5f);
		int savedCash = PreferenceManager.getPlayerCash();
		
		GameObject[] bonuses = GameObject.FindGameObjectsWithTag("CashBonus") ;
		foreach(GameObject bonus in bonuses)
		{
			collectedCash += bonus.GetComponent<Bonus>().value;
		}
		PreferenceManager.setPlayerCash(savedCash + collectedCash);

		SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:LevelScreen:Mission" + Constants.Selected_Level  + ":Success");
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission"+ Constants.Selected_Level +":Success");
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete,"Castle","MissionComplete","Mission"+ Constants.Selected_Level ,0);

		if(Constants.SelectedGameMode == Constants.GAME_MODE.ESCAPE)
		{
			// Progress advances only when the newest level is finished. With 7 saved, finishing
			// level 5 keeps 7.
			if(PreferenceManager.getEscapeLevel() == Constants.Selected_Level)
			{
				PreferenceManager.setEscapeLevel(PreferenceManager.getEscapeLevel() + 1);
			}
		}
		else if(Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
		{
			if(PreferenceManager.getRiotLevel() == Constants.Selected_Level)
			{
				PreferenceManager.setRiotLevel(PreferenceManager.getRiotLevel()+1);
			}
		}
		Is_Escapelevel = isescapelevel;
		// As in gameOver, the result screen waits for the ad to close, or starts now when none is
		// loaded.
		GetComponent<ShowTapdaq>().onAdClose += ShowLevelCompleteFailScreen;
		GetComponent<ShowTapdaq>().ShowTapDaqAd();
		if(!GetComponent<ShowTapdaq>().tapdaqManager.PH2_Ad.isloaded){
		StartCoroutine(showLvlCompleteAfterDelay(isescapelevel));
		}
	}


	public void ShowLevelCompleteFailScreen()
	{
		StartCoroutine(showLvlCompleteAfterDelay(Is_Escapelevel));
	}

	private IEnumerator showLvlCompleteAfterDelay(bool isescapelevel)
	{
		GetComponent<ShowTapdaq>().onAdClose -= ShowLevelCompleteFailScreen;
		setLevelOver();
		Constants.isGameOver = false;
		hudItems.SetActive(false);
		
		// With the rotating camera on, rotateCamera shows the result panel. Otherwise the panel
		// appears after 3.5 seconds, preceded by the level-up screen when the saved XP level has
		// risen.
		if(cameraEffect != null && Constants.shouldRotateCamera )
		{
		    cameraEffect.SetActive (true);
			RotateCameraInvoker();
			yield return new WaitForSeconds(0.1f);
			player.GetComponent<Animator>().SetInteger("State", 20);
		}
		else
		{
			yield return new WaitForSeconds(3.5f);
			// A Constants.level of zero never shows the level-up screen. Afterwards the stored
			// level catches up, so the screen shows once per rise.
			if(Constants.level < PreferenceManager.getXP_LEVEL() && Constants.level != 0)
			{
				ShowLevelUpScreen(PreferenceManager.getXP_LEVEL());
				Constants.level = PreferenceManager.getXP_LEVEL();
			}

			levelFailComplete.gameObject.SetActive(true);
			levelFailComplete.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0,false,0f);
		}
	}
	void resetTimeScale()
	{
		Time.timeScale = 1f;
	}
	void SlowZoom()
	{
		LeanTween.rotateX(cameraEffect,11.26f,0.5f).onComplete += RotateCameraInvoker;
	}
	
	void RotateCameraInvoker()
	{
		StartCoroutine(rotateCamera());
	}

	/// <summary>
	/// Slows time to 0.2 before tweening the effect camera. The 1 s wait before the panel therefore
	/// lasts about 5 real seconds.
	/// </summary>
	IEnumerator rotateCamera()
	{
		Time.timeScale = 0.2f;
		iTween.RotateBy(cameraEffect, iTween.Hash("y", 0.6f, "time", 3f));
		yield return new WaitForSeconds(0.1f);
		if(Constants.level < PreferenceManager.getXP_LEVEL() && Constants.level != 0)
		{
			ShowLevelUpScreen(PreferenceManager.getXP_LEVEL());
			Constants.level = PreferenceManager.getXP_LEVEL();
		}
		
		yield return new WaitForSeconds(1f);
		levelFailComplete.gameObject.SetActive(true);
				levelFailComplete.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0,false,0f);
	}
	
	/// <summary>
	/// Unlike OnPausePressed, this pauses at once with no mission check and also hides the fire
	/// buttons.
	/// </summary>
	public void onBackPause()
	{
		Methods.pauseGame();
		hudItems.SetActive(false);
		pausePanel_.MoveToPostion(0, false, 0f);
		fireButtons.SetActive(false);

	}
	void OnLevelUpContinuePressed()
	{
		LevelUp.MoveToPostion(1, false, 0f, () => 
		                      {
		});
	}
	/// <summary>
	/// Shows the new level and refills energy. From level 3 on, until the player has answered the
	/// rating prompt, it also plays the sound, opens the rating panel and hides the result panel.
	/// </summary>
	private void ShowLevelUpScreen(int level)
	{
		levelUpScreenVal.text = level.ToString();
		LevelUp.MoveToPostion(0, false, 0f);
		EnergyManager.FillEnergy();
		if(!PreferenceManager.HasRatedUs && level >= 3)
		{
			Methods.playSound(levelUpSound);
			Invoke("ResumeBgMusic",5f);
			RateUs.MoveToPostion(0, false, 0f);
			levelFailComplete.SetActive(false);
		}
	}

	/// <summary>
	/// Called by delayed Invokes, so it looks the music object up each time and does nothing when
	/// none is tagged.
	/// </summary>
	public void ResumeBgMusic()
	{
		GameObject bgMusic = GameObject.FindGameObjectWithTag("BackGroundMusic") ;
		if(bgMusic)
		{
			bgMusic.GetComponent<AudioSource>().volume = 0.69f ;
		}
	}
	/// <summary>
	/// Yes and No both stop future prompts through HasRatedUs; Later only closes the panel.
	/// </summary>
	private void RateUsYES()
	{
		PreferenceManager.HasRatedUs = true;
		RateUs.MoveToPostion(1, false, 0f);
		Application.OpenURL("");
	}
	
	private void RateUsNO()
	{
		PreferenceManager.HasRatedUs = true;
		RateUs.MoveToPostion(1, false, 0f);
	}
	
	private void RateUsLATER()
	{
		RateUs.MoveToPostion(1, false, 0f);
	}
	
	/// <summary>
	/// Undoes the fail state. It clears levelOver so gameOver can run again, restores the player to
	/// 100 health with control, lets enemies act again and restarts both timers.
	/// </summary>
	void OnRevivePressed()
	{
		levelOver = false;
		hideWinFail();
		showAd();
		player.GetComponent<Animator>().SetInteger("State", 0);
		player.GetComponent<Animator>().SetTrigger("Revive");
		player.GetComponent<HealthController>().health = 100;
		onPlayerHit(100,100);
		if(cameraEffect2 != null)
			cameraEffect2.SetActive (false);
		levelFailComplete.SetActive(false);
		hudItems.SetActive (true);
		player.GetComponent<Controller3DExample>().enabled = true ;
		player.GetComponent<Controller3DExample>().ReLivePlayerAnim();
		player.GetComponent<Controller3DExample>().isDead = false ;
		player.GetComponent<CharacterController>().enabled = true ;
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		foreach (GameObject Enemy in Enemies) 
		{
			Enemy.GetComponent<AIController>().hudOverride = false ;
		}
		// Both coroutines run to their first yield here, so the two lines after them override what
		// they just set: the countdown continues from 300 seconds and the bar from full.
		StopCoroutine("startTimer");
		StartCoroutine("startTimer");
		StopCoroutine("TimerProgress");
		StartCoroutine("TimerProgress");
		i_timerBar = 1f;
		TimeToComplete_Timer = 300;
		// A new interstitial is requested 10 seconds after the revive.
		Invoke("loadAd",10f);
	}
	void loadAd(){
		AdManager.LoadMopub();
	}
	
	void ShowReviveAd ()
	{
	}
	
	/// <summary>
	/// Releases the rigidbodies of all MainControlDoors objects and plays the sound on the object
	/// tagged JailDoorSound.
	/// </summary>
	private void OpenJailDoors()
	{
		GameObject[] doors = GameObject.FindGameObjectsWithTag ("MainControlDoors") ;
		foreach (GameObject door in doors) 
		{
			door.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
		GameObject.FindGameObjectWithTag("JailDoorSound").GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Blinks the player's cap and body five times, half a second off and half a second on. The
	/// character controller stays disabled for the roughly five scaled seconds this takes.
	/// </summary>
	private IEnumerator Wait_Blinker()
	{
		yield return new WaitForSeconds(0.1f);
		int counter = 5;
		player.GetComponent<CharacterController>().enabled = false;
		while(counter > 0)
		{
			person_body_mesh.enabled = false;
			person_cap_mesh.enabled = false;
			yield return new WaitForSeconds(0.5f);
			person_body_mesh.enabled = true;
			person_cap_mesh.enabled = true;
			yield return new WaitForSeconds(0.5f);
			counter--;
		}
		player.GetComponent<CharacterController>().enabled = true;
	}

	/// <summary>
	/// Stops the AudioSource on every object tagged LaserFence.
	/// </summary>
	private void stopLaserBuzzSound()
	{
		GameObject[] lasers = GameObject.FindGameObjectsWithTag ("LaserFence") ;
		foreach (GameObject laser in lasers) 
		{
			laser.GetComponent<AudioSource>().Stop();
		}
	}
}
