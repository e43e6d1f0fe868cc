/*
 * Drives the main menu scene. Start loads saved progress into the currency texts, the level bar
 * and the energy bar, then either goes straight into play or shows the menu ad. Panels slide with
 * AnimateTweenUsingPositionArray.MoveToPostion, where the paired calls use index 0 to bring a
 * panel in and 1 to send it out. The flags isEnergyView, isIAPView and currentView record what is
 * open, so OnBackButtonPressed closes the topmost layer first. The play path picks a pending
 * tutorial, level 1 on first launch, or the level selection, and scenes load through
 * loadLevelAfterDelay after a fade. Some methods are reached through Invoke by their name string,
 * so renaming them breaks those calls.
 */
using System.Collections;
using System;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public enum View
    {
        START,
        STORE,
        LEVELS,
        MODES,
    }
    public enum LevelType
    {
        SERIAL,
        RANDOM,
        SPECIAL,
    }

    public GameObject waitingBG;
    public GameObject TopBar;
    public GameObject playButtonBar;

    public GameObject ModeObj;

    public CameraFade fadeOverlay;
    public GameObject door;
    public GameObject player;
    public GameObject StorePrefab;
    public GameObject StoreScreen;
    public GameObject StoreButton;
    public GameObject PlayButton;
    public GameObject LeaderBoardButton;
    public GameObject energyFillButton;

    public Animator anim;

    public AnimateTweenUsingPositionArray BackButton;
    public AnimateTweenUsingPositionArray Energy;
    public AnimateTweenUsingPositionArray Notification;
    public AnimateTweenUsingPositionArray LevelsMain;
    public AnimateTweenUsingPositionArray LevelScreen;
    public AnimateTweenUsingPositionArray RiotLevelScreen;
    public AnimateTweenUsingPositionArray RateUs;
    public AnimateTweenUsingPositionArray LevelUp;
    public AnimateTweenUsingPositionArray IAPScreen;

    public TextMesh connectingScreenTxt;
    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public TextMesh energyFillText;
    public TextMesh energyFillText2;
    public TextMesh levelNumber;
    public Transform levelBar;
    public TextMesh levelUpScreenVal;
    public TextMesh levelUpScreenReward;
    public GameObject WeaponLockingItem;
    public TextMesh energyTime;

    public LevelButtonsInitializer levels;
    public LevelType selectedLevelType = LevelType.SERIAL;

    public View currentView = View.START;

    bool isEnergyView = false;
    bool isHealthView = false;
    bool isLeaderboardView = false;
    public bool isIAPView = false;

    public AudioSource energyRefillSound;
    public AudioSource energyConsumedSound;
    public AudioSource levelUpSound;

    /// <summary>
    /// OnBackButtonPressed returns at once while this is true.
    /// </summary>
    bool ignoreInput;
    bool isOnConnectingScreen = false;

    public EnergyBar mEnergyBar;

    public Animator playerAnim;
    public bool isAttacking = false;
    bool isShowingConnectingForLeaderboard = false;
    private bool loadingEnergy = false;
    /// <summary>
    /// Records that OnEnergyPressed hid the play button bar, so OnEnergyRefillCanceled shows that
    /// bar again instead of the level panel.
    /// </summary>
    private bool isPlayBtnActive = false;
    // The panel's own refill texts, put back after the full-energy message.
    private string energyFillShown, energyFillShown2;

    public static bool IsTutorialAllowed = false;

    /// <summary>
    /// Each event starts with an empty handler, so raising it needs no null check even with no
    /// subscribers.
    /// </summary>
    public static event Action OnPlayPressed = () => { };

    public static event Action OnPlayFromStore = () => { };
    public static event Action OnLevel1Pressed = () => { };
    public static event Action OnUpgradePressedEvent = () => { };
    public static event Action OnBackPressed = () => { };

    public void SetIgnoreInput(bool flag)
    {
        ignoreInput = flag;
    }

    void setDefaultLevels()
    {
        PreferenceManager.setLevelUnlocked(1);
    }

    /// <summary>
    /// Refreshes the bar from EnergyManager every 10 seconds for as long as this component's
    /// coroutines run. It never ends on its own.
    /// </summary>
    IEnumerator UpdateEnergyBar()
    {
        while (true)
        {
            mEnergyBar.updateBar(EnergyManager.EnergyValue);
            yield return new WaitForSeconds(10);
        }
    }

    /// <summary>
    /// Keeps waitingBG visible until the menu ad reports loaded, for at most seven one-second
    /// waits, or stops at once when no ad is available. For example, with an ad available that
    /// never loads, i climbs from 0 to 7 and the screen clears after about 7 seconds.
    /// </summary>
    IEnumerator CheckAdLoad()
    {
        int i = 0;
        while (!FindObjectOfType<TapdaqManager>().getIsMainMenuAdLoaded() && i < 7 && FindObjectOfType<TapdaqManager>().isAdAvailable)
        {
            yield return new WaitForSeconds(1);
            i++;
        }
        waitingBG.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        // The flag is cleared right after, so this runs only on the first menu visit.
        if (Constants.isFirstGameLaunch)
        {
            AdManager.ShowPHContent(AdManager.PH_GAMELAUNCH);
            Constants.isFirstGameLaunch = false;
        }

        fadeOverlay.SetScreenOverlayColor(new Color(0, 0, 0, 0));
        setDefaultLevels();

        // Item 1 is marked owned on every start, and it is equipped when the equipped value is 0,
        // so an equipped item always exists.
        PreferenceManager.setitemBought(1);
        if (PreferenceManager.getItemEquipped() == 0)
        {
            PreferenceManager.setItemEquipped(1);
        }

        Constants.level = PreferenceManager.getXP_LEVEL();

        StartCoroutine(UpdateEnergyBar());
        // The refill texts are saved before OnEnergyPressed can replace them with the full-energy
        // message, so they can be put back later.
        energyFillShown = energyFillText.text;
        energyFillShown2 = energyFillText2.text;

        if(!Constants.OnNextPressed)
            SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen"); 

        Constants.reset();
        reloadCash();
        Constants.Current_Scene = Constants.Android_Scene.MENU;

        int progress = 1;
        int needed = 1;

        // progress and needed come back as progress within the current level; e.g. 3 of 4 gives a bar
        // scale of 0.75. needed must not be 0, otherwise the division yields infinity or NaN.
        int levelXPlevel = PreferenceManager.getXP_LEVEL(ref progress, ref needed);
        levelNumber.text = levelXPlevel.ToString();
        levelBar.localScale = new Vector3((float)progress / needed, 1, 1);

        InAppHandler.initialize();

        reloadCash();
        // With OnNextPressed set, the menu skips its ad and goes straight into the play flow,
        // which clears the flag.
        if(Constants.OnNextPressed)
        {
            OnPlayButtonPressed(); 
        }
        else
        {
            showTapdaqAd();
        }
    }

    void SetTopBarForRestScreens()
    {

    }

    void onStorePressed()
    {
        hideTapdaqAd();

        StorePrefab.GetComponent<NewStoreScript> ().refreshItems ();
        int selectedIndex = PreferenceManager.getItemEquipped();
        // Scrolls so the equipped item is in view. Equipped index 4 gives (4 - 1) * 0.1 = 0.3, and
        // index 0 would give -1, so it is mapped to 0.
        StoreScreen.gameObject.GetComponentInChildren<tk2dUIScrollableArea>().SetScrollPercentWithoutEvent((selectedIndex-1 == -1 ? 0 : selectedIndex-1)*0.1f);
        currentView = View.STORE;
        BackButton.MoveToPostion(0, false, 0);
        PlayButton.SetActive(false);
        // Rotating to 0 brings the store in, and the back handler rotates it to -180 to hide it.
        LeanTween.rotateZ(StoreScreen, 0, 0.5f).setEase(LeanTweenType.easeOutBack);

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store");
    }
    
    
    public void ItemSelected()
    {
        ignoreInput = true;
        // Back input is blocked for 0.9 seconds. SelectionAnimationEnded is called by name and
        // clears the flag.
        Invoke("SelectionAnimationEnded", 0.9f);
    }

    void SelectionAnimationEnded()
    {
        ignoreInput = false;
    }

    void hideTapdaqAd()
    {
        FindObjectOfType<TapdaqManager>().GetComponent<TapdaqManager>().HideMainMenuAd();
    }

    void showTapdaqAd()
    {
        FindObjectOfType<TapdaqManager>().GetComponent<TapdaqManager>().showMainMenu();
    }


    void OnEnable() {

        // Each enable preloads the video unit and subscribes to the purchase callbacks. OnDisable
        // removes the same handlers, so they do not stack up over repeated enables.
        AdManager.LoadMopubVideo();

        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;

        StartCoroutine(CheckAdLoad());



    }

    void OnDisable() {

        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;

    }

    void Update()
    {
        
    }


    public void reloadCash()
    {
        coinCurrency.text = string.Empty + PreferenceManager.getPlayerCoins();
        cashCurrency.text = string.Empty + PreferenceManager.getPlayerCash();
    }
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);

        // Only a true status changes anything, and false leaves AdsRemoved as it is, so a removal
        // is never undone here.
        if (status) {
            //Ads were Purchased
            PreferenceManager.AdsRemoved = true;
        }
    }



    void updateCash(int c)
    {

        print("Coins bought" + c);
        reloadCash();
    }


    void OnMoreGamePressed()
    {
    }


  
    /// <summary>
    /// Builds a four-digit code one decimal place at a time. Places 1 to 3 take 0 to 9, and the
    /// thousands place takes 1 to 9 because Random.Range with ints excludes its upper bound, so
    /// results lie in 1000 to 9999. For example, digits 7, 0, 3 and 5 give 7 + 0 + 300 + 5000 =
    /// 5307.
    /// </summary>
    void spawnCode(int indexNumber)
    {
        int outputVal = 0;
        for (int i = 1; i <= 4; i++)
        {
            int digit = 0;
            if(i == 4)
            {
                digit = UnityEngine.Random.Range(1,10);
            }
            else
            {
                digit = UnityEngine.Random.Range(0,10);
            }
            
            outputVal += Convert.ToInt32(digit * Math.Pow(10, i-1));
        }
        
        Constants.doorCodes [indexNumber] = outputVal;

    }

    public void OnPlayButtonPressed()
    {
        hideTapdaqAd();

        // Every slot gets a random code first and slot 0 is then overwritten with a fixed value,
        // so this loop must run before that assignment.
        for (int i = 0; i < Constants.doorCodes.Length; i++) {
            
            spawnCode(i);

        }
        Constants.doorCodes [0] = 1234;

        LeanTween.rotateY(door, -70, 1);

        // Tutorials are checked in the order movement, fight, hidden objects, and a flag other
        // than 1 means that tutorial is still due. These branches load the level directly, without
        // the energy check in loadGameplayScene.
        if (PreferenceManager.getMovementtutorial() != 1) {
			Constants.Selected_Level = Constants.movementTutorialLevel;
			StartCoroutine (loadLevelAfterDelay ());
		} else if (PreferenceManager.getFighttutorial() != 1) {
			Constants.Selected_Level = Constants.fightTutorialLevel;
			StartCoroutine (loadLevelAfterDelay ());
		} else if (PreferenceManager.getHiddenObjectsTutorial() != 1) {
			Constants.Selected_Level = Constants.hiddenObjectsTutorial;
			StartCoroutine (loadLevelAfterDelay ());
		} else
			if (PreferenceManager.isFirstLaunch())
            {
                
                // The first-launch flag is set before loading, so later play presses open the
                // level selection instead of starting level 1.
                PreferenceManager.setFirstLaunch(); 

                Constants.Selected_Level = 1;
                if(!Constants.OnNextPressed)
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu"); 

                loadGameplayScene();
            }
            else
            {
            TopBar.GetComponent<TopBarManipulator>().SetRestScreenBar();
                if(!Constants.OnNextPressed)
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu"); 

                currentView = View.LEVELS;
            PlayButton.SetActive(false);
            levels.refreshLevels();
            int levelUnlocked = PreferenceManager.getEscapeLevel();
				// animatemode is called by name after 0.25 seconds and turns on the mode selector.
				Invoke ("animatemode", 0.25f);
                    LevelsMain.MoveToPostion(0, false, 0, null);
                    BackButton.MoveToPostion(0, false, 0.5f);
        }
        // The walk animation starts on every branch, including those that begin a scene load.
        playerAnim.SetBool("DoWalk", true);

        SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:MissionScreen"); 

        // Cleared last, so only the first Start after a next-level request skips straight to play.
        Constants.OnNextPressed = false;

    }

    void enterPlayer()
    {
        player.GetComponentInChildren<EnterExitDoor> ().overrideMovement = false;
        player.GetComponent<Controller3DExample1> ().togglePosition();
    }



    public void loadGameplayScene()
    {
        
        // With enough energy, energy is spent and the bar refreshed, then the level panel for the
        // selected mode slides out. The scene load starts only in that tween's completion
        // callback. Without enough energy, the energy panel opens instead.
        if (EnergyManager.HasEnoughEnergyToPlay ()) {
            EnergyManager.UseEnergy();
            mEnergyBar.updateBar(EnergyManager.EnergyValue);

            if (Constants.SelectedGameMode == Constants.GAME_MODE.NORMAL)
                LevelScreen.MoveToPostion(1, false, 0, () => StartCoroutine(loadLevelAfterDelay()));
            else if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
                RiotLevelScreen.MoveToPostion(1, false, 0, () => StartCoroutine(loadLevelAfterDelay()));
            else
                LevelsMain.MoveToPostion(1, false, 0, () => StartCoroutine(loadLevelAfterDelay()));
        }
        else {
            OnEnergyPressed();
        }

    }
    /// <summary>
    /// Logs the level, starts a fade to black, then waits 2 seconds before switching scenes. RIOT
    /// mode opens its own scene directly, and the other modes set SwitchScreenScript.Target before
    /// loading the loading scene.
    /// </summary>
    IEnumerator loadLevelAfterDelay()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SplashStart:MainMenuScreen:PlayButtonMainMenu:MissionScreen:Mission"+Constants.Selected_Level); 

        fadeOverlay.StartFade(new Color(0, 0, 0, 1), 5);

        yield return new WaitForSeconds(2);
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;

        if (Constants.SelectedGameMode == Constants.GAME_MODE.RIOT)
            Application.LoadLevel ("hintMode");
        else {
        SwitchScreenScript.Target = "Stickman Jail Break Escape";
        Application.LoadLevel("LoadingScene");
        }
    }



    void OnAdCoinsPressed()
    {
        hideTapdaqAd();

        // Outside the level view, the top bar switches to its rest-screen layout first.
        if (currentView != View.LEVELS) {
            TopBar.GetComponent<TopBarManipulator>().SetRestScreenBar();
        }
        // Input stays blocked until the IAP screen has finished moving in.
        SetIgnoreInput (true);

        Constants.IAPEventFlowString = "IAPScreen";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, delegate()
        {

            SetIgnoreInput (false);
        });
		
    }

    void OnAdCashPressed()
    {
        SetIgnoreInput (true);

        Constants.IAPEventFlowString = "IAPScreen";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.IAPEventFlowString);

        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, delegate()
            {
                // The message is sent only once the screen has arrived, so onGetCash runs on a
                // screen already in place.
                IAPScreen.SendMessage("onGetCash");
            });
    }

    public void OnBackButtonPressed()
    {
        print(currentView.ToString());

        if (ignoreInput)
            return;

        // The topmost layer closes first: the IAP screen, then the energy panel, then the current
        // view. isIAPView takes the return value of onBACK, so it stays true while onBACK returns
        // true.
        if (isIAPView) {
            isIAPView = IAPScreen.GetComponent<IAPScreenManager>().onBACK();
            return;
        } 
				
		else if (isEnergyView) {
			OnEnergyRefillCanceled ();
			return;
		}
		else if (currentView == View.START)
        {

            // Back on the start view exits the application.
            Application.Quit();
        }
        else if (currentView == View.STORE)
        {


            BackButton.MoveToPostion(1, false, 0);
                currentView = View.START;
                PlayButton.SetActive(true);


                LeanTween.rotateZ(StoreScreen, -180, 0.5f).setEase(LeanTweenType.easeOutBack);
                // Leaving the store plays a one-second attack animation and moves the weapon lock
                // item off to local x -1000.
                StartCoroutine(attackCoroutine());
                LeanTween.moveLocalX(WeaponLockingItem, -1000, 0.25f);
		}
		else if (currentView == View.LEVELS)
        {

            TopBar.GetComponent<TopBarManipulator>().SetMenuScreenBar(true);
            LeanTween.rotateY(door, 0, 1);
            currentView = View.START;


            LevelsMain.MoveToPostion(1, false, 0, delegate { });
                PlayButton.SetActive(true);
                BackButton.MoveToPostion(1, false, 0);
        }

    }

   
    void OnEnergyPressed() {

        hideTapdaqAd();

		isEnergyView = true;
		// The value is rounded down and then raised by 1, so the shown number is never 0.
		// RemainingSeconds 1250 gives 1250 / 600 = 2.08, which is cut to 2 and shown as 3.
		int totalMinsLeft = (int)(EnergyManager.RemainingSeconds / 600f)+1;
		energyTime.text = totalMinsLeft.ToString ();
		energyFillButton.SetActive (EnergyManager.EnergyValue < 10f);
		// Energy of exactly 10 counts as full: the refill button hides, the full message replaces
		// the refill texts and the time is blanked. Any other value puts back the saved texts.
		if (EnergyManager.EnergyValue == 10f) {
            energyFillText.text = "YOUR ENERGY IS CURRENTLY FULL";
            energyFillText2.text = " ";
			energyTime.text =" ";
		}
		else {
			energyFillText.text = energyFillShown;
			energyFillText2.text = energyFillShown2;
		}
		Energy.MoveToPostion (0, false, 0);
		if(TopBar!=null)
		TopBar.SetActive(false);
        // Whichever of the play bar or the level panel was on screen gets hidden, and
        // isPlayBtnActive records which one so OnEnergyRefillCanceled can restore it.
        if (playButtonBar != null)
        {
            if (playButtonBar.activeSelf)
            {
                isPlayBtnActive = true;
                playButtonBar.SetActive(false);
            }
            else
                LevelsMain.MoveToPostion(1, false, 0);
        }
    }
    void OnEnergyRefillPressed()
    {

        // A refill costs 10 coins and needs energy below full. With enough coins and full energy,
        // nothing happens. With fewer than 10 coins, the in-app panel opens and the energy panel
        // closes.
        if (PreferenceManager.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage <1)
        {
            EnergyManager.FillEnergy();
            PreferenceManager.decrementPlayerCoins(10);
            reloadCash();
            OnEnergyRefillCanceled();

            Methods.playSound(energyRefillSound);
            mEnergyBar.updateBar(EnergyManager.EnergyValue);
        }
        else if (PreferenceManager.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnEnergyRefillCanceled();
        }

    }

