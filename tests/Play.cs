using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Tests share static state (Config, the stand-in's world): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the game for each test: the stand-in's world, and the game's statics as they
// were before any test ran.
public abstract class Play
{
	static readonly Dictionary<FieldInfo, object> launch = typeof(Config).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains("<") && !(t.Namespace ?? string.Empty).StartsWith("UnityEngine"))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	protected Play()
	{
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Host.Reset();
		Relaunch();
	}

	// The game started again: its statics as at launch, what PlayerPrefs saved kept.
	protected static void Relaunch()
	{
		foreach (KeyValuePair<FieldInfo, object> field in launch) field.Key.SetValue(null, field.Value);
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	// A map as a player reaches it: the menu sets the game up, then FreeFlight1 loads, the tutorial
	// done unless the test says otherwise. design adds a level's own objects to the scene.
	protected static void OpenMap(Action design = null)
	{
		if (!PlayerPrefs.HasKey("tutorial")) PlayerPrefs.SetInt("tutorial", 0);
		Scenes.Start("Menu");
		Host.Step();
		Host.SceneLoader = scene => { Scenes.Build(scene); design?.Invoke(); };
		Application.LoadLevel("FreeFlight1");
		Host.Step();
	}

	protected static void EnterMarker(int id) { GameObject.Find("Mission" + id).SendMessage("OnTriggerEnter", Find<Collider>("Player")); }

	protected static void PauseButton() { Host.Click(new Vector2(10, Screen.height - 10)); }

	protected static bool Drawn(string text) { return Host.Gui.Any(d => d.text == text); }
}
