/*
 * Freezes the level and shows a dimmed overlay with a panel of buttons: resume, restart, level
 * select, hats, store and help, plus two power-ups bought from the player's balance. Setup stops
 * game time, marks the screen modal, builds static sprites on a new layer and places them through
 * Redraw, which also refreshes the balance and the power-up dimming. With game time stopped, the
 * instance measures its delays and its logged time in real time. It polls input after each frame
 * and turns a press and release inside one button into an action. Navigation buttons act once,
 * after a thump and 0.4 real seconds, and then block further input; power-up taps take effect at
 * once and leave the menu open.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite BG;
	public static GUIPanel Panel;
	public static Sprite TitlePaused;
	public static Sprite ButtonResume;
	public static Sprite ButtonRestart;
	public static Sprite ButtonLevelSelect;
	public static Sprite ButtonHats;
	public static Sprite ButtonStore;
	public static Sprite ButtonHelp;
	public static Sprite ButtonMightyMuck;
	public static Sprite ButtonWelkHat;
	public static TextLabel CurrencyCounter;
	/// <summary>
	/// Real time rather than Time.time, which stands still while timeScale is 0; Close logs the
	/// difference.
	/// </summary>
	public static float TimeStarted;
	#endregion
	
	// Each power-up can be bought once a level; LevelScript clears these when the level unloads.
	public static bool MightyMuckPurchased = false;
	public static bool WelkHatPurchased = false;
	
	/// <summary>
	/// Set by the first button action or by Escape and never cleared in this class, so after one
	/// action this instance ignores further button taps and Escape.
	/// </summary>
	protected bool isTapped = false;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Pauses the game. Setup runs again each time the store, hats or help screen comes back here,
	/// so the pause start is stamped by the HUD, not here.
	/// </summary>
	public static int Setup()
	{
		// A scale of 0 stops physics and scaled time; DoAction restores
		// CritterEscape.GameTimeScale on resume.
		Time.timeScale = 0;
		CritterEscape.ModalScreenIsActive = true;
		
		Material titleMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		BG = new Sprite(titleMaterial); SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// Stretched over the screen in Redraw; at 0.6 alpha the level stays visible behind the
		// panel.
		BG.Alpha = 0.6f;
		
		Panel = new GUIPanel(layer, atlasMaterial, GUIAtlas.HUDAtlas_9SLICE_Standard);
		
		TitlePaused = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, TitlePaused);
		TitlePaused.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_Paused);
		
		ButtonResume = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonResume);
		ButtonResume.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_ResumeButton);
		
		ButtonRestart = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonRestart);
		ButtonRestart.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_RetryButton);
		
		ButtonLevelSelect = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonLevelSelect);
		ButtonLevelSelect.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LevelSelectButton);
		
		ButtonHats = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonHats);
		ButtonHats.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_HatsButton);
		
		ButtonStore = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonStore);
		ButtonStore.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_StoreButton);
		
		ButtonHelp = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonHelp);
		ButtonHelp.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_HelpButton);
		
		ButtonMightyMuck = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonMightyMuck);
		ButtonMightyMuck.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_MightyMuckButton);
		
		ButtonWelkHat = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonWelkHat);
		ButtonWelkHat.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_WelkHatButton);
		
		// Shows the balance in teal digits; UpdatePowerUps sets its text and position.
		CurrencyCounter = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_Teal);
		
		TimeStarted = Time.realtimeSinceStartup;
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float halfW = w*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0, 0, w, h);
		// 720x580 reference units, centred on the screen.
		Panel.SetSize(new Vector2(720*aMod, 580*aModY));
		Panel.SetPosition(new Vector2(halfW, h*0.5f));
		
		// Place scales only y, so each x offset is multiplied by aMod here before the call.
		Place(TitlePaused, halfW, 65f);
		// Rows of buttons: resume between restart and level select, then hats, store and help,
		// then the two power-ups. At 960x640 no two of them touch.
		Place(ButtonRestart, halfW-250f*aMod, 190f);
		Place(ButtonResume, halfW, 190f);
		Place(ButtonLevelSelect, halfW+250f*aMod, 190f);
		Place(ButtonHats, halfW-180f*aMod, 320f);
		Place(ButtonStore, halfW, 320f);
		Place(ButtonHelp, halfW+180f*aMod, 320f);
		Place(ButtonMightyMuck, halfW-120f*aMod, 460f);
		Place(ButtonWelkHat, halfW+120f*aMod, 460f);
		
		UpdatePowerUps();
	}
	
	/// <summary>
	/// Centres the sprite at x and at y scaled units from the top.
	/// </summary>
	private static void Place(Sprite s, float x, float y)
	{
		// x is taken as a screen coordinate, and y as reference units from the top. For a button
		// 100 units tall placed at y 190, the rect's top is (190-50)*aModY and its height
		// 100*aModY, so its centre is at 190*aModY.
		s.ScreenPosition = new Rect(x-s.TexturePosition.width*0.5f*GUIAtlas.AspectMod.x, (y-s.TexturePosition.height*0.5f)*GUIAtlas.AspectMod.y, s.TexturePosition.width*GUIAtlas.AspectMod.x, s.TexturePosition.height*GUIAtlas.AspectMod.y);
	}
	
	/// <summary>
	/// The balance, and the power-ups that cannot be bought now shown dimmed.
	/// </summary>
	public static void UpdatePowerUps()
	{
		// The text is P followed by the balance, e.g. P12 for a balance of 12.
		CurrencyCounter.SetText("P" + CritterEscape.PlayerPowerUps.ToString());
		// TotalWidth is read after SetText, so the new text is centred horizontally; its top is
		// TotalHeight+40 scaled units above the bottom edge.
		CurrencyCounter.SetPosition(new Rect(Screen.width*0.5f-CurrencyCounter.TotalWidth*0.5f*GUIAtlas.AspectMod.x, Screen.height-(CurrencyCounter.TotalHeight+40)*GUIAtlas.AspectMod.y, 0, 0));
		// A balance of 3 against a cost of 5 dims the button; 5 against 5 does not.
		ButtonMightyMuck.Alpha = (MightyMuckPurchased || CritterEscape.PlayerPowerUps < CritterEscape.MightyMuckPurchaseCost) ? 0.4f : 1f;
		ButtonWelkHat.Alpha = (WelkHatPurchased || CritterEscape.PlayerPowerUps < CritterEscape.WelkHatPurchaseCost) ? 0.4f : 1f;
	}
	
	public static void Close()
	{
		CritterEscape.TrackEvent("Time Logged In Pause Menu", Time.realtimeSinceStartup-TimeStarted, true);
	}
	
	public static void ResetPurchases()
	{
		MightyMuckPurchased = false;
		WelkHatPurchased = false;
	}
	
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}
	
	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			// The wait counts frames, not game time, so polling goes on while timeScale is 0.
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}
	
	private void DoUpdate()
	{
		// Escape resumes at once, with no animation.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Guarded like a tap, so Escape during a button's delay or after an action does
			// nothing.
			if(!isTapped)
			{
				isTapped = true;
				DoAction(ButtonResume);
			}
		}
		else if(Input.GetKeyDown(KeyCode.Menu))
		{
		}
		else
		{
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			// Updated after DoClick, so DoClick compares this frame with the previous one.
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	public void DoClick()
	{
		float mouseX = Input.mousePosition.x;
		// Flipped so it counts from the top, like the sprite rects.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
		if(mouseDownLastFrame == true && mouseDownThisFrame == false)
		{
			// mouseUp is still recorded, but once a button has been hit no tap starts anything.
			mouseUp = new Vector2(mouseX, mouseY);
			if(isTapped)
			{
				return;
			}
			
			// The navigation buttons; their rects don't overlap, so break only ends the scan after
			// the one hit.
			Sprite[] buttons = new Sprite[] { ButtonResume, ButtonRestart, ButtonLevelSelect, ButtonHats, ButtonStore, ButtonHelp };
			foreach(Sprite b in buttons)
			{
				if(b.ScreenPosition.Contains(mouseDown) && b.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine(ButtonHit(b));
					break;
				}
			}
			
			// Checked after the navigation scan, not instead of it; the else-if means one tap buys
			// at most one power-up.
			if(ButtonMightyMuck.ScreenPosition.Contains(mouseDown) && ButtonMightyMuck.ScreenPosition.Contains(mouseUp))
			{
				// Needs both conditions; a tap that fails them does nothing, not even a sound.
				if(!MightyMuckPurchased && CritterEscape.PlayerPowerUps >= CritterEscape.MightyMuckPurchaseCost)
				{
					MightyMuckPurchased = true;
					// The cost is recorded in PlayerPowerUpsSpent; UpdatePowerUps then reads
					// PlayerPowerUps again for the counter and the dimming.
					CritterEscape.PlayerPowerUpsSpent += CritterEscape.MightyMuckPurchaseCost;
					// The theme is set first: SetTheme is ignored once MightyMuck is active.
					CritterEscape.SetTheme(CritterEscape.sMightyMuckTheme);
					CritterEscape.Player.MightyMuckActive = true;
					PowerUpBought(ButtonMightyMuck);
				}
			}
			else if(ButtonWelkHat.ScreenPosition.Contains(mouseDown) && ButtonWelkHat.ScreenPosition.Contains(mouseUp))
			{
				if(!WelkHatPurchased && CritterEscape.PlayerPowerUps >= CritterEscape.WelkHatPurchaseCost)
				{
					WelkHatPurchased = true;
					CritterEscape.PlayerPowerUpsSpent += CritterEscape.WelkHatPurchaseCost;
					CritterEscape.Player.DisguiseMode = true;
					PowerUpBought(ButtonWelkHat);
				}
			}
		}
	}
	
	private void PowerUpBought(Sprite button)
	{
		SelrolinGUIInterpolation.InterpolateGUI(button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
		// isTapped stays clear, so the menu stays open and the other power-up can still be bought.
		UpdatePowerUps();
	}
	
	/// <summary>
	/// The game is paused, so the wait runs on real time.
	/// </summary>
	private IEnumerator ButtonHit(Sprite button)
	{
		// Set before the wait, so taps during the 0.4 seconds are ignored.
		isTapped = true;
		SelrolinGUIInterpolation.InterpolateGUI(button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		float t = Time.realtimeSinceStartup;
		// Polls each frame until 0.4 real seconds pass; yield null still resumes while timeScale
		// is 0.
		while(Time.realtimeSinceStartup - t < 0.4f)
		{
			yield return null;
		}
		
		DoAction(button);
	}
	
	/// <summary>
	/// Every way back into the level or out of it ends the modal pause; the other screens keep it.
	/// </summary>
	private void DoAction(Sprite button)
	{
		if(button == ButtonResume)
		{
			CritterEscape.ModalScreenIsActive = false;
			Time.timeScale = CritterEscape.GameTimeScale;
			// Adds the game time measured from TimePauseStarted to the level's paused total.
			CritterEscape.TimeLevelPaused += Time.time - CritterEscape.TimePauseStarted;
			// Chapter 0 is the prologue, which has its own HUD.
			CritterEscape.DisplayMenu(CritterEscape.CurrentChapter == 0 ? "PrologueHUD" : "HUD");
		}
		else if(button == ButtonRestart)
		{
			CritterEscape.ModalScreenIsActive = false;
			if(CritterEscape.CurrentChapter == 0)
			{
				CritterEscape.ReloadPrologueLevel();
			}
			else
			{
				CritterEscape.ReloadLevel();
			}
		}
		else if(button == ButtonLevelSelect)
		{
			CritterEscape.ModalScreenIsActive = false;
			if(CritterEscape.CurrentChapter == 0)
			{
				CritterEscape.ReturnToChapterSelect();
			}
			else
			{
				CritterEscape.ReturnToLevelSelect();
			}
		}
		else if(button == ButtonHats)
		{
			CritterEscape.DisplayMenu("CustomizationMenu");
		}
		else if(button == ButtonStore)
		{
			// Set before opening the store, so the store returns to this menu when it closes.
			StoreMenu.ReturnToPauseMenu = true;
			CritterEscape.DisplayMenu("StoreMenu");
		}
		else if(button == ButtonHelp)
		{
			CritterEscape.DisplayMenu("HelpScreen");
		}
	}
}
