/*
 * Builds and runs the title screen. Setup creates one sprite per title element on a new sprite
 * layer, using a language-specific atlas, and Redraw sizes and places those sprites from the
 * screen size and GUIAtlas.AspectMod. After Awake, a coroutine runs DoUpdate once per frame: it
 * quits on Escape, tracks mouse press and release edges, and sends a completed tap to the matching
 * button's action. The static sprite fields are shared by Setup, Redraw, DoClick and the animation
 * coroutines, so Setup must run before any of the others touch them. Tapping the gear opens or
 * closes a small fan of buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class StartMenu : MonoBehaviour
{
    public static Sprite StartMenuBG = null;

    public static Sprite ButtonPlay;
    public static Sprite ButtonInfo;
    public static Sprite ButtonMedia;
    public static Sprite ButtonOptions;
    public static Sprite ButtonMoreMuck;
    public static Sprite ButtonCrystal;
    public static Sprite ButtonGear;

    public static Sprite CritterText;
    public static Sprite EscapeText;

    public static Sprite ButtonStore;

    public static List<Sprite> Particles;

    public static Sprite IntroBG;
    /// <summary>
    /// When true, Setup adds a full-screen sprite. DoUpdate then fades it out and sets this flag
    /// back to false once its alpha reaches zero.
    /// </summary>
    public static bool UseIntroBG = false;

	public static GameObject Intro;
	
	/// <summary>
	/// Holds Time.time from the last Setup call.
	/// </summary>
	public static float TimeStarted;

    /// <summary>
    /// State for the gear button. Setup resets all of these on every call.
    /// </summary>
    public static float ButtonGearX = 0.0f;
    public static float ButtonGearXLimit;
    /// <summary>
    /// Reciprocal of ButtonGearXLimit, so a position can be normalised by multiplying instead of
    /// dividing, for example 60 * (1 / 120) = 0.5.
    /// </summary>
    public static float ButtonGearXLimitInv;
    public static bool ButtonGearAnimate = false;
    public static bool ButtonGearAnimateOut = false;

	/// <summary>
	/// Press and release points in screen pixels with a top-left origin, the same space as the
	/// sprites' ScreenPosition rects.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;

	/// <summary>
	/// Left-button state from the previous and the current update. Comparing the two gives the
	/// press and release edges used by DoClick.
	/// </summary>
	protected bool mouseDownLastFrame;
	protected bool mouseDownThisFrame;

    /// <summary>
    /// Reset to false by Setup.
    /// </summary>
    public static bool IxdalorOptionsOpened;

    /// <summary>
    /// Set in Awake so static code can reach the live component.
    /// </summary>
    public static StartMenu StartMenuInstance;

    protected bool isAnimatingIxdalor;

    /// <summary>
    /// Creates every title sprite on a fresh layer, sets their atlas rects, lays them out for the
    /// current screen and returns the layer index. Each sprite needs its TexturePosition before
    /// Redraw runs, because Redraw sizes every element from that rect.
    /// </summary>
    public static int Setup()
    {
        // The instantiated intro object is kept so that Close can destroy it later.
        Intro = (GameObject)Instantiate(Resources.Load("Intros/MainIntro"));

        // The language name appears in both the folder and the file name. Because of the "as"
        // cast, anything that is not a Material becomes null.
        Material atlasMaterial = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
        int layer = SpriteCollection.AddLayer();

        IxdalorOptionsOpened = false;

        CritterText = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, CritterText);
        CritterText.TexturePosition = GUIAtlas.TitleAtlas_TEXT_CritterTitle;

        EscapeText = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, EscapeText);
        EscapeText.TexturePosition = GUIAtlas.TitleAtlas_TEXT_EscapeTitle;

        ButtonPlay = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonPlay);
        ButtonPlay.TexturePosition = GUIAtlas.TitleAtlas_TEXT_PlayButton;

        ButtonCrystal = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonCrystal);
        ButtonCrystal.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_CrystalButton;

        ButtonInfo = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonInfo);
        ButtonInfo.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_InfoButton;

        ButtonMedia = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonMedia);
        ButtonMedia.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_MediaButton;

        ButtonOptions = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonOptions);
        ButtonOptions.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_SettingsButton;

        ButtonStore = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonStore);

        if (CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR)
        {
            // An empty atlas rect gives the store sprite zero width and height in this mode, and
            // Redraw does not position it.
            ButtonStore.TexturePosition = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
            // Redraw lays out the More Muck button in its place; the atlas has no graphic for it.
            ButtonMoreMuck = new Sprite(atlasMaterial);
            SpriteCollection.PushBack(layer, ButtonMoreMuck);
        }
        else
        {
            ButtonStore.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_RightCornerSplat;
        }

        // Reassigns the field to a second sprite showing the crystal icon. The earlier crystal
        // sprite stays in the layer but can no longer be reached through ButtonCrystal.
        ButtonCrystal = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonCrystal);
        ButtonCrystal.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_CrystalIcon;

        ButtonGear = new Sprite(atlasMaterial);
        SpriteCollection.PushBack(layer, ButtonGear);
        ButtonGear.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_GearButton;

        ButtonGearX = 0.0f;
        // The limit is 120 scaled pixels, the same distance the gear animation moves the Info and
        // Media buttons.
        ButtonGearXLimit = 120.0f;
        ButtonGearXLimitInv = 1.0f / ButtonGearXLimit;
        ButtonGearAnimate = false;
        ButtonGearAnimateOut = false;

        if (UseIntroBG == true)
        {
            IntroBG = new Sprite(atlasMaterial);
            SpriteCollection.PushBack(layer, IntroBG);
            IntroBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_WhiteSpace;
        }

        if (UseIntroBG == true)
        {
            IntroBG.Alpha = 1.0f;
        }
        else
        {
            IntroBG.Alpha = 0.0f;
        }

        TimeStarted = Time.time;

        // Lays out the sprites once using the current resolution.
        Redraw(Screen.width, Screen.height);

        return layer;
    }

    /// <summary>
    /// Only writes ScreenPosition. Rects use pixels with a top-left origin, and every size is the
    /// atlas rect size multiplied by AspectMod, so a 200-wide atlas graphic with xMod 1.5 covers
    /// 300 pixels.
    /// </summary>
    public static void Redraw(int screenWidth, int screenHeight)
    {
        float width = screenWidth;
        float height = screenHeight;

        float centerX = width * 0.5f;
        float centerY = height * 0.5f;

        float xMod = GUIAtlas.AspectMod.x;
        float yMod = GUIAtlas.AspectMod.y;

        IntroBG.ScreenPosition = new Rect(0, 0, width, height);

        // Awesome hack for korean co-ordinates
        if (CritterEscape.CurrentLanguage == CritterEscape.SupportedLanguages.KOREAN)
        {
            // Shifts the title pair to the left of centre. With centerX 640, xMod 1 and a 300-wide
            // word, "Critter" spans 260 to 560 and "Escape" starts at 600, leaving a 40-pixel gap
            // that sits left of centre.
            CritterText.ScreenPosition = new Rect(centerX - (CritterText.TexturePosition.width + 80) * xMod, 25 * yMod,
                CritterText.TexturePosition.width * xMod, CritterText.TexturePosition.height * yMod);            

            EscapeText.ScreenPosition = new Rect(centerX - 40 * xMod, 25 * yMod,
                EscapeText.TexturePosition.width * xMod, EscapeText.TexturePosition.height * yMod);            
        }
        else
        {
            // Places the two words 20 scaled pixels either side of centre. With centerX 640, xMod
            // 1 and width 300, "Critter" spans 320 to 620 and "Escape" starts at 660.
            CritterText.ScreenPosition = new Rect(centerX - (CritterText.TexturePosition.width + 20) * xMod, 25 * yMod,
                CritterText.TexturePosition.width * xMod, CritterText.TexturePosition.height * yMod);

            EscapeText.ScreenPosition = new Rect(centerX + 20 * xMod, 25 * yMod,
                EscapeText.TexturePosition.width * xMod, EscapeText.TexturePosition.height * yMod);
        }

        // Centred horizontally, with its middle raised 90 scaled pixels above the screen centre.
        ButtonPlay.ScreenPosition = new Rect(centerX - ButtonPlay.TexturePosition.width * xMod * 0.5f,
            centerY - (ButtonPlay.TexturePosition.height * 0.5f + 90) * yMod,
            ButtonPlay.TexturePosition.width * xMod, ButtonPlay.TexturePosition.height * yMod);    

        // The gear's bottom edge sits 200 scaled pixels above the bottom of the screen.
        ButtonGear.ScreenPosition = new Rect(centerX - ButtonGear.TexturePosition.width * 0.5f * xMod,
            height - (ButtonGear.TexturePosition.height + 200) * yMod,
            ButtonGear.TexturePosition.width * xMod, ButtonGear.TexturePosition.height * yMod);

        // Info, Media and Options all get the same centred rect, with its bottom edge 210 scaled
        // pixels up. They start out stacked, and the gear animation spreads them apart.
        ButtonInfo.ScreenPosition = new Rect(centerX - ButtonInfo.TexturePosition.width * 0.5f * xMod,
            height - (ButtonInfo.TexturePosition.height + 210) * yMod,
            ButtonInfo.TexturePosition.width * xMod, ButtonInfo.TexturePosition.height * yMod);

        
        ButtonMedia.ScreenPosition = new Rect(centerX - ButtonMedia.TexturePosition.width * 0.5f * xMod,
            height - (ButtonMedia.TexturePosition.height + 210) * yMod,
            ButtonMedia.TexturePosition.width * xMod, ButtonMedia.TexturePosition.height * yMod);

        
        ButtonOptions.ScreenPosition = new Rect(centerX - ButtonOptions.TexturePosition.width * 0.5f * xMod,
            height - (ButtonOptions.TexturePosition.height + 210) * yMod,
            ButtonOptions.TexturePosition.width * xMod, ButtonOptions.TexturePosition.height * yMod);

        if (CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR)
        {
            // The More Muck button sits in the bottom-left corner and the store splat sits in the
            // bottom-right; only one of the two is positioned, depending on the API.
            ButtonMoreMuck.ScreenPosition = new Rect(0.0f, height - ButtonMoreMuck.TexturePosition.height * yMod,
                ButtonMoreMuck.TexturePosition.width * xMod, ButtonMoreMuck.TexturePosition.height * yMod);
        }
        else
        {
            ButtonStore.ScreenPosition = new Rect(width - ButtonStore.TexturePosition.width * xMod,
                height - ButtonStore.TexturePosition.height * yMod,
                ButtonStore.TexturePosition.width * xMod, ButtonStore.TexturePosition.height * yMod);
        }
    }

    public static void TTSInitSuccess()
    {

    }

    public static void TTSInitFailure()
    {

    }

    public static void Close()
    {
        // Safe to call more than once, because a null intro is skipped.
        if (Intro != null)
            Destroy(Intro);
    }

    void Awake()
    {
        StartMenuInstance = this;

        // The update loop is a coroutine, so it stops whenever Unity stops this component's
        // coroutines, such as when the GameObject is deactivated.
        StartCoroutine(CoroutineUpdate());
    }

    IEnumerator CoroutineUpdate()
    {
        while (true)
        {
            // Waiting for the end of the frame means input is read after the frame's normal Update
            // calls have run.
            yield return new WaitForEndOfFrame();

            DoUpdate();
        }
    }

    void DoUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Returning right away also skips click tracking and the fade for this frame.
            Application.Quit();

            return;
        }

        // An early return here leaves mouseDownLastFrame unchanged, so the next frame compares
        // against an older button state.
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            return;
        }

        mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);

        DoClick();

        // Must run after DoClick, or DoClick would never see a change between the last frame and
        // this one.
        mouseDownLastFrame = mouseDownThisFrame;

        // Fade out the IntroBG
        if (UseIntroBG == true && IntroBG.Alpha > 0.0f)
        {
            // Fades at 4 alpha per second, so a fully opaque background disappears in about 0.25
            // seconds. The next line clamps any overshoot below zero.
            IntroBG.Alpha -= Time.deltaTime * 4.0f;

            if (IntroBG.Alpha < 0.0f)
            {
                IntroBG.Alpha = 0.0f;
            }

            // Clearing the flag ends the fade, so this block stops running after the background is
            // fully clear.
            if (IntroBG.Alpha == 0.0f)
            {
                UseIntroBG = false;
            }
        }
    }

	
	public void DoClick()
	{
		// While the store camera is on, the store owns input, and no press or release is recorded
		// here.
		if (StoreUI.cam.enabled == true)
			return;
		
		float mouseX = Input.mousePosition.x;
		// Unity reports mouse Y from the bottom of the screen. Flipping it puts the point in the
		// same top-left space as the sprite rects.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		// A rising edge stores where the press began. Only the release edge below can trigger an
		// action.
		if (!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
		
		if (mouseDownLastFrame && !mouseDownThisFrame)
		{
			mouseUp = new Vector2(mouseX, mouseY);
			
            
			// A button fires only when both the press and the release fall inside its rect, so
			// dragging off a button cancels the tap. The else-if order decides which button wins
			// when rects overlap: the gear is checked first, and a crystal hit matches but does
			// nothing, so Play and Store are not tested for it.
			if (ButtonGear.ScreenPosition.Contains(mouseDown) && ButtonGear.ScreenPosition.Contains(mouseUp))
            {
                StartCoroutine("AnimateButtonGear");
            }
			else if (ButtonInfo.ScreenPosition.Contains(mouseDown) && ButtonInfo.ScreenPosition.Contains(mouseUp))
            {
				CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
				CritterEscape.DisplayMenu("AboutPage");
            }
			else if (ButtonOptions.ScreenPosition.Contains(mouseDown) && ButtonOptions.ScreenPosition.Contains(mouseUp))
            {
				CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);				
				CritterEscape.DisplayMenu("SettingsMenu");

            }
			else if (ButtonMedia.ScreenPosition.Contains(mouseDown) && ButtonMedia.ScreenPosition.Contains(mouseUp))
            {
				CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
				CritterEscape.DisplayMenu("MediaMenu");
            }
			else if (ButtonCrystal.ScreenPosition.Contains(mouseDown) && ButtonCrystal.ScreenPosition.Contains(mouseUp))
            {
            }
            else if (ButtonPlay.ScreenPosition.Contains(mouseDown) && ButtonPlay.ScreenPosition.Contains(mouseUp))
            {
                // Started by name, so the coroutine can also be stopped by that name.
                StartCoroutine("PlayHit");
            }
			else if (ButtonStore.ScreenPosition.Contains(mouseDown) && ButtonStore.ScreenPosition.Contains(mouseUp))
            {
                // SendMessage calls ToStore on every component attached to the StoreCam object.
                GameObject.Find("StoreCam").SendMessage("ToStore");
            }
		}
	}

    public void OnIxdalorCommunityDismiss()
    {
        Debug.Log("Ixdalor Community UI Dismissed");
    }

    #region Button Animations

    /// <summary>
    /// Guard that ignores gear taps until the current half-second toggle has finished.
    /// </summary>
    protected bool isAnimatingGear = false;
    /// <summary>
    /// Toggles the gear menu. Each call starts interpolations for the gear and its buttons, flips
    /// ButtonGearAnimateOut so the next tap runs the other direction, then holds the guard for 0.5
    /// seconds.
    /// </summary>
    private IEnumerator AnimateButtonGear()
    {
        // While a toggle is running, a new call skips straight to the final yield and ends without
        // doing anything.
        if (!isAnimatingGear)
        {
            isAnimatingGear = true;
            float xMod = GUIAtlas.AspectMod.x;
            float yMod = GUIAtlas.AspectMod.y;

            if (ButtonGearAnimateOut == true)
            {
                // Close Menu

                SelrolinGUIInterpolation.InterpolateGUI(ButtonGear, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1.0f);

                // Closing shrinks each button from full size to 0.3 over 0.5 seconds, the reverse
                // of the opening scale.
                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(0.3f, 0.0f, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(0.3f, 0.0f, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(0.3f, 0.0f, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(0.3f, 0.0f, 0.0f), 0.5f);

                // Closing moves Info by (+120, -5) and Media by (-120, -5) in scaled units, the
                // negated opening offsets, so one open and one close add up to zero.
                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.POSITION,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(120.0f * xMod, -5.0f * yMod, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
                    new Vector3(0.0f, 0.0f, 0.0f), new Vector3(-120.0f * xMod, -5.0f * yMod, 0.0f), 0.5f);

                if (CritterEscape.ProductionAPI != CritterEscape.ProductionAPIs.CRYSTAL)
                {
                    SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION,
                        SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f * xMod, -120.0f * yMod, 0.0f), 0.5f);
                }
                else
                {
                    SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION,
                        SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f * xMod, -120.0f * yMod, 0.0f), 0.5f);
                }
            }
            else
            {
                // Open Menu

                SelrolinGUIInterpolation.InterpolateGUI(ButtonGear, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 1.0f);

                // Opening grows each button from 0.3 to full size over 0.5 seconds.
                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonCrystal, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.SCALE,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.3f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.5f);

                // Opening moves Info left and Media right by 120 scaled units, both 5 down, and
                // Options 120 down.
                SelrolinGUIInterpolation.InterpolateGUI(ButtonInfo, SelrolinGUIInterpolation.ModTypes.POSITION,
                    SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(-120.0f * xMod, 5.0f * yMod, 0.0f), 0.5f);

                SelrolinGUIInterpolation.InterpolateGUI(ButtonMedia, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT,
                    new Vector3(0.0f, 0.0f, 0.0f), new Vector3(120.0f * xMod, 5.0f * yMod, 0.0f), 0.5f);

                if (CritterEscape.ProductionAPI != CritterEscape.ProductionAPIs.CRYSTAL)
                {
                    SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION,
                        SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f * xMod, 120.0f * yMod, 0.0f), 0.5f);
                }
                else
                {
                    SelrolinGUIInterpolation.InterpolateGUI(ButtonOptions, SelrolinGUIInterpolation.ModTypes.POSITION,
                        SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f * xMod, 120.0f * yMod, 0.0f), 0.5f);
                }
            }

            CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
            ButtonGearAnimate = true;
            // The direction is flipped only after this run's interpolations have been scheduled,
            // so the next tap plays the opposite animation.
            ButtonGearAnimateOut = !ButtonGearAnimateOut;

            // Matches the 0.5-second EASEOUT duration, so the guard is released when the buttons
            // settle.
            yield return new WaitForSeconds(0.5f);

            isAnimatingGear = false;
        }

        yield return null;
    }

    #endregion

    /// <summary>
    /// Plays a scale pulse and a click on Play, then leaves the title screen.
    /// </summary>
    IEnumerator PlayHit()
    {
        SelrolinGUIInterpolation.InterpolateGUI(ButtonPlay, SelrolinGUIInterpolation.ModTypes.SCALE,
            SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);

        CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);

        // The 0.4-second delay lets the pulse play before the menu or cutscene takes over.
        yield return new WaitForSeconds(0.4f);

        // A first-time player is sent to the intro cutscene instead of chapter select.
        if (HelpScreen.IsFirstPlay)
        {
            CritterEscape.LoadCutScene("CritterEscape_Intro.mp4");
        }
        else
        {
            CritterEscape.DisplayMenu("ChapterSelect");
        }
    }

    /// <summary>
    /// Opens the store menu one frame after the coroutine starts.
    /// </summary>
    IEnumerator StoreHit()
    {
        yield return null;

        CritterEscape.DisplayMenu("StoreMenu");
    }
}
