using UnityEngine;

/// <summary>
/// The menu's in-app purchase screen, slid in and out by its AnimateTweenUsingPositionArray. The
/// cash button opens its cash panel (message onGetCash); back first closes that panel, then the
/// screen.
/// </summary>
public class IAPScreenManager : MonoBehaviour
{
	public GameObject cashPanel;

	void onGetCash()
	{
		if (cashPanel != null)
			cashPanel.SetActive(true);
	}

	/// <summary>
	/// Returns true when the screen stays open (only the cash panel was closed), false when the
	/// screen itself was closed.
	/// </summary>
	public bool onBACK()
	{
		if (cashPanel != null && cashPanel.activeSelf)
		{
			cashPanel.SetActive(false);
			return true;
		}
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0);
		// The menu blocks its input while the screen is open on the cash path; closing hands the
		// input and the top bar back.
		MainMenu menu = FindObjectOfType<MainMenu>();
		if (menu != null)
		{
			menu.isIAPView = false;
			menu.SetIgnoreInput(false);
			if (menu.currentView == MainMenu.View.START && menu.TopBar != null)
				menu.TopBar.GetComponent<TopBarManipulator>().SetMenuScreenBar(true);
		}
		return false;
	}
}
