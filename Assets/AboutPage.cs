/*
 * Builds and runs a swipeable About screen whose pages sit side by side on one sprite layer. Setup
 * must run first: it chooses the page count, creates every sprite and panel, and then calls
 * Redraw. Redraw places the fixed elements and hands off to UpdateIcons, which lays out the page
 * contents. Pages are spaced Screen.width*dMod apart and shifted by the shared TouchX scroll
 * offset. The component's coroutine reads input every frame: DoClick drags TouchX and detects
 * taps, and DoUpdate eases TouchX onto the nearest page when the finger is up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AboutPage : MonoBehaviour
{
	#region Static GUI Elements
	/// <summary>
	/// Static sprites are shared by every instance and are only valid after Setup has created them
	/// on HUDLayer.
	/// </summary>
	public static Sprite BG;
	public static Sprite ButtonBack;
	public static Sprite ImgActivePage;
	public static Sprite TitleCritter;
	public static Sprite TitleEscape;
	/// <summary>
	/// Page count: 3 by default, raised to 4 by Setup for the CRYSTAL and IXDALOR production APIs
	/// so an extra page 0 can be shown first.
	/// </summary>
	public static int TotalPages = 3;
	/// <summary>
	/// Fraction of screen width between neighbouring pages; with a 1000 px wide screen, pages sit
	/// 800 px apart.
	/// </summary>
	public static float dMod = 0.8f;

	public static Sprite EA_About;
	public static Sprite EA_TermsText;
	public static Sprite EA_EULA;
	public static Sprite EA_PrivacyPolicy;
	public static Sprite EA_TOS;
	public static Sprite EA_Warning;

	public static Sprite Credits_ProducedBySelrolin;
	public static Sprite Credits_Names1;
	public static Sprite Credits_Names2;

	public static Sprite Selrolin_Logo;
	public static Sprite Selrolin_DevelopedText;
	public static Sprite Selrolin_PrivacyPolicy;

	public static Sprite EvroTro_Logo;
	public static Sprite EvroTro_Critters;

	/// <summary>
	/// Both dictionaries are keyed by page index 0..TotalPages-1, so UpdateIcons may look up any
	/// Panels[page] it lays out.
	/// </summary>
	public static Dictionary<int, Sprite> InactivePages;
	public static Dictionary<int, GUIPanel> Panels;
	public static int HUDLayer;
	/// <summary>
	/// Current page index, kept as a rounded float so it can go straight into the dot-position
	/// formula.
	/// </summary>
	public static float activePage;
	#endregion
	
	protected bool introStep1Done, introStep2Done, introStep3Done;
	protected float startTime;
	
	/// <summary>
	/// TouchX is the horizontal scroll in pixels: 0 shows page 0, and -k*spacing shows page k.
	/// TouchXAccel keeps only the sign of the last drag step, +1 toward higher pages and -1 back.
	/// lastDistance is the previous frame's snap distance.
	/// </summary>
	public static float TouchX, TouchXAccel, lastDistance;
	public static bool Holding;
	/// <summary>
	/// Seconds the pointer has been held. DoClick compares it against 0.05 to start a drag and
	/// against 1 to accept a tap.
	/// </summary>
	public static float HoldCounter;
	public static float TimeStarted;
	/// <summary>
	/// mouseDown and mouseUp are the press and release points used for taps; mouseHold is last
	/// frame's pointer position, used for drag deltas.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Creates the screen's layer and all of its sprites and returns the layer id. Page-count
	/// selection has to come before the loop, because the loop builds one panel and one inactive
	/// dot per page.
	/// </summary>
	public static int Setup()
	{
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL)
		{
			TotalPages = 4;
		}
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR)
		{
			TotalPages = 4;
		}
		Material backMaterial = Resources.Load("GUI/Materials/Backgrounds/mAboutContentBG") as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mAboutAtlas_"+CritterEscape.CurrentLanguage) as Material;
		// HUDLayer keeps the layer id so the page's sprites can be found later.
		int layer = SpriteCollection.AddLayer(); HUDLayer = layer;
		
		// The background is pushed onto the layer first, ahead of the panels and text.
		BG = new Sprite(backMaterial); SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(0,0,1024,1024);
		
		InactivePages = new Dictionary<int, Sprite>();
		Panels = new Dictionary<int, GUIPanel>();
		for(int i=0; i<TotalPages; i++)
		{
			GUIPanel panel = new GUIPanel(layer, atlasMaterial, GUIAtlas.AboutAtlas_9SLICE_Standard);
			Panels.Add(i, panel);

			Sprite s = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, s);
			s.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_PageDotBlack);
			InactivePages.Add(i,s);
		}
		
		EA_About = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EA_About);
		EA_About.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_AboutHeading);

		EA_TermsText = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EA_TermsText);
		EA_TermsText.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_TermsOfService);
		
		EA_EULA = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EA_EULA);
		EA_EULA.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_EulaButton);
		
		EA_PrivacyPolicy = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EA_PrivacyPolicy);
		EA_PrivacyPolicy.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_PrivacyPolicyButton);

		EA_TOS = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EA_TOS);
		EA_TOS.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_ByPurchasingYouAgree);

		EA_Warning = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EA_Warning);
		EA_Warning.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_TappingWillExitGame);
	
		
		
		
		Credits_ProducedBySelrolin = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Credits_ProducedBySelrolin);
		Credits_ProducedBySelrolin.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_ProducedBySelrolinStudios);
		
		Credits_Names1 = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Credits_Names1);
		Credits_Names1.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_Credits1);
		
		Credits_Names2 = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Credits_Names2);
		Credits_Names2.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_Credits2);
		

		
		
		Selrolin_Logo = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Selrolin_Logo);
		Selrolin_Logo.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_SelrolinStudiosSmall);
		
		Selrolin_DevelopedText = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Selrolin_DevelopedText);
		Selrolin_DevelopedText.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_DevelopedSelrolinStudiosPublishedZalrizo);

		Selrolin_PrivacyPolicy = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Selrolin_PrivacyPolicy);
		Selrolin_PrivacyPolicy.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_PrivacyPolicy);

		
		
		
		EvroTro_Logo = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EvroTro_Logo);
		EvroTro_Logo.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_EvroTro);
		
		EvroTro_Critters = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, EvroTro_Critters);
		EvroTro_Critters.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_CrittersWereHarmed);
		

		
		TitleCritter = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, TitleCritter);
		TitleCritter.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_CritterTitle);
		
		TitleEscape = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, TitleEscape);
		TitleEscape.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_EscapeTitle);	
		
		ButtonBack = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_BackButton);
		
		ImgActivePage = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ImgActivePage);
		ImgActivePage.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_PageDotLight);

		
		TimeStarted = Time.time;
		// Recomputes the page index from any existing scroll offset, for example after
		// ResetPositions has zeroed TouchX.
		activePage = Mathf.Round(Mathf.Abs(TouchX)/Screen.width);
		Holding = false;
		// Layout depends on the sprite TexturePositions set above, so Redraw has to run after
		// them.
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	/// <summary>
	/// Lays out the screen-fixed elements, namely the background, title, back button and page dots,
	/// and then the scrolling content through UpdateIcons.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float halfW = w*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0,0,screenWidth,screenHeight);
		
		// Both branches leave a 40-unit gap between the two title sprites. The KOREAN branch moves
		// the pair 60 units further left than the centred layout used in the other branch.
		if(CritterEscape.CurrentLanguage == CritterEscape.SupportedLanguages.KOREAN)
		{
			TitleCritter.ScreenPosition = new Rect(halfW-(TitleCritter.TexturePosition.width+80f)*aMod, 25f*aModY, TitleCritter.TexturePosition.width*aMod, TitleCritter.TexturePosition.height*aModY);
			TitleEscape.ScreenPosition = new Rect(halfW-(40)*aMod, 25f*aModY, TitleEscape.TexturePosition.width*aMod, TitleEscape.TexturePosition.height*aModY);
		}
		else
		{
			TitleCritter.ScreenPosition = new Rect(halfW-(TitleCritter.TexturePosition.width+20f)*aMod, 25f*aModY, TitleCritter.TexturePosition.width*aMod, TitleCritter.TexturePosition.height*aModY);
			TitleEscape.ScreenPosition = new Rect(halfW+20*aMod, 25f*aModY, TitleEscape.TexturePosition.width*aMod, TitleEscape.TexturePosition.height*aModY);
		}
		
		
		
		// Centres the back button 70 units in from the left and 70 units up from the bottom edge.
		ButtonBack.ScreenPosition = new Rect((70f-ButtonBack.TexturePosition.width*0.5f)*aMod, h-(70f+ButtonBack.TexturePosition.height*0.5f)*aModY, ButtonBack.TexturePosition.width*aMod, ButtonBack.TexturePosition.height*aModY);
		
		for(int i=0; i<TotalPages; i++)
		{
			// Dots are 40 units apart. With 3 pages, index 0 gets offset +40-12, index 1 gets -12
			// and index 2 gets -40-12, so the dots run right to left by key. Since they all look
			// the same, the order is not visible.
			float x = halfW-((i+1)-TotalPages*0.5f-0.5f)*40f*aMod-12*aMod;
			float y = h-25f * GUIAtlas.AspectY;
			InactivePages[i].ScreenPosition = new Rect(x,y, 18f*aMod, 18f*aModY);
		}

		
		UpdateIcons();
	}
	
	/// <summary>
	/// Positions every page's content at x = TouchX + spacing*page + halfW. It is called again
	/// whenever the scroll moves, so that content follows the finger.
	/// </summary>
	public static void UpdateIcons()
	{
		float w = Screen.width;
		float spacing = w*dMod;
		float h = Screen.height;
		float halfW = w*0.5f;
		// Each sprite's centre lands at halfH - yOffset*aModY, so a positive yOffset lifts it
		// above the panel centre and a negative one drops it below.
		float halfH = h*0.5f+10f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;

		int page = 0;
		float yOffset = 0;
		// Without CRYSTAL or IXDALOR, page stays 0 and the credits take page 0, which fits the
		// three-page layout. With either API, the branch fills page 0 and moves the credits to
		// page 3.
		page = 0;
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL)
		{
			Sprite s;
			s = EA_About;
			yOffset = 160;
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
			s = EA_TOS;
			yOffset = 100;
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
			s = EA_TermsText;
			yOffset = 30;
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
			s = EA_EULA;
			yOffset = -40;
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
			s = EA_PrivacyPolicy;
			yOffset = -110;
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
			s = EA_Warning;
			yOffset = -190;
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
		
			Panels[page].SetSize(new Vector2(500*aMod,420*aModY));
			Panels[page].SetPosition(new Vector2(TouchX+spacing*page+halfW,halfH+35f*aModY));
			Panels[page].SetAlpha(0.35f);
			
			page = 3;
		}
		else if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR)
		{
			Sprite s;
			s = EA_About;
			yOffset = 85;
			// The IXDALOR branch swaps the atlas regions of EA_About and EA_EULA on every call.
			// Only these two EA_ sprites are positioned in this branch.
			s.TexturePosition = new Rect(GUIAtlas.AboutAtlas_Text_IxdalorLogo);
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
			s = EA_EULA;
			yOffset = -85;
			s.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_InquiryButton);
			s.ScreenPosition = new Rect(TouchX+spacing*page+halfW-s.TexturePosition.width*0.5f*aMod, halfH-(s.TexturePosition.height*0.5f+yOffset)*aModY, s.TexturePosition.width*aMod, s.TexturePosition.height*aModY);
			
			Panels[page].SetSize(new Vector2(500*aMod,420*aModY));
			Panels[page].SetPosition(new Vector2(TouchX+spacing*page+halfW,halfH+35f*aModY));
			Panels[page].SetAlpha(0.35f);
			
			page = 3;
		}
	
		
		Sprite sCredit;
		
		sCredit = Credits_ProducedBySelrolin;
		yOffset = 70;
		sCredit.ScreenPosition = new Rect(TouchX+spacing*page+halfW-sCredit.TexturePosition.width*0.5f*aMod, halfH-(sCredit.TexturePosition.height*0.5f+yOffset)*aModY, sCredit.TexturePosition.width*aMod, sCredit.TexturePosition.height*aModY);
		
		
		// Names2 is placed with its right edge 10 units left of the page centre, and Names1 starts
		// at the centre, so the two form side-by-side columns.
		sCredit = Credits_Names2;
		yOffset = -65;
		sCredit.ScreenPosition = new Rect(TouchX+spacing*page+halfW-(sCredit.TexturePosition.width+10)*aMod, halfH-(sCredit.TexturePosition.height*0.5f+yOffset)*aModY, sCredit.TexturePosition.width*aMod, sCredit.TexturePosition.height*aModY);
		
		sCredit = Credits_Names1;
		yOffset = -65;
		sCredit.ScreenPosition = new Rect(TouchX+spacing*page+halfW, halfH-(sCredit.TexturePosition.height*0.5f+yOffset)*aModY, sCredit.TexturePosition.width*aMod, sCredit.TexturePosition.height*aModY);
		
		Panels[page].SetSize(new Vector2(490*aMod,280*aModY));
		Panels[page].SetPosition(new Vector2(TouchX+spacing*page+halfW,halfH+55f*aModY));
		Panels[page].SetAlpha(0.35f);
		page = 2;
		
		
		Sprite sSelrolin;
		
		sSelrolin = Selrolin_Logo;
		yOffset = 20;
		sSelrolin.ScreenPosition = new Rect(TouchX+spacing*page+halfW-sSelrolin.TexturePosition.width*0.5f*aMod, halfH-(sSelrolin.TexturePosition.height*0.5f+yOffset)*aModY, sSelrolin.TexturePosition.width*aMod, sSelrolin.TexturePosition.height*aModY);
		
		// Only under CRYSTAL is Selrolin_DevelopedText positioned, and the privacy line sits lower
		// to leave room for it.
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL)
		{
			sSelrolin = Selrolin_PrivacyPolicy;
			yOffset = -170;
			sSelrolin.ScreenPosition = new Rect(TouchX+spacing*page+halfW-sSelrolin.TexturePosition.width*0.5f*aMod, halfH-(sSelrolin.TexturePosition.height*0.5f+yOffset)*aModY, sSelrolin.TexturePosition.width*aMod, sSelrolin.TexturePosition.height*aModY);
			
			sSelrolin = Selrolin_DevelopedText;
			yOffset = -100;
			sSelrolin.ScreenPosition = new Rect(TouchX+spacing*page+halfW-sSelrolin.TexturePosition.width*0.5f*aMod, halfH-(sSelrolin.TexturePosition.height*0.5f+yOffset)*aModY, sSelrolin.TexturePosition.width*aMod, sSelrolin.TexturePosition.height*aModY);
		}
		else
		{
			sSelrolin = Selrolin_PrivacyPolicy;
			yOffset = -110;
			sSelrolin.ScreenPosition = new Rect(TouchX+spacing*page+halfW-sSelrolin.TexturePosition.width*0.5f*aMod, halfH-(sSelrolin.TexturePosition.height*0.5f+yOffset)*aModY, sSelrolin.TexturePosition.width*aMod, sSelrolin.TexturePosition.height*aModY);
		}
		
		Panels[page].SetSize(new Vector2(490*aMod,250*aModY));
		Panels[page].SetPosition(new Vector2(TouchX+spacing*page+halfW,halfH+45f*aModY));
		Panels[page].SetAlpha(0.35f);
		page = 1;
		
		
		Sprite sMuck;
		
		sMuck = EvroTro_Logo;
		yOffset = -10;
		sMuck.ScreenPosition = new Rect(TouchX+spacing*page+halfW-sMuck.TexturePosition.width*0.5f*aMod, halfH-(sMuck.TexturePosition.height*0.5f+yOffset)*aModY, sMuck.TexturePosition.width*aMod, sMuck.TexturePosition.height*aModY);
		
		sMuck = EvroTro_Critters;
		yOffset = -170;
		sMuck.ScreenPosition = new Rect(TouchX+spacing*page+halfW-sMuck.TexturePosition.width*0.5f*aMod, halfH-(sMuck.TexturePosition.height*0.5f+yOffset)*aModY, sMuck.TexturePosition.width*aMod, sMuck.TexturePosition.height*aModY);
		
		Panels[page].SetSize(new Vector2(490*aMod,200*aModY));
		Panels[page].SetPosition(new Vector2(TouchX+spacing*page+halfW,halfH+45f*aModY));
		Panels[page].SetAlpha(0.35f);
		
		
		
		// Moves the highlight dot 40 units per page from the leftmost dot. With 3 pages,
		// activePage 0 lands on the -40 offset and activePage 2 on +40.
		ImgActivePage.ScreenPosition = new Rect(halfW-(TotalPages*0.5f-activePage-0.5f)*40f*aMod-12*aMod, h-25f * GUIAtlas.AspectY, 18f*aMod, 18f*aModY);
	}
	
	/// <summary>
	/// Reports the seconds since Setup set TimeStarted as a tracking event.
	/// </summary>
	public static void Close()
	{
		CritterEscape.TrackEvent("Time Logged In About Page",Time.time-TimeStarted, true);
	}
	
	/// <summary>
	/// Returns to page 0; the layout changes only when UpdateIcons runs next.
	/// </summary>
	public static void ResetPositions()
	{
		activePage = 0;
		TouchX = 0;
	}
	
	void Awake ()
	{
		startTime = 0f;
		// The loop runs for as long as this component's coroutines are alive, so Awake is the
		// single place that starts it.
		StartCoroutine(CoroutineUpdate());
	}
	
	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			// Waiting for end of frame runs input handling and layout after the frame's other
			// updates, once per frame.
			yield return new WaitForEndOfFrame();
	        DoUpdate();
			HandleIntroAnimations();
		}
	}

	private void DoUpdate()
	{
		// Escape leaves for the start menu, and frames where Menu is pressed skip drag, tap and
		// snap handling entirely.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("StartMenu");
		}
		else
		if(Input.GetKeyDown(KeyCode.Menu))
		{
		}
		else
		{
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			// The previous-frame flag is updated only after DoClick has compared both flags to
			// find press and release edges.
			mouseDownLastFrame = mouseDownThisFrame;
			
			
			float spacing = Screen.width*dMod;
			// Because C# % keeps the dividend's sign, distance is how far past page k the scroll
			// sits (0..spacing) when TouchX is negative. It is negative when TouchX is
			// overscrolled above 0, which pulls the scroll back toward 0.
			float distance = -TouchX%spacing;

			// When moving forward, going more than 20% past a page snaps ahead to the next page
			// instead of back, unless the last page has been reached. Example: spacing 800 and
			// TouchX -1000 give distance 200, which is over 160, so distance becomes -600 and the
			// target is -1600.
			if(distance>spacing*0.2f && TouchXAccel>0f && TouchX > (TotalPages-1) * -spacing)
			{
				distance = (spacing-distance)*-1f;
			}
			// When moving backward, the next page is only chosen once more than 80% has been
			// covered; otherwise the scroll settles back on page k.
			if(distance>spacing*0.8f && TouchXAccel<0f)
			{
				distance = (spacing-distance)*-1;
			}
			activePage = Mathf.Round(Mathf.Abs(TouchX)/spacing);
			
			if(Holding == false)
			{
				// Closes 5*deltaTime of the remaining gap each frame, which gives an ease-out. The
				// residue under one pixel is then snapped to an exact page multiple.
				TouchX += distance*Time.deltaTime*5f;
				if(Mathf.Abs(distance)<1f)
				{
					TouchX = Mathf.Round(TouchX/spacing)*spacing;
				}
			}
			
			// Once the snap has settled, distance stays equal to lastDistance and relayout stops
			// until the next drag.
			if(Holding == true || distance != lastDistance)
			{
				UpdateIcons();
			}
			lastDistance = distance;
		}
	}
	
	/// <summary>
	/// Turns mouse or touch state into taps and drags. It depends on DoUpdate setting
	/// mouseDownThisFrame just before the call and updating mouseDownLastFrame just after it.
	/// </summary>
	public void DoClick()
	{
		float mouseX = Input.mousePosition.x;
		// Flips Y to a top-left origin so that the point can be tested against the sprites'
		// ScreenPosition rects.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true) 
		{ 
			mouseHold = new Vector2(mouseX, mouseY); 
			mouseDown = new Vector2(mouseX, mouseY); 
		}
		if(mouseDownLastFrame == true && mouseDownThisFrame == false) 
		{ 
			mouseUp = new Vector2(mouseX, mouseY); 

			//Check Hits to buttons
			if(HoldCounter<1f)
			{
				if(EA_EULA.ScreenPosition.Contains(mouseDown) && EA_EULA.ScreenPosition.Contains(mouseUp))
				{
					// These three links react only under CRYSTAL; under any other API a tap on
					// them does nothing.
					if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL)
					{
						Application.OpenURL("http://legal.publisher.example/legalapp/mobileeula/US/en/OTHER/");
					}
				}
				else if(EA_TermsText.ScreenPosition.Contains(mouseDown) && EA_TermsText.ScreenPosition.Contains(mouseUp))
				{
					if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL)
					{
						Application.OpenURL("http://legal.publisher.example/legalapp/WEBTERMS/US/en/PC/");
					}
				}
				else if(EA_PrivacyPolicy.ScreenPosition.Contains(mouseDown) && EA_PrivacyPolicy.ScreenPosition.Contains(mouseUp))
				{
					if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL)
					{
						Application.OpenURL("http://legal.publisher.example/legalapp/WEBPRIVACY/US/en/PC/");
					}
				}
				else if(Selrolin_PrivacyPolicy.ScreenPosition.Contains(mouseDown) && Selrolin_PrivacyPolicy.ScreenPosition.Contains(mouseUp))
				{
					Application.OpenURL("http://www.studio.example/privacypolicy.html");
				}
				else if(Selrolin_Logo.ScreenPosition.Contains(mouseDown) && Selrolin_Logo.ScreenPosition.Contains(mouseUp))
				{
					Application.OpenURL("http://www.studio.example/");
				}
				else if(EvroTro_Logo.ScreenPosition.Contains(mouseDown) && EvroTro_Logo.ScreenPosition.Contains(mouseUp))
				{
					Application.OpenURL("http://www.partner.example/");
				}
			}
			
			// The back button is tested outside the duration check, so a long press that starts
			// and ends on it still goes back.
			if(ButtonBack.ScreenPosition.Contains(mouseDown))
			{
				if(ButtonBack.ScreenPosition.Contains(mouseUp))
				{
					StartCoroutine("BackHit");
				}
			}
		}
		if(mouseDownLastFrame == true && mouseDownThisFrame == true) 
		{
			// Dragging starts only after 0.05 s of holding, so a quick tap does not move the
			// pages.
			if( HoldCounter > 0.05f)
			{
				float spacing = Screen.width*dMod;

				// This is the horizontal step since the previous frame, and subtracting it makes
				// the content follow the finger.
				float movement = mouseHold.x - mouseX;					
				TouchX -= movement;
				
				// Allows overscroll of up to 48% of a page before page 0 and after the last page.
				// DoUpdate's snap then pulls it back.
				if(TouchX > spacing*0.48f)
				{
					TouchX = spacing*0.48f;
				}
				if(TouchX < (TotalPages-0.52f)*spacing*-1)
				{
					TouchX = (TotalPages-0.52f)*spacing*-1;
				}
				
				// When there is no horizontal movement, the previous direction is kept, so the
				// snap still knows which way the drag went.
				if(movement>0f)
				{
					TouchXAccel = 1f;
				}
				else if(movement<0f)
				{
					TouchXAccel = -1f;
				}
				
				Holding = true;
			}
			HoldCounter += Time.deltaTime;
		}
		else
		{
			// Any frame that is not a continued hold, including the release frame after the checks
			// above, clears the hold timer and lets DoUpdate resume snapping.
			HoldCounter = 0f;
			Holding = false;
		}
		// This frame's position becomes the reference for next frame's drag step.
		mouseHold = new Vector2(mouseX, mouseY);
	}

	/// <summary>
	/// These three handlers only write a log line when a dismissal is reported.
	/// </summary>
	public void OnIxdalorLegalDismiss()
	{
		Debug.Log("Ixdalor Legal(TOS) UI Dismissed");
	}

	public void OnIxdalorAgreementDismiss()
	{
		Debug.Log("Ixdalor Agreement(EULA) UI Dismissed");
	}
	
	public void OnIxdalorContactDismiss()
	{
		Debug.Log("Ixdalor Contact UI Dismissed");
	}
	

	/// <summary>
	/// Started by name from DoClick. It plays the button's scale animation and click sound, then
	/// waits 0.4 s before leaving so the feedback can be seen.
	/// </summary>
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		yield return new WaitForSeconds(0.4f);
		
		CritterEscape.DisplayMenu("StartMenu");
	}

	public void HandleIntroAnimations()
	{
		// A startTime of 0 means not started: the first call records real time, and introStep1Done
		// is set once 0.1 s has passed.
		if(startTime == 0f)
		{
			startTime = Time.realtimeSinceStartup;
		}
		float delta = Time.realtimeSinceStartup-startTime;
		if(delta>0.1f && introStep1Done==false)
		{
			introStep1Done = true;
		}
	}
}
