/*
 * Keeps the tray of collected hidden objects as a single instance. ShowInUI and ShowInUIResumeGame
 * instantiate an entry, name it with a rising counter and tween it to targetPos. They then lower
 * targetPos by 90 so the next entry stacks below. RemoveFromUI destroys an entry and raises
 * targetPos by 90, then MoveUpUp slides later entries up and holds Constants.moveLock while they
 * move. The numeric names and the playerHiddenObject list are the shared state these steps rely
 * on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HiddenObjectManager : MonoBehaviour {

		/// <summary>
		/// Set in Awake by the first instance; any later copy destroys its own game object.
		/// </summary>
		public static HiddenObjectManager instance {get; private set;}

			public GameObject targetPos;
			public GameObject instansiatePos;
			public GameObject parent;
		public GameObject sprite;
		/// <summary>
		/// Tray entries in the order they were added. Each name is a number from lastSprite.
		/// </summary>
		public List<GameObject> playerHiddenObject=new List<GameObject>();
		public GameObject eventGameObject;

		/// <summary>
		/// Member names double as sprite names, because SetSprite receives item.ToString().
		/// RemoveFromDB casts this enum to TrayItems.objectType by value, so the two enums must
		/// list the same members in the same order.
		/// </summary>
		public enum objectType
		{
			shield,
			Pin,
			Blank,
			Poster,
			Towel,
			TowelStand,
			TowelandStand,
			Mug,
			Sink,
			Flush,
			ToiletPaper,
			Bed,
			Cassette,
			EnterCodePlace,
			GasBottle,
			TapeRecorder,
			Box,
			Batteries,
			ScrewDriver,
			FlushTank,
			Mirror,
			Pillow,
			GarbageCan,
			Crowbar,
			WoodenBox,
			CrackedWall,
			Key,
			Ladder,
			DBBox,
			Duct,
			Cabinet,
			ElectricBox,
			Extinguisher,
			Glass,
			GeneratorPanel,
			ExaustFan,
			Switch,
			Computer,
			Brick,
			Lift,
			Fire,
			Calbe

		};
		public void  Awake(){
				if (instance == null) 
					instance = this;
				else
					Destroy (this.gameObject);

	  }
		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		public objectType selectedItem;

		TrayItems.objectType itemEnum;


		/// <summary>
		/// lastSprite is never lowered, so entry names stay unique and rising. Example: three
		/// pickups are named "1", "2" and "3", and after removing "2" the next pickup is "4".
		/// </summary>
		int lastSprite;

		public void AddPlayerObject (GameObject item)
		{
				// A duplicate entry is ignored.
				if (!(playerHiddenObject.Contains (item))) {
						playerHiddenObject.Add (item);
				}		

		}
		public void RemoveFromDB (TrayItems.objectType item)
		{

				// Backwards, as a removed item leaves the list.
				for (int i = playerHiddenObject.Count - 1; i >= 0; i--) {
						// The sprite name is parsed into this enum and then cast by value. A name
						// that is not a member throws ArgumentException, and nothing in this
						// method catches it.
						itemEnum = (TrayItems.objectType)Enum.Parse (typeof(objectType), playerHiddenObject [i].transform.FindChild ("hiddenObjectSprite").GetComponent<tk2dSprite> ().CurrentSprite.name.ToString ());
						if (itemEnum == item) {
								RemoveFromUI (playerHiddenObject [i]);
						}
				}
		}

	/// <summary>
	/// In normal flow the item argument matters only for TapeRecorder. The entry removed is always
	/// the one in TrayItems.OBJECT. The other flow finds entries by type through RemoveFromDB.
	/// </summary>
	public void RemovePlayerObject (TrayItems.objectType item, bool isNormalFlow = true)
	{

			if (isNormalFlow) {
			RemoveFromUI (TrayItems.OBJECT);
			// The used-up item is no longer selected: the tray is back to its start value.
			eventGameObject.GetComponent<TrayItems>().selectedItem = default(TrayItems.objectType);
				
				// The tape recorder takes its battery and cassette entries with it, using the
				// references stored when they were added.
				if (item == TrayItems.objectType.TapeRecorder) {
					RemoveFromUI(RemoveTapeRecorderStuff.batteries);
					RemoveFromUI(RemoveTapeRecorderStuff.casette);
				}
			} else {
				Debug.LogError("remove");
				RemoveFromDB (item);
			}
	}

		/// <summary>
		/// Does the same as ShowInUI but takes the type directly instead of reading it from an
		/// ObjectIdentifier.
		/// </summary>
		public void ShowInUIResumeGame (TrayItems.objectType item)
		{


				try {
						lastSprite = lastSprite + 1;
						// A failed load makes Instantiate throw ArgumentException, which the catch
						// below logs. By then lastSprite has already been raised, so a number is
						// skipped.
						sprite = Instantiate (Resources.Load ("JailBreakHiddenObjects/Spritetk2d/hiddenObject"), instansiatePos.transform.position, instansiatePos.transform.localRotation) as GameObject;
						sprite.name = lastSprite.ToString ();
						sprite.transform.parent = parent.gameObject.transform;						
						sprite.transform.FindChild ("hiddenObjectSprite").GetComponent<tk2dSprite> ().SetSprite (item.ToString ());
						iTween.MoveTo (sprite.gameObject, iTween.Hash ("position", targetPos.transform.position, "time", 0.9f));
						sprite.transform.FindChild ("hiddenObjectSprite").GetComponent<tk2dUIItem> ().sendMessageTarget = eventGameObject;
						// The tween has already captured the old target, so only later entries use
						// the lowered slot. Example: with targetPos at y 500, this entry goes to
						// 500 and the next one to 410.
						Vector3 pos = targetPos.transform.position;
						pos.y = pos.y - 90f;
						targetPos.transform.position = pos;
						AddPlayerObject (sprite.gameObject);
				if(item.ToString() == "Batteries")
				{
					RemoveTapeRecorderStuff.batteries = sprite;
				}
				if(item.ToString() == "Cassette")
				{
					RemoveTapeRecorderStuff.casette = sprite;
				}
				} catch (System.ArgumentException) {
						Debug.LogError ("object is not found.");
				}
		}

	public void ShowInUI (GameObject showThisObject)
	{		
			try {
				lastSprite = lastSprite + 1;
				// The type is converted by name, so TrayItems.objectType and this enum need the
				// same member names. An unknown name throws ArgumentException, which is caught
				// below.
				selectedItem = (objectType) Enum.Parse(typeof(objectType), showThisObject.GetComponent<ObjectIdentifier>().type.ToString());
				sprite = Instantiate (Resources.Load ("JailBreakHiddenObjects/Spritetk2d/hiddenObject"), instansiatePos.transform.position, instansiatePos.transform.localRotation) as GameObject;
				sprite.name = lastSprite.ToString ();
				sprite.transform.parent = parent.gameObject.transform;	
				sprite.transform.FindChild ("hiddenObjectSprite").GetComponent<tk2dSprite> ().SetSprite (selectedItem.ToString ());
				iTween.MoveTo (sprite.gameObject, iTween.Hash ("position", targetPos.transform.position, "time", 0.9f));
				sprite.transform.FindChild ("hiddenObjectSprite").GetComponent<tk2dUIItem> ().sendMessageTarget = eventGameObject;
				Vector3 pos = targetPos.transform.position;
				pos.y = pos.y - 90f;
				targetPos.transform.position = pos;
				AddPlayerObject (sprite.gameObject);
				if (selectedItem == objectType.Batteries)
					RemoveTapeRecorderStuff.batteries = sprite;
				if (selectedItem == objectType.Cassette)
					RemoveTapeRecorderStuff.casette = sprite;
				
			} catch (System.ArgumentException) {
				Debug.LogError ("object is not found.");
			}
		}

	
	public void RemoveFromUI (GameObject useObject)
	{
		// The name is read before Destroy. Destroy takes effect at the end of the frame, so the
		// object is still in use here.
		string entryNumber = useObject.name.ToString ();
		Destroy (useObject);	
		// The entry leaves the list before MoveUpUp runs, so the count there no longer includes
		// it.
		playerHiddenObject.Remove (useObject);
		Vector3 pos = targetPos.transform.position;
		pos.y = pos.y + 90f;
		targetPos.transform.position = pos;	
		// The name has to be numeric, or Convert.ToInt32 throws.
		MoveUpUp (System.Convert.ToInt32 (entryNumber), useObject);
	}
	
	/// <summary>
	/// Every item added after the removed one (with a higher number) slides up over 3 seconds to
	/// its slot, counted 90 units a held item up from targetPos, so removals in quick succession
	/// add up. moveLock stays set until 3.4 seconds, just after the slide ends.
	/// </summary>
	public void MoveUpUp (int removedNumber , GameObject destroyObject)
	{
				Constants.moveLock = true;
				tk2dUIItem[] items = parent.GetComponentsInChildren<tk2dUIItem>();
				for (int i = 0; i < items.Length; i++) {
						// The child sprites and "AttackSprite" are skipped; any other item found
						// must have a numeric name.
						if (items [i].gameObject.name != "hiddenObjectSprite" && items [i].gameObject.name != "AttackSprite") { 
								int itemNumber = System.Convert.ToInt32 (items [i].gameObject.name);
								if (itemNumber > removedNumber) {		
										
										Vector3 thisPos = items [i].gameObject.transform.position;
										// Example: entries 1, 2 and 3 start at y T, T-90 and
										// T-180. Removing 1 raises targetPos from T-270 to T-180.
										// Entry 2 counts two entries (2 and 3) and goes to
										// T-180+180 = T. Entry 3 counts one and goes to T-90.
										thisPos.y = targetPos.transform.position.y + 90f * playerHiddenObject.FindAll (o => System.Convert.ToInt32 (o.name) >= itemNumber).Count;
										iTween.MoveTo (items [i].gameObject, iTween.Hash ("position", thisPos, "time", 3f));
								}
						}
			
				}
				Invoke ("Temp", 3.4f);
		}

	/// <summary>
	/// Invoked by name from MoveUpUp. It is what ends the lock.
	/// </summary>
	void Temp ()
	{
		Constants.moveLock = false;
	}
}
