using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A panel of nine sprites from a 9-slice set: the corners keep their atlas size (scaled by
/// GUIAtlas.AspectMod), the edges stretch along one side and the centre fills the rest.
/// </summary>
public class GUIPanel
{
	private static string[] Keys = new string[] { "TL", "TC", "TR", "CL", "CC", "CR", "BL", "BC", "BR" };
	
	private Dictionary<string, Sprite> Slices;
	private Vector2 Size;
	private Vector2 Position;
	
	public GUIPanel(int layer, Material atlas, Dictionary<string, Rect> nineSlice)
	{
		Slices = new Dictionary<string, Sprite>();
		foreach (string key in Keys)
		{
			Sprite s = new Sprite(atlas);
			SpriteCollection.PushBack(layer, s);
			s.TexturePosition = new Rect(nineSlice[key]);
			Slices.Add(key, s);
		}
	}
	
	/// <summary>
	/// The size in screen pixels.
	/// </summary>
	public void SetSize(Vector2 size)
	{
		Size = size;
		Layout();
	}
	
	/// <summary>
	/// The centre in screen pixels.
	/// </summary>
	public void SetPosition(Vector2 position)
	{
		Position = position;
		Layout();
	}
	
	public void SetAlpha(float alpha)
	{
		foreach (Sprite s in Slices.Values)
		{
			s.Alpha = alpha;
		}
	}
	
	public void AnimateAlpha(float targetAlpha, float duration, SelrolinGUIInterpolation.InterpolationTypes interpolationType)
	{
		foreach (Sprite s in Slices.Values)
		{
			SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.ALPHA, interpolationType,
												new Vector3(s.Alpha, 0, 0),
												new Vector3(targetAlpha, 0, 0),
												duration);
		}
	}
	
	private void Layout()
	{
		float left = Slices["TL"].TexturePosition.width * GUIAtlas.AspectMod.x;
		float right = Slices["TR"].TexturePosition.width * GUIAtlas.AspectMod.x;
		float top = Slices["TL"].TexturePosition.height * GUIAtlas.AspectMod.y;
		float bottom = Slices["BL"].TexturePosition.height * GUIAtlas.AspectMod.y;
		
		float[] x = new float[] { Position.x - Size.x * 0.5f, Position.x - Size.x * 0.5f + left, Position.x + Size.x * 0.5f - right };
		float[] y = new float[] { Position.y - Size.y * 0.5f, Position.y - Size.y * 0.5f + top, Position.y + Size.y * 0.5f - bottom };
		float[] w = new float[] { left, Size.x - left - right, right };
		float[] h = new float[] { top, Size.y - top - bottom, bottom };
		
		for (int i = 0; i < Keys.Length; i++)
		{
			Slices[Keys[i]].ScreenPosition = new Rect(x[i % 3], y[i / 3], w[i % 3], h[i / 3]);
		}
	}
}
