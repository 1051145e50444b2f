using UnityEngine;

/// <summary>
/// One textured quad of the 2D GUI. TexturePosition is a pixel rect of the material's texture and
/// ScreenPosition a rect in screen pixels, both with a top-left origin. SpriteCamera draws it with
/// Alpha, scaled by Scale about the centre of ScreenPosition.
/// </summary>
public class Sprite
{
	public Material Material;
	
	/// <summary>
	/// When set, it is drawn instead of Material, and TexturePosition is read against its texture.
	/// </summary>
	public Material RenderMaterial;
	
	public Rect TexturePosition;
	public Rect ScreenPosition;
	
	public float Alpha = 1.0f;
	public float Scale = 1.0f;
	
	public Sprite(Material material)
	{
		Material = material;
	}
}
