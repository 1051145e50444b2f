/*
 * Shows a dimmed, full-screen help page for the current control scheme, with a back button. Setup
 * builds a sprite layer from the title and HUD atlases, chooses the picture, records the real
 * start time and lays everything out through Redraw. Awake starts a coroutine that checks input
 * after each frame ends. Escape, or a press and release both on the back button, returns to the
 * pause menu, and Close logs the real seconds spent on the page.
 */
using UnityEngine;
using System.Collections;

public class HelpScreen : MonoBehaviour
{
	#region Static GUI Elements
	/// <summary>
	/// Static so that the static Setup and Redraw and the instance DoClick share them. Only Setup
	/// assigns them, so Redraw and any click need Setup to have run first.
	/// </summary>
	public static Sprite Dimmer;
	public static Sprite Controls;
	public static Sprite ButtonBack;
	#endregion
	
	/// <summary>
	/// Set by LoadGameData on the first launch; while it is set, Play shows the intro movie.
	/// </summary>
	public static bool IsFirstPlay = false;
	
	public static float TimeStarted;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	/// <summary>
	/// Compared each frame to spot a press (false to true) and a release (true to false); DoUpdate
	/// stores this frame's state only after DoClick has read the last one.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Opened from the pause menu over the paused level, so it times itself on real time.
	/// </summary>
	public static int Setup()
	{
		Material hudMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		Dimmer = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Dimmer);
		// The 32x32 black cell, which Redraw stretches over the screen, drawn at 75% opacity.
		Dimmer.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		Dimmer.Alpha = 0.75f;
		
		// The page explains the scheme the player has chosen in the settings.
		Controls = new Sprite(hudMaterial); SpriteCollection.PushBack(layer, Controls);
		if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed)
		{
			Controls.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_HelpJoystick);
		}
		else
		{
			Controls.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_HelpPathDrawing);
		}
		
		ButtonBack = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
		
		TimeStarted = Time.realtimeSinceStartup;
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		Dimmer.ScreenPosition = new Rect(0,0,screenWidth,screenHeight);
		// On a 960x640 screen the 600x400 picture starts at x 480 - 300 = 180 and y 320 - 220 =
		// 100, so it sits 20 pixels above centre.
		Controls.ScreenPosition = new Rect(w*0.5f-Controls.TexturePosition.width*0.5f*aMod, h*0.5f-(Controls.TexturePosition.height*0.5f+20f)*aModY, Controls.TexturePosition.width*aMod, Controls.TexturePosition.height*aModY);
		// Keeps the button's centre 70 base pixels from the left and bottom edges; on 960x640 the
		// 100x100 button lies at 20,520.
		ButtonBack.ScreenPosition = new Rect((70f-ButtonBack.TexturePosition.width*0.5f)*aMod, h-(70f+ButtonBack.TexturePosition.height*0.5f)*aModY, ButtonBack.TexturePosition.width*aMod, ButtonBack.TexturePosition.height*aModY);
	}
	
	public static void Close()
	{
		// Reports the real seconds since Setup, which keep counting while the level is paused.
		CritterEscape.TrackEvent("Time Logged In Help", Time.realtimeSinceStartup-TimeStarted, true);
	}
	
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}
	
	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}
	
	private void DoUpdate()
	{
		// Escape leaves at once, without the back button's thump and sound.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("PauseMenu");
		}
		else
		if(Input.GetKeyDown(KeyCode.Menu))
		{
		}
		else
		{
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	public void DoClick()
	{
		float mouseX = Input.mousePosition.x;
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
		if(mouseDownLastFrame == true && mouseDownThisFrame == false)
		{
			mouseUp = new Vector2(mouseX, mouseY);
			
			// The press and the release must both land on the button, so a drag that starts or
			// ends off it does nothing.
			if(ButtonBack.ScreenPosition.Contains(mouseDown) && ButtonBack.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine("BackHit");
			}
		}
	}
	
	/// <summary>
	/// Waits on real time: WaitForSeconds would never end while the game is paused.
	/// </summary>
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		float t = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - t < 0.4f)
		{
			yield return null;
		}
		CritterEscape.DisplayMenu("PauseMenu");
	}
}
