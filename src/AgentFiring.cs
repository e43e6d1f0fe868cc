/*
 * Handles the gun pickup in the super-move tutorial level. The first trigger contact with a
 * "gun"-tagged object disables its box collider, starts the pickup animation and load sound, and
 * sets shared Constants flags. Invoke then clears the animation flag at 0.4 s and, at 1.0 s,
 * destroys the picked model and activates the held gun.
 */
using UnityEngine;

public class AgentFiring : MonoBehaviour {
	
	public GameObject firingJoyStick;
	public GameObject gun;
	
	private bool alreadyHasGun = false;
	
	public AudioSource  gunLoadSound;
	
	Collider gunModel;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EnableGun()
	{
		
		Destroy(gunModel.gameObject);
		
		gun.SetActive(true);
		
		if(PreferenceManager.getSuperMovetutorial() == 1){
			firingJoyStick.SetActive(true);
			
		}
		
	}
	
	public void DisableGun()
	{
		gun.SetActive(false);
	}
	
	
	
	void OnTriggerEnter(Collider col)
	{
		
		
		if(Constants.Selected_Level == Constants.superMoveTutorial && col.gameObject.tag == "gun" && !alreadyHasGun)
		{
			
			alreadyHasGun = true;
			Constants.playerHasGun = true;
			
			gunModel = col;
			
			col.gameObject.GetComponent<BoxCollider>().enabled = false;
			
			GetComponent<Animator>().SetBool("pickgun",true);
			
			Invoke("Delay",0.4f);
			Invoke("EnableGun",1.0f);
			gunLoadSound.Play();
			
			
			Constants.pickGun++;
			Constants.getGun = true;
		}
		
		
	}
	
	void Delay()
	{
		
		GetComponent<Animator>().SetBool("pickgun",false);
	}
}
