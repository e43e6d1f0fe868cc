/*
 * Runs a password panel. OnBackPressed drops the last character of the Password text, and
 * CheckPassword compares the text with Constants.Password, ignoring case. A match shows Correct,
 * plays a sound, disables the ComputerRoom box collider and every LaserFence object, hides the
 * panel after one second and reports level completion after two. A mismatch shows Wrong for half a
 * second and then pauses the game again. Start must find both tagged audio sources before a check
 * runs.
 */
using UnityEngine;


public class passwordpanel : MonoBehaviour {
	public TextMesh Password;
	public TextMesh Correct;
	public TextMesh Wrong;
    public HintsSerialActivation currentHint;
    AudioSource WrongPassword  ;
    AudioSource CorrectPassword ;
    public HudScript hud;

	// Use this for initialization
	void Start () {
        WrongPassword = GameObject.FindGameObjectWithTag("WrongPassword").GetComponent<AudioSource>();
        CorrectPassword = GameObject.FindGameObjectWithTag("CorrectPassword").GetComponent<AudioSource>();
	}

	void Update () {
	
	}

    void PauseGame()
    {
        Methods.pauseGame();
    }
    void ResumeGame()
    {
        Methods.resumeGame();
    }
	
	void OnBackPressed()
	{
		if(Password.text.Length>0)
			Password.text=Password.text.Substring(0,Password.text.Length-1);
	}
    void CheckPassword()
    {
		// string.Compare with ignoreCase true returns 0 when the texts match regardless of case,
		// so "abc" matches "ABC".
		if(string.Compare(Password.text,Constants.Password,true)==0)
		{
			Correct.gameObject.SetActive(true);
            CorrectPassword.Play();
			Invoke ("DisablePanel",1f);
			GameObject.FindGameObjectWithTag("ComputerRoom").GetComponent<BoxCollider>().enabled=false;
			GameObject[] lasers= GameObject.FindGameObjectsWithTag("LaserFence");
			foreach(GameObject laser in lasers)
			{
				laser.SetActive(false);
			}
            ResumeGame();
            Invoke("LevelComplete", 2.0f);
		}
        else 
        {
			Wrong.gameObject.SetActive(true);
            WrongPassword.Play();
            // The game resumes while Wrong is shown, and DisableTexts pauses it again half a
            // second later.
            ResumeGame();
			Invoke("DisableTexts",0.5f);
        }
    }

    void LevelComplete()
    {
        hud.lvlComplete(true);
    }

	 void DisableTexts()
    {
		Wrong.gameObject.SetActive(false);
		PauseGame();
    }
	void DisablePanel()
    {
        this.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0.0f);
		Correct.gameObject.SetActive(false);
        ResumeGame();
        // Moves currentHint on to its next hint once the correct password has been accepted.
        currentHint.currentHintnumber++;
    }
	
	void BackFromPanel()
    {
        ResumeGame();
        this.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0.0f);
        Password.text = string.Empty;
    }
}
