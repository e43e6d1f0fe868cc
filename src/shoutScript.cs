/*
 * Lets the player bribe a soldier. Start loops a ping-pong scale on ShoutSprite, and
 * OnShoutPressed compares the stored cash with BribeMoney. With enough cash, it takes an object
 * tagged as enemy, turns off its patrol and AI, enables MoveToIdlePosition, sends its NavMeshAgent
 * to Position, deducts the money and hides this object. With too little cash, BribeText shows for
 * two seconds.
 */
using UnityEngine;

public class shoutScript : MonoBehaviour {
    public Transform Position;
    public GameObject BribedSoldier;
    public GameObject ShoutSprite;
    public GameObject BribeText;
    public int BribeMoney = 50;
	// Use this for initialization
	void Start () {
        iTween.ScaleTo(ShoutSprite, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f), "time", 0.5f, "islocal", true, "isloop", true,
                                             "looptype", iTween.LoopType.pingPong));
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnShoutPressed()
    {
        if (PreferenceManager.getPlayerCash() >= BribeMoney)
		{
			// FindGameObjectWithTag returns one active object with the enemy tag, or null when
			// none is active.
			BribedSoldier=GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
            if (BribedSoldier != null)
            {
                BribedSoldier.GetComponent<EnemyPetrol>().enabled = false;
                BribedSoldier.GetComponent<MoveToIdlePosition>().enabled = true;
                BribedSoldier.GetComponent<NavMeshAgent>().destination = Position.position;
                BribedSoldier.GetComponent<AIController>().enabled = false;
                BribedSoldier.GetComponent<Animator>().SetFloat("Translate", 0.01f);
                // Paid, and the button hidden, only when a soldier was bribed.
                gameObject.SetActive(false);
                PreferenceManager.setPlayerCash(PreferenceManager.getPlayerCash()-BribeMoney);
            }
        }
        else
        {
            BribeText.SetActive(true);
            Invoke("DisableText", 2.0f);
        }
    }

    public void DisableText()
    {
        BribeText.SetActive(false);
    }
}
