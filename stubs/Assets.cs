// Stand-in for UnityEngine's assets and their loading (Material, Shader, Texture, Texture2D, TextAsset, Resources)
// and for Graphics.DrawTexture: text assets come from the shipped Resources/ folders; art is a blank placeholder
// named after its path; what is drawn is recorded for the host, no pixels are made.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture { get; set; }

		public Material(Shader shader) { name = shader != null ? shader.name : ""; }

		/// <summary>A property is known once it was set.</summary>
		public bool HasProperty(string propertyName) { return floats.ContainsKey(propertyName) || offsets.ContainsKey(propertyName); }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return (Shader)Resources.Asset("shader:" + name, () => new Shader { name = name }); }
	}

	public class Texture : Object
	{
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
	}

	public sealed class TextAsset : Object
	{
		internal string content;
		public string text { get { return content; } }
	}

	public static class Resources
	{
		static readonly string[] textEndings = { ".txt", ".json", ".xml", ".bytes", ".csv", "" };

		internal static Object Asset(string key, Func<Object> make)
		{
			Object o;
			if (!Engine.assets.TryGetValue(key, out o)) Engine.assets[key] = o = make();
			return o;
		}

		static string TextFile(string path)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ending in textEndings)
			{
				string f = Path.Combine(root, path + ending);
				if (File.Exists(f)) return f;
			}
			return null;
		}

		/// <summary>A text file of the shipped Resources folders, else a placeholder: a Material for a material path, else a prefab.</summary>
		public static Object Load(string path)
		{
			if (TextFile(path) != null) return Load(path, typeof(TextAsset));
			bool material = path.Contains("Material") || path.EndsWith("Mat");
			return Load(path, material ? typeof(Material) : typeof(GameObject));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(TextAsset))
			{
				string file = TextFile(path);
				if (file == null) return null;
				return Asset("text:" + path, () => new TextAsset { name = name, content = File.ReadAllText(file) });
			}
			return Asset(systemTypeInstance.Name + ":" + path, () =>
			{
				if (systemTypeInstance == typeof(Material))
					return new Material(Shader.Find("Placeholder")) { name = name, mainTexture = new Texture2D(1024, 1024) { name = name } };
				if (systemTypeInstance == typeof(Texture2D)) return new Texture2D(1024, 1024) { name = name };
				if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = name };
				// a prefab of art: it has a renderer, as the model it stands for
				if (systemTypeInstance == typeof(GameObject)) { GameObject g = Engine.CreateAsset(name); g.AddComponent<Renderer>(); return g; }
				return null;
			});
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat)
		{
			Engine.Draw(new DrawCall
			{
				Screen = screenRect, Source = sourceRect, Color = color,
				Texture = texture != null ? texture.name : "", Material = mat != null ? mat.name : (texture != null ? texture.name : "")
			});
		}
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
		{
			DrawTexture(screenRect, texture, sourceRect, leftBorder, rightBorder, topBorder, bottomBorder, color, null);
		}
	}
}
