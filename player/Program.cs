// The start: builds the first scene and runs the frames, feeding what Unity would deliver (taps, keys, native
// messages, trigger contacts) from commands on standard input, and prints what the game logged after each (in a
// level, where the player stands).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Game data defaults to a CritterEscape folder under local application data; --data
		// replaces it.
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CritterEscape");
		// Options are read as name-value pairs, so an option in the last position with no value
		// after it is ignored; the --api value is matched to a ProductionAPIs name without regard
		// to case.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--api") Scenes.ProductionAPI = (CritterEscape.ProductionAPIs)Enum.Parse(typeof(CritterEscape.ProductionAPIs), args[i + 1], true);
			if (args[i] == "--data") data = args[i + 1];
		}
		// This has to come before the first scene loads: the setter creates the folder and unloads
		// PlayerPrefs, so the prefs are read from the chosen folder.
		Engine.PersistentDataPath = data;
		// LoadScene builds through the registered SceneBuilder; without it the engine only logs
		// that there is no scene builder.
		Scenes.Register();
		Engine.LoadScene("MainMenu");
		Print();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// A malformed number, a missing argument or an unknown key name is reported after "? "
			// and the session goes on; any other exception ends the program.
			try
			{
				if (!Run(w)) break;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + line + " (" + e.Message + ")");
			}
			// Quit broadcasts OnApplicationQuit, and the last print shows what that logged.
			if (Engine.QuitRequested) { Engine.Quit(); Print(); return 0; }
			Print();
		}
		Engine.Quit();
		Print();
		return 0;
	}

	// runs one command; false ends the session
	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "frames": Engine.Frames(int.Parse(w[1])); break;
			case "tap":
				// A tap takes two frames at the same point: one held, one released.
				Press(F(w[1]), F(w[2]), true);
				Press(F(w[1]), F(w[2]), false);
				break;
			case "drag":
				float x1 = F(w[1]), y1 = F(w[2]), x2 = F(w[3]), y2 = F(w[4]);
				// The drag takes eleven held frames at steps s = 0 to 10, then a release frame,
				// twelve frames in all; from (0,0) to (100,50) the pointer moves 10 across and 5
				// down per step.
				for (int s = 0; s <= 10; s++) Press(x1 + (x2 - x1) * s / 10f, y1 + (y2 - y1) * s / 10f, true);
				Press(x2, y2, false);
				break;
			case "key":
				// The key is down for one frame only, because Frame clears keysDown at its end.
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.Frame();
				break;
			case "screen":
				foreach (DrawCall d in Engine.Drawn)
					Console.WriteLine(string.Format("  {0,-28} x={1,4:F0} y={2,4:F0} w={3,4:F0} h={4,4:F0} alpha={5:F2}{6}",
						d.Material, d.Screen.x, d.Screen.y, d.Screen.width, d.Screen.height, d.Color.a, Glyph(d)));
				break;
			case "send":
				GameObject target = GameObject.Find(w[1]);
				if (target == null) Console.WriteLine("? no object " + w[1]);
				else target.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
				Engine.Frame();
				break;
			case "enter":
				GameObject trigger = GameObject.Find(w[1]);
				if (trigger == null || CritterEscape.Player == null) Console.WriteLine("? no object " + w[1] + " or no player");
				else Engine.TriggerEnter(trigger, CritterEscape.Player.GetComponent<CharacterController>());
				Engine.Frame();
				break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "quit": return false;
			default: Console.WriteLine("? commands: frames N, tap X Y, drag X1 Y1 X2 Y2, key NAME, screen, send OBJECT METHOD [ARG], enter OBJECT, pause, resume, quit"); break;
		}
		return true;
	}

	// the character of a font glyph drawn from its atlas (1024 square): GUIAtlas's fonts are matched by atlas and rect
	static string Glyph(DrawCall d)
	{
		// SpriteCamera flipped the source rect to a bottom-left origin, and this undoes it in a
		// 1024 atlas: a glyph at pixel y 100 with height 20 gives Source.y = 1 - 120/1024, so y =
		// (1 - Source.y - 20/1024) * 1024 = 100.
		float x = d.Source.x * 1024f, y = (1f - d.Source.y - d.Source.height) * 1024f;
		foreach (FieldInfo f in typeof(GUIAtlas).GetFields(BindingFlags.Public | BindingFlags.Static))
			if (f.GetValue(null) is Dictionary<char, Rect> font && d.Material.Contains(f.Name.Substring(0, f.Name.IndexOf('_'))))
				foreach (KeyValuePair<char, Rect> g in font)
					if (Math.Abs(g.Value.x - x) < 0.5f && Math.Abs(g.Value.y - y) < 0.5f && Math.Abs(g.Value.width - d.Source.width * 1024f) < 0.5f)
						return " char=" + g.Key;
		return "";
	}

	/// <summary>
	/// The invariant culture reads "1.5" the same in every locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	// one frame with the pointer at the screen point (top-left origin, as the sprites' ScreenPosition)
	static void Press(float x, float y, bool held)
	{
		// Commands use a top-left origin and the engine a bottom-left one: with a screen height of
		// 640, y = 100 becomes 540.
		Engine.SetMouse(x, Screen.height - y, held);
		Engine.Frame();
	}

	static void Print()
	{
		foreach (string l in Engine.Output) Console.WriteLine(l);
		// Clearing the log means each line is printed only once.
		Engine.Output.Clear();
		string where = CritterEscape.Player == null ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture,
			" player={0:F1},{1:F1}", CritterEscape.Player.CachedTransform.position.x, CritterEscape.Player.CachedTransform.position.z);
		Console.WriteLine("menu=" + CritterEscape.CurrentMenu + " scene=" + Application.loadedLevelName + where);
	}
}
