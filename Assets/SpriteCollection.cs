using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sprite layers. Sprites of a layer are drawn in the order they were pushed, so a sprite
/// pushed later is drawn over the ones before it.
/// </summary>
public static class SpriteCollection
{
	internal static List<List<Sprite>> Layers = new List<List<Sprite>>();
	
	/// <summary>
	/// Returns the index of a new empty layer.
	/// </summary>
	public static int AddLayer()
	{
		Layers.Add(new List<Sprite>());
		return Layers.Count - 1;
	}
	
	public static void PushBack(int layer, Sprite s)
	{
		Layers[layer].Add(s);
	}
	
	public static void Remove(int layer, Sprite s)
	{
		Layers[layer].Remove(s);
	}
	
	/// <summary>
	/// Drops every layer, so the next AddLayer returns 0 again.
	/// </summary>
	public static void RemoveLayers()
	{
		Layers.Clear();
	}
}
