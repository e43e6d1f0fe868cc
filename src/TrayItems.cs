/*
 * Drives the item tray and a popup message box. ItemSelected restores the previously tapped entry,
 * highlights the new one, stores its parent in the static OBJECT, and parses its sprite name into
 * selectedItem; at hidden-objects tutorial step 9, only a Mug is highlighted and advances the
 * step. ShowMessgae and disableMsg share isPopUpEnabled and the isTweenWorking lock that
 * controlTweenCuncurrency clears.
 */
using UnityEngine;

using System;

public class TrayItems : MonoBehaviour
{
	
	public enum objectType{
		shield ,
		Pin,
		Blank ,
		Poster ,
		Towel,
		TowelStand ,
		TowelandStand,
		Mug ,
		Sink ,
		Flush,
		ToiletPaper ,
		Bed,
		Cassette ,
		EnterCodePlace ,
		GasBottle ,
		TapeRecorder ,
		Box ,
		Batteries ,
		ScrewDriver ,
		FlushTank ,
		Mirror ,
		Pillow ,
		GarbageCan ,
		Crowbar ,
		WoodenBox ,
		CrackedWall ,
		Key ,
		Ladder ,
		DBBox ,
		Duct ,
		Cabinet ,
		ElectricBox ,
		Extinguisher,
		Glass	,
		GeneratorPanel,
		ExaustFan,
		Switch,
		Computer,
		Brick,
		Lift,
		Fire,
		Calbe
	}
	
	
	
	/// <summary>
	/// select the object to be used in hidden objects level 
	/// </summary>
	
	public objectType selectedItem;
	/// <summary>
	/// Static, so it holds the parent of the last tapped entry across all instances.
	/// </summary>
	public  static GameObject OBJECT;
	
	
	
	
	public GameObject tutorialMsg;
	
	public PopUpMessage popUp;
	public AnimateTweenUsingPositionArray popDialog;
	public AudioSource useFromTray;
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	
	/// <summary>
	/// isTweenWorking stays true for 1.5 s after each show or hide; while it is set, ShowMessgae
	/// only changes the text.
	/// </summary>
	private bool isPopUpEnabled = false;
	private GameObject lastClink = null;
	private bool isTweenWorking =false;
	void controlTweenCuncurrency()
	{
		isTweenWorking = false;
	}
	
	/// <summary>
	/// Shows a popup text; a popup already open is snapped hidden first, then slid back in and
	/// auto-hidden after 5 seconds. Within 1.5 s of the last show it only takes the new text.
	/// </summary>
	public void ShowMessgae(string txt)
	{
		
			txt = Constants.ResolveTextSize(txt,38);
		
		
		Methods.UpdateText(popUp.PopUpText, txt.ToString());
		
		// An open popup held by the tween lock keeps showing, with the new text.
		if(isPopUpEnabled && !isTweenWorking)
		{
			popDialog.time = 0.0f;
			popDialog.MoveToPostion(1,false,0.0f);
			
		}

		
		// Example: a second call 1 s after the first only swaps the text; a call at 2 s, with the
		// popup still shown, snaps it hidden, slides it in again and restarts the 5 s hide timer.
		if(!isTweenWorking){
			isTweenWorking = true;
			Invoke("controlTweenCuncurrency",1.5f);
			popDialog.time = 1.0f;
			popDialog.MoveToPostion(0,false,0.0f);
			isPopUpEnabled=true;
			CancelInvoke("disableMsg");
			Invoke("disableMsg",5.0f);
		}
		
		
			
	}
	
	void disableMsg()
	{
		
		popDialog.MoveToPostion(1,false,0.0f);
		isPopUpEnabled=false;
		isTweenWorking = true;
		Invoke("controlTweenCuncurrency",1.5f);
		
	}
	
	/// <summary>
	/// Nothing happens in the hidden-objects tutorial level while its stored tutorial value is 0
	/// and the step is not 9.
	/// </summary>
	public void ItemSelected(tk2dUIItem item)
	{
		if(Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() == 0 && HiddenObjectTutorial.tutorialSteps == 9){
			
            
			useFromTray.Play();
			
			
			GameObject Item = item.gameObject;
			if(lastClink != null)
			{
				Vector3 scale = lastClink.transform.localScale;
				scale.x = 1.0f;
				scale.y = 1.0f;
				scale.z = 1.0f;
				
				// The previous entry's parent background returns to objectBg and its scale to 1.
				lastClink.transform.parent.GetComponent<tk2dSprite>().SetSprite("objectBg");
				lastClink.transform.localScale = scale;
			}
			
			
			Vector3 scaleNew = Item.transform.localScale;
			scaleNew.x = 1.2f;
			scaleNew.y = 1.2f;
			scaleNew.z = 1.2f;
			
			lastClink = Item;
			
			
			OBJECT = Item.transform.parent.gameObject;
			
			string spriteName = Item.GetComponent<tk2dSprite>().CurrentSprite.name;
			
			try{
				// Enum.Parse needs the sprite name to match an objectType member exactly, case
				// included; otherwise it throws ArgumentException, which is logged, and
				// selectedItem keeps its old value.
				selectedItem =(objectType) Enum.Parse( typeof( objectType ), spriteName );
				
				// Only the Mug moves the tutorial past step 9; other items are still recorded in
				// lastClink, OBJECT and selectedItem, but without highlight.
				if(selectedItem == TrayItems.objectType.Mug)
				{
					
					HiddenObjectTutorial.tutorialSteps++;
					item.transform.parent.GetComponent<tk2dSprite>().SetSprite("object-selected-bg");
					Item.transform.localScale = scaleNew;
				}
				
				
				
			}catch(ArgumentException)
			{
				Debug.LogError("UI not found");
			}
			
			

        }
		else if((Constants.Selected_Level == Constants.hiddenObjectsTutorial && PreferenceManager.getHiddenObjectsTutorial() != 0) || Constants.Selected_Level != Constants.hiddenObjectsTutorial)
		{
			
            
			
			useFromTray.Play();
			
			
			GameObject Item = item.gameObject;
			if(lastClink != null)
			{
				Vector3 scale = lastClink.transform.localScale;
				scale.x = 1.0f;
				scale.y = 1.0f;
				scale.z = 1.0f;
				
				lastClink.transform.parent.GetComponent<tk2dSprite>().SetSprite("objectBg");
				lastClink.transform.localScale = scale;
			}
			
			
			// The highlight happens here before parsing, so an entry whose sprite name fails to
			// parse still shows as selected.
			item.transform.parent.GetComponent<tk2dSprite>().SetSprite("object-selected-bg");
			
			Vector3 scaleNew = Item.transform.localScale;
			scaleNew.x = 1.2f;
			scaleNew.y = 1.2f;
			scaleNew.z = 1.2f;
			
			Item.transform.localScale = scaleNew;
			
			lastClink = Item;
			
			
			OBJECT = Item.transform.parent.gameObject;
			
			string spriteName = Item.GetComponent<tk2dSprite>().CurrentSprite.name;
			
			try{
				selectedItem =(objectType) Enum.Parse( typeof( objectType ), spriteName );
				
				
				
			}catch(ArgumentException)
			{
				Debug.LogError("UI not found");
			}
			
			
		}
		
		
	}
	
}
