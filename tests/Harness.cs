// Test helpers: a fresh start of the engine and the game's static state, and the input a player gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static List<KeyValuePair<FieldInfo, object>> initial;

	/// <summary>As a first start: no objects, the game's statics as initialised, an empty save folder.</summary>
	public static void Fresh()
	{
		Engine.Reset();
		ResetStatics();
		Engine.PersistentDataPath = Path.Combine(Path.GetTempPath(), "ce-test-" + Guid.NewGuid().ToString("N"));
		Scenes.ProductionAPI = CritterEscape.ProductionAPIs.NONE;
		Scenes.Register();
	}

	/// <summary>A new start of the program on the same save folder.</summary>
	public static void Restart()
	{
		string data = Engine.PersistentDataPath;
		Engine.Reset();
		ResetStatics();
		Engine.PersistentDataPath = data;
		Scenes.Register();
		Engine.LoadScene("MainMenu");
	}

	/// <summary>A fresh start up to the first menu.</summary>
	public static void Boot()
	{
		Fresh();
		Engine.LoadScene("MainMenu");
	}

	static void ResetStatics()
	{
		Assembly game = typeof(CritterEscape).Assembly;
		if (initial == null)
		{
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in game.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}
		foreach (var p in initial) p.Key.SetValue(null, Copy(p.Value));
	}

	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	public static void Frames(int n) { Engine.Frames(n); }

	/// <summary>Press one frame and release the next, at a screen point with the top-left origin.</summary>
	public static void Tap(float x, float y)
	{
		Engine.SetMouse(x, Screen.height - y, true);
		Engine.Frame();
		Engine.SetMouse(x, Screen.height - y, false);
		Engine.Frame();
	}

	public static void Tap(Sprite s) { Tap(s.ScreenPosition.x + s.ScreenPosition.width / 2f, s.ScreenPosition.y + s.ScreenPosition.height / 2f); }

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		for (int s = 0; s <= 10; s++)
		{
			Engine.SetMouse(x1 + (x2 - x1) * s / 10f, Screen.height - (y1 + (y2 - y1) * s / 10f), true);
			Engine.Frame();
		}
		Engine.SetMouse(x2, Screen.height - y2, false);
		Engine.Frame();
	}

	public static void Key(KeyCode key)
	{
		Engine.PressKey(key);
		Engine.Frame();
	}

	/// <summary>Runs frames until the condition holds, at most the given number.</summary>
	public static bool Until(Func<bool> condition, int frames = 600)
	{
		for (int i = 0; i < frames && !condition(); i++) Engine.Frame();
		return condition();
	}

	public static void NoExceptions()
	{
		Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions.Select(e => e.ToString())));
	}
}
