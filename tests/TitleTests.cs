// The jobs the title screen leads to, driven by taps on the sprites' screen rects from a new user's start.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	#region Ways in
	// a new user's start, through the splashes, up to the title screen
	static void Title()
	{
		Game.Boot();
		// The wait allows up to 600 frames, ten times the default in Menu.
		Assert.True(Menu("StartMenu", 600));
	}

	/// <summary>
	/// Waits up to the given number of frames for CurrentMenu to equal name. Callers assert that
	/// the result is true.
	/// </summary>
	static bool Menu(string name, int frames = 60) { return Game.Until(() => CritterEscape.CurrentMenu == name, frames); }

	/// <summary>
	/// The same wait, for a loaded scene, with up to 120 frames.
	/// </summary>
	static bool Scene(string name) { return Game.Until(() => Application.loadedLevelName == name, 120); }

	/// <summary>
	/// True if any line logged so far contains the text. Tests that check for absence clear
	/// Engine.Output first.
	/// </summary>
	static bool Logged(string text) { return Engine.Output.Any(l => l.Contains(text)); }

	static void FanOut()
	{
		// The gear tap toggles the fan, and 20 frames let the buttons finish moving.
		Game.Tap(StartMenu.ButtonGear);
		Game.Frames(20);
	}

	// Play after the intro was seen
	static void Chapters()
	{
		Title();
		// With the first play marked done, Play skips the intro movie it would show otherwise.
		HelpScreen.IsFirstPlay = false;
		Game.Tap(StartMenu.ButtonPlay);
		Assert.True(Menu("ChapterSelect"));
	}

	static void SwipeLeft()
	{
		// Drags 650 pixels from right to left at a fixed height, then gives the page 60 frames to
		// settle.
		Game.Drag(800, 300, 150, 300);
		Game.Frames(60);
	}

	// Welk Lab with its first three levels open
	static void Levels()
	{
		Chapters();
		// An A result on levels 1 and 2 is what opens the levels after them.
		CritterEscape.LevelData["L1"]["A"] = 1;
		CritterEscape.LevelData["L2"]["A"] = 1;
		SwipeLeft();
		Game.Tap(ChapterSelect.ChapterCtnrSprites[1]);
		Assert.True(Menu("LevelSelect"));
	}

	// a level of Welk Lab, paused
	static void Paused()
	{
		Title();
		CritterEscape.CurrentChapter = 1;
		// Loading level 2 directly skips level select. Escape in the HUD then opens the pause
		// menu.
		CritterEscape.LoadLevel(2);
		Assert.True(Menu("HUD", 120));
		Game.Key(KeyCode.Escape);
		Assert.True(Menu("PauseMenu"));
	}

	static void Hats()
	{
		Game.Tap(PauseMenu.ButtonHats);
		Assert.True(Menu("CustomizationMenu", 30));
	}
	#endregion

	#region Title screen
	[Fact]
	public void PlayShowsTheIntroOnceThenChapterSelect()
	{
		Title();
		// For a new user, Play goes to the cutscene scene first and then back to MainMenu with
		// chapter select. It logs the intro movie and sets MC1 to 1.
		Assert.True(HelpScreen.IsFirstPlay);
		Game.Tap(StartMenu.ButtonPlay);
		Assert.True(Scene("CutsceneLoader"));
		Assert.True(Menu("ChapterSelect", 120));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Logged("PlayMovie: CritterEscape_Intro.mp4"));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("MC1"));

		Game.Key(KeyCode.Escape);
		Assert.True(Menu("StartMenu"));
		// The log is cleared so that the check for no movie covers only this second Play.
		Engine.Output.Clear();
		Game.Tap(StartMenu.ButtonPlay);
		Assert.True(Menu("ChapterSelect"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Logged("PlayMovie"));
		Game.NoExceptions();
	}

	[Fact]
	public void GearFansTheButtonsOutAndBack()
	{
		Title();
		// The three rects are saved before fanning out, so they can be compared after the second
		// gear tap.
		Rect info = StartMenu.ButtonInfo.ScreenPosition, media = StartMenu.ButtonMedia.ScreenPosition, options = StartMenu.ButtonOptions.ScreenPosition;
		FanOut();
		// Fanned out, info moves 120 units left and media 120 right, both scaled by the aspect
		// factor, and options moves 120 along y. All are at full scale.
		Assert.Equal(info.x - 120 * GUIAtlas.AspectMod.x, StartMenu.ButtonInfo.ScreenPosition.x, 1);
		Assert.Equal(media.x + 120 * GUIAtlas.AspectMod.x, StartMenu.ButtonMedia.ScreenPosition.x, 1);
		Assert.Equal(options.y + 120 * GUIAtlas.AspectMod.y, StartMenu.ButtonOptions.ScreenPosition.y, 1);
		Assert.Equal(1f, StartMenu.ButtonInfo.Scale, 2);
		FanOut();
		// A second gear tap puts the buttons back at their saved rects and shrinks them again,
		// media to 0.3.
		Assert.Equal(info, StartMenu.ButtonInfo.ScreenPosition);
		Assert.Equal(options, StartMenu.ButtonOptions.ScreenPosition);
		Assert.Equal(0.3f, StartMenu.ButtonMedia.Scale, 2);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		Game.NoExceptions();
	}
	[Fact]
	public void StoreCornerOpensTheStoreAndBillingAnswersUnpaid()
	{
		Title();
		Game.Tap(StartMenu.ButtonStore);
		Assert.True(StoreUI.cam.enabled);
		GameObject store = GameObject.Find("StoreCam");
		int start = CritterEscape.PlayerPowerUps;
		// Node1 asks for pack 0. With no billing service it is logged as unpaid and the power-up
		// count stays the same.
		store.SendMessage("Node1");
		Assert.True(Logged("Pay 0: no billing service, unpaid"));
		Assert.Equal(start, CritterEscape.PlayerPowerUps);

		// what the billing service would answer once paid
		int[] packs = { 200, 500, 800 };
		for (int i = 0; i < packs.Length; i++)
		{
			int before = CritterEscape.PlayerPowerUps;
			// Success with index i grants pack i: 200, 500 and 800, 1500 in all. The store's text
			// then shows the start plus 1500.
			store.SendMessage("Success", i.ToString());
			Assert.Equal(before + packs[i], CritterEscape.PlayerPowerUps);
		}
		Assert.Equal((start + 1500).ToString(), store.GetComponent<StoreUI>().st.Text);
		store.SendMessage("BackStore");
		Assert.False(StoreUI.cam.enabled);
		Game.NoExceptions();
	}

	[Fact]
	public void EscapeOnTheTitleQuits()
	{
		Title();
		// Escape on the title asks the engine to quit.
		Game.Key(KeyCode.Escape);
		Assert.True(Engine.QuitRequested);
	}
	#endregion

	#region About page
	[Fact]
	public void AboutPagesSwipeOpenTheirLinksAndGoBack()
	{
		Title();
		FanOut();
		Game.Tap(StartMenu.ButtonInfo);
		Assert.True(Menu("AboutPage", 3));
		// Each swipe moves one page. Page 1 holds the partner logo; page 2 holds the studio logo
		// and its privacy link.
		SwipeLeft();
		Assert.Equal(1f, AboutPage.activePage);
		Game.Tap(AboutPage.EvroTro_Logo);
		Assert.True(Logged("OpenURL: http://www.partner.example/"));
		SwipeLeft();
		Assert.Equal(2f, AboutPage.activePage);
		Game.Tap(AboutPage.Selrolin_Logo);
		Game.Tap(AboutPage.Selrolin_PrivacyPolicy);
		Assert.True(Logged("OpenURL: http://www.studio.example/"));
		Assert.True(Logged("OpenURL: http://www.studio.example/privacypolicy.html"));

		// Back returns to the title and logs the time spent on the page.
		Game.Tap(AboutPage.ButtonBack);
		Assert.True(Menu("StartMenu", 30));
		Assert.True(Logged("[Lumos] Time Logged In About Page"));
		FanOut();
		Game.Tap(StartMenu.ButtonInfo);
		// Escape on the reopened about page also returns to the title.
		Game.Key(KeyCode.Escape);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		Game.NoExceptions();
	}
	#endregion

	#region Chapter select
	[Fact]
	public void ChaptersSwipeStayLockedBelowTheirAchievementsAndGoBack()
	{
		Chapters();
		// Two swipes reach page 2, where chapters 2 and 3 are locked. Tapping a locked chapter
		// leaves chapter select as it is.
		SwipeLeft();
		SwipeLeft();
		Assert.Equal(2f, ChapterSelect.activePage);
		Assert.True(ChapterSelect.ChapterLocks[2] && ChapterSelect.ChapterLocks[3]);
		Game.Tap(ChapterSelect.ChapterCtnrSprites[2]);
		Game.Frames(30);
		Assert.Equal("ChapterSelect", CritterEscape.CurrentMenu);

		// 36 achievements open the second chapter, not yet the third; all twelve bonus levels done read 12/12
		for (int l = 1; l <= 12; l++) CritterEscape.LevelData["L" + l]["A"] = 3;
		for (int l = 109; l <= 120; l++) CritterEscape.LevelData["L" + l]["C"] = 1;
		// Escape and then Play again rebuild chapter select, so the locks and the counts read the
		// new level data.
		Game.Key(KeyCode.Escape);
		Game.Tap(StartMenu.ButtonPlay);
		Assert.True(Menu("ChapterSelect"));
		Assert.False(ChapterSelect.ChapterLocks[2]);
		Assert.True(ChapterSelect.ChapterLocks[3]);
		TextLabel bonus = ChapterSelect.ChapterTextSprites[4];
		// The bonus label is checked glyph by glyph: each character's texture position must match
		// the font map entry for "12/12".
		Assert.Equal("12/12".Select(c => bonus.FontMap[c]), bonus.Characters.Select(c => c.TexturePosition));
		Game.Tap(ChapterSelect.ButtonBack);
		Assert.True(Menu("StartMenu", 30));
		Game.NoExceptions();
	}

	[Theory]
	[InlineData(0, "TransitionScene")]
	[InlineData(5, "Level139")]
	public void TrainingAndGrassyHillLoadTheirLevels(int chapter, string scene)
	{
		Title();
		// All three GHP flags are set for both cases. Chapter 5 taps the GH_BG sprite; chapter 0
		// taps the first chapter sprite.
		CritterEscape.GHP1 = CritterEscape.GHP2 = CritterEscape.GHP3 = true;
		CritterEscape.CurrentChapter = chapter;
		HelpScreen.IsFirstPlay = false;
		Game.Tap(StartMenu.ButtonPlay);
		Assert.True(Menu("ChapterSelect"));
		Game.Tap(chapter == 5 ? ChapterSelect.GH_BG : ChapterSelect.ChapterCtnrSprites[0]);
		Assert.True(Scene(scene));
		// Ten more frames confirm that the scene stays loaded and that one level is counted as
		// played.
		Game.Frames(10);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(1f, CritterEscape.LevelsPlayedThisSession);
		Game.NoExceptions();
	}

	[Fact]
	public void LeavingTheTrainingKeepsTheNextTwelfthLevelsTransition()
	{
		Chapters();
		Game.Tap(ChapterSelect.ChapterCtnrSprites[0]);
		Assert.True(Scene("TransitionScene"));
		// Training loads through TransitionScene, where a tap moves on to the prologue HUD.
		Game.Tap(480, 320);
		Assert.True(Menu("PrologueHUD"));
		Game.Key(KeyCode.Escape);
		Assert.True(Menu("PauseMenu"));
		// From the prologue's pause menu, level select lands on chapter select.
		Game.Tap(PauseMenu.ButtonLevelSelect);
		Assert.True(Menu("ChapterSelect", 30));
		SwipeLeft();
		Game.Tap(ChapterSelect.ChapterCtnrSprites[1]);
		Assert.True(Menu("LevelSelect"));
		// The first level of Welk Lab still loads through TransitionScene after the training was
		// left.
		Game.Tap(LevelSelect.LevelUnlockedSprites[0]);
		Assert.True(Scene("TransitionScene"));
		Game.NoExceptions();
	}
	#endregion

	#region Level select
	[Fact]
	public void LevelPagesSwipeLockedLevelsWaitAndBack()
	{
		Levels();
		// One left swipe goes to page 1, and a right drag of the same length goes back to page 0.
		SwipeLeft();
		Assert.Equal(1f, LevelSelect.activePage);
		Game.Drag(150, 300, 800, 300);
		Game.Frames(60);
		Assert.Equal(0f, LevelSelect.activePage);
		// Tapping locked sprite 3 changes nothing within 30 frames: no menu change and no scene
		// load.
		Game.Tap(LevelSelect.LevelLockedSprites[3]);
		Game.Frames(30);
		Assert.Equal("LevelSelect", CritterEscape.CurrentMenu);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Game.Tap(LevelSelect.ButtonBack);
		Assert.True(Menu("ChapterSelect", 30));
		Game.Tap(ChapterSelect.ChapterCtnrSprites[1]);
		Assert.True(Menu("LevelSelect"));
		// Escape from level select goes back to chapter select.
		Game.Key(KeyCode.Escape);
		Assert.Equal("ChapterSelect", CritterEscape.CurrentMenu);
		Game.NoExceptions();
	}

	[Theory]
	[InlineData(1, "TransitionScene")]
	[InlineData(3, "InterLevel")]
	[InlineData(2, "Level2")]
	public void AnOpenLevelLoadsThroughLoadLevel(int level, string scene)
	{
		Levels();
		// The unlocked sprite index is the level minus 1. Levels 1, 2 and 3 load TransitionScene,
		// Level2 and InterLevel, and each sets CurrentLevel and counts one level played.
		Game.Tap(LevelSelect.LevelUnlockedSprites[level - 1]);
		Assert.True(Scene(scene));
		Game.Frames(10);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(level, CritterEscape.CurrentLevel);
		Assert.Equal(1f, CritterEscape.LevelsPlayedThisSession);
		Game.NoExceptions();
	}
	#endregion

	#region Store and hats
	[Fact]
	public void StorePackAddsItsPowerUpsAndBackReturnsToThePause()
	{
		Paused();
		Game.Tap(PauseMenu.ButtonStore);
		Assert.True(Menu("StoreMenu", 30));
		// A store opened from the pause menu is marked to return there.
		Assert.True(StoreMenu.ReturnToPauseMenu);
		Game.Drag(600, 300, 300, 300);
		Game.Frames(60);
		Assert.Equal(2f, StoreMenu.activePage);
		int start = CritterEscape.PlayerPowerUps;
		Game.Tap(StoreMenu.Containers[2]);
		// Container 2 adds 100 power-ups within 90 frames. Two frames later the counter's first
		// digit is scaled up; 30 frames after that it is back at scale 1.
		Assert.True(Game.Until(() => CritterEscape.PlayerPowerUps == start + 100, 90));
		Game.Frames(2);
		Assert.True(StoreMenu.CurrencyCounter.Characters[0].Scale > 1f);
		Game.Frames(30);
		Assert.Equal(1f, StoreMenu.CurrencyCounter.Characters[0].Scale);

		Game.Tap(StoreMenu.ButtonBack);
		Assert.True(Menu("PauseMenu", 30));
		Game.NoExceptions();
	}

	[Fact]
	public void OwnedHatEquipsUnequipsAndBackReturnsToThePause()
	{
		Paused();
		// Setting HAT1 to 1 marks the first hat as owned. Tapping it equips Clown and closes the
		// menu; tapping it again goes back to Basic.
		PreviewLabs.PlayerPrefs.SetInt("HAT1", 1);
		Hats();
		Game.Tap(CustomizationMenu.Containers[1]);
		Assert.Equal("Clown", CritterEscape.ActiveHat);
		Assert.True(Menu("PauseMenu", 30));
		Hats();
		Game.Tap(CustomizationMenu.Containers[1]);
		Assert.Equal("Basic", CritterEscape.ActiveHat);
		Assert.True(Menu("PauseMenu", 30));
		Hats();
		Game.Tap(CustomizationMenu.ButtonBack);
		Assert.True(Menu("PauseMenu", 30));
		Game.NoExceptions();
	}

	[Fact]
	public void LockedHatIsBoughtWhenTheBalanceAllows()
	{
		Paused();
		// With 50 purchased power-ups, container 2 on page 1 is bought. The purchase leaves 0
		// power-ups, stores HAT2 as owned and equips Cowboy.
		CritterEscape.PlayerPowerUpsPurchased = 50;
		Hats();
		// however long the screen stood idle, a press's first 0.05 s does not move the cards
		for (int x = 600; x >= 560; x -= 20) { Engine.SetMouse(x, 320, true); Engine.Frame(); }
		Assert.Equal(0f, CustomizationMenu.TouchX);
		Game.Drag(600, 320, 300, 320);
		Game.Frames(60);
		Assert.Equal(1f, CustomizationMenu.activePage);
		Game.Tap(CustomizationMenu.Containers[2]);
		Assert.True(Menu("PauseMenu", 30));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("HAT2"));
		Assert.Equal("Cowboy", CritterEscape.ActiveHat);
		Assert.Equal(0, CritterEscape.PlayerPowerUps);
		Game.NoExceptions();
	}

	[Fact]
	public void NotEnoughPowerUpsOffersTheStoreAndTheHatsStayUsable()
	{
		Paused();
		// With 49, tapping the unowned first hat opens the store instead of buying it, and HAT1
		// stays unset.
		CritterEscape.PlayerPowerUpsPurchased = 49;
		Hats();
		Game.Tap(CustomizationMenu.Containers[1]);
		Game.Frames(15);
		Assert.True(StoreUI.cam.enabled);
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("HAT1"));
		// After the store is closed through BackStore, the hats menu still answers its back
		// button.
		GameObject.Find("StoreCam").SendMessage("BackStore");
		Game.Tap(CustomizationMenu.ButtonBack);
		Assert.True(Menu("PauseMenu", 30));
		Game.NoExceptions();
	}

	[Fact]
	public void BuyAllCardGrantsNothingAndBackStillAnswers()
	{
		Paused();
		Hats();
		// Five long left drags reach the last page, where container index 999 is the buy-all card.
		for (int i = 0; i < 5; i++) Game.Drag(900, 320, 60, 320);
		Game.Frames(60);
		Game.Tap(CustomizationMenu.Containers[999]);
		Game.Frames(15);
		// The buy-all card logs BuyAll, but HAT12 stays unset.
		Assert.True(Logged("BuyAll"));
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("HAT12"));
		Game.Tap(CustomizationMenu.ButtonBack);
		Assert.True(Menu("PauseMenu", 30));
		Assert.True(Logged("[Lumos] Time Logged In Customization Menu"));
		Game.NoExceptions();
	}
	#endregion

	#region More Muck
	[Fact]
	public void MoreMuckWithoutNetworkShowsItsWhoopsPanelAndGoesBack()
	{
		Title();
		CritterEscape.DisplayMenu("MoreMuckMenu");
		// With no network, More Muck shows its unable-to-connect state with a fully opaque title
		// and logs the missing connection.
		Game.Frames(15);
		Assert.True(MoreMuckMenu.UnableToConnect);
		Assert.Equal(1f, MoreMuckMenu.ConnectionTitle.Alpha);
		Assert.True(Logged("No internet connection"));
		Game.Tap(MoreMuckMenu.ButtonBack);
		Assert.True(Menu("StartMenu", 30));
		CritterEscape.DisplayMenu("MoreMuckMenu");
		Game.Frames(2);
		// the IXDALOR build's title screen lays out its More Muck button
		CritterEscape.ProductionAPI = CritterEscape.ProductionAPIs.IXDALOR;
		// Escape leaves More Muck for the title, where the More Muck button's x position is
		// checked.
		Game.Key(KeyCode.Escape);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		Assert.Equal(0f, StartMenu.ButtonMoreMuck.ScreenPosition.x);
		Game.NoExceptions();
	}

	[Fact]
	public void MoreMuckAdOpensOnATapAndNotOnASwipe()
	{
		Title();
		// The network and both download flags are set so that the menu shows the downloaded lists.
		Engine.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		CritterEscape.AdDownloadCompleted = CritterEscape.AdImageDownloadCompleted = true;
		// a downloaded list with no valid entry: a tap finds no ad
		MoreMuckMenu.ImageURLs = new List<string>();
		MoreMuckMenu.AdURLs = new List<string>();
		MoreMuckMenu.Images = new List<Texture2D>();
		CritterEscape.DisplayMenu("MoreMuckMenu");
		Game.Frames(10);
		// With empty lists, a tap in the middle opens nothing and throws nothing.
		Game.Tap(480, 320);
		Game.NoExceptions();
		MoreMuckMenu.ImageURLs.Add("http://ads.test/1.png");
		MoreMuckMenu.AdURLs.Add("http://ads.test/1");
		MoreMuckMenu.Images.Add(new Texture2D(200, 200));
		// Escape and reopening rebuild the menu with the one ad added.
		Game.Key(KeyCode.Escape);
		CritterEscape.DisplayMenu("MoreMuckMenu");
		Game.Frames(10);
		Rect icon = MoreMuckMenu.Icons[0].ScreenPosition;
		// A drag across the icon counts as a swipe and opens no link. The tap that follows opens
		// the ad's link.
		Game.Drag(icon.x + 10, icon.y + icon.height / 2, icon.x + icon.width - 10, icon.y + icon.height / 2);
		Assert.False(Logged("OpenURL"));
		Game.Tap(MoreMuckMenu.Icons[0]);
		Assert.True(Logged("OpenURL: http://ads.test/1"));
		Game.NoExceptions();
	}
	#endregion
}
