/*
 * Runs a swipeable store screen that shows four power-up offers as cards on one sprite layer and
 * adds power-ups after a tap on the centered card. Setup builds every sprite and label into static
 * fields and returns the layer. Redraw lays out the fixed art and then calls UpdateIcons and
 * UpdateCurrencyCounter. Awake starts a loop that, at the end of each frame, reads the mouse in
 * DoClick, eases the shared scroll value TouchX toward a card boundary in DoUpdate, and re-lays
 * the cards. Setup must run before Redraw or that loop, since both read the sprites it creates.
 * Purchase callbacks and PurchaseItem raise a dimming overlay through ShowPurchaseDialogue and
 * clear the purchase flags when done.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


public class StoreMenu: MonoBehaviour
{	
	/// <summary>
	/// Created by Setup on its single layer and null before it; MobaCoinStore is only created when
	/// the production API is IXDALOR, so every use of it is guarded by the same check.
	/// </summary>
	public static Sprite BG,
	                     ButtonBack,
	                     TitleStore,
	                     TitleCritter,
	                     TitleEscape,
	                     Loading,
	                     LoadingBG,
	                     LuminContainer,
	                     MobaCoinStore;
	
	public static TextLabel CurrencyCounter;
	public static TextLabel MobaCointer;
	public static Sprite HelpText;
	
	/// <summary>
	/// Card count, used by Setup, UpdateIcons and the drag and snap limits; card index i is listing
	/// id i+1 in the GetXForListing helpers.
	/// </summary>
	public static int TotalPages = 4;
	/// <summary>
	/// Keyed by card index 0..TotalPages-1; a missing key throws, so the tap code rounds activePage
	/// before indexing Containers.
	/// </summary>
	public static Dictionary<int, TextLabel> Prices;
	public static Dictionary<int, Sprite> Containers, PriceContainers;
	public static StoreMenu StoreMenuInstance;
	
	protected bool introStep1Done = false,
				   introStep2Done = false,
			 	   introStep3Done = false;
	
	/// <summary>
	/// Index of the card nearest the center, computed as round(|TouchX| / dW) where dW is the card
	/// spacing.
	/// </summary>
	public static float activePage = 0;

	/// <summary>
	/// TouchX is the horizontal scroll in pixels: 0 centers card 0 and -k*dW centers card k.
	/// TouchXAccel holds the last drag direction, +1 when the finger moved left. dMod is the card
	/// spacing as a fraction of screen width.
	/// </summary>
	public static float TouchX = 0,
					  TouchXAccel = 0,
					  dMod = 0.45f;
	
	/// <summary>
	/// Snap distance from the previous frame; DoUpdate skips the relayout while it is unchanged and
	/// nothing is held.
	/// </summary>
	public static float lastDistance = 0;
	
	public static bool Holding = false;
	
	/// <summary>
	/// HoldCounter is the real time the mouse has stayed down, counted from LastHoldTime; past 0.05
	/// s a hold becomes a drag, and 1 s or more stops the release from counting as a tap.
	/// </summary>
	public static float HoldCounter = 0,
					    LastHoldTime = 0;
	
	protected bool showingHelp = false;
	
	protected float startTime = 0;
	
	protected Vector2 mouseDown = new Vector2();
	
	protected Vector2 mouseUp = new Vector2();
	
	protected Vector2 mouseHold = new Vector2();
	
	protected bool mouseDownLastFrame = false, mouseDownThisFrame = false;
	
	/// <summary>
	/// The layer Setup returns, kept so ShowPurchaseDialogue can add and remove the overlay after
	/// Setup has ended.
	/// </summary>
	public static int mLoadingLayer;
	
	/// <summary>
	/// While true, a tap only dismisses the overlay and dragging is ignored; it is also set before
	/// a purchase starts so a second tap cannot start another.
	/// </summary>
	public static bool ShowingErrorPanel = false;
	
	public static bool IsMakingPurchase = false;
	
	// determines if the error panel can be dismissed (used when the user can't cancel purchase)
	public static bool CannotSkipDialogue = false; 
	
	private static Material mTitleAtlas;
	
	/// <summary>
	/// Set by OnPurchaseCompleted and consumed by OnCurrencyUpdate, so the counter only animates on
	/// the balance update that follows a purchase.
	/// </summary>
	public static bool AnimateCurrency = false;
	 
	public static float TimeStarted;
	 
	/// <summary>
	/// Choose which menu the back button or Escape opens; each is cleared once it is used.
	/// </summary>
	public static bool ReturnToPauseMenu = false,
					   ReturnToCustomizationMenu = false;
	
	
	public static int Setup()
	{
		// Clears every existing layer first, so this screen's single layer is the only one drawn.
		SpriteCollection.RemoveLayers();
		
		Material bgMaterial = Resources.Load("GUI/Materials/Backgrounds/mStoreBG") as Material;
		
		// Atlases are picked per language by building the resource path from
		// CritterEscape.CurrentLanguage.
		mTitleAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
		Material mAboutMaterial = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mAboutAtlas_" + CritterEscape.CurrentLanguage) as Material;
		Material mStoreAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mStoreAtlas_" + CritterEscape.CurrentLanguage) as Material;
		
		int backLayer = SpriteCollection.AddLayer();
		
		mLoadingLayer = backLayer;
		
		ShowingErrorPanel = false;
		
		IsMakingPurchase = false;
		
		BG = new Sprite(bgMaterial);
		SpriteCollection.PushBack(backLayer, BG);
		BG.TexturePosition = new Rect(0, 0, 1024f, 1024f);
		
		TitleStore = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(backLayer, TitleStore);
		TitleStore.TexturePosition = new Rect( GUIAtlas.TitleAtlas_TEXT_Store );
		
		TitleCritter = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(backLayer, TitleCritter);
		TitleCritter.TexturePosition = new Rect( GUIAtlas.TitleAtlas_TEXT_CritterTitle );
		
		TitleEscape = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(backLayer, TitleEscape);
		TitleEscape.TexturePosition =  new Rect( GUIAtlas.TitleAtlas_TEXT_EscapeTitle );
		
		LuminContainer = new Sprite(mAboutMaterial);
		SpriteCollection.PushBack(backLayer, LuminContainer);
		LuminContainer.TexturePosition = GUIAtlas.AboutAtlas_GRAPHIC_PowerUpBGPanel;
		
		CurrencyCounter = new TextLabel(backLayer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_Teal);
		CurrencyCounter.SetText("P" + CritterEscape.PlayerPowerUps.ToString());
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR) {
			MobaCointer = new TextLabel(backLayer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_Teal);
			MobaCoinStore = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(backLayer, MobaCoinStore);
			MobaCoinStore.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_IxdalorCoinStorePanel;
		}
		
		Containers = new Dictionary<int, Sprite>();
		PriceContainers = new Dictionary<int, Sprite>();
		Prices = new Dictionary<int, TextLabel>();
		// One card, one price panel and one price label per page, all stored under the same index
		// so UpdateIcons can move them together.
		for(int i = 0; i < TotalPages; i++) {
			Sprite container = new Sprite(mStoreAtlas);
			SpriteCollection.PushBack(backLayer, container);
			switch(i) {
				case 3:
					container.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton500);
					break;
				case 2:
					container.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton100);
					break;
				case 1:
					container.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton25);
					break;
				default:
					container.TexturePosition = new Rect(GUIAtlas.StoreAtlas_GRAPHIC_StoreButton10);
					break;
			}
			Containers.Add(i, container);
			
			Sprite priceContainer = new Sprite(mAboutMaterial);
			SpriteCollection.PushBack(backLayer, priceContainer);
			priceContainer.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_PowerUpBGPanel);
			priceContainer.Scale = 1.3f;
			PriceContainers.Add(i, priceContainer);
			
			TextLabel pr = new TextLabel(backLayer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_BlueGradient);
			pr.Kerning = -2f;
			// Labels take the price of listing i+1, so card 0 shows listing 1.
			pr.SetText( GetPriceForListing(i+1) );
			Prices.Add(i, pr);
		}
		
		ButtonBack = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(backLayer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
		
		HelpText = new Sprite(mTitleAtlas);
		SpriteCollection.PushBack(backLayer, HelpText);
		HelpText.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_ThesePowerUpsFromPauseMenu);
		
		TimeStarted = Time.time;
		
		// Starts one card spacing to the left, which centers card 1. This line divides by the full
		// width, giving round(0.45) = 0, but DoUpdate recomputes with dW on its first pass and
		// gets 1.
		TouchX = -Screen.width * dMod;
		activePage = Mathf.Round(Mathf.Abs(TouchX) / Screen.width);
		Holding = false;
		Redraw(Screen.width, Screen.height);
		return backLayer;
	}
	
	/// <summary>
	/// Positions are in screen pixels from the top-left, and atlas sizes are multiplied by
	/// GUIAtlas.AspectMod to fit the screen; for example, TitleCritter ends 20 scaled units left of
	/// center and TitleEscape starts 20 right of it.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float iW = screenWidth;
		float iH = screenHeight;
		float halfWidth = iW * 0.5f;
		float x = GUIAtlas.AspectMod.x;
		float y = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0,0, screenWidth, screenHeight);
		
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR) {
			// Position the ixdalor coin store
			MobaCoinStore.ScreenPosition = new Rect(iW - (MobaCoinStore.TexturePosition.width*0.5f + 95) * x,
													iH - (60 + MobaCoinStore.TexturePosition.height*0.5f) * y,
													MobaCoinStore.TexturePosition.width * x,
													MobaCoinStore.TexturePosition.height * y);
		}
		// Position of luminpanel
		LuminContainer.ScreenPosition = new Rect(halfWidth - (LuminContainer.TexturePosition.width*0.5f) * x,
												iH - (LuminContainer.TexturePosition.height+20) * y, 
												LuminContainer.TexturePosition.width * x, 
												LuminContainer.TexturePosition.height * y);
		
		TitleCritter.ScreenPosition = new Rect ( halfWidth - ( TitleCritter.TexturePosition.width + 20 ) * x,
								 25 * y,
								 TitleCritter.TexturePosition.width * x,
								 TitleCritter.TexturePosition.height * y );
		
		TitleEscape.ScreenPosition = new Rect ( halfWidth  + (20) * x,
								 25 * y,
								 TitleEscape.TexturePosition.width * x,
								 TitleEscape.TexturePosition.height * y );
		
		TitleStore.ScreenPosition = new Rect ( halfWidth + (280) * x,
								 10 * y,
								 TitleStore.TexturePosition.width * x,
								 TitleStore.TexturePosition.height * y );
	
		ButtonBack.ScreenPosition = new Rect( (65 - ButtonBack.TexturePosition.width*0.5f) * x, 
									  screenHeight - (65 + ButtonBack.TexturePosition.height*0.5f) * y, 
									  ButtonBack.TexturePosition.width * x,
									  ButtonBack.TexturePosition.height * y);
		
		HelpText.ScreenPosition = new Rect( halfWidth - HelpText.TexturePosition.width*0.5f * x, 
										150 * y, 
										HelpText.TexturePosition.width * x, 
										HelpText.TexturePosition.height * y);

		// The cards and counter depend on TouchX and on the text width, so they are laid out by
		// their own methods, which also run on their own later.
		UpdateIcons();
		UpdateCurrencyCounter();
	}
	
	public static void UpdateIcons()
	{
		float iW = Screen.width;
		float dW = iW * dMod;
		float iH = Screen.height;
		float hW = iW * 0.5f;
		float hH = iH * 0.5f;
		float x = GUIAtlas.AspectMod.x;
		float y = GUIAtlas.AspectMod.y;
		
		for(int i = 0; i < TotalPages; i++) {
			// Each card sits dW further right than the previous one, shifted by TouchX; with
			// TouchX = -dW, card 1 has offset 0 and is centered.
			float offset = TouchX + dW * i;
			Prices[i].SetPosition(new Rect(offset + hW - Prices[i].TotalWidth*0.5f * x, hH - (Prices[i].TotalHeight*0.5f - 200) * y,0,0));
			
			Containers[i].ScreenPosition = new Rect(offset + hW - Containers[i].TexturePosition.width*x*0.5f, 
													hH - (Containers[i].TexturePosition.height - 75)*y*0.5f, 
													Containers[i].TexturePosition.width*x, 
													Containers[i].TexturePosition.height*y);
			
			PriceContainers[i].ScreenPosition = new Rect(offset + hW - PriceContainers[i].TexturePosition.width*x*0.5f, 
													hH - (PriceContainers[i].TexturePosition.height - 400)*y*0.5f, 
													PriceContainers[i].TexturePosition.width*x, 
													PriceContainers[i].TexturePosition.height*y);
			// Fades with distance from center: card 0 at offset -0.45*width gets 1 - 0.675 =
			// 0.325. Card 3 at 0.9*width gets -0.35, which the card and panel raise to 0.2 while
			// the price keeps the unclamped value.
			float cardAlpha = 1 - Mathf.Abs(offset / Screen.width) * 1.5f;
			float priceAlpha = cardAlpha;
			if(cardAlpha < 0.2f) {
				cardAlpha = 0.2f;
			}
			
			Prices[i].SetAlpha(priceAlpha);
			Containers[i].Alpha = cardAlpha;
			PriceContainers[i].Alpha = cardAlpha;
		}
	}
	
	/// <summary>
	/// Rebuilds the text before positioning so TotalWidth is current when the label is centered;
	/// characters not in the font map are skipped by TextLabel.SetText.
	/// </summary>
	public static void UpdateCurrencyCounter()
	{
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR) {
			// Position the ixdalor coin store
			MobaCointer.SetPosition(new Rect(Screen.width - (MobaCointer.TotalWidth*0.5f + 95) * GUIAtlas.AspectMod.x,
													Screen.height - (40 + MobaCointer.TotalHeight*0.5f) * GUIAtlas.AspectMod.y,
													0, 0));
			
			CurrencyCounter.SetText("P" + CritterEscape.PlayerPowerUps.ToString());
			CurrencyCounter.SetPosition( new Rect(Screen.width * 0.5f - CurrencyCounter.TotalWidth*0.5f * GUIAtlas.AspectMod.x, 
												Screen.height - (CurrencyCounter.TotalHeight + 27) * GUIAtlas.AspectMod.y, 
												0, 0));
		} else {
			CurrencyCounter.SetText("P" + CritterEscape.PlayerPowerUps.ToString());
			CurrencyCounter.SetPosition( new Rect(Screen.width * 0.5f - CurrencyCounter.TotalWidth*0.5f * GUIAtlas.AspectMod.x, 
												Screen.height - (CurrencyCounter.TotalHeight + 27) * GUIAtlas.AspectMod.y, 
												0, 0));
		}
	}
	
	public static void Close()
	{
		// Dropped before the layers are cleared so a later ShowPurchaseDialogue does not try to
		// remove it from a layer that is gone.
		LoadingBG = null;
		
		SpriteCollection.RemoveLayers();
		// Reports the seconds since Setup stamped TimeStarted.
		CritterEscape.TrackEvent("Time Logged In Store", Time.time - TimeStarted, true);
		Debug.Log("StoreMenu was closed");
		
		if( StoreMenuInstance != null ) {
			Debug.Log("Unregistering from Currency Update event");
		}
	}
	
	public static void ResetPositions()
	{
		// TouchX 0 centers card 0.
		activePage = 0;
		TouchX = 0;
	}
	
	private void Awake()
	{
		// Registers the component in the static field so other code can reach its instance
		// methods.
		StoreMenuInstance = this;
		startTime = 0;
		StartCoroutine(CoroutineUpdate());
		
		// Seeds lastTime so the first snap step in DoUpdate uses one frame's delta and not the
		// whole time since startup.
		lastTime = Time.realtimeSinceStartup;
	}
	
	private void Start()
	{
	}
	
	private void OnDestroy()
	{
		Debug.Log("StoreMenu Instance was destroyed");
	}
	
	public void OnCurrencyUpdate(bool success, IDictionary<string,int> balances)
	{
		if(success) {
				// Only this one balance key updates the stored count; on success without it
				// nothing changes.
				if ( balances.ContainsKey( "2840547487" ) ) {
					CritterEscape.PlayerPowerUpsPurchased = balances["2840547487"];
					UpdateCurrencyCounter();
					
					if(AnimateCurrency) {
						StartCoroutine("AnimateCurrencyCounter");
					}
				}
			} else {
				Debug.Log("OnCurrencyUpdate unsuccessful");
			}
	}
	
	/// <summary>
	/// Scales the counter to 2 and fades it to 0 over 0.5 s, waits 0.6 s of real time so both
	/// tweens finish, then snaps back to scale 1 and alpha 1.
	/// </summary>
	private IEnumerator AnimateCurrencyCounter()
	{
		// Cleared first so another balance update does not start a second animation.
		AnimateCurrency = false;
		CurrencyCounter.AnimateScale(2, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		CurrencyCounter.AnimateAlpha(0, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		float t = Time.realtimeSinceStartup;
		float d = Time.realtimeSinceStartup - t;
		while( d < 0.6f) {
			d = Time.realtimeSinceStartup - t;
			yield return null;
		}
		
		CurrencyCounter.SetScale(1);
		CurrencyCounter.SetAlpha(1);
	}
	
	/// <summary>
	/// Cancel and failure both show a skippable overlay and release the purchase lock.
	/// </summary>
	public void OnPurchaseCancelled(string error)
	{
		ShowPurchaseDialogue("Sorry...", error);
		
		IsMakingPurchase = false;
		CannotSkipDialogue = false;
	}
	
	public void OnPurchaseFailed(string error)
	{
		ShowPurchaseDialogue("Sorry...", error);
		
		IsMakingPurchase = false;
		CannotSkipDialogue = false;
	}
	
	public void OnPurchaseCompleted(string productIdentifier, string receipt, int quantity)
	{
		Debug.Log("Purchase completed    productId: " + productIdentifier + "    quantity: " + quantity) ;
		
		// Two events are sent for each purchase, one with a platform-tagged name and one plain.
		CritterEscape.TrackEvent("Purchased[iOS - Crystal]: " + productIdentifier, true);
		CritterEscape.TrackEvent("Purchased: " + productIdentifier, true);
		
		// The name comes from GetNameForListing, which only knows the ids GetProductIdForListing
		// returns; any other id shows "item".
		ShowPurchaseDialogue("Congratulations", "You have purchased " + GetNameForListing(productIdentifier));
		
		// show purchase animation
		AnimateCurrency = true;
		
		IsMakingPurchase = false;
		CannotSkipDialogue = false;
	}
	
	/// <summary>
	/// Only hides the overlay by setting its alpha to 0; the sprite stays on the layer until the
	/// next ShowPurchaseDialogue or Close removes it.
	/// </summary>
	private void AlertButtonClicked(string text)
	{
		if(CannotSkipDialogue == false) {
			ShowingErrorPanel = false;
			if(LoadingBG != null) {
				LoadingBG.Alpha = 0;
			}
		}
	}
	
	private void AlertButtonCanceled()
	{
		if(CannotSkipDialogue == false) {
			ShowingErrorPanel = false;
			if(LoadingBG != null) {
				LoadingBG.Alpha = 0;
			}
		}
	}
	
	public static void ShowPurchaseDialogue(string title, string msg)
	{
		ShowPurchaseDialogue(title, msg, false);
	}
	
	/// <summary>
	/// Replaces any earlier overlay so repeated calls do not stack dimming sprites, then covers the
	/// whole screen with BlackSpace at 0.85 alpha. notSkippable true keeps taps from dismissing it.
	/// </summary>
	public static void ShowPurchaseDialogue(string title, string msg, bool notSkippable)
	{
		ShowingErrorPanel = true;
		CannotSkipDialogue = notSkippable;
		
		if(LoadingBG != null) {
			SpriteCollection.Remove(mLoadingLayer, LoadingBG);
		}
		
		LoadingBG = null;
		if(LoadingBG == null) {
			LoadingBG = new Sprite(mTitleAtlas);
			SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
		}
		LoadingBG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		LoadingBG.ScreenPosition = new Rect(0, 0, Screen.width, Screen.height);
		LoadingBG.Alpha = 0.85f;
	}
	
	/// <summary>
	/// Runs once per frame after rendering, for as long as this component runs the coroutine; input
	/// and snapping happen here and not in Update.
	/// </summary>
	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			DoUpdate();
			HandleIntroAnimations();
		}
	}
	
	protected float lastTime = 0;
	
	private void DoUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape leaves for the same menu BackHit picks, then returns early so nothing else
			// runs this frame.
			CritterEscape.DisplayMenu(ReturnToPauseMenu ? "PauseMenu" : ReturnToCustomizationMenu ? "CustomizationMenu" : "StartMenu");
			ReturnToPauseMenu = ReturnToCustomizationMenu = false;
			return;
		}
		
		if(Input.GetKeyDown(KeyCode.Menu)) {
			return;
		}
		
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		// check for clicks
		if(!IsMakingPurchase) {
			// Clicks and drags are ignored while IsMakingPurchase is set.
			DoClick();
		}
		
		
		// Must follow DoClick, which compares the last and current frame to detect press and
		// release edges.
		mouseDownLastFrame = mouseDownThisFrame;
		
		
		float dW = Screen.width * dMod;
		// How far TouchX is past the last card boundary, in pixels. With TouchX = -1.3*dW it is
		// 0.3*dW, and adding it eases TouchX back toward -dW (card 1).
		float distance = -TouchX % dW;
		// After a leftward drag (TouchXAccel > 0), more than 20% past a boundary and not on the
		// last card, the target flips to the next card: 0.3*dW becomes -0.7*dW, easing toward
		// -2*dW.
		if(distance > dW * 0.2f && TouchXAccel > 0 && TouchX > (TotalPages-1) * -dW) {
			distance = (dW - distance) * -1;
		}
		// After a rightward drag, only a card moved more than 80% of the way flips; otherwise it
		// settles back.
		if(distance > dW * 0.8f && TouchXAccel < 0) {
			distance = (dW - distance) * -1;
		}
		
		activePage = Mathf.Round(Mathf.Abs(TouchX) / dW);
		
		if(!Holding) {
			// Moves 5 times the remaining distance per second of real time, so the approach slows
			// as it nears the target.
			TouchX += distance * (Time.realtimeSinceStartup - lastTime) * 5;
			
			// Within one pixel, TouchX is rounded to an exact multiple of dW so the loop stops
			// moving.
			if(Mathf.Abs(distance) < 1) {
				TouchX = Mathf.Round(TouchX / dW) * dW;
			}
		}
		
		
		// Skips the relayout when settled and not dragging.
		if(Holding || distance != lastDistance) {
			UpdateIcons();
		}
		lastTime = Time.realtimeSinceStartup;
		
		lastDistance = distance;
	}
	
	
	
	public void DoClick()
	{
		// Nothing is read while StoreUI.cam is enabled.
		if(StoreUI.cam.enabled) {
			return;
		}
		
		float mX = Input.mousePosition.x;
		// Mouse Y is flipped because Input.mousePosition counts from the bottom while sprite rects
		// count from the top.
		float mY = Screen.height - Input.mousePosition.y;
		if(mouseDownLastFrame && mouseDownThisFrame) {
			if(!ShowingErrorPanel) {
				if(HoldCounter > 0.05f) {
					float dW = Screen.width * dMod;
					float dist = mouseHold.x - mX;
					
					// mouseHold holds last frame's position, so dist is one frame's motion and the
					// cards follow the finger.
					TouchX -= dist;
					
					// prevent over right drag
					if(TouchX > dW * 0.48f) {
						TouchX = dW * 0.48f;
					}
					// prevent over left drag
					if(TouchX < (TotalPages-0.52f) * dW * -1) {
						TouchX = (TotalPages-0.52f) * dW * -1;
					}
					
					if(dist > 0) {
						TouchXAccel = 1;
					} else if(dist < 0) {
						TouchXAccel = -1;
					}				
					Holding = true;
				}
				
				HoldCounter += Time.realtimeSinceStartup - LastHoldTime;
				LastHoldTime = Time.realtimeSinceStartup;
			}
		} else {
			// Any frame without both frames down ends the hold and resets the timer.
			HoldCounter = 0;
			Holding = false;
		}
		
		// Press edge: record where the press began for the tap checks on release.
		if(!mouseDownLastFrame && mouseDownThisFrame) {
			mouseHold = new Vector2(mX, mY);
			mouseDown = new Vector2(mX, mY);
		}
		
		if(mouseDownLastFrame && !mouseDownThisFrame) {
			
			// sets listener for holding the screen
			LastHoldTime = Time.realtimeSinceStartup;
			
			mouseUp = new Vector2(mX, mY);
			
			// A release only counts as a tap if it was held less than 1 s in total.
			if(HoldCounter < 1) {
				if(!ShowingErrorPanel) {
					// HIT BACK BUTTON??
					if(ButtonBack.ScreenPosition.Contains( mouseDown ) && ButtonBack.ScreenPosition.Contains( mouseUp )) {
						StartCoroutine("BackHit");
					} else {
						// Only the centered card accepts a tap; rounding keeps the index within
						// 0..TotalPages-1 as long as the drag limits hold.
						int act = (int)Mathf.Round(activePage);
						if( Containers[act].ScreenPosition.Contains( mouseDown ) ) {
							if( Containers[act].ScreenPosition.Contains( mouseUp ) ) {
								// make purchase / clicked on a button
								
								ShowingErrorPanel = true;
								StartCoroutine(PurchaseItem(act+1));
							}
						}
					}
				} else {
					// With the overlay up, a tap only dismisses it when it is skippable.
					if(CannotSkipDialogue == false) {
						ShowingErrorPanel = false;
						if(LoadingBG != null) {
							LoadingBG.Alpha = 0;
						}
					}
				}
			}
		}
		
		// update holding
		mouseHold = new Vector2(mX, mY);
	}
	
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
										new Vector3(1, 0, 0), 
										new Vector3(1, 0, 0), 
										2);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		float t = Time.realtimeSinceStartup;
		// Waits 0.4 s of real time so the button animation and click sound play before the menu
		// changes.
		while( Time.realtimeSinceStartup - t < 0.4f ) {
			yield return null;
		}
		
		if(ReturnToPauseMenu) {
			ReturnToPauseMenu = false;
			CritterEscape.DisplayMenu("PauseMenu");
		} else if(ReturnToCustomizationMenu) {
			ReturnToCustomizationMenu = false;
			CritterEscape.DisplayMenu("CustomizationMenu");
		} else {
			CritterEscape.DisplayMenu("StartMenu");
		}
	}
	
	public void HandleIntroAnimations()
	{
		// A startTime of 0 means unset; it is stamped on the first call after Awake resets it.
		if(startTime == 0) {
			startTime = Time.realtimeSinceStartup;
		}
		
		float timeElapsed = Time.realtimeSinceStartup - startTime;
		
		if(timeElapsed > 0.1f && !introStep1Done) {
			introStep1Done = true;
		}
	}
	
	
	
	/// <summary>
	/// id is a 1-based listing id, so the card animated is Containers[id - 1].
	/// </summary>
	private IEnumerator PurchaseItem(int id)
	{
		SelrolinGUIInterpolation.InterpolateGUI(Containers[id-1], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
										new Vector3(1, 0, 0), 
										new Vector3(1, 0, 0), 
										2);
		CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
		
		float t = Time.realtimeSinceStartup;
		
		while(Time.realtimeSinceStartup - t < 0.4f) {
			yield return null;
		}
		
		// Shows an overlay that taps cannot dismiss, for 1.5 s of real time, before the power-ups
		// are added.
		ShowPurchaseDialogue("a", "b", true);
		
		t = Time.realtimeSinceStartup;
		
		while(Time.realtimeSinceStartup - t < 1.5f) {
			yield return null;
		}
		
		LoadingBG.Alpha = 0;
		ShowingErrorPanel = false;
		
		IsMakingPurchase = false;
		CannotSkipDialogue = false;
		
		// Adds the listing's amount, for example 25 for id 2, then refreshes and animates the
		// counter.
		CritterEscape.PlayerPowerUpsPurchased += GetIntAmountForListing(id);
		UpdateCurrencyCounter();
		
		StartCoroutine("AnimateCurrencyCounter");
	}
	
	/// <summary>
	/// The listing helpers map ids 1 to 4 to the four tiers, and any other id falls back to the
	/// values for id 1. The amount, name and product-id tables must stay in the same order.
	/// </summary>
	public static string GetAmountForListing(int id)
	{
		switch(id) {
			case 1:
				return "10";
			case 2:
				return "25";
			case 3:
				return "100";
			case 4:
				return "500";
			default:
				return "10";
		}
	}
	
	/// <summary>
	/// Reverse of GetProductIdForListing, turning a store product id back into a display name.
	/// </summary>
	public static string GetNameForListing(string productId)
	{
		switch(productId) {
			case "100lumins":
				return "10 Powerups";
			case "500lumins":
				return "25 Powerups";
			case "1000lumins":
				return "100 Powerups";
			case "10000lumins":
				return "500 Powerups";
			default:
				return "item";
		}
	}
	
	public static string GetNameForId(int id)
	{
		switch(id) {
			case 1:
				return "10 Powerups";
			case 2:
				return "25 Powerups";
			case 3:
				return "100 Powerups";
			case 4:
				return "500 Powerups";
			default:
				return "item";
		}
	}
	
	public static int GetIntAmountForListing(int id)
	{
		switch(id) {
			case 1:
				return 10;
			case 2:
				return 25;
			case 3:
				return 100;
			case 4:
				return 500;
			default:
				return 10;
		}
	}
	
	public static string GetProductIdForListing(int id)
	{
		switch(id) {
			case 1:
				return "100lumins";
			case 2:
				return "500lumins";
			case 3:
				return "1000lumins";
			case 4:
				return "10000lumins";
			default:
				return "100lumins";
		}
	}
	
	public static string GetIxdalorProductId(int id)
	{
		switch(id) {
			case 1:
				return "pwr10";
			case 2:
				return "pwr25";
			case 3:
				return "pwr100";
			case 4:
				return "pwr500";
			default:
				return "pwr10";
		}
	}
	
	/// <summary>
	/// Price strings start with C and are drawn by the BlueGradient font, so each character must
	/// exist in that font map.
	/// </summary>
	public static string GetPriceForListing(int id)
	{
		switch(id) {
			case 1:
				return "C100";
			case 2:
				return "C300";
			case 3:
				return "C500";
			case 4:				
				return "C1000";
			default:
				return "C100";
		}
	}
}
