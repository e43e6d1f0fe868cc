using UnityEngine;

/// <summary>
/// Shows the level's hints one after another: only the hint at currentHintnumber is active, and a
/// taken hint (HintDesc.IsAcTive false) stays hidden. Taking a hint or solving the computer
/// password moves currentHintnumber on.
/// </summary>
public class HintsSerialActivation : MonoBehaviour
{
	public GameObject[] hints = new GameObject[0];
	public int currentHintnumber;
	int shownHint = -1;

	void Start()
	{
		ShowCurrentHint();
	}

	void Update()
	{
		if (shownHint != currentHintnumber)
		{
			ShowCurrentHint();
		}
	}

	void ShowCurrentHint()
	{
		shownHint = currentHintnumber;
		for (int i = 0; i < hints.Length; i++)
		{
			if (hints[i] == null)
			{
				continue;
			}
			HintDesc hint = hints[i].GetComponent<HintDesc>();
			bool show = i == currentHintnumber && (hint == null || hint.IsAcTive);
			hints[i].SetActive(show);
		}
	}
}
