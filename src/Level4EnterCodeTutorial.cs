using UnityEngine;

/// <summary>
/// Walks level 4's enter-code tutorial while its flag is 0. steps counts the views met (1 after
/// the switch to first person, 2 once the keypad is open) and picks the prompt shown. On the open
/// keypad the hand points at the digit button named codeEnterStep; UIManager takes only that
/// digit and moves codeEnterStep on, so the guided digits are 1, 2, 3, 4: the code 1234 that
/// MainMenu always puts in Constants.doorCodes[0] (level 4's EnterCodePLace reads slot 0). The
/// last guided digit enters that right code and ends the tutorial: its flag is recorded.
/// </summary>
public class Level4EnterCodeTutorial : MonoBehaviour
{
	public static int steps;
	public static int codeEnterStep = firstDigit;
	const int firstDigit = 1;
	const int lastDigit = 4;

	public GameObject hand;
	// Parent of the keypad's digit buttons, each named after its digit.
	public Transform keypad;
	public Vector3 handOffset;
	public TextMesh tutorialMsg;
	public string[] stepMessages = new string[0];

	void Start()
	{
		steps = 0;
		codeEnterStep = firstDigit;
	}

	void Update()
	{
		if (Constants.Selected_Level != 4)
		{
			return;
		}
		bool pending = PreferenceManager.getEnterCodeTutorial() == 0;
		if (pending && codeEnterStep > lastDigit)
		{
			PreferenceManager.setEnterCodeTutorial();
		}
		if (tutorialMsg != null)
		{
			tutorialMsg.gameObject.SetActive(pending && stepMessages.Length > 0);
			if (pending && stepMessages.Length > 0)
			{
				tutorialMsg.text = stepMessages[Mathf.Min(steps, stepMessages.Length - 1)];
			}
		}
		bool guiding = pending && Constants.isCodeScreen && codeEnterStep <= lastDigit;
		if (hand != null)
		{
			hand.SetActive(guiding);
			Transform digit = keypad == null ? null : keypad.Find(codeEnterStep.ToString());
			if (guiding && digit != null)
			{
				hand.transform.position = digit.position + handOffset;
			}
		}
	}
}
