// Stand-in for the PreviewLabs.PlayerPrefs asset (written here from its callers, not the asset's code): integer keys
// kept in memory, loaded from Application.persistentDataPath/PlayerPrefs.txt on first use and written there on Flush().
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.LastIndexOf('=');
							int v;
							if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
						}
				}
				return values;
			}
		}

		/// <summary>Forgets the keys in memory; the next use reads the file again.</summary>
		internal static void Unload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Flush()
		{
			var lines = new List<string>();
			foreach (var p in Values) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}
}
