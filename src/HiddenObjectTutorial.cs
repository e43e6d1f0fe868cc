using UnityEngine;

/// <summary>
/// Walks the hidden-object tutorial (level Constants.hiddenObjectsTutorial while its flag is 0).
/// tutorialSteps is moved on by the taps that match the step (TapOnHiddenObjects, TrayItems) and
/// by the return to third person at step 11 (CameraSwitch); each step shows its own pointer
/// (stepGuides[step]) and prompt. Reaching lastStep ends the tutorial.
/// </summary>
public class HiddenObjectTutorial : MonoBehaviour
{
	public static int tutorialSteps;
	public int lastStep = 12;
	public GameObject[] stepGuides = new GameObject[0];
	public TextMesh tutorialMsg;
	public string[] stepMessages = new string[0];
	int shownStep = -1;

	void Start()
	{
		tutorialSteps = 0;
	}

	void Update()
	{
		if (Constants.Selected_Level != Constants.hiddenObjectsTutorial || PreferenceManager.getHiddenObjectsTutorial() != 0 || shownStep == tutorialSteps)
		{
			return;
		}
		shownStep = tutorialSteps;
		bool ended = tutorialSteps >= lastStep;
		for (int i = 0; i < stepGuides.Length; i++)
		{
			if (stepGuides[i] != null)
			{
				stepGuides[i].SetActive(!ended && i == tutorialSteps);
			}
		}
		if (tutorialMsg != null)
		{
			bool hasMessage = !ended && tutorialSteps < stepMessages.Length;
			tutorialMsg.gameObject.SetActive(hasMessage);
			if (hasMessage)
			{
				tutorialMsg.text = stepMessages[tutorialSteps];
			}
		}
		if (ended)
		{
			PreferenceManager.setHiddenObjectsTutorial();
		}
	}
}
