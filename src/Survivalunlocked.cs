/*
 * On start, raises the stored survival maximum to the last score when the last score is higher,
 * then shows both values. Tweena starts an endless ping-pong scale pulse to 1.05 over 0.5 s.
 */
using UnityEngine;

public class Survivalunlocked : MonoBehaviour {
	
	public GameObject locked;
	public GameObject unlocked;
	public TextMesh survmax;
	public TextMesh survLast;
	
	// Use this for initialization
	void Start () {
	
		if(PreferenceManager.getSurvLast() > PreferenceManager.getSurvivalMax())
		{
			PreferenceManager.setSurvivalMax(PreferenceManager.getSurvLast());
			
		}
		
		survmax.text = PreferenceManager.getSurvivalMax().ToString();
		survLast.text = PreferenceManager.getSurvLast().ToString();
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Tweena(){
		 iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.05f,1.05f,1.05f), "time", 0.5f, "looptype", iTween.LoopType.pingPong));
	}
	
}
