using UnityEngine;

/// <summary>
/// Level 4's story in steps: scnarioSteps is 0 at the start, rises with the first two hints taken,
/// becomes 3 once the towel is given and goes back to 0 when the keypad alarm ends the game. Each
/// step shows its own objects (scenarioObjects[step]). hintsTaken counts every hint taken.
/// </summary>
public class Level4Scenario : MonoBehaviour
{
	public static int scnarioSteps;
	public static int hintsTaken;
	public GameObject[] scenarioObjects = new GameObject[0];
	int shownStep = -1;

	void Start()
	{
		scnarioSteps = 0;
		hintsTaken = 0;
	}

	void Update()
	{
		if (shownStep == scnarioSteps)
		{
			return;
		}
		shownStep = scnarioSteps;
		for (int i = 0; i < scenarioObjects.Length; i++)
		{
			if (scenarioObjects[i] != null)
			{
				scenarioObjects[i].SetActive(i == scnarioSteps);
			}
		}
	}
}
