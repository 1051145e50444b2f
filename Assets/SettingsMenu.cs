/*
 * Shows the settings screen: toggles for music, sound and control scheme, whose images show the
 * current values, plus a back button. Setup builds one layer, records the opening time that Close
 * reports as time spent here, and lays everything out. Once awake, an instance polls input once a
 * frame from a coroutine. Each release inside the button that was pressed flips that setting at
 * once; afterwards the images are refreshed and the layout redone. Back and Escape both save the
 * game data and show the start menu.
 */
using UnityEngine;
using System.Collections;

public class SettingsMenu : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite BG;
	public static Sprite Heading;
	public static Sprite ButtonMusic;
	public static Sprite ButtonSound;
	public static Sprite ButtonControls;
	public static Sprite ButtonBack;
	#endregion
	
	/// <summary>
	/// Static because Setup sets it and Close reads it, and both are static.
	/// </summary>
	public static float TimeStarted;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	public static int Setup()
	{
		Material backMaterial = Resources.Load("GUI/Materials/Backgrounds/mAboutContentBG") as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		BG = new Sprite(backMaterial); SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(0,0,1024,1024);
		
		Heading = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Heading);
		Heading.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_SettingsHeading);
		
		ButtonMusic = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonMusic);
		ButtonSound = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonSound);
		ButtonControls = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonControls);
		// Runs before Redraw, which sizes the buttons from the texture rects UpdateButtons sets.
		UpdateButtons();
		
		ButtonBack = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
		
		TimeStarted = Time.time;
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	/// <summary>
	/// Each button shows the current state of its setting.
	/// </summary>
	public static void UpdateButtons()
	{
		// Music shows On when enabled, sound shows Off when muted, and controls shows joystick for
		// JoystickFixed and path drawing for any other scheme.
		ButtonMusic.TexturePosition = new Rect(CritterEscape.Setting_MusicEnabled ? GUIAtlas.TitleAtlas_TEXT_MusicOn : GUIAtlas.TitleAtlas_TEXT_MusicOff);
		ButtonSound.TexturePosition = new Rect(CritterEscape.IsMuted ? GUIAtlas.TitleAtlas_TEXT_SoundOff : GUIAtlas.TitleAtlas_TEXT_SoundOn);
		ButtonControls.TexturePosition = new Rect(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed ? GUIAtlas.TitleAtlas_TEXT_JoystickControls : GUIAtlas.TitleAtlas_TEXT_PathDrawingControls);
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float halfW = w*0.5f;
		float halfH = h*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0,0,screenWidth,screenHeight);
		Heading.ScreenPosition = new Rect(halfW-Heading.TexturePosition.width*0.5f*aMod, 25f*aModY, Heading.TexturePosition.width*aMod, Heading.TexturePosition.height*aModY);
		
		// The three settings are stacked 110 scaled units apart around the centre of the screen.
		Sprite[] buttons = { ButtonMusic, ButtonSound, ButtonControls };
		for(int i=0; i<buttons.Length; i++)
		{
			Sprite s = buttons[i];
			// The centre's y is halfH + (i-1)*110*aModY, so Music is centred at halfH - 110*aModY
			// and Controls at halfH + 110*aModY.
			s.ScreenPosition = new Rect(halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f-(i-1)*110f)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
		}
		
		// The back button is centred 70 scaled units from both the left and the bottom edges.
		ButtonBack.ScreenPosition = new Rect((70f-ButtonBack.TexturePosition.width*0.5f)*aMod, h-(70f+ButtonBack.TexturePosition.height*0.5f)*aModY, ButtonBack.TexturePosition.width*aMod, ButtonBack.TexturePosition.height*aModY);
	}
	
	public static void Close()
	{
		// Reports the scaled seconds since Setup.
		CritterEscape.TrackEvent("Time Logged In Settings", Time.time-TimeStarted, true);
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
		// Escape leaves at once, saving the settings as the back button does.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Unlike the back button, Escape plays no thump or delay first.
			CritterEscape.SaveGameData();
			CritterEscape.DisplayMenu("StartMenu");
		}
		else
		if(Input.GetKeyDown(KeyCode.Menu))
		{
		}
		else
		{
			// Sampled only on frames without Escape or Menu.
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
			// Top-left screen point of the press, tested with the release point below.
			mouseDown = new Vector2(mouseX, mouseY);
		}
		if(mouseDownLastFrame == true && mouseDownThisFrame == false)
		{
			mouseUp = new Vector2(mouseX, mouseY);
			
			// Toggles act in the release frame with no delay; only Back waits.
			if(ButtonMusic.ScreenPosition.Contains(mouseDown) && ButtonMusic.ScreenPosition.Contains(mouseUp))
			{
				Toggled(ButtonMusic);
				// The menu music and the level themes take their volume from this flag when they
				// start.
				CritterEscape.Setting_MusicEnabled = !CritterEscape.Setting_MusicEnabled;
			}
			else if(ButtonSound.ScreenPosition.Contains(mouseDown) && ButtonSound.ScreenPosition.Contains(mouseUp))
			{
				Toggled(ButtonSound);
				// Muting works through the listener volume, as LoadGameData applies it.
				CritterEscape.IsMuted = !CritterEscape.IsMuted;
				if(CritterEscape.IsMuted)
				{
					// Unmuting restores GlobalVolume, not whatever volume the listener had before.
					AudioListener.volume = 0;
				}
				else
				{
					AudioListener.volume = CritterEscape.GlobalVolume;
				}
			}
			else if(ButtonControls.ScreenPosition.Contains(mouseDown) && ButtonControls.ScreenPosition.Contains(mouseUp))
			{
				Toggled(ButtonControls);
				// Only these two schemes survive a save, so the choice is between them.
				if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.JoystickFixed)
				{
					CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
				}
				else
				{
					CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
				}
			}
			else if(ButtonBack.ScreenPosition.Contains(mouseDown) && ButtonBack.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine("BackHit");
			}
			// Runs on every release, including one that hit no button, so the images always show
			// the current settings.
			UpdateButtons();
			// A toggled image can have a different size, so the rects are rebuilt from the new
			// texture rects.
			Redraw(Screen.width, Screen.height);
		}
	}
	
	/// <summary>
	/// The click plays before the setting changes, so it is heard when the game is being muted.
	/// </summary>
	private void Toggled(Sprite button)
	{
		SelrolinGUIInterpolation.InterpolateGUI(button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
	}
	
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		// Scaled-time wait so the thump and click play before the menu changes.
		yield return new WaitForSeconds(0.4f);
		
		// Saving comes before the menu change, so the new settings are written before leaving.
		CritterEscape.SaveGameData();
		CritterEscape.DisplayMenu("StartMenu");
	}
}
