// The game's start: plays Unity's part (scenes, frames, input) and walks through the game as a
// player would, printing what each step shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// Host.Reset runs before the first scene is built, so nothing from an earlier run is
		// carried into this walk.
		Host.Reset();
		Scenes.Start("Menu");
		Host.Steps(2);
		Show("The menu opens");

		Scenes.Click("btOption");
		Host.Step();
		// Menu() is called for each handler, so the Menu46 found in the scene that is loaded at
		// that moment is the one used.
		Scenes.Flip("optSound", Menu().onClickOptionSound);
		Scenes.Flip("optLefthand", Menu().onClickOptionLefthand);
		Show("Options: sound muted, left hand on");
		// Flipping optSound a second time sets isOn back, so only the left-hand change stays when
		// the options close.
		Scenes.Flip("optSound", Menu().onClickOptionSound);
		Scenes.Click("btBackOption");
		Host.Step();
		Show("Sound on again, back to the menu");

		Scenes.Click("btPlay");
		Host.Step();
		Scenes.Click("btMap1");
		Host.Run(0.5f);
		Show("Map 1 chosen: loading");
		Host.Run(0.5f);
		Show("Loaded: Go");
		Scenes.Click("btGo");
		Host.Step();
		Host.Step();
		Show("Play: FreeFlight1 starts with the tutorial");

		Host.Run(3f);
		Show("The tutorial is on");
		// (10, Screen.height - 10) is a screen point 10 pixels in from the top-left corner, with y
		// counted upward.
		Host.Click(new Vector2(10, Screen.height - 10));
		Show("Pause button");
		Host.Click(new Vector2(10, Screen.height - 10));
		Show("Pause button again: play goes on");

		Host.Click(new Vector2(10, Screen.height - 10));
		// Scenes.Click throws unless btPauseAbort is active, so this step relies on the press just
		// above having opened the pause panel again.
		Scenes.Click("btPauseAbort");
		Host.Step();
		Show("Paused again, and the mission aborted: free flight");

		Scenes.Click("GarageButton");
		Host.Run(2.2f);
		Show("To the garage");

		Host.Run(0.5f);
		Scenes.Click("btNext");
		Host.Run(0.5f);
		Show("The next helicopter");
		Scenes.Click("btStarUnlock");
		Host.Step();
		Show("Buying it with too few stars");

		Scenes.Click("btBack");
		Host.Steps(2);
		Show("Back to the menu");
	}

	/// <summary>
	/// GameObject.Find returns null when no active Menu46 exists in the scene, and GetComponent on
	/// that null throws.
	/// </summary>
	static Menu46 Menu() { return GameObject.Find("Menu46").GetComponent<Menu46>(); }

	/// <summary>
	/// Config values as text from the previous Show; the first Show only fills it, so changes are
	/// printed from the second step on.
	/// </summary>
	static Dictionary<string, string> lastConfig = new Dictionary<string, string>();

	// The scene, its active panels and texts, what GUI drew, and the Config values that changed.
	static void Show(string step)
	{
		Console.WriteLine();
		Console.WriteLine("== " + step + " (scene " + Application.loadedLevelName + ")");
		string[] panels = { "UIMenu", "UIOption", "ChooseMap", "UILoading", "btGo", "LoadingMission", "UILoadingMission",
			"btGoMission", "PauseUI", "WinUI", "LostUI", "GarageMessage", "GarageButton", "Lock", "LockMap", "BuyBtn" };
		// GameObject.Find sees active objects only, so this lists just the panels visible at this
		// step.
		Console.WriteLine("   shown: " + string.Join(", ", panels.Where(p => GameObject.Find(p) != null)));
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0))
			Console.WriteLine("   text " + (text.name == "Text" ? text.transform.parent.name : text.name) + ": " + text.text);
		foreach (Host.Drawn drawn in Host.Gui.Where(d => d.text != null && d.text.Length > 0))
			Console.WriteLine("   gui " + drawn);
		// f.GetValue(null) reads static fields; constants are left out, and only primitive or
		// string fields are compared.
		foreach (System.Reflection.FieldInfo f in typeof(Config).GetFields().Where(f => !f.IsLiteral && (f.FieldType.IsPrimitive || f.FieldType == typeof(string))))
		{
			string value = Convert.ToString(f.GetValue(null));
			// A field seen for the first time prints nothing, and an unchanged one prints nothing
			// either.
			if (lastConfig.TryGetValue(f.Name, out string before) && before != value)
				Console.WriteLine("   Config." + f.Name + ": " + before + " -> " + value);
			lastConfig[f.Name] = value;
		}
		Console.WriteLine("   prefs: stars " + PlayerPrefs.GetInt("stars") + ", muteall " + PlayerPrefs.GetInt("muteall")
			+ ", lefthand " + PlayerPrefs.GetInt("lefthand") + ", car " + PlayerPrefs.GetInt("car", 1));
	}
}
