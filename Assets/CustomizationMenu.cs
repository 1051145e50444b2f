/*
 * Builds a horizontally swiped menu of hat cards and handles equipping and buying hats. Setup
 * loads two atlas materials for the current language into one sprite layer and builds a card for
 * each hat id in OrderedSet: owned hats come first, then unowned ones, then a 999 buy-all card
 * when fewer than three hats are owned. Redraw places the fixed elements and calls UpdateIcons,
 * which places each card at TouchX plus its index times Screen.width * dMod. A coroutine started
 * in Awake runs DoUpdate after each frame, where DoClick turns drags into TouchX changes and taps
 * into back, store, equip or purchase actions, after which TouchX eases to a page boundary. Most
 * state is static and shared between the static layout methods and the single instance, and
 * ActiveDialogue and CannotSkipDialogue decide which taps are handled.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;


public class CustomizationMenu : MonoBehaviour
{
	
	/// <summary>
	/// Number of regular hat ids (1 to 12) that Setup walks. It is also the bound for clamping
	/// drags and snapping; the 999 buy-all card is not counted.
	/// </summary>
	public static int TotalPages = 12;
	/// <summary>
	/// Fraction of the screen width between neighbouring cards. With a 1000 px wide screen, cards
	/// sit 300 px apart, and that width is one page.
	/// </summary>
	public static float dMod = 0.3f;
	
	public static Sprite BG;
	public static Sprite CenterPanel;
	public static Sprite ButtonBack;
	public static Sprite TitleText;
	public static Sprite LoadingBG;
	public static Sprite CurrencyContainer;
	public static Sprite StoreButton;
	public static Sprite EquippedBorder;
	
	/// <summary>
	/// Pieces of the purchase popup. Setup hides them with alpha 0 or scale 0, and
	/// DisplayPurchaseDialogue reveals them.
	/// </summary>
	public static Sprite PP_TCB;
	public static Sprite PP_BuyButton;
	public static Sprite PP_CancelButton;
	
	public static GUIPanel PurchasePanel;
	public static Sprite PurchaseDialogue;
	public static TextLabel CurrencyCounter;
	
	/// <summary>
	/// HandleIntroAnimations sets introStep1Done 0.1 s after its first call.
	/// </summary>
	protected bool introStep1Done = false;
	protected bool introStep2Done = false;
	protected bool introStep3Done = false;
	protected bool showingHelp = false;
	/// <summary>
	/// Zero means HandleIntroAnimations has not yet stored its start time.
	/// </summary>
	protected float startTime = 0;
	
	/// <summary>
	/// mouseDown and mouseUp hold the press and release points, with y measured from the top of the
	/// screen. A tap acts only when both points fall in the same element's rect. mouseHold is last
	/// frame's pointer position and gives the per-frame drag delta.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	/// <summary>
	/// Comparing these two flags gives the press frame (false then true) and the release frame
	/// (true then false). DoUpdate copies this frame's value into last frame's only after DoClick
	/// has run.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	/// <summary>
	/// ItemHit, BackHit, PurchaseItem and PurchaseAllItems set this flag, which blocks further tap
	/// actions. Only the purchase coroutines clear it again.
	/// </summary>
	protected bool isTapped = false;
	
	private static Material HUDAtlas;
	private static Material mCustomizationAtlas;
	
	protected float lastTime;
	
	/// <summary>
	/// Each map is keyed by hat id (1 to 12 or 999). Setup fills all of them in the same loop, so
	/// every id in OrderedSet has an entry in each map, and UpdateIcons indexes them without
	/// checks.
	/// </summary>
	public static Dictionary<int, TextLabel> Prices;
	public static Dictionary<int, Sprite> Containers;
	public static Dictionary<int, Sprite> Logos;
	public static Dictionary<int, Sprite> TypeIcons;
	public static Dictionary<int, Sprite> Titles;
	public static Dictionary<int, Sprite> Descriptions;
	public static Dictionary<int, Sprite> PriceContainers;
	/// <summary>
	/// Display order of the cards. A card's index in this list is its page number.
	/// </summary>
	public static List<int> OrderedSet;
	
	public static CustomizationMenu CustomizationMenuInstance;
	
	/// <summary>
	/// Page index as a float. Setup sets it to the index of the equipped hat's card, and DoUpdate
	/// recomputes it each frame from TouchX.
	/// </summary>
	public static float activePage = 0;
	/// <summary>
	/// Horizontal scroll offset in pixels. Page n is centred when TouchX equals -n * pageWidth, so
	/// TouchX is 0 on the first card and grows more negative further along.
	/// </summary>
	public static float TouchX = 0;
	/// <summary>
	/// Direction of the last drag step: +1 when the pointer moved left and -1 when it moved right.
	/// The value is kept after release so DoUpdate can bias which boundary it snaps to.
	/// </summary>
	public static float TouchXAccel = 0;
	/// <summary>
	/// The snap distance from the previous frame. DoUpdate redoes the card layout only when the
	/// distance changes or a drag is in progress.
	/// </summary>
	public static float lastDistance = 0;
	/// <summary>
	/// Holding becomes true once a press has lasted more than 0.05 s. HoldCounter adds up the
	/// seconds held, and LastHoldTime is the timestamp it measures from.
	/// </summary>
	public static bool Holding = false;
	public static float HoldCounter = 0;
	public static float LastHoldTime = 0;
	public static int mLoadingLayer;
	/// <summary>
	/// While ActiveDialogue is true, releases go to the dialogue branch of DoClick instead of the
	/// buttons and cards. While CannotSkipDialogue is true, DoClick is not called at all.
	/// </summary>
	public static bool ActiveDialogue;
	public static bool CannotSkipDialogue;
	public static float TimeStarted = 0;
	/// <summary>
	/// Must run before Redraw, UpdateIcons or any dialogue method, because they all dereference the
	/// static sprites and maps created here. Returns the id of the new sprite layer.
	/// </summary>
	public static int Setup()
	{
		// Clears every existing layer first, so the menu's layer is the only one left and
		// rebuilding does not stack copies.
		SpriteCollection.RemoveLayers();
		// Both material paths include the language twice, as a folder and as a file-name suffix,
		// so each language has its own atlas.
		HUDAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mHUDAtlas_" + CritterEscape.CurrentLanguage) as Material;
		mCustomizationAtlas = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mCustomizationAtlas_" + CritterEscape.CurrentLanguage) as Material;
		
		int layer = SpriteCollection.AddLayer();
		mLoadingLayer = layer;
		ActiveDialogue = false;
		CannotSkipDialogue = false;
		
		BG = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_Black);
		// BG is a full-screen black quad at 60% opacity that dims whatever is behind the menu;
		// Redraw sizes it to the screen.
		BG.Alpha = 0.6f;
		
		CenterPanel = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, CenterPanel);
		CenterPanel.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_DimmerSlice);
		
		TitleText = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, TitleText);
		TitleText.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_TEXT_HeadingCustomize);
		
		StoreButton = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, StoreButton);
		StoreButton.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_StoreButton);
		
		CurrencyContainer = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, CurrencyContainer);
		CurrencyContainer.TexturePosition = GUIAtlas.CustomizationAtlas_GRAPHIC_CurrencyContainer;
		
		// The counter draws its digits from the customization atlas with the currency font glyphs.
		CurrencyCounter = new TextLabel(layer, mCustomizationAtlas, GUIAtlas.CustomizationAtlas_NUMBERS_CurrencyFont);
		CurrencyCounter.SetText("C " + CritterEscape.PlayerPowerUps);
		
		// On IXDALOR the counter keeps the text set just above, because UpdateCurrencyCounter does
		// not rewrite it there.
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR){
		}
		else{
			CurrencyCounter.SetText("C " + CritterEscape.PlayerPowerUps);
		}
		
		EquippedBorder = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, EquippedBorder);
		EquippedBorder.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemEquipped);
		// Same 1.15 scale as the containers and logos, so the border lines up with a card frame.
		EquippedBorder.Scale = 1.15f;
		
		// New maps are created on every Setup, so old entries are dropped. Add would throw on a
		// duplicate id, but each id enters OrderedSet once.
		Containers = new Dictionary<int, Sprite>();
		Logos = new Dictionary<int, Sprite>();
		TypeIcons = new Dictionary<int, Sprite>();
		Titles = new Dictionary<int, Sprite>();
		Descriptions = new Dictionary<int, Sprite>();
		PriceContainers = new Dictionary<int, Sprite>();
		Prices = new Dictionary<int, TextLabel>();
		
		int purchaseCount = 0;
		OrderedSet = new List<int>();
		
		// The first pass collects owned hats (pref "HAT<i>" equal to 1) and the second collects
		// the rest. Example: owning hats 4 and 9 gives the order 4, 9, 1, 2, 3, 5, 6, 7, 8, 10,
		// 11, 12, then 999.
		for(int i = 1; i <= TotalPages; i++){
			if(PlayerPrefs.GetInt("HAT" + i) == 1){
				purchaseCount++;
				OrderedSet.Add(i);
			}
		}
		for(int i = 1; i <= TotalPages; i++){
			if(PlayerPrefs.GetInt("HAT" + i) != 1){
				OrderedSet.Add(i);
			}
		}
		// The buy-all card is added only while fewer than three hats are owned; with three or more
		// owned the list holds just the 12 hat ids.
		if(purchaseCount < 3){
			OrderedSet.Add(999);
		}
		
		string orderComment = "Hat Order: [ ";
		int orderCounter = 0;
		foreach(int hatId in OrderedSet){
			// activePage becomes the index of the card whose name matches the equipped hat. If no
			// name matches, for example with "Basic", the static keeps its previous value.
			if(CustomizationMenu.GetNameForHatId(hatId) == CritterEscape.ActiveHat){
				activePage = orderCounter;
			}
			orderCounter++;
			
			
			// orderComment only builds a log line showing the card order.
			orderComment += hatId + ", ";
			
			Sprite container = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, container);
			container.TexturePosition = CustomizationMenu.GetContainerRectForCustomization(hatId);
			container.Scale = 1.15f;
			Containers.Add(hatId, container);
			
			Sprite logo = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, logo);
			logo.TexturePosition = CustomizationMenu.GetLogoRectForCustomization(hatId);
			logo.Scale = 1.15f;
			Logos.Add(hatId, logo);
			
			Sprite typeIcon = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, typeIcon);
			typeIcon.TexturePosition = CustomizationMenu.GetTypeRectForCustomization(hatId);
			TypeIcons.Add(hatId, typeIcon);
			
			Sprite title = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, title);
			title.TexturePosition = CustomizationMenu.GetTitleRectForCustomization(hatId);
			Titles.Add(hatId, title);
			
			Sprite description = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, description);
			description.TexturePosition = CustomizationMenu.GetDescriptionRectForCustomization(hatId);
			Descriptions.Add(hatId, description);
			
			Sprite PriceBG = new Sprite(mCustomizationAtlas);
			SpriteCollection.PushBack(layer, PriceBG);
			PriceBG.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CurrencyContainerSmall);
			PriceContainers.Add(hatId, PriceBG);
			
			TextLabel Price = new TextLabel(layer, mCustomizationAtlas, GUIAtlas.CustomizationAtlas_NUMBERS_CurrencyFont);
			Price.Kerning = -2;
			// The price text comes from GetPriceForListing, which gives "0" for the 999 card.
			Price.SetText("" + CustomizationMenu.GetPriceForListing(hatId));
			Prices.Add(hatId, Price);
			
			// On the buy-all card both the logo and the price stay fully visible. Owned hats hide
			// the price and its box, and unowned hats dim the logo to 45%.
			if(hatId != 999){
				if(PlayerPrefs.GetInt("HAT" + hatId) == 1){
					PriceBG.Alpha = 0;
					Price.SetAlpha(0);
				}else{
					logo.Alpha = 0.45f;
				}
			}
		}
		orderComment += "]";
		Debug.Log(orderComment);
		
		ButtonBack = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BackButton);
		
		// LoadingBG is a second full-screen black quad, created after the cards so it can dim
		// them. It starts transparent and the purchase flows set it to 0.85.
		LoadingBG = new Sprite(mCustomizationAtlas);
		SpriteCollection.PushBack(layer, LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_Black);
		LoadingBG.Alpha = 0;
		
		// The panel is 550 x 280 atlas units, scaled per axis by AspectMod. It starts transparent.
		PurchasePanel = new GUIPanel(layer, HUDAtlas, GUIAtlas.HUDAtlas_9SLICE_Standard);
		PurchasePanel.SetSize(new Vector2(550 * GUIAtlas.AspectMod.x, 280 * GUIAtlas.AspectMod.y));
		PurchasePanel.SetAlpha(0f);
		
		PP_TCB = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PP_TCB);
		PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
		PP_TCB.Alpha = 0;
		
		PP_BuyButton = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PP_BuyButton);
		PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);
		// Scale 0 keeps the buttons invisible and gives them a zero-size rect until
		// DisplayPurchaseDialogue animates them in.
		PP_BuyButton.Scale = 0;
		
		PP_CancelButton = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PP_CancelButton);
		PP_CancelButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CancelPurchaseButton);
		PP_CancelButton.Scale = 0;
		
		PurchaseDialogue = new Sprite(HUDAtlas);
		SpriteCollection.PushBack(layer, PurchaseDialogue);
		PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfPowerUps);
		PurchaseDialogue.Alpha = 0;
		
		// Close uses this timestamp to report how long the menu was open.
		TimeStarted = Time.time;
		// Scrolls so the equipped hat's card is centred. Example: a 1000 px screen with activePage
		// 2 gives TouchX = 1000 * 0.3 * -2 = -600.
		TouchX = Screen.width * dMod * -activePage;
		Holding = false;
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	/// <summary>
	/// Lays out the fixed elements. Every size is the atlas region's size times AspectMod, and
	/// every position is a Rect with its origin at the top left and y growing downward. It finishes
	/// by placing the cards and the counter.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float ScreenX = (float)screenWidth;	
		float ScreenY = (float)screenHeight;	
		float CenterX = ScreenX * 0.5f;	
		float CenterY = ScreenY * 0.5f;
		
		float ModX = GUIAtlas.AspectMod.x;
		float ModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		LoadingBG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		
		// A full-width strip centred vertically and raised 20 scaled units.
		CenterPanel.ScreenPosition = new Rect(
			0,
			CenterY - (CenterPanel.TexturePosition.height * 0.5f + 20) * ModY,
			screenWidth,
			CenterPanel.TexturePosition.height * ModY
			);
		
		// Anchored to the bottom-right corner of the screen.
		StoreButton.ScreenPosition = new Rect(
			ScreenX - StoreButton.TexturePosition.width*ModX,
			ScreenY - StoreButton.TexturePosition.height*ModY,
			StoreButton.TexturePosition.width*ModX,
			StoreButton.TexturePosition.height*ModY
			);
		
		// Centred horizontally, with its bottom edge 44 scaled units above the screen bottom.
		CurrencyContainer.ScreenPosition = new Rect(
			CenterX - CurrencyContainer.TexturePosition.width * 0.5f * ModX,
			ScreenY - (CurrencyContainer.TexturePosition.height + 44) * ModY,
			CurrencyContainer.TexturePosition.width*ModX,
			CurrencyContainer.TexturePosition.height*ModY
			);
		
		TitleText.ScreenPosition = new Rect(
			CenterX - TitleText.TexturePosition.width * 0.5f*ModX,
			CenterY - (TitleText.TexturePosition.height * 0.5f + 227) * ModY,
			TitleText.TexturePosition.width*ModX,
			TitleText.TexturePosition.height*ModY
			);
		
		// Centred on the point 65 scaled units in from the left edge and up from the bottom.
		// Example: a 100-wide texture with ModX 1 gives x = 65 - 50 = 15.
		ButtonBack.ScreenPosition = new Rect(
			(65-ButtonBack.TexturePosition.width * 0.5f)*ModX,
			ScreenY - (65+ButtonBack.TexturePosition.height * 0.5f)*ModY,
			ButtonBack.TexturePosition.width*ModX,
			ButtonBack.TexturePosition.height*ModY);
		
		
		// The panel is placed by its centre, 5 scaled units above the screen centre.
		PurchasePanel.SetPosition(new Vector2(CenterX, CenterY-5*ModY));
		
		CustomizationMenu.UpdateIcons();
		CustomizationMenu.UpdateCurrencyCounter();
	}
	
	/// <summary>
	/// Places every card element for the current TouchX. Card i is centred at CenterX + TouchX + i
	/// * offsetDistance. Example: with a 1000 px screen and TouchX -300, card 1 has set = 0 and
	/// sits in the middle.
	/// </summary>
	public static void UpdateIcons()
	{
		float screenX = Screen.width;
		float offsetDistance = screenX * dMod;
		float screenY = Screen.height;
		float CenterX = screenX * 0.5f;	
		float CenterY = screenY * 0.5f;
		
		float ModX = GUIAtlas.AspectMod.x;
		float ModY = GUIAtlas.AspectMod.y;
		
		int setCounter = 0;
		// All card parts are raised 35 scaled units. Relative to the card centre, the price and
		// its box sit 98 units lower, the title 102 higher, the description 163 lower, and the
		// type icon 83 to the right and 70 higher.
		float yOffset = 35;
		
		
		
		foreach(int hatId in OrderedSet)
		{
			float set = TouchX + offsetDistance * setCounter;
			setCounter++;
			
			Containers[hatId].ScreenPosition = new Rect(
				set + CenterX - Containers[hatId].TexturePosition.width * ModX * 0.5f, 
				CenterY - (Containers[hatId].TexturePosition.height * 0.5f + yOffset) * ModY, 
				Containers[hatId].TexturePosition.width * ModX,
				Containers[hatId].TexturePosition.height * ModY
				);
			
			// Width and height are 0 because the label is placed by its corner only. TotalWidth
			// and TotalHeight centre the text on the card.
			Prices[hatId].SetPosition(new Rect(
				set + CenterX - Prices[hatId].TotalWidth * 0.5f * ModX, 
				CenterY - (Prices[hatId].TotalHeight * 0.5f + yOffset - 98) * ModY, 
				0,
				0
				));
			PriceContainers[hatId].ScreenPosition = new Rect(
				set + CenterX - PriceContainers[hatId].TexturePosition.width * ModX * 0.5f, 
				CenterY - (PriceContainers[hatId].TexturePosition.height * 0.5f + yOffset - 98) * ModY, 
				PriceContainers[hatId].TexturePosition.width * ModX,
				PriceContainers[hatId].TexturePosition.height * ModY
				);
			
			Logos[hatId].ScreenPosition = new Rect(
				set + CenterX - Logos[hatId].TexturePosition.width * ModX * 0.5f, 
				CenterY - (Logos[hatId].TexturePosition.height * 0.5f - 2 + yOffset) * ModY, 
				Logos[hatId].TexturePosition.width * ModX,
				Logos[hatId].TexturePosition.height * ModY
				);
			TypeIcons[hatId].ScreenPosition = new Rect(
				set + CenterX - (TypeIcons[hatId].TexturePosition.width * 0.5f - 83) * ModX, 
				CenterY - (TypeIcons[hatId].TexturePosition.height * 0.5f + 70 + yOffset) * ModY, 
				TypeIcons[hatId].TexturePosition.width * ModX,
				TypeIcons[hatId].TexturePosition.height * ModY
				);
			Titles[hatId].ScreenPosition = new Rect(
				set + CenterX - Titles[hatId].TexturePosition.width * ModX * 0.5f, 
				CenterY - (Titles[hatId].TexturePosition.height * 0.5f + yOffset + 102) * ModY, 
				Titles[hatId].TexturePosition.width * ModX,
				Titles[hatId].TexturePosition.height * ModY
				);
			Descriptions[hatId].ScreenPosition = new Rect(
				set + CenterX - Descriptions[hatId].TexturePosition.width * ModX * 0.5f, 
				CenterY - (Descriptions[hatId].TexturePosition.height * 0.5f + yOffset - 163) * ModY, 
				Descriptions[hatId].TexturePosition.width * ModX,
				Descriptions[hatId].TexturePosition.height * ModY
				);
			
			// The border moves to the card of the equipped hat. If no card matches, it keeps its
			// last position.
			if(CritterEscape.ActiveHat == CustomizationMenu.GetNameForHatId(hatId)){
				EquippedBorder.ScreenPosition = new Rect(
					set + CenterX - EquippedBorder.TexturePosition.width * ModX * 0.5f, 
					CenterY - (EquippedBorder.TexturePosition.height * 0.5f + yOffset) * ModY, 
					EquippedBorder.TexturePosition.width * ModX,
					EquippedBorder.TexturePosition.height * ModY
					);
			}
		}
	}
	
	/// <summary>
	/// Centres the counter near the bottom. Outside IXDALOR it also refreshes the text from
	/// PlayerPowerUps, so it must run after any balance change.
	/// </summary>
	public static void UpdateCurrencyCounter(){
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR){
			CurrencyCounter.SetPosition(new Rect(
				Screen.width * 0.5f - CurrencyCounter.TotalWidth * 0.5f * GUIAtlas.AspectMod.x,
				Screen.height - (CurrencyCounter.TotalHeight + 51) * GUIAtlas.AspectMod.y,
				0,
				0
				));
		}else{
			// The text is set before positioning so that TotalWidth, which centres the label,
			// matches the new string.
			CurrencyCounter.SetText("C " + CritterEscape.PlayerPowerUps);
			CurrencyCounter.SetPosition(new Rect(
				Screen.width * 0.5f - CurrencyCounter.TotalWidth * 0.5f * GUIAtlas.AspectMod.x,
				Screen.height - (CurrencyCounter.TotalHeight + 51) * GUIAtlas.AspectMod.y,
				0,
				0
				));
		}
	}
	
	/// <summary>
	/// Prices are strings so they can go straight into the card labels; PurchaseItem parses them
	/// with int.Parse. The 999 card and any other unlisted id get "0".
	/// </summary>
	public static string GetPriceForListing(int id)
	{
		switch (id)
		{
			case 1: return "50";
			case 2: return "50";
			case 3: return "100";
			case 4: return "50";
			case 5: return "100";
			case 6: return "50";
			case 7: return "100";
			case 8: return "100";
			case 9: return "100";
			case 10: return "50";
			case 11: return "50";
			case 12: return "100";
		}
		return "0";
	}
	
	/// <summary>
	/// The names returned here are compared with CritterEscape.ActiveHat and passed to ActivateHat.
	/// The 999 card and unknown ids give "Unknown", which matches no real hat.
	/// </summary>
	public static string GetNameForHatId(int id)
	{
		
		switch (id)
		{
			case 1: return "Clown";
			case 2: return "Cowboy";
			case 3: return "Fire";
			case 4: return "Fruit";
			case 5: return "Hazmat";
			case 6: return "Headphones";
			case 7: return "Kilowatt";
			case 8: return "Nerd";
			case 9: return "Ninja";
			case 10: return "Tophat";
			case 11: return "Viking";
			case 12: return "Winged";
		}
		return "Unknown";
	}
	
	/// <summary>
	/// The buy-all card always uses the purchased frame. Other ids read the "HAT&lt;id&gt;" pref,
	/// so the frame shows ownership as of the last Setup.
	/// </summary>
	public static Rect GetContainerRectForCustomization(int id)
	{
		if(id == 999){
			return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemPurchased);
		}else if(PlayerPrefs.GetInt("HAT"+id) == 1){
			return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemPurchased);
		}else{
			return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ItemLocked);
		}
		
	}
	/// <summary>
	/// Unlisted ids fall back to a generic helmet illustration.
	/// </summary>
	public static Rect GetLogoRectForCustomization(int id)
	{
		switch (id)
		{
			case 1:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_JesterIllusCut);
			case 2:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_CowboyIllusCut);
			case 3:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FiremanIllusCut);
			case 4:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_FruitBasketIllusCut);
			case 5:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HazmatIllusCut);
			case 6:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_McCritterIllusCut);
			case 7:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_KilowattIllusCut);
			case 8:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ScientistIllusCut);
			case 9:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_NinjaIllusCut);
			case 10:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_TopHatIllusCut);
			case 11: return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_VikingHelmetIllusCut);
			case 12: return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HermesIllusCut);
			case 999: return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_BuyAllIllusCut);
		}
		return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_HelmetIllusCut);
	}
	/// <summary>
	/// Ids without a type, the 999 card included, get an empty rect, so no icon region is drawn for
	/// them.
	/// </summary>
	public static Rect GetTypeRectForCustomization(int id)
	{
		switch (id)
		{
			case 1:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 2:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 3:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 4:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 5:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 6:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 7:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 8:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 9:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
			case 10:  return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 11: return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_MusicIcon);
			case 12: return new Rect(GUIAtlas.CustomizationAtlas_GRAPHIC_ShieldIcon);
		}
		return new Rect(0f,0f,0f,0f);
	}
	/// <summary>
	/// Unlisted ids get an empty rect, so their title sprite shows nothing.
	/// </summary>
	public static Rect GetTitleRectForCustomization(int id)
	{
		switch (id)
		{
			case 1: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Jester);
			case 2: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Cowboy);
			case 3: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Fireman);
			case 4: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_FruitBasket);
			case 5: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Hazmat);
			case 6: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_McCritter);
			case 7: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Kilowatt);
			case 8: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Scientist);
			case 9: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Ninja);
			case 10: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_TopHat);
			case 11: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Viking);
			case 12: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_Hermes);
			case 999: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BuyAll);
		}
		return new Rect(0f,0f,0f,0f);
	}
	
	public static Rect GetDescriptionRectForCustomization(int id)
	{
		switch (id)
		{
			case 1: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ClassClown);
			case 2: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_CountryWestern);
			case 3: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstFire);
			case 4: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_HaveTropicalTime);
			case 5: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstOoze);
			case 6: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_GrooveBeat);
			case 7: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ProtectAgainstLasers);
			case 8: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_MakeFriendsScientists);
			case 9: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BeStealthy);
			case 10: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_ShowcaseClassicStyle);
			case 11: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_FeelThunder);
			case 12: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_MoveFaster);
			case 999: return new Rect(GUIAtlas.CustomizationAtlas_TEXT_BuyAllOutfits);
		}
		return new Rect(0f,0f,0f,0f);
	}
	/// <summary>
	/// Scrolls back to the first card. The next DoUpdate recomputes activePage from the zero
	/// TouchX.
	/// </summary>
	public static void ResetPositions()
	{
		activePage = 0;
		TouchX = 0;	
	}
	
	/// <summary>
	/// LoadingBG is cleared first so that the alert callbacks, which check it for null, stop
	/// touching it. The other static sprites keep their references until the next Setup replaces
	/// them.
	/// </summary>
	public static void Close()
	{
		LoadingBG = null;
		
		SpriteCollection.RemoveLayers();
		
		// Reports the seconds since Setup as a tracked event.
		CritterEscape.TrackEvent("Time Logged In Customization Menu", ((Time.time) - TimeStarted), true); 
		
		Debug.Log("CustomizationMenu was closed");
		if(CustomizationMenu.CustomizationMenuInstance != null){
			Debug.Log("Unregistering from Currency Update event");
		}
	}
	
	/// <summary>
	/// Registers the single instance and starts the per-frame input loop. lastTime is stamped here
	/// so the first frame step in DoUpdate is small.
	/// </summary>
	void Awake()
	{
		CustomizationMenuInstance = this;
		startTime = 0;
		StartCoroutine(this.CoroutineUpdate());
		lastTime = Time.realtimeSinceStartup;
	}
	
	void Start(){
		if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR){
		}
	}
	
	void Destroy()
	{
		Debug.Log("CustomizationMenu Instance was destroyed");
	}
	
	/// <summary>
	/// On success, the balance stored under the fixed key replaces PlayerPowerUpsPurchased and the
	/// counter is refreshed. If the key is missing, nothing changes; a failure is only logged.
	/// </summary>
	public void OnCurrencyUpdate(bool success, IDictionary<string, int> balances)
	{
		if(success){
			if(balances.ContainsKey("2840547487")){
				CritterEscape.PlayerPowerUpsPurchased = (int)balances["2840547487"];
				UpdateCurrencyCounter();
			}
		}else{
			Debug.Log("OnCurrencyUpdate unsuccessful");
		}
	}
	
	/// <summary>
	/// Grows the counter to twice its size and fades it out over 0.5 s. After 0.6 s of real time it
	/// snaps back to scale 1 and alpha 1, and real time means a changed Time.timeScale does not
	/// alter the wait.
	/// </summary>
	IEnumerator AnimateCurrencyCounter(){
		CurrencyCounter.AnimateScale(2f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		CurrencyCounter.AnimateAlpha(0f, 0.5f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		float startTime = Time.realtimeSinceStartup;
		float dT = Time.realtimeSinceStartup - startTime;
		while(dT < 0.6f){
			dT = Time.realtimeSinceStartup - startTime;
			yield return null;
		}
		CurrencyCounter.SetScale(1f);
		CurrencyCounter.SetAlpha(1f);
	}
	
	/// <summary>
	/// Closes the dialogue state unless it is marked as unskippable. The null check covers calls
	/// that arrive after Close.
	/// </summary>
	void AlertButtonClicked(string text)
	{
		if(!CannotSkipDialogue){
			ActiveDialogue = false;
			if(LoadingBG != null){
				LoadingBG.Alpha = 0;	
			}
		}
	}
	void AlertButtonCanceled()
	{
		if(!CannotSkipDialogue){
			ActiveDialogue = false;
			if(LoadingBG != null){
				LoadingBG.Alpha = 0;	
			}
		}
	}
	
	/// <summary>
	/// The balance string is ignored; the counter is refreshed from CritterEscape.PlayerPowerUps.
	/// </summary>
	public void OnMobaCoinBalanceUpdate(string balance){
		UpdateCurrencyCounter();
	}
	
	/// <summary>
	/// Runs for as long as the component's coroutines run. It waits for the end of each frame, so
	/// input and layout follow that frame's rendering.
	/// </summary>
	protected IEnumerator CoroutineUpdate() {
		while (true) {
			yield return new WaitForEndOfFrame();
			DoUpdate();
			HandleIntroAnimations();
		}
	}

	/// <summary>
	/// Escape returns to the pause menu. The Menu key only ends this frame's update, so that frame
	/// has no click handling or snapping.
	/// </summary>
	protected void DoUpdate() {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("PauseMenu");
			return;
		}
		if (Input.GetKeyDown(KeyCode.Menu)) {
			return;
		}
		
		// This frame's button state must be read before DoClick and copied to last frame only
		// afterwards, or DoClick could never see a press or release edge. When DoClick is skipped,
		// the flags still advance, so no edge is replayed later.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		if(!CannotSkipDialogue){
			DoClick();
		}
		
		mouseDownLastFrame = mouseDownThisFrame;
		
		float pageWidth = Screen.width * CustomizationMenu.dMod;
		// How far TouchX has moved past the last page boundary. C# % keeps the sign of the
		// dividend. Example: pageWidth 300 and TouchX -390 give 90, while TouchX 100 (dragged
		// before the first card) gives -100.
		float tDistance = (-CustomizationMenu.TouchX % pageWidth);
		
		// After a leftward drag more than 20% past a boundary, and unless TouchX is already beyond
		// the page at index TotalPages - 1, the target switches to the next boundary. Example: 90
		// becomes -(300 - 90) = -210, so TouchX moves toward -600 instead of back to -300.
		if(tDistance > pageWidth * 0.2f && TouchXAccel > 0 && TouchX > (TotalPages-1)*-pageWidth){
			tDistance = (pageWidth - tDistance) * -1;
		}
		// After a rightward drag, the snap goes forward only when more than 80% past. Example:
		// TouchX -560 gives 260, which becomes -40, so TouchX settles at -600. Below 80% it
		// returns to the earlier boundary.
		if(tDistance > pageWidth * 0.8f && TouchXAccel < 0){
			tDistance = (pageWidth - tDistance) * -1;
		}
		
		// Example: |-390| / 300 = 1.3, which rounds to page 1.
		CustomizationMenu.activePage = Mathf.Round(Mathf.Abs(CustomizationMenu.TouchX)/pageWidth);
		if(!CustomizationMenu.Holding){
			// Each free frame covers 5 * dt of the remaining distance, about 8% per frame at 60
			// fps, giving an eased approach. Real time is used, so a changed Time.timeScale does
			// not alter the speed.
			CustomizationMenu.TouchX += tDistance * (Time.realtimeSinceStartup-lastTime) * 5;
			
			// Within 1 px of the target, TouchX jumps to an exact multiple of pageWidth so the
			// easing ends.
			if(Mathf.Abs(tDistance) < 1){
				CustomizationMenu.TouchX = Mathf.Round(CustomizationMenu.TouchX / pageWidth) * pageWidth;
			}
		}
		// The full card layout runs only during a drag or while the snap distance is still
		// changing.
		if(CustomizationMenu.Holding || tDistance != CustomizationMenu.lastDistance){
			CustomizationMenu.UpdateIcons();	
		}
		
		
		// lastTime must be stamped every frame, or the next frame's step would cover the time
		// since the last stamp.
		lastTime = Time.realtimeSinceStartup;
		CustomizationMenu.lastDistance = tDistance;
	}

	/// <summary>
	/// Does nothing while the store camera is enabled. The pointer y is flipped because Unity's
	/// mouse position starts at the bottom left, while the sprite Rects start at the top left.
	/// </summary>
	public void DoClick() {
		if (StoreUI.cam.enabled)
		{
			return;
		}
		float aMouseX = Input.mousePosition.x;
		float aMouseY = Screen.height - Input.mousePosition.y;
		
		// Held on both frames counts as a drag. After 0.05 s of holding, TouchX follows the
		// horizontal pointer movement since the previous frame.
		if (mouseDownLastFrame == true && mouseDownThisFrame == true) {
			if(ActiveDialogue == false){
				if(CustomizationMenu.HoldCounter > 0.05f){
					float pageWidth = Screen.width * CustomizationMenu.dMod;
					float distance = mouseHold.x - aMouseX;
					
					CustomizationMenu.TouchX -= distance;
					// Clamps the scroll to 48% of a page before the first card and to TotalPages -
					// 0.52 pages past it. Example: 12 pages at 300 px allows TouchX from 144 down
					// to -3444.
					if(CustomizationMenu.TouchX > pageWidth * 0.48f){
						CustomizationMenu.TouchX = pageWidth * 0.48f;
					}
					if(CustomizationMenu.TouchX < (CustomizationMenu.TotalPages-0.52f) * pageWidth * -1){
						CustomizationMenu.TouchX = (CustomizationMenu.TotalPages-0.52f) * pageWidth * -1;
					}
					// A zero delta leaves the previous direction in place.
					if(distance > 0){
						CustomizationMenu.TouchXAccel = 1f;
					}else if(distance < 0){
						CustomizationMenu.TouchXAccel = -1f;
					}
					CustomizationMenu.Holding = true;
				}
				CustomizationMenu.HoldCounter += Time.realtimeSinceStartup - CustomizationMenu.LastHoldTime;
				CustomizationMenu.LastHoldTime = Time.realtimeSinceStartup;
			}
		}else{
			// Any frame that is not a continued hold, including press and release frames, resets
			// the hold timer and ends the drag.
			CustomizationMenu.HoldCounter = 0;
			CustomizationMenu.Holding = false;
		}
		
		//On mouse down
		if (mouseDownLastFrame == false && mouseDownThisFrame == true) {
			// A new press resets the hold clock and anchors both the tap origin and the drag
			// reference.
			CustomizationMenu.LastHoldTime = Time.realtimeSinceStartup;
			mouseHold = new Vector2(aMouseX, aMouseY);
		    mouseDown = new Vector2(aMouseX, aMouseY);
		}
		
		
		//On mouse up
		if (mouseDownLastFrame == true && mouseDownThisFrame == false) {
			CustomizationMenu.LastHoldTime = Time.realtimeSinceStartup;
			mouseUp = new Vector2(aMouseX, aMouseY);
			if(CustomizationMenu.HoldCounter < 1f && !isTapped){
				
				if(ActiveDialogue == false){
					// BACK
					if(ButtonBack.ScreenPosition.Contains(mouseDown)){
						if(ButtonBack.ScreenPosition.Contains(mouseUp)){
							StartCoroutine("BackHit");
							mouseHold = new Vector2(aMouseX, aMouseY);
							return;
						}
					}
					// Taps on the currency container do nothing and return, so they cannot fall
					// through to a card underneath.
					if( CurrencyContainer.ScreenPosition.Contains(mouseDown) && CurrencyContainer.ScreenPosition.Contains(mouseUp) ){
						mouseHold = new Vector2(aMouseX, aMouseY);
						return;
					}
					
					// STORE
					if(StoreButton.ScreenPosition.Contains(mouseDown)){
						if(StoreButton.ScreenPosition.Contains(mouseUp)){
							// Asks the object named StoreCam to run its ToStore handler.
							GameObject.Find("StoreCam").SendMessage("ToStore");
							mouseHold = new Vector2(aMouseX, aMouseY);
							return;
						}
					}
					
					// HATS
					foreach(KeyValuePair<int, Sprite> item in CustomizationMenu.Containers){
						if(item.Value.ScreenPosition.Contains(mouseDown)){
							if(item.Value.ScreenPosition.Contains(mouseUp)){
								// The buy-all card sets ActiveDialogue before its coroutine, so
								// further taps are routed to the dialogue branch until it ends.
								if ( item.Key == 999 ) {
									ActiveDialogue = true;
									StartCoroutine(PurchaseAllItems(item.Key));	
								}else if(PlayerPrefs.GetInt("HAT" + item.Key) == 1){
									StartCoroutine(ItemHit(item.Key, item.Value));
								}else{
									ActiveDialogue = true;
									Debug.Log("StartPurchase");
									StartCoroutine(PurchaseItem(item.Key));
								}
							}
						}
					}
				}else{
					// Taps act on the open dialogue only when the production API is CRYSTAL: the
					// buy button opens the store menu, flagged to return here, and any other tap
					// closes the dialogue. With other APIs this branch does nothing.
					if(!CannotSkipDialogue){
						if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL)
						{
							if(PP_BuyButton.ScreenPosition.Contains(mouseDown)){
								if(PP_BuyButton.ScreenPosition.Contains(mouseUp)){
									StoreMenu.ReturnToCustomizationMenu = true;
									CritterEscape.DisplayMenu("StoreMenu");
									mouseHold = new Vector2(aMouseX, aMouseY);
									return;
								}
							}	
							DisablePurchaseDialogue();
						}
					}
				}
			}
		}
		// Stored every frame so the next drag step measures only one frame of movement.
		mouseHold = new Vector2(aMouseX, aMouseY);
	}
	
	/// <summary>
	/// Tapping the equipped hat switches to "Basic"; tapping any other owned hat equips it.
	/// UpdateIcons then moves EquippedBorder according to CritterEscape.ActiveHat. After a 0.4 s
	/// real-time pause for the thump animations, the menu hands over to the pause menu, and
	/// isTapped stays set until then.
	/// </summary>
	IEnumerator ItemHit(int id, Sprite theButton){
		isTapped = true;
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		string name = CustomizationMenu.GetNameForHatId(id);
		if(name == CritterEscape.ActiveHat)
		{
			CritterEscape.Player.ActivateHat("Basic");
		}
		else
		{
			CritterEscape.Player.ActivateHat(name);
		}
		UpdateIcons();
		
		SelrolinGUIInterpolation.InterpolateGUI(theButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(theButton.Scale,0,0), new Vector3(theButton.Scale,0,0), 2); 
		SelrolinGUIInterpolation.InterpolateGUI(EquippedBorder, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(EquippedBorder.Scale,0,0), new Vector3(EquippedBorder.Scale,0,0), 2);
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup-startTime < 0.4f){
			yield return null;	
		}
		CritterEscape.DisplayMenu("PauseMenu");
	}
	
	/// <summary>
	/// Uses the same 0.4 s real-time pause as ItemHit, so the thump and click can play before the
	/// pause menu is shown.
	/// </summary>
	IEnumerator BackHit(){
		isTapped = true;
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1,0,0), new Vector3(1,0,0), 2);
		
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup-startTime < 0.4f){
			yield return null;	
		}
		CritterEscape.DisplayMenu("PauseMenu");
	}

	/// <summary>
	/// The first call stores the start time, since zero means none is stored yet. The step flag is
	/// raised once more than 0.1 s of real time has passed.
	/// </summary>
	public void HandleIntroAnimations() {
		if (startTime == 0) {
			startTime = Time.realtimeSinceStartup;
		}

		float timeElapsed = Time.realtimeSinceStartup - startTime;

		if (timeElapsed > 0.1f && introStep1Done == false) {
			introStep1Done = true;
		}
	}
	
	/// <summary>
	/// Plays the tap feedback and waits 0.4 s of real time before checking the balance.
	/// </summary>
	IEnumerator PurchaseItem(int id){
		isTapped = true;
		
		SelrolinGUIInterpolation.InterpolateGUI(Containers[id], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(Containers[id].Scale,0,0), new Vector3(Containers[id].Scale,0,0), 2);
		CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
		
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup-startTime < 0.4f){
			yield return null;	
		}
		
		// A balance of at least the price buys the hat: with exactly 50 and a 50 price it is
		// bought. The price is taken from PlayerPowerUpsPurchased.
		if (CritterEscape.PlayerPowerUps >= int.Parse(GetPriceForListing(id))){
			
			Debug.Log("Purchase for item in android");
			CritterEscape.PlayerPowerUpsPurchased -= int.Parse(GetPriceForListing(id));
			
			Debug.Log("Purchasing Hat[" + id + "]: " +  CustomizationMenu.GetNameForHatId(id));
			// Ownership is stored in the same "HAT<id>" pref that Setup and
			// GetContainerRectForCustomization read, so the card order and frame change on the
			// next Setup. ActiveDialogue stays true on this path until something resets it.
			PlayerPrefs.SetInt("HAT"+id, 1);
			
			CritterEscape.Player.ActivateHat(GetNameForHatId(id));
			CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
			isTapped = false;
			LoadingBG.Alpha = 0;
			
			CritterEscape.DisplayMenu("PauseMenu");
		}else{
			// Not enough balance: the dialogue flag and the tap lock are cleared, and the AutoCtrl
			// component on StoreCam opens the store.
			ActiveDialogue = false;
			isTapped = false;
			GameObject.Find("StoreCam").GetComponent<AutoCtrl>().ToStore();
		}
		Debug.Log("StartTo Buy");
	}
	
	/// <summary>
	/// Dims the screen to 0.85 while the buy-all card thumps. After a 0.4 s real-time pause it
	/// logs, clears the dialogue and tap flags, and removes the dim again.
	/// </summary>
	IEnumerator PurchaseAllItems(int id) {
		isTapped = true;
		LoadingBG.Alpha = 0.85f;
		
		SelrolinGUIInterpolation.InterpolateGUI(Containers[id], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(Containers[id].Scale,0,0), new Vector3(Containers[id].Scale,0,0), 2);
		CritterEscape.PlaySound(CritterEscape.sPurchase, Vector3.zero);
		
		float startTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup-startTime < 0.4f){
			yield return null;	
		}
		
		Debug.Log("BuyAll");
		ActiveDialogue = false;
		isTapped = false;
		LoadingBG.Alpha = 0;
	}
	
	/// <summary>
	/// Without an argument, the dialogue uses the out-of-power-ups text.
	/// </summary>
	public void DisplayPurchaseDialogue(){
		DisplayPurchaseDialogue(false);
	}
	
	/// <summary>
	/// Starts from a clean state by calling DisablePurchaseDialogue, which also clears
	/// ActiveDialogue, and only then dims the screen and sets ActiveDialogue. isContainer picks the
	/// "need more" text over the "out of" text. Everything is centred on the screen and then faded
	/// or scaled in.
	/// </summary>
	public void DisplayPurchaseDialogue(bool isContainer)
	{
		DisablePurchaseDialogue();
		
		float screenX = Screen.width;
		float screenY = Screen.height;
		float CenterX = screenX * 0.5f;	
		float CenterY = screenY * 0.5f;
		
		float ModX = GUIAtlas.AspectMod.x;
		float ModY = GUIAtlas.AspectMod.y;
		
		LoadingBG.Alpha = 0.85f;
		
		ActiveDialogue = true;
		
		PP_BuyButton.Alpha = 1;
		
		if(isContainer){
			PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_NeedMorePowerUps);
		}else{
			PurchaseDialogue.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_YouAreOutOfPowerUps);
		}
		
		PurchaseDialogue.ScreenPosition = new Rect(
			CenterX - PurchaseDialogue.TexturePosition.width * 0.5f * ModX,
			CenterY - (PurchaseDialogue.TexturePosition.height * 0.5f - 20) * ModY,
			PurchaseDialogue.TexturePosition.width*ModX,
			PurchaseDialogue.TexturePosition.height*ModY
			);
		PP_TCB.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_OutofMoneyCritter);
		PP_BuyButton.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_BuyMoreNowButton);

		PP_TCB.ScreenPosition = new Rect(
			CenterX - PP_TCB.TexturePosition.width * 0.5f * ModX,
			CenterY - (PP_TCB.TexturePosition.width * 0.5f + 132) * ModY,
			PP_TCB.TexturePosition.width*ModX,
			PP_TCB.TexturePosition.height*ModY
			);
		PP_BuyButton.ScreenPosition = new Rect(
			CenterX - PP_BuyButton.TexturePosition.width * 0.5f * ModX,
			CenterY - (PP_BuyButton.TexturePosition.width * 0.5f - 140) * ModY,
			PP_BuyButton.TexturePosition.width*ModX,
			PP_BuyButton.TexturePosition.height*ModY
			);

		// The text fades in over 0.3 s and the critter over 0.2 s. The buy button scales from 0 to
		// 1 with an elastic curve over 1.2 s, and the panel fades in over 0.2 s.
		SelrolinGUIInterpolation.InterpolateGUI(PurchaseDialogue, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(1,0,0), 0.3f);
		SelrolinGUIInterpolation.InterpolateGUI(PP_TCB, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(0,0,0), new Vector3(1,0,0), 0.2f);
		SelrolinGUIInterpolation.InterpolateGUI(PP_BuyButton, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, new Vector3(0,0,0), new Vector3(1,0,0), 1.2f);
		
		PurchasePanel.AnimateAlpha(1f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEIN);
	}
	
	/// <summary>
	/// Hides every popup piece through alpha or scale instead of removing it, so the sprites stay
	/// in the layer for the next DisplayPurchaseDialogue.
	/// </summary>
	public void DisablePurchaseDialogue(){
		LoadingBG.Alpha = 0;
		ActiveDialogue = false;
		PP_TCB.Alpha = 0;
		PP_BuyButton.Scale = 0;
		PP_BuyButton.Alpha = 0;
		PP_CancelButton.Scale = 0;
		PP_CancelButton.Alpha = 0;
		PurchasePanel.SetAlpha(0f);
		PurchaseDialogue.Alpha = 0;
	}
	
	public void OnMobaBankUIDismiss(){
		
	}
	
	/// <summary>
	/// Maps the pref-style keys "HAT1" to "HAT12" to the same names as GetNameForHatId. Any other
	/// key falls back to "Basic", the name ItemHit uses to unequip, instead of "Unknown".
	/// </summary>
	public static string GetNameForHatIdIxdalor(string id)
	{
		
		switch (id)
		{
			case "HAT1": return "Clown";
			case "HAT2": return "Cowboy";
			case "HAT3": return "Fire";
			case "HAT4": return "Fruit";
			case "HAT5": return "Hazmat";
			case "HAT6": return "Headphones";
			case "HAT7": return "Kilowatt";
			case "HAT8": return "Nerd";
			case "HAT9": return "Ninja";
			case "HAT10": return "Tophat";
			case "HAT11": return "Viking";
			case "HAT12": return "Winged";
		}
		return "Basic";
	}

}
