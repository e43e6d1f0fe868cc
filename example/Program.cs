using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the host's part (builds the menu scene, registers the scenes Application.LoadLevel
/// can load, runs frames) and sends the button messages read from standard input, one per line,
/// to the menu, printing what the screen shows after each. A line "Object Message" sends the
/// message to the named object instead (e.g. "IAPScreen onBACK").
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.Reset();
		Engine.RegisterScene("Menu", () => MenuScene.Build());
		Engine.RegisterScene("LoadingScene", () => new GameObject("Loading").AddComponent<SwitchScreenScript>());
		Application.LoadLevel("Menu");
		Engine.Run(1f);
		Show("start");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
			GameObject target = parts.Length > 1 ? GameObject.Find(string.Join(" ", parts.Take(parts.Length - 1))) : (menu == null ? null : menu.gameObject);
			if (target == null)
				Console.WriteLine("> " + line + ": nothing here takes it");
			else
				target.SendMessage(parts[parts.Length - 1], SendMessageOptions.DontRequireReceiver);
			Engine.Run(3f);
			Show(line);
		}
	}

	static void Show(string after)
	{
		Console.WriteLine("> " + after);
		Console.WriteLine("  level loaded: " + Application.loadedLevelName + (Application.quitRequested ? " (quit asked)" : ""));
		MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
		if (menu == null)
			return;
		string panels = string.Join(", ", UnityEngine.Object.FindObjectsOfType<AnimateTweenUsingPositionArray>()
			.Where(p => p.transform.localPosition == p.positions[0]).Select(p => p.name));
		Console.WriteLine("  coins " + menu.coinCurrency.text + ", cash " + menu.cashCurrency.text + ", XP level " + menu.levelNumber.text
			+ ", energy " + EnergyManager.EnergyValue + ", view " + menu.currentView);
		Console.WriteLine("  open: " + (panels.Length > 0 ? panels : "start screen") + (menu.energyTime.text.Trim().Length > 0 ? ", energy wait " + menu.energyTime.text : ""));
	}
}
