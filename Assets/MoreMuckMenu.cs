/*
 * Runs a horizontally swipeable page of downloaded ad images with a back button, or a fading "no
 * connection" panel when the network is unavailable. Setup builds the static sprites on a new HUD
 * layer and lays them out through Redraw, and Start launches a per-frame loop plus a download
 * coroutine that fetches an ad list and its images. A second coroutine waits for that download,
 * creates one icon and one page dot per ad, and swaps each icon's placeholder for its image once
 * all images have arrived. Touch input drags the shared TouchX offset; on release it eases to the
 * nearest page, and a short tap on the centred icon opens that ad's link.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MoreMuckMenu : MonoBehaviour
{
	public static Sprite BG;
	public static Sprite ButtonBack;
	public static Sprite ImgActivePage;
	public static Sprite TitleMore;
	public static Sprite TitleMuck;
	public static GUIPanel UnableToConnectPanel;
	public static Sprite PanelCoverBL;
	public static Sprite PanelCoverBC;
	public static Sprite PanelCoverBR;
	public static Sprite PanelCoverBD;
	public static Sprite PanelCoverLD;
	public static Sprite ConnectionImage;
	public static Sprite ConnectionTitle;
	public static Sprite ConnectionText;
	
	/// <summary>
	/// Keyed by page index 0..TotalPages-1, so Icons[i] lines up with ImageURLs[i], AdURLs[i] and
	/// Images[i].
	/// </summary>
	public static Dictionary<int, Sprite> Icons;
	public static Dictionary<int, Sprite> InactivePages;
	public static List<string> AdURLs;
	public static List<string> ImageURLs;
	public static List<Texture2D> Images;
	/// <summary>
	/// Stays 0 until GetAdList runs, which makes UpdateIcons do no per-page work before the icons
	/// exist.
	/// </summary>
	public static int TotalPages;

	public static int HUDLayer;
	
	/// <summary>
	/// Holds a rounded page index as a float, recomputed from TouchX every frame in DoUpdate.
	/// </summary>
	public static float activePage = 0.0f;
	
	protected bool introStep1Done = false, introStep2Done = false, introStep3Done = false;
	
	/// <summary>
	/// TouchX is the horizontal scroll offset in pixels, clamped to 0 at most, so page e sits e
	/// spacings to the right of the current one. TouchXAccel is +1 or -1 from the sign of the last
	/// drag step and sets which way the release easing moves.
	/// </summary>
	public static float TouchX = 0.0f, TouchXAccel, lastDistance;
	public static bool Holding;
	public static float HoldCounter;
	/// <summary>
	/// Gap between pages as a fraction of screen width; at width 1000 the spacing is 620 pixels.
	/// </summary>
	public static float dMod = 0.62f;
	
	protected bool Tapped;
	
	protected float startTime = 0.0f;
	
	protected Vector2 mouseDown, mouseUp, mouseHold;
	
	protected bool mouseDownLastFrame = false, mouseDownThisFrame = false;
	
	public static float TimeStarted;
	
	public static bool SetupCompleted = false;

	private static Material mTitleAtlas;
	
	public static bool UnableToConnect;

	public MoreMuckMenu()
	{
	}

	public static int Setup()
	{
		// Setup must run before Redraw or UpdateIcons, since both dereference the sprites created
		// here.
		Material mat = Resources.Load("GUI/Materials/Backgrounds/mMoreMuckBG") as Material;
		mTitleAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
		
		// The local shadows the static field, so it is copied into the static straight away for
		// GetAdList and Redraw to use.
		int HUDLayer = SpriteCollection.AddLayer();
		MoreMuckMenu.HUDLayer = HUDLayer;
		
		BG = new Sprite(mat);
		SpriteCollection.PushBack(HUDLayer, BG);
		BG.TexturePosition = new Rect(0.0f, 0.0f, 1024.0f, 1024.0f);
		
		ButtonBack = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(HUDLayer, ButtonBack);
		ButtonBack.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;
		
		TimeStarted = Time.time;
		
		activePage = Mathf.Round(Mathf.Abs(TouchX) / Screen.width);
		
		Holding = false;

		// network check
		if ((Application.internetReachability == NetworkReachability.NotReachable) || CritterEscape.NoInternetConnection)
		{
			Debug.Log("No internet connection");
			UnableToConnect = true;
			// Every cover and connection sprite starts at alpha 0 so Redraw can fade it in.
			UnableToConnectPanel = new GUIPanel(HUDLayer, mTitleAtlas, GUIAtlas.TitleAtlas_9SLICE_Standard);
			UnableToConnectPanel.SetSize(new Vector2(550.0f * GUIAtlas.AspectMod.x, 290.0f * GUIAtlas.AspectMod.y));
			UnableToConnectPanel.SetAlpha(0.0f);
			
			PanelCoverBL = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, PanelCoverBL);
			PanelCoverBL.TexturePosition = GUIAtlas.TitleAtlas_9SLICE_Dark["BL"];
			PanelCoverBL.Alpha = 0.0f;
			
			PanelCoverBC = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, PanelCoverBC);
			PanelCoverBC.TexturePosition = GUIAtlas.TitleAtlas_9SLICE_Dark["BC"];
			PanelCoverBC.Alpha = 0.0f;
			
			PanelCoverBR = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, PanelCoverBR);
			PanelCoverBR.TexturePosition = GUIAtlas.TitleAtlas_9SLICE_Dark["BR"];
			PanelCoverBR.Alpha = 0.0f;
			
			PanelCoverBD = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, PanelCoverBD);
			PanelCoverBD.TexturePosition = GUIAtlas.TitleAtlas_9SLICE_Dark["CC"];
			PanelCoverBD.Alpha = 0.0f;
			
			PanelCoverLD = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, PanelCoverLD);
			PanelCoverLD.TexturePosition = GUIAtlas.TitleAtlas_9SLICE_Dark["CC"];
			PanelCoverLD.Alpha = 0.0f;
			
			ConnectionImage = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, ConnectionImage);
			ConnectionImage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_WhoopsIllustration;
			ConnectionImage.Alpha = 0.0f;
			
			ConnectionTitle = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, ConnectionTitle);
			ConnectionTitle.TexturePosition = GUIAtlas.TitleAtlas_TEXT_Whoops;
			ConnectionTitle.Alpha = 0.0f;
			
			ConnectionText = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, ConnectionText);
			ConnectionText.TexturePosition = GUIAtlas.TitleAtlas_TEXT_InternetConnectionRequired;
			ConnectionText.Alpha = 0.0f;
		}
		
		TitleMore = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(HUDLayer, TitleMore);
		TitleMore.TexturePosition = GUIAtlas.TitleAtlas_TEXT_MoreTitle;
		
		TitleMuck = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(HUDLayer, TitleMuck);
		TitleMuck.TexturePosition = GUIAtlas.TitleAtlas_TEXT_MuckTitle;
		
		// TouchX is reset before Redraw, so reopening the menu starts on the first page.
		ResetPositions();
		
		Redraw(Screen.width, Screen.height);
		
		SetupCompleted = true;

		return HUDLayer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float width = (float)screenWidth;
		float height = (float)screenHeight;
		float halfW = width * 0.5f;
		float halfH = height * 0.5f;
		float _mX = GUIAtlas.AspectMod.x;
		float _mY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0.0f, 0.0f, (float)screenWidth, (float)screenHeight);
		
		// Screen rectangles use a top-left origin: the back button is centred 70 scaled units in
		// from the left edge and 70 up from the bottom, with its size taken from its texture
		// rectangle times the aspect factors.
		ButtonBack.ScreenPosition = new Rect((70.0f - ButtonBack.TexturePosition.width * 0.5f) * _mX, height - (70.0f + ButtonBack.TexturePosition.height * 0.5f) * _mY, ButtonBack.TexturePosition.width * _mX, ButtonBack.TexturePosition.height * _mY);
		
		// The two title words meet at the centre of the screen with a 5-unit gap on each side.
		TitleMore.ScreenPosition = new Rect(halfW - (TitleMore.TexturePosition.width + 5.0f) * _mX, 20.0f * _mY, TitleMore.TexturePosition.width * _mX, TitleMore.TexturePosition.height * _mY);
		TitleMuck.ScreenPosition = new Rect(halfW + 5.0f * _mX, 15.0f * _mY, TitleMuck.TexturePosition.width * _mX, TitleMuck.TexturePosition.height * _mY);
		
		if (UnableToConnect)
		{
			// The panel is centred slightly above mid-screen; the dark cover pieces below are laid
			// out around a 424-unit wide span centred on halfW.
			UnableToConnectPanel.SetPosition(new Vector2(halfW, halfH - 10.0f * _mY));
			PanelCoverBR.ScreenPosition = new Rect(halfW + 212.0f * _mX, halfH + 66.0f * _mY, PanelCoverBR.TexturePosition.width * _mX, PanelCoverBR.TexturePosition.height * _mY);
			PanelCoverBL.ScreenPosition = new Rect(halfW - (212.0f + PanelCoverBL.TexturePosition.width) * _mX, halfH + 66.0f * _mY, PanelCoverBL.TexturePosition.width * _mX, PanelCoverBL.TexturePosition.height * _mY);
			PanelCoverBC.ScreenPosition = new Rect(halfW - 212.0f * _mX, halfH + 66.0f * _mY, 424.0f * _mX, PanelCoverBL.TexturePosition.height * _mY);
			PanelCoverBD.ScreenPosition = new Rect(halfW - (212.0f + PanelCoverBL.TexturePosition.width) * _mX, halfH - 68.0f * _mY, (424.0f + PanelCoverBL.TexturePosition.width * 2.0f) * _mX, 134.0f * _mY);
			PanelCoverLD.ScreenPosition = new Rect(halfW - (212.0f + PanelCoverBL.TexturePosition.width) * _mX, halfH - 80.0f * _mY, (424.0f + PanelCoverBL.TexturePosition.width * 2.0f) * _mX, 5.0f * _mY);
			
			ConnectionImage.ScreenPosition = new Rect(halfW - ConnectionImage.TexturePosition.width * 0.5f * _mX, halfH - (ConnectionImage.TexturePosition.height * 0.5f - 20.0f) * _mY, ConnectionImage.TexturePosition.width * _mX, ConnectionImage.TexturePosition.height * _mY);
			ConnectionTitle.ScreenPosition = new Rect(halfW - ConnectionTitle.TexturePosition.width * 0.5f * _mX, halfH - 124.0f * _mY, ConnectionTitle.TexturePosition.width * _mX, ConnectionTitle.TexturePosition.height * _mY);
			// Each connection element fades alpha from 0 to 1 over 0.3 seconds, and the panel
			// itself to 0.6, so calling Redraw again restarts these fades.
			SelrolinGUIInterpolation.InterpolateGUI(ConnectionTitle, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
			
			ConnectionText.ScreenPosition = new Rect(halfW - ConnectionText.TexturePosition.width * 0.5f * _mX, halfH + 140.0f * _mY, ConnectionText.TexturePosition.width * _mX, ConnectionText.TexturePosition.height * _mY);
			SelrolinGUIInterpolation.InterpolateGUI(ConnectionText, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
			
			UnableToConnectPanel.AnimateAlpha(0.6f, 0.3f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBL, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBC, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBR, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverBD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(PanelCoverLD, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
			SelrolinGUIInterpolation.InterpolateGUI(ConnectionImage, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 0.3f);
		}
	}
	
	public static void UpdateIcons()
	{
		float width = (float)Screen.width;
		float spacing = width * dMod;
		float height = (float)Screen.height;
		
		float halfW = width * 0.5f;
		float halfH = height * 0.5f;
		float _mX = GUIAtlas.AspectMod.x;
		float _mY = GUIAtlas.AspectMod.y;

		// Clamps TouchX to the range from -(TotalPages-1)*spacing up to 0; with 3 pages and
		// spacing 620 that is -1240..0.
		if (TouchX > 0.0f)
		{
			TouchX = 0.0f;
		}
		
		if (TouchX < (TotalPages - 1) * spacing * -1.0f)
		{
			TouchX = (TotalPages - 1) * spacing * -1.0f;
		}

		if (TotalPages > 0)
		{
			for (int e = 0; e < TotalPages; e++)
			{
				// Icon e is centred horizontally at halfW + TouchX + e*spacing, so the page whose
				// offset cancels TouchX sits in the middle of the screen.
				Icons[e].ScreenPosition = new Rect(TouchX + (spacing * e) + halfW - Icons[e].TexturePosition.width * _mX * 0.5f, halfH - (Icons[e].TexturePosition.height - 45.0f) * _mY * 0.5f, Icons[e].TexturePosition.width * _mX, Icons[e].TexturePosition.height * _mY);
				// Page dots are 24 units wide, spaced 40 units apart, and offset by 12 so each is
				// centred on its slot around halfW.
				InactivePages[e].ScreenPosition = new Rect(halfW - (e + 1.0f - TotalPages * 0.5f - 0.5f) * 40.0f * _mX - 12.0f * _mX, halfH + 220.0f * GUIAtlas.AspectY, 24.0f * _mX, 24.0f * _mY);
				// Alpha and scale fall off with distance from the centre: with width 1000, spacing
				// 620 and TouchX -800, icon 1 is 180 pixels off and gets 1 - 0.18*1.5 = 0.73,
				// while icon 0 at 800 off gives -0.2 and is raised to the floor of 0.2.
				float a = 1.0f - Mathf.Abs((spacing * e + TouchX) / Screen.width) * 1.5f;
				if (a < 0.2f)
				{
					a = 0.2f;
				}
				Icons[e].Alpha = a;
				Icons[e].Scale = a;
			}
			
			ImgActivePage.ScreenPosition = new Rect(halfW - (TotalPages * 0.5f - activePage - 0.5f) * 40.0f * _mX - 12.0f * _mX, halfH + 220.0f * GUIAtlas.AspectY, 24.0f * _mX, 24.0f * _mY);
		}
	}
	
	public static void Close()
	{
		// Reports the seconds spent since Setup set TimeStarted.
		CritterEscape.TrackEvent("Time Logged In More Muck Menu", Time.time - TimeStarted, true);
	}
	
	public static void ResetPositions()
	{
		activePage = 0.0f;
		TouchX = 0.0f;
	}

	private void Start()
	{
		startTime = 0.0f;
		// Both coroutines are started by name, so they must keep these method names.
		this.StartCoroutine("CoroutineUpdate");
		// A fetch starts only when an earlier visit has not finished both the list and the images.
		if (!CritterEscape.AdImageDownloadCompleted || !CritterEscape.AdDownloadCompleted)
		{
			this.StartCoroutine("GetAdLists");
		}
	}
	
	IEnumerator CoroutineUpdate()
	{
		while (true)
		{
			// Waits for the end of each frame, so input and layout run once per frame after
			// rendering.
			yield return new WaitForEndOfFrame();
			
			DoUpdate();
			HandleIntroAnimations();
		}
	}
	
	private void DoUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("StartMenu");
			return;
		}
		
		// The Menu key skips this frame's input, easing and icon layout.
		if (Input.GetKeyDown(KeyCode.Menu))
		{
			return;
		}

		// DoClick compares this against mouseDownLastFrame to detect press and release edges, so
		// the order of these three lines matters.
		mouseDownThisFrame = Input.GetMouseButton(0);
		
		DoClick();
		
		mouseDownLastFrame = mouseDownThisFrame;
		
		float spacing = Screen.width * dMod;
		
		// Distance in pixels to the nearest page boundary: with spacing 620 and TouchX -800, 800 %
		// 620 is 180, under half the spacing, so it stays 180 and activePage rounds 800/620 to 1.
		float distance = Mathf.Abs(TouchX) % spacing;
		
		if (distance > spacing * 0.5f)
		{
			distance = spacing - distance;
		}
		
		activePage = Mathf.Round(Mathf.Abs(TouchX) / spacing);

		if (!Holding)
		{
			// While released, TouchX moves in the last drag direction by an amount proportional to
			// the remaining distance; once under one pixel it snaps to an exact multiple of
			// spacing.
			TouchX -= distance * TouchXAccel * Time.deltaTime * 10.0f;
			
			if (TouchX < (TotalPages - 1) * spacing * -1.0f)
			{
				TouchX = (TotalPages - 1) * spacing * -1.0f;
			}
			
			if (distance < 1.0f)
			{
				TouchX = Mathf.Round(TouchX / spacing) * spacing;
			}
		}
		
		// Icons are relaid out only while dragging or while the easing is still changing the
		// offset, and not when the connection panel is shown.
		if (Holding || (distance != lastDistance && !UnableToConnect))
		{
			UpdateIcons();
		}
		
		lastDistance = distance;
	}
	
	public void DoClick()
	{
		// Input is ignored while the store camera is enabled.
		if (StoreUI.cam.enabled)
		{
			return;
		}
		
		float mX = Input.mousePosition.x;
		
		// Flips the mouse y so it matches the top-left origin used by the sprite rectangles.
		float mY = Screen.height - Input.mousePosition.y;
		
		if (!mouseDownLastFrame && mouseDownThisFrame)
		{
			mouseHold = new Vector2(mX, mY);
			mouseDown = new Vector2(mX, mY);
		}
		
		if (mouseDownLastFrame && !mouseDownThisFrame)
		{
			// Hit Ad
			mouseUp = new Vector2(mX, mY);
			
			// Tapped is set when any held frame moved more than 3 pixels, so a drag never counts
			// as a tap on release.
			if (!Tapped)
			{
				// An ad opens only for a press shorter than one second, when the list has arrived,
				// and when both press and release fall inside the centred icon.
				if (HoldCounter < 1.0f && CritterEscape.AdDownloadCompleted)
				{
					int e = (int)Mathf.Round(activePage);
					
					if (Icons.ContainsKey(e) && Icons[e].ScreenPosition.Contains(mouseDown))
					{
						if (Icons[e].ScreenPosition.Contains(mouseUp))
						{
							Application.OpenURL(AdURLs[e]);
						}
					}
				}
				
				if (ButtonBack.ScreenPosition.Contains(mouseDown))
				{
					if (ButtonBack.ScreenPosition.Contains(mouseUp))
					{
						this.StartCoroutine("BackHit");
					}
				}
			}
			
			Tapped = false;
		}
		
		if (mouseDownLastFrame && mouseDownThisFrame)
		{
			// Per-frame drag step: moving the finger left makes dX positive, which lowers TouchX
			// and brings later pages into view.
			float dX = mouseHold.x - mX;
			
			if (dX > 0.0f)
			{
				TouchXAccel = 1.0f;
			}
			else if (dX < 0.0f)
			{
				TouchXAccel = -1.0f;
			}
			
			TouchX -= dX;
			
			if (TouchX > 0.0f)
			{
				TouchX = 0.0f;
			}
			
			float spacing = Screen.width * dMod;
			if (TouchX < (TotalPages - 1) * spacing * -1.0f)
			{
				TouchX = (TotalPages - 1) * spacing * -1.0f;
			}
			
			Holding = true;
			HoldCounter += Time.deltaTime;
			
			if (Mathf.Abs(dX) > 3.0f)
			{
				Tapped = true;
			}
		}
		else
		{
			// Any frame without a continued press ends the hold, which lets DoUpdate start easing.
			HoldCounter = 0.0f;
			Holding = false;
		}
		
		mouseHold = new Vector2(mX, mY);
	}
	
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.0f, 0.0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		// The 0.4 second wait lets the click animation and sound play before the menu changes.
		yield return new WaitForSeconds(0.4f);
		CritterEscape.DisplayMenu("StartMenu");
	}
	
	public void HandleIntroAnimations()
	{
		// Zero marks "not started", so the first call records the real start time.
		if (startTime == 0.0f)
		{
			startTime = Time.realtimeSinceStartup;
		}
		
		float timeElapsed = Time.realtimeSinceStartup - startTime;
		
		// GetAdList is started once, 0.1 seconds of real time after the loop begins.
		if (timeElapsed > 0.1f && !introStep1Done)
		{
			introStep1Done = true;

			this.StartCoroutine("GetAdList");

		}
	}
	
	IEnumerator GetAdLists()
	{
		Debug.Log("Retrieving Ad List");
		WWW www = new WWW("http://www.ads-server.example/critterescape/gamedata/ads/" + CritterEscape.CurrentLanguage + "/addata.txt");
		yield return www;
		// On failure the flag is set and the whole request retries every 10 seconds until it
		// succeeds.
		if (www.error != null)
		{
			CritterEscape.NoInternetConnection = true;
			yield return new WaitForSeconds(10.0f);
			this.StartCoroutine("GetAdLists");
		}
		else
		{
			CritterEscape.NoInternetConnection = false;
			// If images were already downloaded, the existing lists are kept and nothing is
			// parsed.
			if (!CritterEscape.AdImageDownloadCompleted)
			{
				CritterEscape.AdDownloadCompleted = true;
				ImageURLs = new List<string>();
				AdURLs = new List<string>();
				// Splitting on the caret character leaves empty pieces between doubled carets; the
				// length check skips them.
				string[] sets = www.text.Split("^^".ToCharArray());
				foreach (string item in sets)
				{
					if (item.Length > 0)
					{
						string[] pairs = item.Split(new string[] { "&&" }, StringSplitOptions.None);
						// Each entry is an image URL and a link URL separated by "&&"; entries
						// with fewer than two parts or either part not an absolute http or https
						// URL are dropped, keeping both lists the same length.
						if (pairs.Length > 1 && IsWebUrl(pairs[0]) && IsWebUrl(pairs[1]))
						{
							ImageURLs.Add(pairs[0]);
							AdURLs.Add(pairs[1]);
						}
					}
				}
				Images = new List<Texture2D>();
				// Images are fetched one after another so Images[i] keeps the same index as
				// ImageURLs[i].
				for (int i = 0; i < ImageURLs.Count; i++)
				{
					var img = new WWW(ImageURLs[i]);
					yield return img;
					Images.Add(img.texture);
				}
				CritterEscape.AdImageDownloadCompleted = true;
				Debug.Log("Ads downloaded.");
			}
		}
	}
	
	/// <summary>
	/// Accepts only absolute URIs whose scheme is http or https.
	/// </summary>
	private static bool IsWebUrl(string url)
	{
		Uri uri;
		return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
	}
	
	IEnumerator GetAdList()
	{
		// Polls each frame until the ad list is parsed, since TotalPages comes from ImageURLs.
		while (!CritterEscape.AdDownloadCompleted)
		{
			yield return null;
		}
		
		TotalPages = ImageURLs.Count;
		
		Icons = new Dictionary<int, Sprite>();
		InactivePages = new Dictionary<int, Sprite>();
		
		for (int i = 0; i < TotalPages; i++)
		{
			Sprite Icon = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, Icon);
			// Each icon first shows the loading graphic until its image arrives.
			Icon.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;
			Icons.Add(i, Icon);
			
			Sprite InactivePage = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(HUDLayer, InactivePage);
			InactivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;
			InactivePages.Add(i, InactivePage);
		}
		
		ImgActivePage = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(HUDLayer, ImgActivePage);
		ImgActivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight;
		
		activePage = 0.0f;
		
		UpdateIcons();

		// Images are applied only after the whole set has downloaded.
		while (!CritterEscape.AdImageDownloadCompleted)
		{
			yield return null;
		}
		
		for (int i = 0; i < TotalPages; i++)
		{
			// Each icon gets its own material with its downloaded texture, and its texture
			// rectangle becomes the full image size so layout uses the image's own dimensions.
			Material mat = new Material(Shader.Find("Selrolin/HUDShader"));
			mat.mainTexture = Images[i];
			Icons[i].RenderMaterial = mat;
			Icons[i].TexturePosition = new Rect(0.0f, 0.0f, Images[i].width, Images[i].height);
			UpdateIcons();
		}
	}
}
