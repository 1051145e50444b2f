/*
 * Draws a line of text as one sprite per character, cut from a font atlas through a
 * character-to-rect map and added to a sprite layer. SetText rebuilds the sprites and SetPosition
 * re-lays them from the left edge. Both leave TotalWidth and TotalHeight in unscaled atlas units,
 * which callers multiply by GUIAtlas.AspectMod when centering. The current alpha and scale are
 * kept, so characters made by a later SetText match them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextLabel
{
	public int Layer;
	
	public Rect ScreenPosition;
	
	public Material FontMaterial;
	
	public List<Sprite> Characters;
	
	public Dictionary<char, Rect> FontMap;
	
	/// <summary>
	/// TotalWidth includes the kerning after the last character; TotalHeight only grows, since it
	/// is reset only in the first constructor.
	/// </summary>
	public float TotalWidth = 0, TotalHeight = 0;
	
	/// <summary>
	/// Added after every character, including the last; negative values pull characters together.
	/// </summary>
	public float Kerning = 1.0f;
	
	private float cAlpha = 1.0f;
	private float cScale = 1.0f;
	
	public TextLabel(int layer, Material mat, Dictionary<char, Rect> map)
	{
		Layer = layer;
		ScreenPosition = new Rect();
		Characters = new List<Sprite>();
		FontMaterial = mat;
		FontMap = map;
		
		TotalWidth = 0;
		TotalHeight = 0;
	}
	
	public TextLabel(Rect initialPosition, string text, int layer, Material mat, Dictionary<char, Rect> map)
	{
		Layer = layer;
		ScreenPosition = new Rect( initialPosition );
		Characters = new List<Sprite>();
		FontMaterial = mat;
		FontMap = map;
		
		SetText( text );
	}
	
	public void SetText( string text )
	{
		SetText(text, false);
	}
	
	public void SetText( string text, bool animate)
	{
		// Removes the old sprites from the layer first, so rebuilding never leaves stale
		// characters drawn.
		Clear();
		float offset = 0;
		Sprite newChar;
		for(int i = 0; i < text.Length; i++) {
			if(FontMap.ContainsKey( text[i] )) {
				newChar = new Sprite(FontMaterial);
				SpriteCollection.PushBack(Layer, newChar);
				newChar.TexturePosition = new Rect( FontMap[text[i]] );
				newChar.ScreenPosition = new Rect( ScreenPosition.x + (offset) * GUIAtlas.AspectMod.x, 
													ScreenPosition.y, 
													newChar.TexturePosition.width * GUIAtlas.AspectMod.x, 
													newChar.TexturePosition.height * GUIAtlas.AspectMod.y);
				// Advances in atlas units: two characters 20 wide with Kerning -2 sit at offsets 0
				// and 18, and TotalWidth ends at 36.
				offset += Kerning + newChar.TexturePosition.width;
				Characters.Add( newChar );
				newChar.Alpha = cAlpha;
				newChar.Scale = cScale;
				
				if(newChar.TexturePosition.height > TotalHeight) {
					TotalHeight = newChar.TexturePosition.height;
				}
				
				if(animate) {
				// Each character scales in from 0, and later ones take longer: (i+2)*0.1 gives 0.2
				// s, then 0.3 s. i also counts skipped characters.
				SelrolinGUIInterpolation.InterpolateGUI(newChar, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, 
													new Vector3(0, 0, 0), 
													new Vector3(1, 0, 0), 
													(i+2)*0.1f);
				}
			} else {
				// Characters missing from FontMap are skipped and take no space.
				Debug.Log("Key: _" + text[i] + "_ does not exist.");
			}
		}
		
		TotalWidth = offset;
	}
	
	public void SetPosition( Rect screenPosition )
	{
		float x = GUIAtlas.AspectMod.x;
		float y = GUIAtlas.AspectMod.y;
		ScreenPosition = new Rect(screenPosition);
		
		float offset = 0;
		foreach(Sprite s in Characters) {
			s.ScreenPosition = new Rect(ScreenPosition.x + (offset)*x, ScreenPosition.y, s.TexturePosition.width*x, s.TexturePosition.height*y);
			offset += Kerning + s.TexturePosition.width;
			
			if(s.TexturePosition.height > TotalHeight) {
				TotalHeight = s.TexturePosition.height;
			}
		}
		TotalWidth = offset;
	}
	
	public void SetAlpha( float val )
	{
		cAlpha = val;
		foreach(Sprite s in Characters) {
			s.Alpha = val;
		}
	}
	
	/// <summary>
	/// Scale does not change layout, so the re-layout keeps positions as they were.
	/// </summary>
	public void SetScale( float val )
	{
		cScale = val;
		foreach(Sprite s in Characters) {
			s.Scale = val;
		}
		
		SetPosition( ScreenPosition );
	}
	
	public void AnimateAlpha( float TargetAlpha, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType )
	{
		foreach(Sprite s in Characters) {
				SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.ALPHA, InterpolationType, 
													new Vector3(cAlpha, 0, 0), 
													new Vector3(TargetAlpha, 0, 0), 
													Duration);
		}
		// Stored as the target at once, so a SetText during the tween creates characters at the
		// final alpha.
		cAlpha = TargetAlpha;
	}

	
	
	public void AnimatePosition( Vector3 MoveVector, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType )
	{
		// The move is relative; ScreenPosition jumps to the end point while each sprite tweens
		// from no offset to MoveVector.
		ScreenPosition = new Rect(ScreenPosition.x + MoveVector.x, ScreenPosition.y + MoveVector.y, 0, 0);
		foreach(Sprite s in Characters) {
			SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.POSITION, InterpolationType, 
													new Vector3(0, 0, 0), 
													MoveVector, 
													Duration);
		}
	}
	
	public void AnimateScale( float TargetScale, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType )
	{
		foreach(Sprite s in Characters) {
			SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.SCALE, InterpolationType, 
													new Vector3(cScale, 0, 0), 
													new Vector3(TargetScale, 0, 0), 
													Duration);
		}
		cScale = TargetScale;
	}
	
	public void Clear()
	{
		for(int i = 0; i < Characters.Count; i++) {
			SpriteCollection.Remove(Layer, Characters[i]);
			// Entries are nulled before the list is cleared; SpriteCollection.Remove takes the
			// sprite off the layer.
			Characters[i] = null;
		}
		
		Characters.Clear();
	}
}
