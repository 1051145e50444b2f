/*
 * Builds and runs a chapter-select screen that the player swipes sideways. Setup creates every
 * sprite on one new sprite layer from the zone and chapter data and the save counters. It fills
 * static dictionaries keyed by chapter index and then calls Redraw to place everything. Redraw
 * lays the cards out from the shared static offset TouchX, so the strip scrolls by changing TouchX
 * and redrawing. An instance's Awake starts CoroutineUpdate, which runs DoUpdate at the end of
 * each frame. DoUpdate passes button edges to DoClick, which drags TouchX or turns a tap into
 * GotoLevelSelect or BackHit, and then eases TouchX onto a page; Setup must run before any of
 * this, because the dictionaries and sprites start null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

/// <summary>
/// Nearly all state is static, so Setup, Redraw and ShowPurchaseDialogue can run without an
/// instance; the component instance only supplies the per-frame input loop and the coroutines.
/// </summary>
public class ChapterSelect : MonoBehaviour
{
	/// <summary>
	/// The spacing between chapter cards as a fraction of screen width; each method derives the
	/// page width cOS as Screen.width * dMod, e.g. 1000 px wide gives 620 px per page.
	/// </summary>
	public static float dMod = 0.62f;
	
	//	The backdrop sprites
	public static Dictionary<int, Sprite> 	ZoneBGSprites			= null;
	
	//	The menu sprites
	public static Dictionary<int, Sprite> 	ChapterCtnrSprites		= null;
	/// <summary>
	/// Like the other chapter dictionaries, these are keyed by chapter.Index across all zones, so
	/// chapter indices must be unique over every zone or Dictionary.Add in Setup throws on the
	/// duplicate.
	/// </summary>
	public static Dictionary<int, Sprite> 	ChapterCBarSprites		= null;
	public static Dictionary<int, Sprite> 	ChapterLogoSprites		= null;
	public static Dictionary<int, Sprite> 	ChapterNameSprites		= null;
	/// <summary>
	/// Counter labels for each chapter: the star total, the bonus count, the locked requirement, or
	/// the total for chapter 5; chapter 0's label gets no text in Setup.
	/// </summary>
	public static Dictionary<int, TextLabel> 	ChapterTextSprites		= null;
	public static Dictionary<int, Sprite> 	ChapterStarSprites		= null;
	/// <summary>
	/// One dark page dot per chapter, including chapter 5.
	/// </summary>
	public static Dictionary<int, Sprite> 	InactivePageSprites		= null;
	
	/// <summary>
	/// These three dictionaries and ChapterModals hold entries only for locked chapters, so Redraw
	/// checks ChapterLocks before reading them.
	/// </summary>
	public static Dictionary<int, Sprite> 	LeftChainSprites = null;
	public static Dictionary<int, Sprite> 	RightChainSprites = null;
	public static Dictionary<int, Sprite> 	ChapterLockSprites = null;
	/// <summary>
	/// True means the chapter cannot be tapped; chapter 5 is always stored false here, and DoClick
	/// checks its own unlock flags separately.
	/// </summary>
	public static Dictionary<int, bool> 	ChapterLocks = null;
	
	public static Dictionary<int, GUIPanel> ChapterModals = null;
	
	//	Handy global variables
	public static Sprite 	ButtonBack			= null;
	
	/// <summary>
	/// The light dot laid over the dot row to mark activePage.
	/// </summary>
	public static Sprite 	ImgActivePage 		= null;
	/// <summary>
	/// Full-screen dimmer and text shown while a level loads; Setup creates both at alpha 0.
	/// </summary>
	public static Sprite 	Loading				= null;
	public static Sprite 	LoadingBG			= null;
	
	/// <summary>
	/// Two title halves, placed to the left and right of screen centre by Redraw.
	/// </summary>
	public static Sprite 	TitleWelk			= null;
	public static Sprite 	TitleTower			= null;
	
	/// <summary>
	/// The bottom-right star icon and the total-stars label drawn beside it.
	/// </summary>
	public static Sprite	ChallengeCountImg 	= null;
	public static TextLabel 	ChallengeCountText 	= null;
	
	//	For displaying the Graveyard graphic
	public static Sprite 	GH_BG				= null;
	public static Sprite 	GH_P1				= null;
	public static Sprite 	GH_P2				= null;
	public static Sprite 	GH_P3				= null;
	public static Sprite 	GH_I1				= null;
	public static Sprite 	GH_I2				= null;
	public static Sprite 	GH_I3				= null;
	
	//	The active zone
	public static float 		activeZone		= 0;
	/// <summary>
	/// activePage is the page index nearest to TouchX; activeChapter and activeZone are recomputed
	/// by DoUpdate each frame.
	/// </summary>
	public static float 		activeChapter	= 0;
	public static float 		activePage		= 0;
	/// <summary>
	/// After Setup this is the chapter count minus one, because it starts at -1 and gains one per
	/// chapter; Redraw and the drag clamp use it as the last page index.
	/// </summary>
	public static float		lastChapter		= -1;
	
	//	Swipe related variables
	public static float		TouchX			= 0;
	/// <summary>
	/// The sign of the latest drag step: 1 when the pointer moved left (toward later pages), -1
	/// when it moved right; a still frame leaves it unchanged.
	/// </summary>
	public static float		TouchXAccel		= 0;
	/// <summary>
	/// The previous frame's snap distance; DoUpdate redraws only when that distance changes or
	/// while the player is holding.
	/// </summary>
	public static float		lastDistance	= 0;
	
	/// <summary>
	/// mouseDown is the press position, mouseUp the release position, and mouseHold the pointer
	/// position from the previous frame; all use top-left-origin y.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected Vector2 mouseHold;
	
	/// <summary>
	/// Holding becomes true once a press lasts past 0.05 s, which turns off snapping; HoldCounter
	/// is the seconds the button has stayed down.
	/// </summary>
	public static bool Holding			= false;
	public static float HoldCounter		= 0;
	
	/// <summary>
	/// DoUpdate sets these around the DoClick call so that DoClick can spot press and release
	/// edges.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// The chapter and zone chosen by a tap, stored in fields because GotoLevelSelect is started by
	/// name and takes no arguments.
	/// </summary>
	protected int cIndex;
	protected int zIndex;
	
	/// <summary>
	/// While true, CoroutineUpdate calls CritterEscape.LoadLevel with LevelToLoad instead of
	/// handling input.
	/// </summary>
	public static bool isLoadingLevel = false;
	public static int LevelToLoad = 0;
	
	/// <summary>
	/// Time.time at Setup; Close reports the time spent on the screen from it.
	/// </summary>
	public static float TimeStarted;
	
	public static ChapterSelect ChapterSelectInstance;
	/// <summary>
	/// Set when a chapter is chosen, so DoClick ignores taps and drags while the selection
	/// coroutine runs.
	/// </summary>
	protected bool isTapped = false;
	/// <summary>
	/// ShowingErrorPanel and CannotSkipDialogue are set by ShowPurchaseDialogue and read by the
	/// alert handlers.
	/// </summary>
	public static bool ShowingErrorPanel;
	public static bool IsMakingPurchase;
	public static bool CannotSkipDialogue;
	
	/// <summary>
	/// The sprite layer made by Setup and returned to its caller; ShowPurchaseDialogue puts its
	/// replacement dimmer on this layer.
	/// </summary>
	public static int mLoadingLayer;
	public static Material mTitleAtlas;
	
	/// <summary>
	/// Creates and configures every sprite for the screen, sets the starting scroll position from
	/// CritterEscape.CurrentChapter, draws once, and returns the new layer id.
	/// </summary>
	public static int Setup ()
	{
		//	Load background
		Material		mBackgroundMaterial	= Resources.Load("GUI/Materials/Backgrounds/mWelkTowerBG") as Material;
        Material		mChapterAtlas		= Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
		// The lite and title atlases are loaded per language from CritterEscape.CurrentLanguage,
		// so the text graphics follow the current language.
		Material		mLiteAtlas			= Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mLiteAtlas_" + CritterEscape.CurrentLanguage) as Material;
		mTitleAtlas			= Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
		
		// Cleared so that a pending load from an earlier visit does not keep CoroutineUpdate
		// loading instead of handling input.
		isLoadingLevel = false;
		
		int layer 			= SpriteCollection.AddLayer();
		mLoadingLayer = layer;
		
		// New dictionaries on each call drop the entries from any earlier Setup, so Dictionary.Add
		// below does not hit leftover keys.
		ZoneBGSprites 		= new Dictionary<int, Sprite>();
		ChapterCtnrSprites 	= new Dictionary<int, Sprite>();
		ChapterCBarSprites 	= new Dictionary<int, Sprite>();
		ChapterLogoSprites 	= new Dictionary<int, Sprite>();
		ChapterNameSprites 	= new Dictionary<int, Sprite>();
		ChapterTextSprites 	= new Dictionary<int, TextLabel>();
		ChapterStarSprites 	= new Dictionary<int, Sprite>();
		InactivePageSprites = new Dictionary<int, Sprite>();
		LeftChainSprites = new Dictionary<int, Sprite>();
		RightChainSprites = new Dictionary<int, Sprite>();
		ChapterLockSprites = new Dictionary<int, Sprite>();
		ChapterModals = new Dictionary<int, GUIPanel>();
		ChapterLocks = new Dictionary<int, bool>();
		
		// Reset here because the chapter loop below increments it once per chapter to give the
		// last index.
		lastChapter = -1;
		
		// Sums star totals only from unlocked chapters that are not 0, 4 or 5, and is shown later
		// as the challenge count.
		int totalStars = 0;
		
		foreach (ZoneData zone in CritterEscape.Zones)	{		
			//	We have one background per zone
			Sprite backdrop = new Sprite(mBackgroundMaterial);
			
			SpriteCollection.PushBack(layer, backdrop);
			
			// The background uses a fixed 1024x1024 area of the background material, which Redraw
			// stretches over the whole screen.
			backdrop.TexturePosition		= new Rect(0, 0, 1024, 1024);
			
			ZoneBGSprites.Add(zone.Index, backdrop);
			
			foreach (ChapterData chapter in zone.Chapters) {
				if (chapter.Index == 5) { //	Handle the GH as a special case
					ChapterLocks.Add(chapter.Index, false);
					
					GH_BG		= new Sprite(mChapterAtlas);
					
					SpriteCollection.PushBack(layer, GH_BG);
					
					GH_P1		= new Sprite(mChapterAtlas);
					
					SpriteCollection.PushBack(layer, GH_P1);
					
					GH_P1.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill1;
					
					GH_P2		= new Sprite(mChapterAtlas);
					
					SpriteCollection.PushBack(layer, GH_P2);
					
					GH_P2.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill2;
					
					GH_P3		= new Sprite(mChapterAtlas);
					
					SpriteCollection.PushBack(layer, GH_P3);
					
					GH_P3.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_BrokenGrassHill3;
					
					GH_I1		= new Sprite(mChapterAtlas);
					
					SpriteCollection.PushBack(layer, GH_I1);
					
					GH_I2		= new Sprite(mChapterAtlas);
					
					SpriteCollection.PushBack(layer, GH_I2);
					
					GH_I2.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBearDimmed;
					
					GH_I3		= new Sprite(mChapterAtlas);
					
					SpriteCollection.PushBack(layer, GH_I3);
					
					GH_I3.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_CrayonDimmed;
					
					ChapterNameSprites.Add(chapter.Index, new Sprite(mTitleAtlas));
					
					SpriteCollection.PushBack(layer, ChapterNameSprites[chapter.Index]);
					
					TextLabel counter = new TextLabel(layer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
					
					ChapterTextSprites.Add(chapter.Index, counter);
					
					// Fully unlocked, the card shows the plain background and name, hides all six
					// part sprites, and labels the card with the butterfly total; otherwise each
					// part shows at full alpha or at 0.2 with a dimmed icon, depending on its own
					// flag.
					if (CritterEscape.AllLevelsArePlayable || (CritterEscape.GHP1 && CritterEscape.GHP2 && CritterEscape.GHP3)) {						
						GH_BG.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonGrassyHill;
						
						GH_P1.Alpha = 0;
						GH_P2.Alpha = 0;
						GH_P3.Alpha = 0;
						GH_I1.Alpha = 0;
						GH_I2.Alpha = 0;
						GH_I3.Alpha = 0;
						
						counter.SetText(CritterEscape.TotalButterfliesCollected.ToString());
						
						ChapterNameSprites[chapter.Index].TexturePosition = chapter.guiTextRect;
					} else {
						GH_BG.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonGrassyHillDimmed;
						
						if (CritterEscape.GHP1) {
							GH_I1.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_Blocks;
							
							GH_P1.Alpha = 1;
							GH_I1.Alpha = 1;
						} else {
							GH_I1.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_BlocksDimmed;
							
							GH_P1.Alpha = 0.2f;
							GH_I1.Alpha = 1;
						}
						
						if (CritterEscape.GHP2) {
							GH_I2.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBear;
							
							GH_P2.Alpha = 1;
							GH_I2.Alpha = 1;
						} else {
							GH_I2.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_TeddyBearDimmed;
							
							GH_P2.Alpha = 0.2f;
							GH_I2.Alpha = 1;
						}
						
						if (CritterEscape.GHP3) {
							GH_I3.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_Crayon;
							
							GH_P3.Alpha = 1;
							GH_I3.Alpha = 1;
						} else {
							GH_I3.TexturePosition		= GUIAtlas.ChapterAtlas_GRAPHIC_CrayonDimmed;
							
							GH_P3.Alpha = 0.2f;
							GH_I3.Alpha = 1;
						}
					}
				} else {
					//	There is a set of sprites for every chapter
					ChapterCtnrSprites.Add(chapter.Index, new Sprite(mChapterAtlas));
					
					SpriteCollection.PushBack(layer, ChapterCtnrSprites[chapter.Index]);
					
					ChapterCtnrSprites[chapter.Index].TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterIconBG;
					
					//	The logo and status bar vary slightly
					if (chapter.Index == 2 || chapter.Index == 3) {
						ChapterLogoSprites.Add(chapter.Index, new Sprite(mLiteAtlas));
					} else {
						ChapterLogoSprites.Add(chapter.Index, new Sprite(mChapterAtlas));
					}
					
					SpriteCollection.PushBack(layer, ChapterLogoSprites[chapter.Index]);
					
					ChapterLogoSprites[chapter.Index].TexturePosition = chapter.guiLogoRect;
					
					ChapterCBarSprites.Add(chapter.Index, new Sprite(mChapterAtlas));
					
					SpriteCollection.PushBack(layer, ChapterCBarSprites[chapter.Index]);
					
					ChapterCBarSprites[chapter.Index].TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterCompletionPanel;
					
					ChapterNameSprites.Add(chapter.Index, new Sprite(mTitleAtlas));
					
					SpriteCollection.PushBack(layer, ChapterNameSprites[chapter.Index]);
					
					ChapterNameSprites[chapter.Index].TexturePosition = chapter.guiTextRect;
					
					TextLabel counter = new TextLabel(layer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
					
					ChapterTextSprites.Add(chapter.Index, counter);
					
					ChapterStarSprites.Add(chapter.Index, new Sprite(mChapterAtlas));
					
					SpriteCollection.PushBack(layer, ChapterStarSprites[chapter.Index]);
					
					ChapterStarSprites[chapter.Index].TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;
					
					// Read once per chapter; only chapters 2 and 3 use it, as their unlock
					// thresholds.
					int achievementCount = CritterEscape.GetAchievementCount();
					
					bool theLock = true;
					
					// Chapter 2 needs at least 36 achievements and chapter 3 at least 72; every
					// other chapter is unlocked, and AllLevelsArePlayable unlocks all of them.
					if (CritterEscape.AllLevelsArePlayable) {
						theLock = false;
					} else {
						if (chapter.Index == 2) {
							if (achievementCount >= 36) {
								theLock = false;
							}
						} else if (chapter.Index == 3) {
							if (achievementCount >= 72) {
								theLock = false;
							}
						} else {
							theLock = false;
						}
					}
					
					ChapterLocks.Add(chapter.Index, theLock);
					
					// A locked chapter gets a dimmer panel, two chains and a lock, switches its
					// label to the grey number font showing the requirement, and hides its star
					// and bar; it adds nothing to totalStars.
					if (theLock) {
						GUIPanel theModal = new GUIPanel(layer, mChapterAtlas, GUIAtlas.ChapterAtlas_9SLICE_ChapterLockedDimmer);
						
						// 314x316 units scaled by AspectMod, so the dimmer covers the card at any
						// resolution.
						theModal.SetSize(new Vector2(314 * GUIAtlas.AspectMod.x, 316 * GUIAtlas.AspectMod.y));
						
						ChapterModals.Add(chapter.Index, theModal);
						
						LeftChainSprites.Add(chapter.Index, new Sprite(mChapterAtlas));
						
						SpriteCollection.PushBack(layer, LeftChainSprites[chapter.Index]);
						
						LeftChainSprites[chapter.Index].TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LockedChapterChainLeft;
						
						RightChainSprites.Add(chapter.Index, new Sprite(mChapterAtlas));
						
						SpriteCollection.PushBack(layer, RightChainSprites[chapter.Index]);
						
						RightChainSprites[chapter.Index].TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LockedChapterChainRight;
						
						ChapterLockSprites.Add(chapter.Index, new Sprite(mChapterAtlas));
						
						SpriteCollection.PushBack(layer, ChapterLockSprites[chapter.Index]);
						
						ChapterLockSprites[chapter.Index].TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_LevelLockedSquareButton;
						
						counter.FontMaterial = mTitleAtlas;
						counter.FontMap = GUIAtlas.TitleAtlas_NUMBERS_Grey;
						
						// The required count is (Index - 1) * 36, so chapter 2 shows 36 and
						// chapter 3 shows 72, the same values as the thresholds above; the leading
						// spaces and suffix are mapped by the grey font.
						counter.SetText("   " + ((chapter.Index - 1) * 36).ToString() + "S U");
						
						ChapterStarSprites[chapter.Index].Alpha = 0;
						ChapterCBarSprites[chapter.Index].Alpha = 0;
					} else if (chapter.Index == 0) {
						ChapterStarSprites[chapter.Index].Alpha = 0;
					} else if (chapter.Index == 4) {
						ChapterCtnrSprites[chapter.Index].TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_ChapterButtonBonusLevels;
						
						ChapterStarSprites[chapter.Index].Alpha = 0;
						
						int bonusLevelsCompleted = 0;
						
						// The count stops at the first uncompleted bonus level, so a gap hides any
						// later completions. The loop reads keys L109 to L120.
						for (int l = 1; l <= 12; l++) {
							// Stored completion value C is 0 for an uncompleted level.
							if (CritterEscape.LevelData["L" + (l + 108).ToString()]["C"] == 0) {
								break;
							} else {
								bonusLevelsCompleted++;
							}
						}
						
						// For example, if L109 to L111 are completed and L112 is not, the label
						// reads "3/12".
						counter.SetText(bonusLevelsCompleted.ToString() + "/12");
					} else {
						int chapterTotal = 0;
						
						// Adds each level's stored A value; level Index 0 reads key "L1", so keys
						// are 1-based.
						foreach (LevelData level in chapter.Levels) {
							chapterTotal += CritterEscape.LevelData["L" + (level.Index + 1)]["A"];
						}
						
						// The denominator allows three per level, e.g. 12 levels give "x/36".
						counter.SetText(chapterTotal.ToString() + "/" + (chapter.Levels.Count * 3).ToString());
						
						totalStars += chapterTotal;
					}
				}
				
				// Runs for every chapter, locked or not, so lastChapter ends as the count minus
				// one.
				lastChapter++;
			}
		}
		
		//	The page indicators
		foreach (ZoneData zone in CritterEscape.Zones)	{		
			foreach (ChapterData chapter in zone.Chapters) {
				InactivePageSprites.Add(chapter.Index, new Sprite(mTitleAtlas));
				
				SpriteCollection.PushBack(layer, InactivePageSprites[chapter.Index]);
				
				InactivePageSprites[chapter.Index].TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack;
			}
		}
		
		ChallengeCountImg 	= new Sprite(mChapterAtlas);
		
		SpriteCollection.PushBack(layer, ChallengeCountImg);
		
		ChallengeCountImg.TexturePosition = GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar;
		
		ChallengeCountText	= new TextLabel(layer, mTitleAtlas, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
		
		// Negative kerning packs the total's digits closer together.
		ChallengeCountText.Kerning = -2;
		// The denominator 324 is fixed here and is not taken from the chapter data.
		ChallengeCountText.SetText(totalStars.ToString() + "/324");
		
		//	Generic White Arrow Button
		ButtonBack 	= new Sprite(mTitleAtlas);
		
		SpriteCollection.PushBack(layer, ButtonBack);
		
		ButtonBack.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BackButton;
		
		//	Active Page Light
		ImgActivePage 	= new Sprite(mTitleAtlas);
		
		SpriteCollection.PushBack(layer, ImgActivePage);
		
		ImgActivePage.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight;
		
		//	Title - WELK / TOWER
		TitleWelk 	= new Sprite(mTitleAtlas);
		
		SpriteCollection.PushBack(layer, TitleWelk);
		
		TitleWelk.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WelkTitle;
		
		TitleTower 	= new Sprite(mTitleAtlas);
	
		SpriteCollection.PushBack(layer, TitleTower);
		
		TitleTower.TexturePosition = GUIAtlas.TitleAtlas_TEXT_TowerTitle;
		
		//	LOADING Screen
		LoadingBG 	= new Sprite(mTitleAtlas);
	
		SpriteCollection.PushBack(layer, LoadingBG);
		
		LoadingBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		
		// The loading dimmer and text start hidden; GotoLevelSelect raises their alpha when it
		// starts a load.
		LoadingBG.Alpha = 0;
		
		Loading 	= new Sprite(mTitleAtlas);
	
		SpriteCollection.PushBack(layer, Loading);
		
		Loading.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading;
		
		Loading.Alpha = 0;
		
		// Clears the swipe state so that a drag from a previous visit does not carry over.
		HoldCounter = 0;
		lastDistance = 0;
		
		// Starts the strip on the current chapter: with a 1000 px screen, cOS = 620 and
		// CurrentChapter 2 give TouchX = -1240, and the next line gives activePage = round(1240 /
		// 620) = 2.
		TouchX = CritterEscape.CurrentChapter * -Screen.width * ChapterSelect.dMod;
		
		activePage = Mathf.Round(Mathf.Abs(TouchX)/(Screen.width * ChapterSelect.dMod));
		
		TimeStarted = Time.time;
		
		TouchXAccel = 0;
		
		Holding = false;
		
		Redraw(Screen.width, Screen.height);
		
		return mLoadingLayer;
	}
	
	/// <summary>
	/// Returns the zone, chapter and page indices and the scroll offset to the first page; it does
	/// not redraw.
	/// </summary>
	public static void ResetPositions()
	{
		activeZone = 0;
		activeChapter = 0;
		activePage = 0;
		
		TouchX = 0;
	}
	
	/// <summary>
	/// Positions every sprite for the given screen size. Each chapter card's centre x is TouchX +
	/// cOS * Index + screen centre, so chapter p sits centred when TouchX = -p * cOS. With 1000 px
	/// and TouchX = -1240, chapter 2 centres at 500 and chapter 3 at 1120.
	/// </summary>
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float sW = screenWidth;
		float sH = screenHeight;
		
		float sX = sW/2;
		float sY = sH/2;
		
		// The horizontal distance between neighbouring chapter cards.
		float cOS = sW * dMod;
		
		float aspectX = GUIAtlas.AspectMod.x;
		float aspectY = GUIAtlas.AspectMod.y;
		
		foreach (ZoneData zone in CritterEscape.Zones)	{
			// Every zone background fills the whole screen and does not scroll with TouchX.
			ZoneBGSprites[zone.Index].ScreenPosition 	= new Rect(0, 0, (float)screenWidth, (float)screenHeight);
			
			foreach (ChapterData chapter in zone.Chapters) {
				if (chapter.Index == 5) {
					// The chapter 5 parts use fixed offsets from the card centre in unscaled
					// units, multiplied by AspectMod so their layout keeps its proportions.
					GH_BG.ScreenPosition	= new Rect(TouchX + (cOS * chapter.Index) + sX - GH_BG.TexturePosition.width * aspectX/2, sY - ((GH_BG.TexturePosition.height-45) * aspectY)/2, GH_BG.TexturePosition.width * aspectX, GH_BG.TexturePosition.height * aspectY);
			
					GH_P1.ScreenPosition	= new Rect(TouchX + (cOS * chapter.Index) + sX - 172 * aspectX, sY - ((GH_P1.TexturePosition.height-35) * aspectY)/2, GH_P1.TexturePosition.width * aspectX, GH_P1.TexturePosition.height * aspectY);
			
					GH_P2.ScreenPosition	= new Rect(TouchX + (cOS * chapter.Index) + sX - 25 * aspectX, sY - ((GH_P2.TexturePosition.height-20) * aspectY)/2, GH_P2.TexturePosition.width * aspectX, GH_P2.TexturePosition.height * aspectY);
			
					GH_P3.ScreenPosition	= new Rect(TouchX + (cOS * chapter.Index) + sX - 146 * aspectX, sY + (26 * aspectY), GH_P3.TexturePosition.width * aspectX, GH_P3.TexturePosition.height * aspectY);
			
					GH_I1.ScreenPosition	= new Rect(TouchX + (cOS * chapter.Index) + sX - 140 * aspectX, sY - ((GH_I1.TexturePosition.height + 33) * aspectY)/2, GH_I1.TexturePosition.width * aspectX, GH_I1.TexturePosition.height * aspectY);
			
					GH_I2.ScreenPosition	= new Rect(TouchX + (cOS * chapter.Index) + sX + 40 * aspectX, sY - ((GH_I2.TexturePosition.height + 33) * aspectY)/2, GH_I2.TexturePosition.width * aspectX, GH_I2.TexturePosition.height * aspectY);
			
					GH_I3.ScreenPosition	= new Rect(TouchX + (cOS * chapter.Index) + sX - 40 * aspectX, sY + (48 * aspectY), GH_I3.TexturePosition.width * aspectX, GH_I3.TexturePosition.height * aspectY);
					
					ChapterNameSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX - chapter.guiTextRect.width * 0.5f * aspectX, sY - ((235) * aspectY)/2, chapter.guiTextRect.width * aspectX, chapter.guiTextRect.height * aspectY);
				
					ChapterTextSprites[chapter.Index].SetPosition(new Rect(TouchX + (cOS * chapter.Index) + sX - ChapterTextSprites[chapter.Index].TotalWidth * aspectX, sY - ((ChapterTextSprites[chapter.Index].TotalHeight - 255) * aspectY)/2, 0, 0));				
				} else {
					// The container is always 345x345 units, scaled by AspectMod, whatever its
					// texture size.
					ChapterCtnrSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX - (ChapterCtnrSprites[chapter.Index].TexturePosition.width * aspectX)/2, sY - ((ChapterCtnrSprites[chapter.Index].TexturePosition.height-45) * aspectY)/2, 345 * aspectX, 345 * aspectY);
					
					// Only chapters 1 to 3 show a completion bar; chapter 2's logo sits lower than
					// the others (65 against 45).
					if (chapter.Index != 0 && chapter.Index < 4) {
						ChapterCBarSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX - (ChapterCBarSprites[chapter.Index].TexturePosition.width * 0.5f) * aspectX, sY - ((ChapterCBarSprites[chapter.Index].TexturePosition.height-270) * aspectY)/2, ChapterCBarSprites[chapter.Index].TexturePosition.width * aspectX, ChapterCBarSprites[chapter.Index].TexturePosition.height * aspectY);
					
						if (chapter.Index == 2) {
							ChapterLogoSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX - chapter.guiLogoRect.width * 0.5f * aspectX, sY - (chapter.guiLogoRect.height-65) * aspectY/2, chapter.guiLogoRect.width * aspectX, chapter.guiLogoRect.height * aspectY);
						} else {
							ChapterLogoSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX - chapter.guiLogoRect.width * 0.5f * aspectX, sY - (chapter.guiLogoRect.height-45) * aspectY/2, chapter.guiLogoRect.width * aspectX, chapter.guiLogoRect.height * aspectY);
						}
					
						ChapterTextSprites[chapter.Index].SetPosition(new Rect(TouchX + (cOS * chapter.Index) + sX - (ChapterTextSprites[chapter.Index].TotalWidth * 0.5f + 20) * aspectX, sY - ((ChapterTextSprites[chapter.Index].TotalHeight - 270) * aspectY)/2, 0, 0));
					} else {
						// Of chapters 0 and 4, only chapter 0's logo is placed here; both have a
						// label at a fixed -70 offset.
						if (chapter.Index < 4)
							ChapterLogoSprites[chapter.Index].ScreenPosition = new Rect(TouchX + (cOS * chapter.Index) + sX - (chapter.guiLogoRect.width * 0.5f - 4) * aspectX, sY - (chapter.guiLogoRect.height - 110) * aspectY/2, chapter.guiLogoRect.width * aspectX, chapter.guiLogoRect.height * aspectY);

						ChapterTextSprites[chapter.Index].SetPosition(new Rect(TouchX + (cOS * chapter.Index) + sX - (70) * aspectX, sY - ((ChapterTextSprites[chapter.Index].TotalHeight - 265) * aspectY)/2, 0, 0));
					}
					
					ChapterNameSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX - chapter.guiTextRect.width * 0.5f * aspectX, sY - ((235) * aspectY)/2, chapter.guiTextRect.width * aspectX, chapter.guiTextRect.height * aspectY);
					
					ChapterStarSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX + (60) * aspectX, sY - ((ChapterStarSprites[chapter.Index].TexturePosition.height - 270) * aspectY)/2, 45 * aspectX, 42 * aspectY);
					
					// The lock overlay sprites are read only for locked chapters, because only
					// those have entries in the lock dictionaries.
					if (ChapterLocks[chapter.Index]) {
						ChapterModals[chapter.Index].SetPosition(new Vector2(TouchX + (cOS * chapter.Index) + sX, sY + 21 * aspectY));
					
						LeftChainSprites[chapter.Index].ScreenPosition 		= new Rect(TouchX + (cOS * chapter.Index) + sX - (180) * aspectX, sY, LeftChainSprites[chapter.Index].TexturePosition.width * aspectX, LeftChainSprites[chapter.Index].TexturePosition.height * aspectY);
						
						RightChainSprites[chapter.Index].ScreenPosition 		= new Rect(TouchX + (cOS * chapter.Index) + sX + 35 * aspectX, sY, RightChainSprites[chapter.Index].TexturePosition.width * aspectX, RightChainSprites[chapter.Index].TexturePosition.height * aspectY);
						
						ChapterLockSprites[chapter.Index].ScreenPosition 	= new Rect(TouchX + (cOS * chapter.Index) + sX - ChapterLockSprites[chapter.Index].TexturePosition.width * 0.5f * aspectX, sY - ((ChapterLockSprites[chapter.Index].TexturePosition.height * 0.5f-20) * aspectY), ChapterLockSprites[chapter.Index].TexturePosition.width * aspectX, ChapterLockSprites[chapter.Index].TexturePosition.height * aspectY);
					}
				}
				
				// Dots are 40 units apart and centred on the screen; index 0 is rightmost. With
				// lastChapter 5, index 0 sits at sX + 88 units and index 5 at sX - 112 units.
				InactivePageSprites[chapter.Index].ScreenPosition 	= new Rect(sX-(chapter.Index-lastChapter*0.5f)*40*aspectX - 12*aspectX, sY + 240 * GUIAtlas.AspectY, 24*aspectX, 24*aspectY);
			}
		}
		
		ChallengeCountImg.ScreenPosition = new Rect(screenWidth - 42*aspectX - ChallengeCountImg.TexturePosition.width * aspectX * 0.5f, screenHeight - 44*aspectY - ChallengeCountImg.TexturePosition.height * aspectY * 0.5f, ChallengeCountImg.TexturePosition.width*aspectX, ChallengeCountImg.TexturePosition.height*aspectY);
		
		// Put to the left of the star icon with a 10-unit gap; it relies on TotalWidth, so the
		// label's text must already be set.
		ChallengeCountText.SetPosition(new Rect(ChallengeCountImg.ScreenPosition.x - (ChallengeCountText.TotalWidth + 10)*aspectX, screenHeight - 40*aspectY - ChallengeCountText.TotalHeight*aspectY * 0.5f, 0, 0));
		
		// For page p, the light dot uses the p-th dot slot from the left: page 0 with lastChapter
		// 5 lands at sX - 112 units, the slot the loop above gives to index 5.
		ImgActivePage.ScreenPosition 	= new Rect(sX-(lastChapter*0.5f-activePage)*40*aspectX - 12*aspectX, sY + 240 * GUIAtlas.AspectY, 24*aspectX, 24*aspectY);
		
		//	The UI Back button
		ButtonBack.ScreenPosition 	= new Rect((65 - ButtonBack.TexturePosition.width * 0.5f)*aspectX, sH - (65+ButtonBack.TexturePosition.height*0.5f)*aspectY, ButtonBack.TexturePosition.width*aspectX, ButtonBack.TexturePosition.height*aspectY);
		
		// The two title halves sit 20 units to either side of the screen centre, at 15 units from
		// the top.
		TitleWelk.ScreenPosition = new Rect(sX - (TitleWelk.TexturePosition.width + 20)*aspectX, 15*aspectY, TitleWelk.TexturePosition.width*aspectX, TitleWelk.TexturePosition.height*aspectY);
		
		TitleTower.ScreenPosition = new Rect(sX + 20*aspectX, 15*aspectY, TitleTower.TexturePosition.width*aspectX, TitleTower.TexturePosition.height*aspectY);
			
		LoadingBG.ScreenPosition	= new Rect(0, 0, (float)screenWidth, (float)screenHeight);

		Loading.ScreenPosition	= new Rect(sX - Loading.TexturePosition.width * aspectX * 0.5f, sY - Loading.TexturePosition.height * aspectY * 0.5f, Loading.TexturePosition.width * aspectX, Loading.TexturePosition.height * aspectY);
	}
	
	/// <summary>
	/// Reports the seconds since Setup as a tracking event.
	/// </summary>
	public static void Close ()
	{
		CritterEscape.TrackEvent("Time Logged In Chapter Select", Time.time - TimeStarted, true);
	}

	/// <summary>
	/// Starting the loop in Awake means it runs from the first frame on; it needs Setup to have
	/// run, because DoUpdate reads the static dictionaries.
	/// </summary>
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}
	
	void Start()
	{
		ChapterSelectInstance = this;
		
		if (CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR) {
		}
	}
	
	/// <summary>
	/// Runs at the end of each frame for the object's whole life; while a load is pending it calls
	/// LoadLevel in place of input handling.
	/// </summary>
	System.Collections.IEnumerator CoroutineUpdate ()
	{
		while (true) {
			yield return new WaitForEndOfFrame();
			
			if (isLoadingLevel) {
				CritterEscape.LoadLevel(LevelToLoad);
			} else {
				DoUpdate ();
			}
		}
	}
	
	/// <summary>
	/// Handles one frame: back key, click and drag via DoClick, then eases the strip toward the
	/// nearest page and redraws when something moved.
	/// </summary>
	void DoUpdate ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape leaves to the start menu and skips the rest of the frame.
			CritterEscape.DisplayMenu("StartMenu");
    		
			return;
		}

		if (Input.GetKeyDown(KeyCode.Menu)) {
			return;
		}

		// mouseDownLastFrame is updated only after DoClick, so DoClick sees both the previous and
		// current button state.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		
		DoClick();
		
		mouseDownLastFrame = mouseDownThisFrame;
		
    	float cOS = Screen.width * dMod;
		
		// C# % keeps the dividend's sign, so this is how far past the last page boundary the strip
		// sits: TouchX = -1300 with cOS 620 gives 60, which pulls TouchX back up toward -1240. A
		// positive TouchX (dragged before the first page) gives a negative value, which pulls it
		// back to 0.
		float totalDisplacement = -TouchX%cOS;
		
		//	If we have released over 20% of the way PAST the last chapter and we are still headed forward.
		if (totalDisplacement > cOS * 0.2f && TouchXAccel > 0 && TouchX > lastChapter * -cOS) {
			totalDisplacement = (cOS - totalDisplacement) * -1;
		}
		
		//	If we have released over 80% of the way BEFORE the last chapter and we are still headed backwards.
		if (totalDisplacement > cOS * 0.8f && TouchXAccel < 0) {
			totalDisplacement = (cOS - totalDisplacement) * -1;
		}
		
		// activePage is the nearest page index to the strip offset. Tap handling compares it with
		// chapter.Index, so chapter indices must equal page order.
		activePage = Mathf.Round(Mathf.Abs(TouchX)/cOS);
		
		// Uses full screen widths rather than cOS, so it can differ from activePage.
		activeChapter = Mathf.Floor(Mathf.Abs(TouchX)/Screen.width);
		
		int cCount = 0;
		int zoneIndex = 0;
		
		// Walks the zones and adds up their chapter counts until the sum exceeds activeChapter;
		// zoneIndex stays 0 if none does.
		foreach (ZoneData zone in CritterEscape.Zones)	{
			cCount += zone.Chapters.Count;
			
			if (cCount > activeChapter) {
				zoneIndex = zone.Index;
				break;
			}
		}
		
		activeZone = zoneIndex;
		
		if (!Holding) {
			// Covers five times the remaining distance per second, so the approach slows as it
			// nears the target.
			TouchX += totalDisplacement * Time.deltaTime * 5;
			
			//	Round up when we're close
			if (Mathf.Abs(totalDisplacement) < 1) {
				// Within 1 px, TouchX snaps exactly onto the page multiple so that the easing
				// stops.
				TouchX = Mathf.Round(TouchX/cOS)*cOS;
			}
		}
		
		//	Redraw our stuff
		if (Holding || totalDisplacement != lastDistance) {
			Redraw(Screen.width, Screen.height);
		}
		
		lastDistance = totalDisplacement;
	}
	
	/// <summary>
	/// Reads the pointer each frame. A release counts as a tap only if the press lasted under 1 s
	/// and x moved at most 5 px since the previous frame. A press held longer than 0.05 s drags
	/// TouchX by the per-frame x change. Ends by saving this frame's position as mouseHold.
	/// </summary>
	public void DoClick ()
	{
		float x = Input.mousePosition.x;
		// Input.mousePosition has its origin at the bottom left; y is flipped so it matches the
		// top-left ScreenPosition rects.
		float y = (float)Screen.height - Input.mousePosition.y;
		
		if (!mouseDownLastFrame && mouseDownThisFrame) {
			mouseHold = new Vector2(x, y);
			mouseDown = new Vector2(x, y);
		}
		
		// Once a chapter is chosen or a load is pending, taps and drags are ignored, but mouseHold
		// is still updated at the end.
		if (!isLoadingLevel && !isTapped) {
			if (mouseDownLastFrame && !mouseDownThisFrame) {
				mouseUp = new Vector2(x, y);
				
				if (HoldCounter < 1) {
					if (x - 5 <= mouseHold.x && x + 5 >= mouseHold.x) {
						foreach (ZoneData zone in CritterEscape.Zones)	{
							foreach (ChapterData chapter in zone.Chapters) {
								// Only the unlocked chapter on the current page can be picked, and
								// both press and release must fall inside its card, so dragging
								// off a card cancels the tap.
								if (!ChapterLocks[chapter.Index] && chapter.Index == activePage) {
									if (chapter.Index == 5) {
										if (GH_BG.ScreenPosition.Contains(mouseDown) == true) {
											if (GH_BG.ScreenPosition.Contains(mouseUp) == true) {
												// Chapter 5 also needs all three GHP flags or
												// AllLevelsArePlayable, on top of its
												// always-unlocked ChapterLocks entry.
												if (CritterEscape.AllLevelsArePlayable || (CritterEscape.GHP1 && CritterEscape.GHP2 && CritterEscape.GHP3)) {
													cIndex = chapter.Index;
													zIndex = zone.Index;
													
													StartCoroutine("GotoLevelSelect");
												}
											}
										}
									} else {
										if (ChapterCtnrSprites[chapter.Index].ScreenPosition.Contains(mouseDown) == true) {
											if (ChapterCtnrSprites[chapter.Index].ScreenPosition.Contains(mouseUp) == true) {
												cIndex = chapter.Index;
												zIndex = zone.Index;
												
												StartCoroutine("GotoLevelSelect");
											}
										}
									}
								}
							}
						}
					}
					
					// The back button is checked only when the tap test above passes.
					if (ButtonBack.ScreenPosition.Contains(mouseDown) == true) {
						if (ButtonBack.ScreenPosition.Contains(mouseUp) == true) {
							StartCoroutine("BackHit");
						}
					}
				}
			}
			
			if (mouseDownLastFrame && mouseDownThisFrame) {
				if (HoldCounter > 0.05f) {
					float cOS = Screen.width * dMod;
					
					// The x change since the previous frame, positive when the pointer moved left.
					float dist = mouseHold.x - x;
					
					TouchX -= dist;
					
					// Clamps TouchX to [-(lastChapter + 0.48) * cOS, 0.48 * cOS], so the strip can
					// overshoot about half a page at either end: with lastChapter 5 and cOS 620,
					// that is -3397.6 to 297.6.
					if (TouchX > cOS * 0.48f) {
						TouchX = cOS * 0.48f;
					}
					
					if (TouchX < (lastChapter+1-0.52f) * cOS * -1) {
						TouchX = (lastChapter+1-0.52f) * cOS * -1;
					}
					
					if (dist > 0) {
						TouchXAccel = 1;
					} else if (dist < 0) {
						TouchXAccel = -1;
					}
					
					Holding = true;
				}
				
				HoldCounter += Time.deltaTime;
			} else {
				// Releasing or not pressing resets the hold timer, so the next press must again
				// pass 0.05 s before dragging starts.
				HoldCounter = 0;
				
				Holding = false;
			}
		}
		
		mouseHold = new Vector2(x, y);
	}
	
	/// <summary>
	/// Plays the same selection feedback as GotoLevelSelect for cIndex, then raises the dimmer and
	/// waits 0.4 s.
	/// </summary>
	System.Collections.IEnumerator PurchaseChapter (int theChapter)
	{
		isTapped = true;
		
		// Chapter 5 has no container, logo or star sprites, so it is skipped for the thump
		// animation.
		if (cIndex != 5) {
			SelrolinGUIInterpolation.InterpolateGUI(ChapterCtnrSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterLogoSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterNameSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterStarSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
		}

		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		LoadingBG.Alpha = 0.85f;
		
		yield return new WaitForSeconds(0.4f);
	}
	
	/// <summary>
	/// Animates and sounds the back button, waits 0.4 s so the feedback plays, then shows the start
	/// menu.
	/// </summary>
	System.Collections.IEnumerator BackHit ()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
		
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);
		
		CritterEscape.DisplayMenu("StartMenu");
	}

	/// <summary>
	/// Plays the selection feedback, waits 0.4 s, then acts on cIndex. Chapters 0 and 5 set the
	/// current indices and queue level 1 for CoroutineUpdate to load. Any other chapter opens the
	/// LevelSelect menu.
	/// </summary>
	System.Collections.IEnumerator GotoLevelSelect ()
	{
		// Set first, so that a second release during the wait cannot start another selection.
		isTapped = true;
		
		if (cIndex != 5) {
			SelrolinGUIInterpolation.InterpolateGUI(ChapterCtnrSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterLogoSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterNameSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
			
			SelrolinGUIInterpolation.InterpolateGUI(ChapterStarSprites[cIndex], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1, 0, 0), new Vector3(1, 0, 0), 2);
		}

		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		
		yield return new WaitForSeconds(0.4f);

		// Chapter 0 also resets CurrentPrologueLevel to 1, which chapter 5 does not.
		if (cIndex == 0) {
			CritterEscape.CurrentZone = 0;
			CritterEscape.CurrentChapter = 0;
			CritterEscape.CurrentLevel = 1;
			
			CritterEscape.CurrentPrologueLevel = 1;
			
			LoadingBG.Alpha = 0.85f;
			
			Loading.Alpha = 1;
			
			// Setting this hands control to CoroutineUpdate, which loads LevelToLoad from the next
			// frame on.
			isLoadingLevel = true;
			
			LevelToLoad = 1;
		} else if (cIndex == 5) {
			CritterEscape.CurrentZone = 0;
			CritterEscape.CurrentChapter = 5;
			CritterEscape.CurrentLevel = 1;
			
			LoadingBG.Alpha = 0.85f;
			
			Loading.Alpha = 1;
			
			isLoadingLevel = true;
			
			LevelToLoad = 1;
		} else {
			// LevelSelect's scroll position is reset before the current zone and chapter change
			// and the menu switches.
			LevelSelect.ResetPositions();
			
			CritterEscape.CurrentZone = zIndex;
			CritterEscape.CurrentChapter = cIndex;
			
			CritterEscape.DisplayMenu("LevelSelect");
		}
	}
	
	/// <summary>
	/// Clears the error flag and hides the dimmer, unless the dialogue was marked not skippable.
	/// </summary>
	void AlertButtonClicked (string text)
    {
		if (!CannotSkipDialogue) {
			ShowingErrorPanel = false;
			
			if (LoadingBG != null) {
				LoadingBG.Alpha = 0;
			}
		}
    }
	
	void AlertButtonCanceled ()
    {
		if (!CannotSkipDialogue) {
			ShowingErrorPanel = false;
			
			if (LoadingBG != null) {
				LoadingBG.Alpha = 0;
			}
		}
    }
	
	/// <summary>
	/// The two-argument form shows a skippable dialogue.
	/// </summary>
	public static void ShowPurchaseDialogue (string title, string msg)
	{
		ShowPurchaseDialogue (title, msg, false);
	}
	
	/// <summary>
	/// Marks a dialogue as showing and puts a fresh full-screen dimmer at 0.85 alpha on the
	/// screen's layer. It relies on mLoadingLayer and mTitleAtlas from Setup.
	/// </summary>
	public static void ShowPurchaseDialogue (string title, string msg, bool notSkippable)
	{
		ShowingErrorPanel = true;
		
		CannotSkipDialogue = notSkippable;
		
		if (LoadingBG != null) {
			// Removes the old dimmer from the layer before its replacement is pushed.
			SpriteCollection.Remove(mLoadingLayer, LoadingBG);
		}
		
		LoadingBG = null;
		
		if (LoadingBG == null) {
			LoadingBG = new Sprite(mTitleAtlas);
	
			SpriteCollection.PushBack(mLoadingLayer, LoadingBG);
		}
		
		LoadingBG.TexturePosition = GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace;
		
		// Sized to the current Screen dimensions here, because Redraw may not run again before the
		// dialogue shows.
		LoadingBG.ScreenPosition	= new Rect(0, 0, (float)Screen.width, (float)Screen.height);
		
		LoadingBG.Alpha = 0.85f;
	}
}
