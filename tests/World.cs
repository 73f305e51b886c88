// Test helpers: each test starts as a new process would (empty world, fresh statics, its own save
// folder) and drives the game through the start's host events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
	// The statics as a process starts with them (their collections start empty).
	static readonly Dictionary<FieldInfo, object> s_Start = new[] { typeof(UserPrefs), typeof(UnityEngine.Advertisements.Advertisement),
		typeof(Prime31.GoogleIAB), typeof(GameAnalyticsSDK.GameAnalytics), typeof(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager) }
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	/// <summary>A new process: the world, the statics and the stand-ins start over; the save folder is kept unless fresh.</summary>
	public static void NewProcess(bool freshSave = true)
	{
		EngineLoop.Reset();
		foreach (var f in s_Start)
			f.Key.SetValue(null, f.Value is System.Collections.ICollection ? Activator.CreateInstance(f.Value.GetType()) : f.Value);
		PreviewLabs.PlayerPrefs.Reload();
		UnityEngine.Random.InitState(7);
		if (freshSave)
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "foxtests", Guid.NewGuid().ToString("N")));
		Host.Output = TextWriter.Null;
	}

	/// <summary>The menu scene, as the game boots.</summary>
	public static void Menu(bool freshSave = true)
	{
		NewProcess(freshSave);
		Host.Boot();
	}

	/// <summary>Boot, then the menu's Play: the GamePlay scene with the fox, past the tutorial's start.</summary>
	public static void Game(bool freshSave = true)
	{
		Menu(freshSave);
		Do("press GameManager.LoadLevel 1", "wait 1.5");
	}

	public static void Do(params string[] events) { foreach (string e in events) Host.Execute(e); }

	public static GameObject Fox { get { return GameObject.FindWithTag("Player"); } }
	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	public static GameObject Named(string name) { return EngineLoop.AllObjects.First(g => g.name == name); }
	public static string Text(string name) { return Named(name).GetComponent<UnityEngine.UI.Text>().text; }
	public static bool Popup(string name) { return GameObject.FindGameObjectsWithTag("PopUp").Any(p => p.name == name + "(Clone)"); }
	public static void NoErrors() { Assert.Empty(EngineLoop.Errors); }
}
