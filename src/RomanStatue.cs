/*
 * Plays a cutscene when the player enters this trigger in level 18. The trigger disables its box
 * collider and jams the player's joystick, then after 0.3 s MoveCamToTarget unfreezes every enemy,
 * disables camera Follow, shows the message, and tweens the camera to camTarget over 4 s. Six
 * seconds later ResetCam hides the message and tweens the camera back, and ContinuePlay restores
 * the HUD, joystick and Follow.
 */
using UnityEngine;

public class RomanStatue : MonoBehaviour {
	

	public GameObject cam;
	public GameObject camTarget;
	public GameObject camReset;
	
	public GameObject Hud;
	public GameObject msg;
	
	private Collider player;
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == Constants.TANK3D_TAG_PLAYER && Constants.Selected_Level == 18)
		{
			
			// Kept so that ContinuePlay can unjam this same player's joystick afterwards.
			player = col;
			GetComponent<BoxCollider>().enabled = false;
			col.gameObject.GetComponent<Controller3DExample>().JamJoystick = true;
		    Invoke("MoveCamToTarget",0.3f);
		}
		
	}
	
	void MoveCamToTarget()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
		 for(int i=0; i<enemies.Length;i++)
                {
				enemies[i].GetComponent<AIController>().Unfreeze();
				enemies[i].GetComponent<AIController>().runThreshold = 50.0f;
                }
		cam.GetComponent<Follow>().enabled = false;
		for(int i=0; i<5; i++)
		{
		msg.SetActive(true);
		}
		msg.GetComponent<TextMesh>().fontSize = 68;
		msg.GetComponent<TextMesh>().text = "Roman statue magic makes every statue ALIVE !!!";
		cam.gameObject.transform.LookAt(camTarget.transform);
		cam.gameObject.transform.localEulerAngles = camTarget.transform.localEulerAngles;
		// Saves the camera's position before the tween so ResetCam can move it back there.
		camReset.transform.position = cam.transform.position;
		iTween.MoveTo(cam.gameObject, iTween.Hash("position", camTarget.transform.localPosition, "time",4));
		Invoke("ResetCam",6.0f);
	}
	
	void ResetCam(){
		msg.SetActive(false);
		iTween.MoveTo(cam.gameObject, iTween.Hash("position", camReset.transform.position, "time",4));
		cam.gameObject.transform.localEulerAngles = camReset.transform.localEulerAngles;
		ContinuePlay();
	}
	
	void ContinuePlay()
	{
		Hud.SetActive(true);
		player.gameObject.GetComponent<Controller3DExample>().JamJoystick = false;
		cam.GetComponent<Follow>().enabled = true;
	}
}
