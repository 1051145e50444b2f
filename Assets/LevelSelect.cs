/*
 * Builds and runs a paged level-select screen for the current zone and chapter. Setup creates all
 * sprites once into a new sprite layer, decides per level whether its tile is locked or unlocked
 * and how many stars it shows, then calls Redraw to place everything from the shared static state.
 * The levels sit on a horizontal strip of 12-tile pages whose pixel offset TouchX is dragged in
 * DoClick and eased to the nearest page in DoUpdate, which calls Redraw again while a drag or a
 * snap is under way. DoUpdate, DoClick and Redraw read the dictionaries and Chapter that Setup
 * fills, so Setup must have run for the current chapter. A tap on an unlocked tile starts
 * GotoLevel, which after a short animation sets isLoadingLevel so the update coroutine calls
 * CritterEscape.LoadLevel instead of handling input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Screen state is static and shared by the static Setup and Redraw; the instance fields hold mouse
/// state for the update coroutine.
/// </summary>
public class LevelSelect : MonoBehaviour {
	//Statics
		//Images
		public static Sprite ImgActivePage;
		public static Sprite Background;
		public static Sprite Name;
		public static Sprite ChallengeCountImg;
		public static Sprite TitleWelk;
		public static Sprite TitleTower;
		public static Sprite Loading;
		public static Sprite LoadingBG;
		/// <summary>
		/// Shows the chapter's star total, or the achievement total in the chapter whose Index is
		/// 4.
		/// </summary>
		public static TextLabel ChallengeCountText;
		/// <summary>
		/// Created in every chapter, but given text and a position only in the chapter whose Index
		/// is 4.
		/// </summary>
		public static TextLabel DescriptionText;
		
		//Input
		protected Vector2 mouseDown;
		protected Vector2 mouseUp;
		/// <summary>
		/// Pointer position from the previous frame, rewritten at the end of each DoClick, so the
		/// drag code can compare it with this frame's position.
		/// </summary>
		protected Vector2 mouseHold;
		/// <summary>
		/// Comparing these two flags gives the press and release edges used by DoClick.
		/// </summary>
		protected bool mouseDownLastFrame;
		protected bool mouseDownThisFrame;
		
		//Logic
		public static bool isLoadingLevel;
		/// <summary>
		/// One-based level number for CritterEscape.LoadLevel, one more than LevelData.Index.
		/// </summary>
		public static int LevelToLoad;
		
	//Scrolling
	public static float activePage;
	/// <summary>
	/// Zero-based index of the last page; for example 30 levels give ceil(30 / 12) - 1 = 2.
	/// </summary>
	public static float lastPage;
	public static ZoneData Zone;
	public static ChapterData Chapter;
	/// <summary>
	/// Pixel offset of the page strip: 0 shows page 0 and -n * Screen.width shows page n; a drag
	/// can overshoot by up to 0.48 of a screen width at either end.
	/// </summary>
	public static float TouchX;
	/// <summary>
	/// Sign of the latest drag step: +1 when the pointer moved left (toward later pages), -1 when
	/// it moved right, 0 until the first drag. DoUpdate uses it to choose the page to snap to.
	/// </summary>
	public static float TouchXAccel;
	/// <summary>
	/// Previous frame's snap distance; DoUpdate compares it with the new one to skip Redraw once
	/// the strip is at rest.
	/// </summary>
	public static float lastDistance;
	/// <summary>
	/// True only once a press has lasted longer than 0.05 s; while it is set DoUpdate stops easing
	/// and redraws every frame.
	/// </summary>
	public static bool Holding;
	/// <summary>
	/// Seconds the button has been held, cleared on release.
	/// </summary>
	public static float HoldCounter;
	
	//Stats
	public static float TimeStarted;
	
	//Dictionaries
	public static Dictionary<int,Sprite> LevelUnlockedSprites;
	/// <summary>
	/// All per-level dictionaries are keyed by position within the chapter (Index % 36, so 0 to
	/// 35); each level goes into either the unlocked or the locked dictionary.
	/// </summary>
	public static Dictionary<int,Sprite> LevelLockedSprites;
	/// <summary>
	/// Also holds the crystal icon of a completed bonus level (Index 108 or more), which has no
	/// second or third star.
	/// </summary>
	public static Dictionary<int,Sprite> LevelStar1Sprites;
	public static Dictionary<int,Sprite> LevelStar2Sprites;
	public static Dictionary<int,Sprite> LevelStar3Sprites;
	public static Dictionary<int,Sprite> LevelPageSprites;
	/// <summary>
	/// Filled only for unlocked levels.
	/// </summary>
	public static Dictionary<int,TextLabel> LevelTextSprites;
	/// <summary>
	/// Keyed by page number and filled only when the chapter has three or more pages.
	/// </summary>
	public static Dictionary<int,Sprite> InactivePageSprites;
	
	public static Sprite ButtonBack = null;
	
	//Local
	protected int lIndex;
	/// <summary>
	/// lIndex holds the full LevelData.Index of the tapped level, aIndex its key in the
	/// dictionaries; DoClick sets both before starting GotoLevel.
	/// </summary>
	protected int aIndex;
	/// <summary>
	/// Set by GotoLevel and not cleared in this class, so after the first level tap DoClick ignores
	/// further level taps on this instance.
	/// </summary>
	protected bool isTapped;
	
	/*
	 * <summary>
	 * 	Called when loading the screen the first time. Used to setup images and levels.
	 * </summary>
	 */
	public static int Setup ()
	{
		//Init Load Images and Sprites to move to the CritterEscape
		int mainLayer = SpriteCollection.AddLayer();
		// The title material's folder and file suffix both come from
		// CritterEscape.CurrentLanguage.
		Material bgMat = Resources.Load("GUI/Materials/Backgrounds/mWelkTowerBG") as Material;
		Material chapterMat = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
		Material titleMat = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mTitleAtlas_" + CritterEscape.CurrentLanguage) as Material;
		
		// The dictionaries are created anew on each Setup, so entries from an earlier chapter do
		// not remain.
		LevelPageSprites = new Dictionary<int,Sprite>();
		
		LevelUnlockedSprites = new Dictionary<int, Sprite>();
		LevelLockedSprites = new Dictionary<int, Sprite>();
		LevelStar1Sprites = new Dictionary<int, Sprite>();
		LevelStar2Sprites = new Dictionary<int, Sprite>();
		LevelStar3Sprites = new Dictionary<int, Sprite>();
		LevelTextSprites = new Dictionary<int, TextLabel>();
		InactivePageSprites = new Dictionary<int, Sprite>();
		
		Zone = CritterEscape.Zones[CritterEscape.CurrentZone];
		Chapter = Zone.Chapters[CritterEscape.CurrentChapter];
		
		// Pages hold 12 levels (a 4 by 3 grid in Redraw).
		lastPage = Mathf.Ceil(((float)Chapter.Levels.Count) / 12.0f) - 1;
		
		#region Background
		Background = new Sprite(bgMat);
		SpriteCollection.PushBack(mainLayer, Background);
		Background.TexturePosition = new Rect(0,0,1024,1024);
		
		Name = new Sprite(titleMat);
		SpriteCollection.PushBack(mainLayer, Name);
		
		Name.TexturePosition = new Rect(Chapter.guiTextRect);
		#endregion
		
		#region Lists
		// Counts blue stars for the chapter's total shown in ChallengeCountText.
		int starCount = 0;
		foreach (LevelData level in Chapter.Levels)
		{
			// Position within the chapter; for example Index 40 gives 4.
			int levelIndex = level.Index % 36;
			bool levelActive = false;
			
			if (CritterEscape.AllLevelsArePlayable) { levelActive = true; }
			// Normal levels: the first level of each chapter is always open. Any other level opens
			// when the record "L" + Index has A above zero, which is the previous level's record,
			// since each level's own stars are read from "L" + (Index + 1). Example: Index 5 is
			// opened by "L5", the record the star code reads for Index 4.
			if (level.Index < 108) {
				if (levelIndex == 0) { levelActive = true; }
				if (CritterEscape.LevelData.ContainsKey("L" + level.Index.ToString()))
					if (CritterEscape.LevelData["L" + level.Index.ToString()]["A"] > 0) { levelActive = true; }
			}
			else {
				// Bonus levels open by achievement count: Index 108 needs 25, Index 109 needs 50,
				// and so on.
				int achievementsUnlocked = CritterEscape.GetAchievementCount();
				if (achievementsUnlocked >= (level.Index - 107) * 25) { levelActive = true; }
			}
			
			if (levelActive)
			{
				Sprite uImage;
				if (level.Index < 108) {
					uImage = new Sprite(chapterMat);
					SpriteCollection.PushBack(mainLayer, uImage);
					uImage.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_LevelSquareButton);
					LevelUnlockedSprites.Add(levelIndex,uImage);
					
					Sprite star1;
					star1 = new Sprite(chapterMat);
					SpriteCollection.PushBack(mainLayer,star1);
					// The level's A value sets how many of the three stars are blue; A = 2 gives
					// two blue stars and one dark one and adds 2 to starCount.
					if (CritterEscape.LevelData["L" + (level.Index + 1)]["A"] >= 1) {
						star1.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue);
						starCount++;
					} else {
						star1.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark);
					}
					LevelStar1Sprites.Add(levelIndex,star1);
					
					Sprite star2;
					star2 = new Sprite(chapterMat);
					SpriteCollection.PushBack(mainLayer,star2);
					if (CritterEscape.LevelData["L" + (level.Index + 1)]["A"] >= 2) {
						star2.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue);
						starCount++;
					} else {
						star2.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark);
					}
					LevelStar2Sprites.Add(levelIndex,star2);
					
					Sprite star3;
					star3 = new Sprite(chapterMat);
					SpriteCollection.PushBack(mainLayer,star3);
					if (CritterEscape.LevelData["L" + (level.Index + 1)]["A"] >= 3) {
						star3.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue);
						starCount++;
					} else {
						star3.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark);
					}
					LevelStar3Sprites.Add(levelIndex,star3);
				}
				else {
					uImage = new Sprite(chapterMat);
					SpriteCollection.PushBack(mainLayer, uImage);
					uImage.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_BonusLevelIcons);
					LevelUnlockedSprites.Add(levelIndex,uImage);
					
					// A bonus level gets its crystal only once its A value is above zero; it has
					// no star row.
					if (CritterEscape.LevelData["L" + (level.Index + 1)]["A"] > 0) {
						Sprite crystalIcon;
						crystalIcon = new Sprite(chapterMat);
						SpriteCollection.PushBack(mainLayer,crystalIcon);
						crystalIcon.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_MediumRedCrystal);
						crystalIcon.Scale = 1.25f;
						LevelStar1Sprites.Add(levelIndex,crystalIcon);
					}
				}
				
				// Label numbers are one-based within the chapter: levelIndex 0 shows 1.
				TextLabel levelText = new TextLabel(mainLayer,titleMat,GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
				levelText.SetText((levelIndex + 1).ToString());
				LevelTextSprites.Add(levelIndex,levelText);
			} else {
				// Locked levels get only the locked tile, with no stars or number.
				Sprite lImage;
				lImage = new Sprite(chapterMat);
				SpriteCollection.PushBack(mainLayer, lImage);
				lImage.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_LevelLockedSquareButton);
				LevelLockedSprites.Add(levelIndex,lImage);
			}
		}
		#endregion
		
		#region Level Score/Star Count
		#region Challenge stuff
		ChallengeCountImg = new Sprite(chapterMat);
		SpriteCollection.PushBack(mainLayer, ChallengeCountImg);
		ChallengeCountImg.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar);

		DescriptionText = new TextLabel(mainLayer,titleMat,GUIAtlas.TitleAtlas_NUMBERS_Grey);
		if (Chapter.Index == 4)
		{
            // Achievements still needed for the next multiple of 25; for example 60 achievements
            // give 25 - 10 = 15, shown before a fixed suffix, and the counter reads 60/324.
            int achievementThreshold = 25 - CritterEscape.GetAchievementCount() % 25;
            if (achievementThreshold == 0) { achievementThreshold = 25; }
			DescriptionText.SetText(achievementThreshold + "S N");
			ChallengeCountText = new TextLabel(mainLayer,titleMat,GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
			ChallengeCountText.Kerning = -2f;
			ChallengeCountText.SetText(CritterEscape.GetAchievementCount().ToString() + "/" + 324.ToString());
		} else {
			ChallengeCountText = new TextLabel(mainLayer,titleMat,GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
			ChallengeCountText.Kerning = -2f;
			// Three stars are possible per level, so 36 levels with 40 blue stars read 40/108.
			ChallengeCountText.SetText(starCount + "/" + (Chapter.Levels.Count * 3));
		}
		#endregion
		#endregion
		
		#region Page Indicator
		// Only chapters with three or more pages get page dots; one- or two-page chapters show
		// none.
		if (lastPage > 1) {
			for (int i = 0; i <= (int)lastPage; i++) {
				Sprite iPage = new Sprite(titleMat);
				SpriteCollection.PushBack(mainLayer,iPage);
				iPage.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotBlack);
				InactivePageSprites.Add(i, iPage);
			}
				
			ImgActivePage = new Sprite(titleMat);
			SpriteCollection.PushBack(mainLayer,ImgActivePage);
			ImgActivePage.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_PageDotLight);
		}
		#endregion
		
		#region Buttons
		ButtonBack = new Sprite(titleMat);
		SpriteCollection.PushBack(mainLayer,ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
		#endregion
		
		#region Title Texts
		TitleWelk = new Sprite(titleMat);
		SpriteCollection.PushBack(mainLayer,TitleWelk);
		TitleWelk.TexturePosition = GUIAtlas.TitleAtlas_TEXT_WelkTitle;
		TitleTower = new Sprite(titleMat);
		SpriteCollection.PushBack(mainLayer,TitleTower);
		TitleTower.TexturePosition = GUIAtlas.TitleAtlas_TEXT_TowerTitle;
		#endregion
		
		#region Loading
		LoadingBG = new Sprite(titleMat);
		SpriteCollection.PushBack(mainLayer,LoadingBG);
		LoadingBG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// The loading overlay starts invisible; GotoLevel raises its alpha when a level is chosen.
		LoadingBG.Alpha = 0f;
		
		Loading = new Sprite(titleMat);
		SpriteCollection.PushBack(mainLayer,Loading);
		Loading.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_WhiteStrokedLoading);
		Loading.Alpha = 0f;

		#endregion
		
		#region Position Calculations
		// Reset so a reopened screen starts with no drag, no snap history and no pending load.
		lastDistance = 0f;
		HoldCounter = 0f;
		isLoadingLevel = false;
		LevelToLoad = 1;
		// Starts on the page that holds the current level; for example CurrentLevel 20 gives 19 %
		// 36 = 19, and 19 / 12 floors to page 1.
		activePage = Mathf.Floor((float)((CritterEscape.CurrentLevel - 1) % 36 / 12));
		// Places the strip so that page is already in view, with no scroll on opening.
		TouchX = activePage * -Screen.width;
		TimeStarted = Time.time;
		TouchXAccel = 0f;
		Holding = false;
		#endregion
		
		Redraw(Screen.width,Screen.height);
		// The caller receives the layer index that holds every sprite created here.
		return mainLayer;
	}
	
	public static void ResetPositions()
	{	
		// Setup derives its starting page from CurrentLevel, so clearing it changes the page shown
		// the next time the screen opens.
		CritterEscape.CurrentLevel = 0;
	}
	
	/*
	 * <summary>
	 * 	Called everytime the screen size is changed.
	 * 	<para>Screen.width and screen.height do not always match current dimensions, so they are passed via screenWidth and screenHeight.</para>
	 * </summary>
	 * <param name="screenWidth">Current width.</param>
	 * <param name="screenHeight">Current height.</param>
	 */
	public static void Redraw (int screenWidth, int screenHeight)
	{
		// Layout is done in atlas units and scaled by GUIAtlas.AspectMod; for level tiles TouchX
		// is added after scaling, so the whole grid shifts with the drag.
		float screenWidthF = (float)screenWidth;
		float screenHeightF = (float)screenHeight;
		float cx = screenWidthF / 2f;
		float cy = screenHeightF / 2f;
		float ax = GUIAtlas.AspectMod.x;
		float ay = GUIAtlas.AspectMod.y;
		
		// A 4 by 3 grid gives the 12 levels per page that Setup assumes when it computes lastPage.
		float lImagesW = 4;
		float lImagesH = 3;
		
		#region Background
		Background.ScreenPosition = new Rect(0, 0,
			screenWidth, screenHeight);
		LoadingBG.ScreenPosition = new Rect(0, 0,
			screenWidth, screenHeight);
		// The loading text is centred on the screen at its scaled atlas size.
		Loading.ScreenPosition = new Rect(cx - Loading.TexturePosition.width * (GUIAtlas.AspectMod.x / 2),
			cy - Loading.TexturePosition.height * (GUIAtlas.AspectMod.y / 2),
			Loading.TexturePosition.width * GUIAtlas.AspectMod.x,
			Loading.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// The chapter name is centred horizontally, 165 units above the middle of the screen.
		Name.ScreenPosition = new Rect(cx - Name.TexturePosition.width * GUIAtlas.AspectMod.x / 2f,
			cy - 165f * GUIAtlas.AspectY - Name.TexturePosition.height * GUIAtlas.AspectMod.y / 2f,
			Name.TexturePosition.width * GUIAtlas.AspectMod.x,
			Name.TexturePosition.height * GUIAtlas.AspectMod.y);
		#endregion
		
		#region Level Score
		// The star icon's centre sits 42 units from the right edge and 44 from the bottom.
		ChallengeCountImg.ScreenPosition = new Rect(screenWidthF - 42f * GUIAtlas.AspectMod.x - ChallengeCountImg.TexturePosition.width * GUIAtlas.AspectMod.x / 2f,
			screenHeightF - 44f * GUIAtlas.AspectMod.y - ChallengeCountImg.TexturePosition.height * GUIAtlas.AspectMod.y / 2f,
			ChallengeCountImg.TexturePosition.width * GUIAtlas.AspectMod.x,
			ChallengeCountImg.TexturePosition.height * GUIAtlas.AspectMod.y);
		
		// The count text is right-aligned so that it ends 10 units left of the star icon.
		ChallengeCountText.SetPosition(new Rect(ChallengeCountImg.ScreenPosition.x - (ChallengeCountText.TotalWidth + 10f) * GUIAtlas.AspectMod.x,
			screenHeightF - 40f * GUIAtlas.AspectMod.y - ChallengeCountText.TotalHeight * GUIAtlas.AspectMod.y / 2f,
			0,
			0));
			
		if (Chapter.Index == 4)
		{
			// Centred horizontally, 65 units above the bottom edge.
			DescriptionText.SetPosition(new Rect(cx - (DescriptionText.TotalWidth - 10f) / 2 * GUIAtlas.AspectMod.x,
				screenHeightF - 65f * GUIAtlas.AspectY - DescriptionText.TotalHeight * GUIAtlas.AspectMod.y / 2f,
				0,
				0));
		}
		#endregion
		
		#region Buttons
		// The back button's centre sits 65 units from the left and bottom edges.
		ButtonBack.ScreenPosition = new Rect((65 - ButtonBack.TexturePosition.width / 2) * ax,
			screenHeightF - (65 + ButtonBack.TexturePosition.height / 2) * ay,
			ButtonBack.TexturePosition.width * ax,
			ButtonBack.TexturePosition.height * ay);
		#endregion
		
		#region Title
		// The two title parts sit either side of the centre with a 40-unit gap between them.
		TitleWelk.ScreenPosition = new Rect(cx - (TitleWelk.TexturePosition.width + 20) * ax,
			15f * ay,
			TitleWelk.TexturePosition.width * ax,
			TitleWelk.TexturePosition.height * ay);
		
		TitleTower.ScreenPosition = new Rect(cx + 20 * ax,
			15f * ay,
			TitleTower.TexturePosition.width * ax,
			TitleTower.TexturePosition.height * ay);
		#endregion

		foreach (LevelData level in Chapter.Levels)
		{
			Vector2 levelPos = new Vector2();
			int levelIndex = level.Index % 36;
			// Each page is one unscaled screen width to the right of the previous one; columns are
			// 141 units apart and centred, and -53 moves from a column's centre to the left edge
			// of its 106-unit tile. Example: levelIndex 13 is page 1, column 1, so x = W/ax +
			// W/ax/2 + 141 - 53 - 211.5.
			levelPos.x = screenWidthF / GUIAtlas.AspectMod.x * Mathf.Floor(levelIndex / (lImagesW * lImagesH)) + screenWidthF / GUIAtlas.AspectMod.x / 2f + (levelIndex % lImagesW) * 141f - 53f - (lImagesW - 1) / 2f * 141f;
			// Rows are 112 units apart, and the three rows are centred 50 units below the middle.
			levelPos.y = screenHeightF / GUIAtlas.AspectMod.y / 2f + 50f + (Mathf.Floor((levelIndex % (lImagesW * lImagesH)) / lImagesW) - lImagesH / 2f) * 112f;
			
			// Tiles are 106 by 105 units, whether locked or unlocked.
			if (LevelUnlockedSprites.ContainsKey(levelIndex))
				LevelUnlockedSprites[levelIndex].ScreenPosition = new Rect(TouchX + levelPos.x * GUIAtlas.AspectMod.x,
				levelPos.y * GUIAtlas.AspectMod.y,
				106 * GUIAtlas.AspectMod.x,
				105 * GUIAtlas.AspectMod.y);
			if (LevelLockedSprites.ContainsKey(levelIndex))
				LevelLockedSprites[levelIndex].ScreenPosition = new Rect(TouchX + levelPos.x * GUIAtlas.AspectMod.x,
				levelPos.y * GUIAtlas.AspectMod.y,
				106 * GUIAtlas.AspectMod.x,
				105 * GUIAtlas.AspectMod.y);
			
			if (level.Index < 108) {
				// The three stars are centred 29, 51 and 73 units into the tile and 61 units down,
				// each 21 by 20 units.
				if (LevelStar1Sprites.ContainsKey(levelIndex))
					LevelStar1Sprites[levelIndex].ScreenPosition = new Rect(TouchX + (levelPos.x + 29f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f) * GUIAtlas.AspectMod.x,
					(levelPos.y + 61f) * GUIAtlas.AspectMod.y,
					21f * GUIAtlas.AspectMod.x,
					20f * GUIAtlas.AspectMod.y
					);
				if (LevelStar2Sprites.ContainsKey(levelIndex))
					LevelStar2Sprites[levelIndex].ScreenPosition = new Rect(TouchX + (levelPos.x + 51f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f) * GUIAtlas.AspectMod.x,
					(levelPos.y + 61f) * GUIAtlas.AspectMod.y,
					21f * GUIAtlas.AspectMod.x,
					20f * GUIAtlas.AspectMod.y
					);
				if (LevelStar3Sprites.ContainsKey(levelIndex))
					LevelStar3Sprites[levelIndex].ScreenPosition = new Rect(TouchX + (levelPos.x + 73f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f) * GUIAtlas.AspectMod.x,
					(levelPos.y + 61f) * GUIAtlas.AspectMod.y,
					21f * GUIAtlas.AspectMod.x,
					20f * GUIAtlas.AspectMod.y
					);
					
				// The number is centred about 52 units into the tile and placed 10 units down.
				if (LevelTextSprites.ContainsKey(levelIndex))
					LevelTextSprites[levelIndex].SetPosition(new Rect(TouchX + (levelPos.x + 48f - LevelTextSprites[levelIndex].TotalWidth * 0.5f + 4) * GUIAtlas.AspectMod.x,
					(levelPos.y + 10f) * GUIAtlas.AspectMod.y,
					0,
					0));
			}
			else {
				// The bonus crystal is centred 55 units in and 97 down, and takes its size from
				// the small star graphic rather than its own.
				if (LevelStar1Sprites.ContainsKey(levelIndex))
					LevelStar1Sprites[levelIndex].ScreenPosition = new Rect(TouchX + (levelPos.x + 55f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * 0.5f) * GUIAtlas.AspectMod.x,
					(levelPos.y + 97f - GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.height * 0.5f) * GUIAtlas.AspectMod.y,
					GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.width * GUIAtlas.AspectMod.x,
					GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarBlue.height * GUIAtlas.AspectMod.y
					);
				// Bonus level numbers sit lower, 33 units down, since these tiles have no star
				// row.
				if (LevelTextSprites.ContainsKey(levelIndex))
					LevelTextSprites[levelIndex].SetPosition(new Rect(TouchX + (levelPos.x + 48f - LevelTextSprites[levelIndex].TotalWidth * 0.5f + 4) * GUIAtlas.AspectMod.x,
					(levelPos.y + 33f) * GUIAtlas.AspectMod.y,
					0,
					0));
			}
		}
		
		if (lastPage > 1) {
			for (int i = 0; i <= lastPage; i++) {
				// Dots are 40 units apart and centred on the screen. Dot i is placed mirrored,
				// with i = 0 at the right end. The dots look alike; the active dot is not
				// mirrored, so page 0 lights the left end.
				InactivePageSprites[i].ScreenPosition = new Rect(cx - (i - lastPage * 0.5f) * 40f * GUIAtlas.AspectMod.x - 12f * GUIAtlas.AspectMod.x,
					cy + 240f * GUIAtlas.AspectY,
					24f * GUIAtlas.AspectMod.x,
					24f * GUIAtlas.AspectMod.y);
			}
			
			// With lastPage 2: activePage 0 puts the light dot at cx - 40 - 12 units (left end),
			// and activePage 2 at cx + 40 - 12 units (right end).
			ImgActivePage.ScreenPosition = new Rect(cx - (lastPage * 0.5f - activePage) * 40f * GUIAtlas.AspectMod.x - 12f * GUIAtlas.AspectMod.x,
				cy + 240f * GUIAtlas.AspectY,
				24f * GUIAtlas.AspectMod.x,
				24f * GUIAtlas.AspectMod.y);
		}
	}
	
	/*
	 * <summary>
	 * 	Called when leaving this screen.
	 * </summary>
	 */
	public static void Close ()
	{
		// Reports the seconds spent on this screen since Setup recorded TimeStarted.
		CritterEscape.TrackEvent("Time Logged In Level Select", Time.time - TimeStarted, true);
	}
	
	#region Update
	/*
	 * <summary>
	 * 	Called at the start of the game. Used to setup Coroutines.
	 * </summary>
	 */
	void Awake ()
	{
		// Per-frame work runs in a coroutine rather than in Update.
		StartCoroutine(CoroutineUpdate());
	}
	
	/*
	 * <summary>
	 * 	Called every new frame as a coroutine.
	 * </summary>
	 */
	IEnumerator CoroutineUpdate ()
	{
		while(true)
		{
			// Each pass runs after the frame has been rendered.
			yield return new WaitForEndOfFrame();
			
			// Once GotoLevel has set isLoadingLevel, input and scrolling stop, and LoadLevel is
			// called on each pass while the flag stays set.
			if (isLoadingLevel) {
				CritterEscape.LoadLevel(LevelToLoad);
			} else {
				DoUpdate();
			}
		}
	}
	
	/*
	 * <summary>
	 * 	Called every new frame.
	 * </summary>
	 */
	void DoUpdate ()
	{
		// Escape returns to chapter select; the Menu key skips input handling for that frame.
		if (Input.GetKeyDown(KeyCode.Escape)) { CritterEscape.DisplayMenu("ChapterSelect"); return;}
		if (Input.GetKeyDown(KeyCode.Menu)) { return;}
		#region Mouse Input
		// The order matters: DoClick compares this frame's state with the last frame's before the
		// last frame's state is overwritten.
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		DoClick();
		mouseDownLastFrame = mouseDownThisFrame;
		#endregion
		float screenWidthF = (float)Screen.width;
		
		// How far the strip is past the left edge of the page to its left. Example: W = 1000 and
		// TouchX = -1300 give 300. A positive TouchX (overshoot before page 0) gives a negative
		// value, which pulls the strip back to 0.
		float distance = -TouchX % screenWidthF;
		// After a leftward drag that has moved more than 20% past a page (and not on the last
		// page), the target becomes the next page: 300 turns into -700, so TouchX heads to -2000.
		if (distance > screenWidthF * 0.2f && TouchXAccel > 0 && TouchX > lastPage * -screenWidthF)
		{
			distance = (screenWidthF - distance) * -1;
		}
		// After a rightward drag, the strip snaps forward only if it is within 20% of the next
		// page; for example TouchX -1900 gives 900, which turns into -100.
		if (distance > screenWidthF * 0.8f && TouchXAccel < 0)
		{
			distance = (screenWidthF - distance) * -1;
		}
		
		// The active page is rounded from the position before this frame's easing step.
		activePage = Mathf.Round(Mathf.Abs(TouchX)/screenWidthF);
		if (!Holding) {
			// Each frame moves 5 * deltaTime of the remaining distance, so the strip slows as it
			// nears its target.
			TouchX = TouchX + distance * Time.deltaTime * 5;
		
			if (Mathf.Abs(distance) < 1) {
				// Within one pixel it jumps to an exact multiple of the screen width, so the snap
				// distance settles at zero.
				TouchX = Mathf.Round(TouchX / screenWidthF) * screenWidthF;
			}
		}
		
		// Once the strip is at rest the distance stays the same, and Redraw is skipped.
		if (Holding || distance != lastDistance) {
			Redraw(Screen.width, Screen.height);
		}
		lastDistance = distance;
	}
	#endregion
	
	/*
	 * <summary>
	 * 	Called every frame to determine if the screen has been tapped.
	 * </summary>
	 */
	public void DoClick ()
	{
		float mouseX = Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom; sprite rects count it from the top.
		float mouseY = Screen.height - Input.mousePosition.y;
		if (!mouseDownLastFrame && mouseDownThisFrame) {
			mouseHold = new Vector2(mouseX,mouseY);
			mouseDown = new Vector2(mouseX,mouseY);
		}
		if (mouseDownLastFrame && !mouseDownThisFrame) {
			mouseUp = new Vector2(mouseX,mouseY);
			
			if (!isLoadingLevel && !isTapped) {
				// The tap test runs before HoldCounter is cleared below, so HoldCounter still
				// holds the full press time. A release counts as a tap if the press lasted under 1
				// s or the pointer did not move in the last frame.
				if (mouseX == mouseHold.x || HoldCounter < 1) {
					foreach (LevelData level in Chapter.Levels) {
						int levelIndex = level.Index % 36;
						if (LevelUnlockedSprites.ContainsKey(levelIndex)) {
							// Both the press and the release must fall inside the same tile, so a
							// drag that ends on another tile does not start it.
							if (LevelUnlockedSprites[levelIndex].ScreenPosition.Contains(mouseDown)) {
								if (LevelUnlockedSprites[levelIndex].ScreenPosition.Contains(mouseUp)) {
									lIndex = level.Index;
									aIndex = levelIndex;
									StartCoroutine("GotoLevel");
								}
							}
						}
					}
				}
			}
			
			// Unlike level taps, the back button is not blocked by isLoadingLevel or isTapped.
			if (ButtonBack.ScreenPosition.Contains(mouseDown)) {
				if (ButtonBack.ScreenPosition.Contains(mouseUp)) {
					StartCoroutine("BackHit");
				}
			}
		}
		
		if (mouseDownLastFrame && mouseDownThisFrame) {
			// The first 0.05 s of a press do not move the strip, so short taps do not shift it.
			if (HoldCounter > 0.05f) {
				float screenWidthF = (float)Screen.width;
				
				float dx = mouseHold.x - mouseX;
				TouchX = TouchX - dx;
				// Clamps the overshoot to 0.48 of a width at each end; with lastPage 2 and W 1000
				// the range is -2480 to 480.
				if (TouchX > screenWidthF * 0.48f) TouchX = screenWidthF * 0.48f;
				if (TouchX < (lastPage + 1 - 0.52f) * screenWidthF * -1) TouchX = (lastPage + 1 - 0.52f) * screenWidthF * -1;
				
				if (dx > 0) TouchXAccel = 1;
				else if (dx < 0) TouchXAccel = -1;
				Holding = true;
			}
			HoldCounter = HoldCounter + Time.deltaTime;
		} else {
			// Any frame without a continued press ends the hold.
			HoldCounter = 0f;
			Holding = false;
		}
		
		// Stored for the next frame's drag step and tap test.
		mouseHold = new Vector2(mouseX,mouseY);
	}
	
	/*
	 * <summary>
	 * 	Called when the back button has been tapped.
	 * </summary>
	 */
	IEnumerator BackHit ()
	{
		// Plays a scale thump on the back button and a click sound.
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack,
			SelrolinGUIInterpolation.ModTypes.SCALE, 
			SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
			new Vector3(1,0,0), 
			new Vector3(1,0,0), 
			2f);
		CritterEscape.PlaySound(CritterEscape.sClick,Vector3.zero);
		// The wait gives the animation and sound time to play before the menu changes.
		yield return new WaitForSeconds(0.4f);
		CritterEscape.DisplayMenu("ChapterSelect");
	}
	
	/*
	 * <summary>
	 * 	Called when a level has been tapped.
	 * </summary>
	 */
	IEnumerator GotoLevel ()
	{
		// Set first, so DoClick ignores further level taps while this coroutine waits.
		isTapped = true;
		if (LevelUnlockedSprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelUnlockedSprites[aIndex],
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1,0,0), 
				new Vector3(1,0,0), 
				2f);
		}
		if (LevelLockedSprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelLockedSprites[aIndex],
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1,0,0), 
				new Vector3(1,0,0), 
				2f);
		}
		// The first-star entry is animated only for normal levels, so a bonus level's crystal does
		// not pulse.
		if (lIndex < 108 && LevelStar1Sprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelStar1Sprites[aIndex],
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1,0,0), 
				new Vector3(1,0,0), 
				2f);
		}
		if (LevelStar2Sprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelStar2Sprites[aIndex],
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1,0,0), 
				new Vector3(1,0,0), 
				2f);
		}
		if (LevelStar3Sprites.ContainsKey(aIndex)) {
			SelrolinGUIInterpolation.InterpolateGUI(LevelStar3Sprites[aIndex],
				SelrolinGUIInterpolation.ModTypes.SCALE, 
				SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 
				new Vector3(1,0,0), 
				new Vector3(1,0,0), 
				2f);
		}
		CritterEscape.PlaySound(CritterEscape.sClick,Vector3.zero);
		yield return new WaitForSeconds(0.4f);
		// Shows the dimmed background and the loading text above the grid.
		LoadingBG.Alpha = 0.85f;
		Loading.Alpha = 1f;
		// Both values are set with no yield between them, so the update coroutine sees the flag
		// and the level number together.
		isLoadingLevel = true;
		// LevelData.Index is zero-based; the level number passed to LoadLevel is one-based.
		LevelToLoad = lIndex + 1;
		
	}
}