/// <summary>
/// Unlike OnEnergyRefillCanceled, this only hides the panel and leaves the top bar, the play bar
/// and the level panel as they are.
/// </summary>
public void OnEnergyAutoClose()
{
	isEnergyView = false;
	Energy.MoveToPostion(1, false, 0);
}

    public void OnEnergyRefillCanceled() {

		isEnergyView = false;
		Energy.MoveToPostion (1, false, 0);
		mEnergyBar.updateBar(EnergyManager.EnergyValue);
		if(TopBar!=null)
		TopBar.SetActive(true);

        if (isPlayBtnActive)
        {
            isPlayBtnActive = false;
            if (playButtonBar != null)
            {
                playButtonBar.SetActive(true);
            }
        }
        else
            LevelsMain.MoveToPostion(0, false, 0);
	}

	void onNotificationCanceled() {
		Notification.MoveToPostion (1, false, 0);
		// Closing the notification reopens the energy panel.
		OnEnergyPressed ();
	}

	void onNotificationRetryPressed() {
        
        Notification.MoveToPostion(1, false, 0);
        // The refill is tried by name one second later, after the notification has started moving
        // out.
        Invoke("OnEnergyRefillPressed", 1);
    }

    void OnLevelUpContinuePressed()
    {
        SetIgnoreInput (false);

        LevelUp.MoveToPostion(1, false, 0, delegate
        {
            // The rating prompt appears only at XP levels 2 and 5, and only when the player has
            // not rated yet. Input stays blocked until one of the RateUs handlers closes the
            // prompt.
            if(!PreferenceManager.HasRatedUs){
				if(PreferenceManager.getXP_LEVEL()==2 || PreferenceManager.getXP_LEVEL()==5){
					RateUs.MoveToPostion(0, false, 0);
					SetIgnoreInput (true);
				}
			}
        });
    }


    void ShowLevelUpScreen(int level)
    {
        // Input stays blocked until OnLevelUpContinuePressed clears it.
        SetIgnoreInput (true);

        levelUpScreenVal.text = level.ToString();
        LevelUp.MoveToPostion(0, false, 0);

        Methods.playSound(levelUpSound);
    }


	void RateUsYES(){
		PreferenceManager.HasRatedUs = true;
		RateUs.MoveToPostion(1, false, 0);
		SetIgnoreInput (false);
		// The prompt is marked answered before the external URL opens.
		Application.OpenURL ("market://details?id=com.example.escapegame");
	}

	void RateUsNO(){
		PreferenceManager.HasRatedUs = true;
		RateUs.MoveToPostion(1, false, 0);
		SetIgnoreInput (false);
	}

	/// <summary>
	/// Unlike RateUsYES and RateUsNO, this leaves HasRatedUs unset, so the prompt can show again at
	/// a later qualifying level-up.
	/// </summary>
	void RateUsLATER(){
		
		RateUs.MoveToPostion(1, false, 0);
		SetIgnoreInput (false);
	}

    /// <summary>
    /// Holds the Attacking flag for one second, and OnAttackEnd also resets the AttackVal animator
    /// float to 0.
    /// </summary>
    IEnumerator attackCoroutine()
    {
        OnAttackStart();
        yield return new WaitForSeconds(1f);
        OnAttackEnd();
    }

    public void OnAttackStart()
    {
        isAttacking = true;
        UpdateAttackStateMachine();
    }

    public void OnAttackEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();
        playerAnim.SetFloat("AttackVal",0);
    }

    void UpdateAttackStateMachine()
    {
        Debug.Log("playerAnim.GetFloat('AttackVal'): " + playerAnim.GetFloat("AttackVal"));
        playerAnim.SetBool("Attacking", isAttacking);
    }
    public void animatemode()
    {
        ModeObj.SetActive(true);
    }

    public void OnLeaderboardPressed(){

        // The menu ad is hidden before the leaderboard opens, as with the other screen changes
        // here.
        hideTapdaqAd();
        PlayServicesManager.ShowLeaderboard();
    }
}
