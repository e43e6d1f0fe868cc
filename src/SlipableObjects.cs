/*
 * Action object that slides to slipDestinationPoint with its collider off, plays slideDoor and may
 * set the level's hidden-object condition. Above defaultLevelNumber it slides on its own.
 */
using UnityEngine;

public class SlipableObjects : ObjectIdentifier {

    public AudioSource slideDoor;
    public bool enableLevelTrueCondition;

	public override void performObjectAction()
	{
       // The collider goes off first, so raycast taps no longer hit the object during or after the
       // slide.
       gameObject.GetComponent<Collider>().enabled = false;
		moveObject(gameObject,slipDestinationPoint, 1.0f);
        slideDoor.Play();
        if (enableLevelTrueCondition)
            Constants.hiddenObjectCondition = true;
        if (type == objectType.WoodenBox || type== objectType.Pillow)
        {
          GameObject.FindGameObjectWithTag("InfoList").GetComponent<InfoMessageList>().RemoveItem(type);
         }
	}

    new void Start()
    {
        if (Constants.Selected_Level > defaultLevelNumber && gameObject.CompareTag("ObjectAction"))
        {
            Invoke("DefaultAction", 1.5f);

        }
    }

    void DefaultAction()
    {
        gameObject.GetComponent<Collider>().enabled = false;
        moveObject(gameObject,slipDestinationPoint, 0.5f);
    }
}
