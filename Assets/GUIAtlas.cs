/*
 * Holds where each GUI sprite sits in the 1024x1024 atlas textures, and the scale from the 960x640
 * base layout to the real screen. Each screen's Setup copies a rect into Sprite.TexturePosition,
 * and its Redraw multiplies atlas sizes by AspectMod to get screen sizes, so Init has to run
 * before any Redraw. A nine-slice set is nine rects keyed by position, which GUIPanel turns into a
 * stretchable panel. A font is rects keyed by character, one glyph width apiece along a row. A
 * single rect names one graphic or one pre-rendered line of text.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A static class, so its field initialisers run once, in textual order, by the time a static field
/// is first read. Every region below is built without calling Init, and none of its rects depends
/// on the screen size.
/// </summary>
public static class GUIAtlas {
	#region Regions of the existing screens
	/// <summary>
	/// Atlas pixels times AspectMod give screen pixels; (1, 1) on a 960x640 screen.
	/// </summary>
	public static Vector2 AspectMod;
	
	/// <summary>
	/// Scales vertical offsets measured from the screen centre or bottom.
	/// </summary>
	public static float AspectY;
	
	/// <summary>
	/// Takes the scale of the screen against the 960x640 base. The regions are set by their
	/// initialisers; the art is blank, so their places in the 1024x1024 atlases are arbitrary.
	/// </summary>
	public static void Init()
	{
		// Reads the screen size at the moment of the call, so it has to be called again after the
		// resolution changes. On a 1920x1280 screen this gives (2, 2). On 1136x640 it gives about
		// (1.18, 1), so widths stretch while heights keep their atlas size.
		AspectMod = new Vector2(Screen.width / CritterEscape.BaseResolution.x, Screen.height / CritterEscape.BaseResolution.y);
		// Set here to the same value as AspectMod.y; for example 1280 / 640 = 2.
		AspectY = Screen.height / CritterEscape.BaseResolution.y;
	}
	
	/// <summary>
	/// A 9-slice set of three by three square cells, from its top-left corner.
	/// </summary>
	private static Dictionary<string, Rect> NineSlice(float x, float y, float cell)
	{
		// Row-major order, the same as GUIPanel.Keys, so index i lies in column i % 3 and row i /
		// 3. GUIPanel looks up these exact strings and would throw KeyNotFoundException on any
		// other name.
		string[] keys = new string[] { "TL", "TC", "TR", "CL", "CC", "CR", "BL", "BC", "BR" };
		Dictionary<string, Rect> slices = new Dictionary<string, Rect>();
		for (int i = 0; i < keys.Length; i++)
		{
			// Traced for NineSlice(950, 450, 24): i = 5 ("CR") gives x = 950 + 2 * 24 = 998 and y
			// = 450 + 1 * 24 = 474. The whole set covers 72 by 72 pixels, from 950,450 to
			// 1022,522.
			slices.Add(keys[i], new Rect(x + (i % 3) * cell, y + (i / 3) * cell, cell, cell));
		}
		return slices;
	}
	
	/// <summary>
	/// A bitmap font whose glyphs sit side by side in one row, in the order of chars.
	/// </summary>
	private static Dictionary<char, Rect> Font(string chars, float x, float y, float width, float height)
	{
		// Glyphs are looked up by char, and a character missing from chars throws
		// KeyNotFoundException on the indexer. A character repeated in chars makes Add throw while
		// the class is being initialised, which surfaces as a TypeInitializationException.
		Dictionary<char, Rect> glyphs = new Dictionary<char, Rect>();
		for (int i = 0; i < chars.Length; i++)
		{
			// Glyph i starts i widths to the right. For Font("C 0123456789", 32, 810, 24, 32) the
			// glyph '0' is index 2 and lies at 80,810, and the row of 12 glyphs ends at x = 320.
			glyphs.Add(chars[i], new Rect(x + i * width, y, width, height));
		}
		return glyphs;
	}
	
	/// <summary>
	/// Each 9-slice set below is 3 * 24 = 72 pixels square; this one spans x 950 to 1022, just
	/// inside the 1024 edge.
	/// </summary>
	public static Dictionary<string, Rect> AboutAtlas_9SLICE_Standard = NineSlice(950, 450, 24);
	public static Rect AboutAtlas_GRAPHIC_BackButton = new Rect(850, 450, 100, 100);
	public static Rect AboutAtlas_GRAPHIC_InquiryButton = new Rect(0, 570, 250, 60);
	public static Rect AboutAtlas_GRAPHIC_PageDotBlack = new Rect(850, 780, 18, 18);
	public static Rect AboutAtlas_GRAPHIC_PageDotLight = new Rect(868, 780, 18, 18);
	public static Rect AboutAtlas_GRAPHIC_PowerUpBGPanel = new Rect(250, 570, 220, 60);
	public static Rect AboutAtlas_GRAPHIC_ZalrizoLogo = new Rect(0, 0, 500, 300);
	public static Rect AboutAtlas_TEXT_AboutHeading = new Rect(470, 570, 300, 60);
	public static Rect AboutAtlas_TEXT_ByPurchasingYouAgree = new Rect(0, 630, 500, 50);
	public static Rect AboutAtlas_TEXT_Credits1 = new Rect(500, 0, 300, 150);
	public static Rect AboutAtlas_TEXT_Credits2 = new Rect(0, 300, 300, 150);
	public static Rect AboutAtlas_TEXT_CritterTitle = new Rect(300, 450, 300, 110);
	public static Rect AboutAtlas_TEXT_CrittersWereHarmed = new Rect(500, 630, 450, 50);
	public static Rect AboutAtlas_TEXT_DevelopedSelrolinStudiosPublishedZalrizo = new Rect(0, 680, 450, 50);
	public static Rect AboutAtlas_TEXT_EscapeTitle = new Rect(600, 450, 250, 110);
	public static Rect AboutAtlas_TEXT_EulaButton = new Rect(450, 680, 200, 50);
	public static Rect AboutAtlas_TEXT_EvroTro = new Rect(300, 300, 300, 150);
	public static Rect AboutAtlas_TEXT_PrivacyPolicy = new Rect(650, 680, 250, 50);
	public static Rect AboutAtlas_TEXT_PrivacyPolicyButton = new Rect(0, 730, 250, 50);
	public static Rect AboutAtlas_TEXT_ProducedBySelrolinStudios = new Rect(250, 730, 400, 50);
	public static Rect AboutAtlas_TEXT_SelrolinStudiosSmall = new Rect(600, 300, 300, 150);
	public static Rect AboutAtlas_TEXT_TappingWillExitGame = new Rect(400, 780, 450, 40);
	public static Rect AboutAtlas_TEXT_TermsOfService = new Rect(0, 780, 400, 50);
	public static Rect AboutAtlas_Text_IxdalorLogo = new Rect(0, 450, 300, 120);
	/// <summary>
	/// Spans x 768 to 840 and y 680 to 752, so it ends where LockedChapterChainLeft begins at x
	/// 840.
	/// </summary>
	public static Dictionary<string, Rect> ChapterAtlas_9SLICE_ChapterLockedDimmer = NineSlice(768, 680, 24);
	public static Rect ChapterAtlas_GRAPHIC_Blocks = new Rect(150, 800, 60, 60);
	public static Rect ChapterAtlas_GRAPHIC_BlocksDimmed = new Rect(210, 800, 60, 60);
	public static Rect ChapterAtlas_GRAPHIC_BonusLevelIcons = new Rect(662, 680, 106, 105);
	/// <summary>
	/// Row 680 is packed end to end: the three hill pieces at 150-pixel steps, then the two level
	/// buttons at 450 and 556 and the bonus icons at 662. Each of those three is 106 wide, so the
	/// 9-slice set at 768 follows directly.
	/// </summary>
	public static Rect ChapterAtlas_GRAPHIC_BrokenGrassHill1 = new Rect(0, 680, 150, 120);
	public static Rect ChapterAtlas_GRAPHIC_BrokenGrassHill2 = new Rect(150, 680, 150, 120);
	public static Rect ChapterAtlas_GRAPHIC_BrokenGrassHill3 = new Rect(300, 680, 150, 120);
	public static Rect ChapterAtlas_GRAPHIC_C1Illustration = new Rect(340, 340, 220, 200);
	public static Rect ChapterAtlas_GRAPHIC_C3Illustration = new Rect(560, 340, 220, 200);
	/// <summary>
	/// The three 340-pixel chapter buttons fill row 0 from x 0 to 1020.
	/// </summary>
	public static Rect ChapterAtlas_GRAPHIC_ChapterButtonBonusLevels = new Rect(0, 0, 340, 340);
	public static Rect ChapterAtlas_GRAPHIC_ChapterButtonGrassyHill = new Rect(340, 0, 340, 340);
	public static Rect ChapterAtlas_GRAPHIC_ChapterButtonGrassyHillDimmed = new Rect(680, 0, 340, 340);
	public static Rect ChapterAtlas_GRAPHIC_ChapterCompletionPanel = new Rect(510, 800, 260, 50);
	public static Rect ChapterAtlas_GRAPHIC_ChapterIconBG = new Rect(0, 340, 340, 340);
	public static Rect ChapterAtlas_GRAPHIC_Crayon = new Rect(270, 800, 60, 60);
	public static Rect ChapterAtlas_GRAPHIC_CrayonDimmed = new Rect(330, 800, 60, 60);
	public static Rect ChapterAtlas_GRAPHIC_CritterTraining = new Rect(780, 340, 220, 200);
	public static Rect ChapterAtlas_GRAPHIC_LevelLockedSquareButton = new Rect(450, 680, 106, 105);
	public static Rect ChapterAtlas_GRAPHIC_LevelSquareButton = new Rect(556, 680, 106, 105);
	public static Rect ChapterAtlas_GRAPHIC_LockedChapterChainLeft = new Rect(840, 680, 150, 60);
	public static Rect ChapterAtlas_GRAPHIC_LockedChapterChainRight = new Rect(0, 800, 150, 60);
	/// <summary>
	/// The star and crystal icons are packed along y 800, each rect starting where the one before
	/// ends: 770 + 45 = 815, 815 + 30 = 845, 845 + 21 = 866.
	/// </summary>
	public static Rect ChapterAtlas_GRAPHIC_MediumBlueStar = new Rect(770, 800, 45, 42);
	public static Rect ChapterAtlas_GRAPHIC_MediumRedCrystal = new Rect(815, 800, 30, 40);
	public static Rect ChapterAtlas_GRAPHIC_SmallStarBlue = new Rect(845, 800, 21, 20);
	public static Rect ChapterAtlas_GRAPHIC_SmallStarDark = new Rect(866, 800, 21, 20);
	public static Rect ChapterAtlas_GRAPHIC_TeddyBear = new Rect(390, 800, 60, 60);
	public static Rect ChapterAtlas_GRAPHIC_TeddyBearDimmed = new Rect(450, 800, 60, 60);
	public static Rect CustomizationAtlas_GRAPHIC_BackButton = new Rect(830, 430, 100, 100);
	/// <summary>
	/// A 32x32 black cell; CurrencyFont starts right after it, at x 32 on the same row.
	/// </summary>
	public static Rect CustomizationAtlas_GRAPHIC_Black = new Rect(0, 810, 32, 32);
	public static Rect CustomizationAtlas_GRAPHIC_BuyAllIllusCut = new Rect(762, 0, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_CowboyIllusCut = new Rect(892, 0, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_CurrencyContainer = new Rect(400, 560, 220, 60);
	public static Rect CustomizationAtlas_GRAPHIC_CurrencyContainerSmall = new Rect(620, 560, 120, 40);
	public static Rect CustomizationAtlas_GRAPHIC_DimmerSlice = new Rect(0, 0, 32, 300);
	public static Rect CustomizationAtlas_GRAPHIC_FiremanIllusCut = new Rect(0, 300, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_FruitBasketIllusCut = new Rect(130, 300, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_HazmatIllusCut = new Rect(260, 300, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_HelmetIllusCut = new Rect(390, 300, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_HermesIllusCut = new Rect(520, 300, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_ItemEquipped = new Rect(32, 0, 250, 270);
	public static Rect CustomizationAtlas_GRAPHIC_ItemLocked = new Rect(282, 0, 240, 260);
	public static Rect CustomizationAtlas_GRAPHIC_ItemPurchased = new Rect(522, 0, 240, 260);
	public static Rect CustomizationAtlas_GRAPHIC_JesterIllusCut = new Rect(650, 300, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_KilowattIllusCut = new Rect(780, 300, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_McCritterIllusCut = new Rect(0, 430, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_MusicIcon = new Rect(740, 560, 40, 40);
	public static Rect CustomizationAtlas_GRAPHIC_NinjaIllusCut = new Rect(130, 430, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_ScientistIllusCut = new Rect(260, 430, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_ShieldIcon = new Rect(780, 560, 40, 40);
	public static Rect CustomizationAtlas_GRAPHIC_StoreButton = new Rect(650, 430, 180, 110);
	public static Rect CustomizationAtlas_GRAPHIC_TopHatIllusCut = new Rect(390, 430, 130, 130);
	public static Rect CustomizationAtlas_GRAPHIC_VikingHelmetIllusCut = new Rect(520, 430, 130, 130);
	/// <summary>
	/// Twelve glyphs of 24 pixels from x 32 make a strip ending at x 320. Only 'C', the space and
	/// the digits are keys, so a caller has to map any other character before the lookup.
	/// </summary>
	public static Dictionary<char, Rect> CustomizationAtlas_NUMBERS_CurrencyFont = Font("C 0123456789", 32, 810, 24, 32);
	public static Rect CustomizationAtlas_TEXT_BeStealthy = new Rect(820, 560, 200, 36);
	public static Rect CustomizationAtlas_TEXT_BuyAll = new Rect(0, 630, 200, 36);
	public static Rect CustomizationAtlas_TEXT_BuyAllOutfits = new Rect(200, 630, 200, 36);
	public static Rect CustomizationAtlas_TEXT_ClassClown = new Rect(400, 630, 200, 36);
	public static Rect CustomizationAtlas_TEXT_CountryWestern = new Rect(600, 630, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Cowboy = new Rect(800, 630, 200, 36);
	public static Rect CustomizationAtlas_TEXT_FeelThunder = new Rect(0, 666, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Fireman = new Rect(200, 666, 200, 36);
	public static Rect CustomizationAtlas_TEXT_FruitBasket = new Rect(400, 666, 200, 36);
	public static Rect CustomizationAtlas_TEXT_GrooveBeat = new Rect(600, 666, 200, 36);
	public static Rect CustomizationAtlas_TEXT_HaveTropicalTime = new Rect(800, 666, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Hazmat = new Rect(0, 702, 200, 36);
	public static Rect CustomizationAtlas_TEXT_HeadingCustomize = new Rect(0, 560, 400, 70);
	public static Rect CustomizationAtlas_TEXT_Hermes = new Rect(200, 702, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Jester = new Rect(400, 702, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Kilowatt = new Rect(600, 702, 200, 36);
	public static Rect CustomizationAtlas_TEXT_MakeFriendsScientists = new Rect(800, 702, 200, 36);
	public static Rect CustomizationAtlas_TEXT_McCritter = new Rect(0, 738, 200, 36);
	public static Rect CustomizationAtlas_TEXT_MoveFaster = new Rect(200, 738, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Ninja = new Rect(400, 738, 200, 36);
	public static Rect CustomizationAtlas_TEXT_ProtectAgainstFire = new Rect(600, 738, 200, 36);
	public static Rect CustomizationAtlas_TEXT_ProtectAgainstLasers = new Rect(800, 738, 200, 36);
	public static Rect CustomizationAtlas_TEXT_ProtectAgainstOoze = new Rect(0, 774, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Scientist = new Rect(200, 774, 200, 36);
	public static Rect CustomizationAtlas_TEXT_ShowcaseClassicStyle = new Rect(400, 774, 200, 36);
	public static Rect CustomizationAtlas_TEXT_TopHat = new Rect(600, 774, 200, 36);
	public static Rect CustomizationAtlas_TEXT_Viking = new Rect(800, 774, 200, 36);
	/// <summary>
	/// Spans x 200 to 272, and CancelPurchaseButton starts at 272.
	/// </summary>
	public static Dictionary<string, Rect> HUDAtlas_9SLICE_Standard = NineSlice(200, 0, 24);
	public static Rect HUDAtlas_GRAPHIC_CancelPurchaseButton = new Rect(272, 0, 200, 70);
	public static Rect HUDAtlas_GRAPHIC_OutofMoneyCritter = new Rect(0, 0, 200, 150);
	public static Rect HUDAtlas_TEXT_BuyMoreNowButton = new Rect(472, 0, 240, 70);
	public static Rect HUDAtlas_TEXT_NeedMorePowerUps = new Rect(0, 150, 450, 60);
	public static Rect HUDAtlas_TEXT_YouAreOutOfPowerUps = new Rect(450, 150, 450, 60);
	public static Rect LiteAtlas_GRAPHIC_CritterFirePit = new Rect(0, 0, 220, 200);
	public static Rect LiteAtlas_GRAPHIC_CritterLaserGrid = new Rect(220, 0, 220, 200);
	public static Rect StoreAtlas_GRAPHIC_StoreButton10 = new Rect(0, 0, 260, 260);
	public static Rect StoreAtlas_GRAPHIC_StoreButton100 = new Rect(520, 0, 260, 260);
	public static Rect StoreAtlas_GRAPHIC_StoreButton25 = new Rect(260, 0, 260, 260);
	public static Rect StoreAtlas_GRAPHIC_StoreButton500 = new Rect(0, 260, 260, 260);
	/// <summary>
	/// The two title 9-slice sets lie side by side, both from y 360 to 432: Dark covers x 750 to
	/// 822 and Standard covers 822 to 894.
	/// </summary>
	public static Dictionary<string, Rect> TitleAtlas_9SLICE_Dark = NineSlice(750, 360, 24);
	public static Dictionary<string, Rect> TitleAtlas_9SLICE_Standard = NineSlice(822, 360, 24);
	public static Rect TitleAtlas_GRAPHIC_BackButton = new Rect(530, 150, 100, 100);
	/// <summary>
	/// BlackSpace and WhiteSpace are plain 32x32 cells; HelpScreen stretches BlackSpace over the
	/// whole screen as its dimmer.
	/// </summary>
	public static Rect TitleAtlas_GRAPHIC_BlackSpace = new Rect(312, 640, 32, 32);
	public static Rect TitleAtlas_GRAPHIC_CrystalButton = new Rect(500, 260, 90, 90);
	public static Rect TitleAtlas_GRAPHIC_CrystalIcon = new Rect(590, 260, 90, 90);
	public static Rect TitleAtlas_GRAPHIC_GearButton = new Rect(630, 150, 100, 100);
	public static Rect TitleAtlas_GRAPHIC_InfoButton = new Rect(680, 260, 90, 90);
	public static Rect TitleAtlas_GRAPHIC_IxdalorCoinStorePanel = new Rect(0, 360, 200, 80);
	public static Rect TitleAtlas_GRAPHIC_MediaButton = new Rect(770, 260, 90, 90);
	/// <summary>
	/// The page dots follow the Grey font on row 640: black at 920 and light at 920 + 24 = 944.
	/// </summary>
	public static Rect TitleAtlas_GRAPHIC_PageDotBlack = new Rect(920, 640, 24, 24);
	public static Rect TitleAtlas_GRAPHIC_PageDotLight = new Rect(944, 640, 24, 24);
	public static Rect TitleAtlas_GRAPHIC_RightCornerSplat = new Rect(0, 0, 200, 150);
	public static Rect TitleAtlas_GRAPHIC_SettingsButton = new Rect(860, 260, 90, 90);
	public static Rect TitleAtlas_GRAPHIC_WhiteSpace = new Rect(344, 640, 32, 32);
	public static Rect TitleAtlas_GRAPHIC_WhoopsIllustration = new Rect(200, 0, 200, 150);
	/// <summary>
	/// Row 640 is filled in a chain. BlueGradient's 12 glyphs of 26 end at 312, the two 32-pixel
	/// plain cells take 312 to 376, WhiteStroke's 11 glyphs of 24 run from 376 to 640, and Grey's
	/// 14 glyphs of 20 run from 640 to 920. Teal sits on row 600 instead, with 11 glyphs of 28 from
	/// 600 to 908.
	/// </summary>
	public static Dictionary<char, Rect> TitleAtlas_NUMBERS_BlueGradient = Font("C 0123456789", 0, 640, 26, 34);
	public static Dictionary<char, Rect> TitleAtlas_NUMBERS_Grey = Font(" 0123456789SUN", 640, 640, 20, 28);
	public static Dictionary<char, Rect> TitleAtlas_NUMBERS_Teal = Font("P0123456789", 600, 600, 28, 36);
	/// <summary>
	/// Has '/' after the digits, so a string such as "3/10" maps glyph by glyph.
	/// </summary>
	public static Dictionary<char, Rect> TitleAtlas_NUMBERS_WhiteStroke = Font("0123456789/", 376, 640, 24, 32);
	public static Rect TitleAtlas_TEXT_BonusLevelsChapterTitle = new Rect(180, 440, 280, 50);
	public static Rect TitleAtlas_TEXT_CommandCenterChapterTitle = new Rect(460, 440, 280, 50);
	public static Rect TitleAtlas_TEXT_CritterTitle = new Rect(400, 0, 300, 110);
	public static Rect TitleAtlas_TEXT_CritterTrainingChapterTitle = new Rect(740, 440, 280, 50);
	public static Rect TitleAtlas_TEXT_EscapeTitle = new Rect(700, 0, 250, 110);
	public static Rect TitleAtlas_TEXT_GrassyHillChapterTitle = new Rect(0, 510, 280, 50);
	public static Rect TitleAtlas_TEXT_InternetConnectionRequired = new Rect(0, 560, 500, 40);
	public static Rect TitleAtlas_TEXT_MoreTitle = new Rect(730, 150, 250, 100);
	public static Rect TitleAtlas_TEXT_MuckLabsChapterTitle = new Rect(280, 510, 280, 50);
	public static Rect TitleAtlas_TEXT_MuckTitle = new Rect(0, 150, 250, 110);
	public static Rect TitleAtlas_TEXT_PlayButton = new Rect(250, 150, 280, 110);
	public static Rect TitleAtlas_TEXT_Store = new Rect(0, 440, 180, 70);
	public static Rect TitleAtlas_TEXT_TestingFacilityChapterTitle = new Rect(560, 510, 280, 50);
	public static Rect TitleAtlas_TEXT_ThesePowerUpsFromPauseMenu = new Rect(0, 600, 600, 40);
	public static Rect TitleAtlas_TEXT_TowerTitle = new Rect(0, 260, 250, 100);
	public static Rect TitleAtlas_TEXT_WelkTitle = new Rect(250, 260, 250, 100);
	public static Rect TitleAtlas_TEXT_WhiteStrokedLoading = new Rect(200, 360, 300, 80);
	public static Rect TitleAtlas_TEXT_Whoops = new Rect(500, 360, 250, 80);
	#endregion
	#region Start-menu side screens (LoadingScreen_SelrolinStudios, SettingsMenu, MediaMenu, MediaViewer, MotionComic, HelpScreen)
	/// <summary>
	/// The setting labels come in pairs, with the On state at x 0 and the Off state at x 360, one
	/// 80-pixel row per setting. The two states of a setting therefore differ only in x.
	/// </summary>
	public static Rect TitleAtlas_TEXT_SettingsHeading = new Rect(0, 560, 400, 90);
	public static Rect TitleAtlas_TEXT_MediaHeading = new Rect(400, 560, 400, 90);
	public static Rect TitleAtlas_TEXT_MusicOn = new Rect(0, 650, 360, 80);
	public static Rect TitleAtlas_TEXT_MusicOff = new Rect(360, 650, 360, 80);
	public static Rect TitleAtlas_TEXT_SoundOn = new Rect(0, 730, 360, 80);
	public static Rect TitleAtlas_TEXT_SoundOff = new Rect(360, 730, 360, 80);
	/// <summary>
	/// The two control scheme labels share row 810 in the same two-column layout.
	/// </summary>
	public static Rect TitleAtlas_TEXT_JoystickControls = new Rect(0, 810, 360, 80);
	public static Rect TitleAtlas_TEXT_PathDrawingControls = new Rect(360, 810, 360, 80);
	/// <summary>
	/// Both help pictures are 600x400. HelpScreen.Setup picks HelpJoystick only for
	/// ControlSchemes.JoystickFixed and HelpPathDrawing for any other scheme, then centres it 20
	/// base pixels above the middle of the screen.
	/// </summary>
	public static Rect HUDAtlas_GRAPHIC_HelpJoystick = new Rect(0, 600, 600, 400);
	public static Rect HUDAtlas_GRAPHIC_HelpPathDrawing = new Rect(400, 200, 600, 400);
	#endregion
	#region Level screens (HUD, PrologueHUD, PauseMenu, PreLevelOfferMenu, PreLevelMenu, PostLevelMenu, PostBonusMenu)
	/// <summary>
	/// This HUD row is packed left to right on y 0: PauseButton 0 to 96, AlarmOverlay 96 to 128,
	/// Paused 128 to 428, ResumeButton 428 to 688, RetryButton 688 to 808 and LevelSelectButton 808
	/// to 928.
	/// </summary>
	public static Rect HUDAtlas_GRAPHIC_PauseButton = new Rect(0, 0, 96, 96);
	/// <summary>
	/// HUD.Redraw stretches this 32x32 cell over the whole screen.
	/// </summary>
	public static Rect HUDAtlas_GRAPHIC_AlarmOverlay = new Rect(96, 0, 32, 32);
	public static Rect HUDAtlas_TEXT_Paused = new Rect(128, 0, 300, 90);
	public static Rect HUDAtlas_TEXT_ResumeButton = new Rect(428, 0, 260, 100);
	public static Rect HUDAtlas_GRAPHIC_RetryButton = new Rect(688, 0, 120, 120);
	public static Rect HUDAtlas_GRAPHIC_LevelSelectButton = new Rect(808, 0, 120, 120);
	/// <summary>
	/// Row 128 continues the packing: NextButton from 0 to 120, then the three 110-pixel buttons to
	/// 450, then the two 130-pixel buttons to 710.
	/// </summary>
	public static Rect HUDAtlas_GRAPHIC_NextButton = new Rect(0, 128, 120, 120);
	public static Rect HUDAtlas_GRAPHIC_HatsButton = new Rect(120, 128, 110, 110);
	public static Rect HUDAtlas_GRAPHIC_StoreButton = new Rect(230, 128, 110, 110);
	public static Rect HUDAtlas_GRAPHIC_HelpButton = new Rect(340, 128, 110, 110);
	public static Rect HUDAtlas_GRAPHIC_MightyMuckButton = new Rect(450, 128, 130, 130);
	public static Rect HUDAtlas_GRAPHIC_WelkHatButton = new Rect(580, 128, 130, 130);
	public static Rect HUDAtlas_TEXT_PowerUpOffer = new Rect(0, 260, 500, 90);
	public static Rect HUDAtlas_TEXT_PowerUpsButton = new Rect(500, 260, 260, 100);
	public static Rect HUDAtlas_TEXT_LevelComplete = new Rect(0, 360, 460, 90);
	public static Rect HUDAtlas_GRAPHIC_Taco = new Rect(460, 360, 80, 80);
	// The prologue tooltips lie one under the other from here; tooltip id n is row n.
	public static Rect HUDAtlas_TEXT_PrologueTooltips = new Rect(0, 450, 600, 64);
	/// <summary>
	/// Only lowercase letters, the space and the digits are keys, 37 glyphs in all, so text has to
	/// be lower-cased before lookup. The row is 37 * 22 = 814 pixels wide on y 900, and 'c' (index
	/// 2) lies at x 44.
	/// </summary>
	public static Dictionary<char, Rect> HUDAtlas_NUMBERS_Letters = Font("abcdefghijklmnopqrstuvwxyz 0123456789", 0, 900, 22, 30);
	#endregion
}
