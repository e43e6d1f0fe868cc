using UnityEngine;
using System.Collections;

/// <summary>
/// The loading scene's script: shows the loading screen for a frame, then loads Target.
/// </summary>
public class SwitchScreenScript : MonoBehaviour
{
	// The scene to load next; set by whoever loads "LoadingScene".
	public static string Target = "Menu";

	IEnumerator Start()
	{
		yield return null;
		Application.LoadLevel(Target);
	}
}
