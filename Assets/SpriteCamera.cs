using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on a camera and draws the sprite layers listed in RenderList after the camera renders.
/// LayerNames maps a menu name to the layer its Setup returned.
/// </summary>
public class SpriteCamera : MonoBehaviour
{
	public static Dictionary<string, int> LayerNames = new Dictionary<string, int>();
	public static List<int> RenderList = new List<int>();
	
	void OnPostRender()
	{
		foreach (int layer in RenderList)
		{
			foreach (Sprite s in SpriteCollection.Layers[layer])
			{
				if (s.Alpha <= 0 || s.Scale <= 0)
				{
					continue;
				}
				
				Material mat = s.RenderMaterial != null ? s.RenderMaterial : s.Material;
				Texture tex = mat.mainTexture;
				
				// Scaled about the centre of the screen rect.
				Rect screen = s.ScreenPosition;
				float w = screen.width * s.Scale;
				float h = screen.height * s.Scale;
				Rect screenRect = new Rect(screen.x + (screen.width - w) * 0.5f, screen.y + (screen.height - h) * 0.5f, w, h);
				
				// DrawTexture takes the source rect normalised with a bottom-left origin.
				Rect tp = s.TexturePosition;
				Rect sourceRect = new Rect(tp.x / tex.width, 1.0f - (tp.y + tp.height) / tex.height, tp.width / tex.width, tp.height / tex.height);
				
				Graphics.DrawTexture(screenRect, tex, sourceRect, 0, 0, 0, 0, new Color(1, 1, 1, s.Alpha), mat);
			}
		}
	}
}
