using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keypad popup for door codes; wrong entries spend tries and the last failure alerts enemies and
/// ends the game.
/// </summary>
public class UIManager : MonoBehaviour
{
	//Common references
	public GameObject				enterCodeScreen;			//the PopUp screen for setting the numbers
	public TextMesh[]				enterCode;					//this is the 4 digits display on the enter code screen
	private int						enterNum;					//number of digits entered
	private string					enteredCode;				//the composed code
	private int 					enteredCodeNumber;			//the composed code -> number
	public tk2dSprite				lockStatus;					//the status of the lock on the door
	public GameObject				digits;						//the digits to display the result of the code m
	private EnterCodePLace			lockedDoor;					//reference of the current locked door
	
	//level reference - tutorial audio enemy alert
	public AudioSource alert;
	
	//
	//JailBreaker code
	//
	public TextMesh totalTries;
	private int remainTries;
	private ActionsObjects actionObjects;
	/////////////////////-----------------end------------//////////////////////////
	
	public List<GameObject> hiddenObjectsList = new List<GameObject>();
	

	public HealthController healthController;
	
	private GameObject[] enemies;
	
	
	public static UIManager instance { get; private set; }
	public void Awake()	{
		// Keeps one instance; later copies destroy their whole GameObject.
		if(instance == null){ instance = this; }
		else{ Destroy(this.gameObject); }
	}


	
	void Start()
	{
		//assigning meta data object.
		actionObjects = GameObject.Find("MetaData").GetComponent<ActionsObjects>();
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public AudioSource dialNumber;					//audio source for dial screen numbers
	public AudioSource doorOpen;
	
	
    public static bool isMovingHiddenObjects = false;

	/// <summary>
	/// While the enter-code tutorial is unfinished (pref 0) the screen cannot be cancelled.
	/// </summary>
	public void CancelCodeScreen()
	{
                if (PreferenceManager.getEnterCodeTutorial() == 0)
                {
                  //do nothing
					
					
                }
                else
                {
                   enterCodeHand.SetActive(false);
				
				Constants.isCodeScreen = false;
					
					// Resetting enteredCode is needed, since digits are appended to it.
					enteredCode = null;
					if(EnterCodePLace.codeMachine != null)
						EnterCodePLace.codeMachine.enabled = true;
					
					enterCodeScreen.SetActive(false);
					for(int i=0;i<4;i++){enterCode[i].text ="0";}
					
                }
		
		
	}
	
	public void ShowCodeUIScreen(EnterCodePLace door)
	{
		
		
			Constants.isCodeScreen = true;
			
			// Level 4 counts screen openings as tutorial steps.
			if(Constants.Selected_Level == 4)
			{
				Level4EnterCodeTutorial.steps++;
			}
			
			lockedDoor = door;
			for(int i=0;i<4;i++){enterCode[i].text ="0";}
			enterCodeScreen.SetActive(true);
			
			enterNum = 0;
			enteredCode = null;
			
	}
	
	
	 public GameObject enterCodeHand;
	//when any number is selected
	public void EnterCodeEvent(tk2dUIItem item)
	{
		
                // In the tutorial only the button named after the expected digit is accepted;
                // others are ignored.
                if (PreferenceManager.getEnterCodeTutorial() == 0)
                {
                    //guide digit saving in prefs and incrementing only in tutorial and on all other cases  normal behaviour.
				
                    if (Level4EnterCodeTutorial.codeEnterStep.ToString() == item.gameObject.name)
                    {
                        if (Constants.Selected_Level == 4)
                        {
						
                            Level4EnterCodeTutorial.codeEnterStep++;
                        }
					
                        dialNumber.Play();
                        GameObject Item = item.gameObject;
                        // Indexes enterCode by enterNum; CheckCode resets it at 4, keeping it in 0
                        // to 3.
                        enterCode[enterNum].text = Item.name;
                        enterNum++;
					
                        enteredCode = enteredCode + Item.name;
					
                        // Leading zeros vanish: digits 0,4,2,7 give 427, compared numerically with
                        // Constants.doorCode.
                        enteredCodeNumber = Convert.ToInt32(enteredCode);
					
                        CheckCode();
                    }
				
				
                }
                else
                {
                    dialNumber.Play();
                    GameObject Item = item.gameObject;
                    enterCode[enterNum].text = Item.name;
                    enterNum++;

                    enteredCode = enteredCode + Item.name;

                    enteredCodeNumber = Convert.ToInt32(enteredCode);

                    CheckCode();
				
                }
	
		
		
	}

	//checking the code 
	public void CheckCode()
	{
		//if number desgits are 4
		if(enterNum == 4)
		{
			//check against the doorCode
			
			if(enteredCodeNumber == Constants.doorCode){
				
				
				codeResult.clip = rightCode;
				codeResult.Play();
				
				//update lock status to unlock
				lockStatus.SetSprite("unlock");
				enterNum = 0;
				
				//disable the screen
				Invoke("DisableCodeScreen", 1.0f);
				
				//wait before opening the door
				Invoke("DoorDelayOpen",1.5f);
				
				// Set before the delayed invokes run, so other scripts see the screen closed
				// immediately.
				Constants.isCodeScreen = false;
				
				
                enterCodeHand.SetActive(false);
				
				
				//allow object gettting created in newgameloaded script related to this action.
				Constants.hiddenObjectCondition = true;

				
			}
			else
			{
				enterNum = 0;
				
				StartCoroutine(WrongEnter());
				
			}
			
		}
	}
	
	
	/// <summary>
	/// Flashes the digits red five times (0.4 s each, 2 s total), resets the display, then spends
	/// one try.
	/// </summary>
	private IEnumerator WrongEnter()
	{
		
		codeResult.clip = wrongClip;
		codeResult.Play();
		
		int j = 0;
		
		while(j < 4)
		{
			enterCode[j].color = Color.red;
			j ++;
		}
		
		for(int i=0;i<5;i++)
		{
			
			digits.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			digits.SetActive(true);
			
			yield return new WaitForSeconds(0.1f);
			
		}
		
		
		yield return new WaitForEndOfFrame();
		j= 0;
		while(j < 4)
		{
			enterCode[j].color = Color.green;
			j ++;
		}
		yield return new WaitForEndOfFrame();
		j = 0;
		
		while(j < 4)
		{
			enterCode[j].text = "0";
			j ++;
		}
		
		
		
		
		enterNum = 0;
		enteredCode = null;
		
		//
		//total tries
		//
		
		remainTries = Convert.ToInt32(totalTries.text);
			
		// At 1 remaining, the failure triggers the alarm instead of decrementing to zero.
		if(remainTries > 1)
		{
			remainTries--;
			totalTries.text = remainTries.ToString();
			
		}else{
			// last attampt switch to 3rd person view
			  FindObjectOfType<CameraSwitch>().SwitchTo3rdPersonView();
			// Alert and call enemies
			// Play SFX and alert all enemies
                    int alarmNumber = UnityEngine.Random.Range(1, 3);
                    // Random.Range with ints excludes the max, so this always loads Alarm1 or
                    // Alarm2.
                    alert.clip = Resources.Load<AudioClip>("JailBreakSFX/Alarm" + alarmNumber.ToString());
                    alert.Play();
			  AlertEnemy();
		}
			
		
		
	} 
	
	void ShowGameOver()
	{
			 if(Constants.Selected_Level == 4)
                        {
				Level4Scenario.scnarioSteps = 0;
			}
			// Damage of 1000 is meant to kill the player outright.
			healthController.getHitWithDamage(1000.0f,0,true);
			Debug.LogError("Game Over");
	}
	/// <summary>
	/// Makes every enemy-tagged object alert and chase, then ends the game after 6 seconds; each
	/// needs an AIController.
	/// </summary>
	public void AlertEnemy(){
		enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		for (int x = 0; x < enemies.Length; x++) {
			enemies[x].GetComponent<AIController>().isAlertEnemies = true;
			enemies[x].GetComponent<AIController>().isNeedToChase = true;
		}
		Invoke("ShowGameOver",6.0f);
			
		
	}
    public void DisableCodeScreen()
    {
        enterCodeScreen.SetActive(false);
    }
    public void DoorDelayOpen()
    {
        // Uses the door from the last ShowCodeUIScreen; null if none was shown.
        lockedDoor.shouldRotateDoor();
        doorOpen.Play();
    }
	
	public AudioClip rightCode;
	public AudioClip wrongClip;

	public AudioSource codeResult;
}
