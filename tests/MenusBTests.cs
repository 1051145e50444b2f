// The level-side screens: HUD, prologue HUD, pause menu, the offer, the first-time card and the tallies.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays through the screens around a level by tapping their sprites and pressing keys, and checks
/// the current menu, Time.timeScale, the modal flag and the purchase state at each step. Play boots
/// and loads a level as the level select does. Reloaded records the current player before it waits,
/// so only a newly spawned player, in the named scene and under the named menu, counts as a reload.
/// Complete fires the finish pad without running a frame, leaving the waits that follow to run
/// them.
/// </summary>
public class MenusBTests
{
	// boots, then loads the level as the level select does, and waits for the given menu
	static void Play(int chapter, int level, string menu)
	{
		Game.Boot();
		Game.Frames(2);
		CritterEscape.CurrentChapter = chapter;
		CritterEscape.LoadLevel(level);
		Assert.True(Menu(menu));
	}

	static bool Menu(string menu, int frames = 300) { return Game.Until(() => CritterEscape.CurrentMenu == menu, frames); }

	static bool Reloaded(string scene, string menu)
	{
		CEPlayer old = CritterEscape.Player;
		return Game.Until(() => Application.loadedLevelName == scene && CritterEscape.Player != old && CritterEscape.CurrentMenu == menu, 300);
	}

	static void Complete()
	{
		Engine.TriggerEnter(GameObject.Find("FinishPad"), CritterEscape.Player.GetComponent<CharacterController>());
	}

	[Fact]
	public void HudPausesAndThePauseMenuSellsEachPowerUpOnceALevel()
	{
		Play(1, 2, "HUD");
		Assert.Contains(Engine.Drawn, d => d.Material == "mHUDAtlas_ENGLISH");
		// H hides and then shows the pause button.
		Game.Key(KeyCode.H);
		Assert.Equal(0f, HUD.Pause.Alpha);
		Game.Key(KeyCode.H);
		Assert.Equal(1f, HUD.Pause.Alpha);

		Game.Tap(HUD.Pause);
		// Pausing stops game time and marks a modal screen as active.
		Assert.True(Menu("PauseMenu", 20));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(CritterEscape.ModalScreenIsActive);
		CritterEscape.PlayerPowerUpsPurchased = 20;
		int spent = CritterEscape.PlayerPowerUpsSpent;
		// The second MightyMuck tap charges nothing: each power-up is bought once a level, so the
		// spent count rises by the two costs only.
		Game.Tap(PauseMenu.ButtonMightyMuck);
		Game.Tap(PauseMenu.ButtonMightyMuck);
		Game.Tap(PauseMenu.ButtonWelkHat);
		Assert.Equal(spent + CritterEscape.MightyMuckPurchaseCost + CritterEscape.WelkHatPurchaseCost, CritterEscape.PlayerPowerUpsSpent);
		Assert.True(CritterEscape.Player.MightyMuckActive);
		Assert.True(CritterEscape.Player.DisguiseMode);
		Assert.Equal(CritterEscape.sMightyMuckTheme, CritterEscape.Game.ActiveTheme.clip);
		// A bought hat's button dims to 0.4.
		Assert.Equal(0.4f, PauseMenu.ButtonWelkHat.Alpha);

		Game.Tap(PauseMenu.ButtonResume);
		Assert.True(Menu("HUD", 20));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(CritterEscape.ModalScreenIsActive);
		// The time spent paused is kept in TimeLevelPaused.
		Assert.True(CritterEscape.TimeLevelPaused > 0f);

		// Escape pauses and resumes; restart unloads the level, which clears the purchases
		Game.Key(KeyCode.Escape);
		Game.Frames(1);
		Assert.Equal("PauseMenu", CritterEscape.CurrentMenu);
		Game.Tap(PauseMenu.ButtonRestart);
		Assert.True(Reloaded("Level2", "HUD"));
		Assert.False(PauseMenu.MightyMuckPurchased || PauseMenu.WelkHatPurchased);
		Assert.False(CritterEscape.ModalScreenIsActive);
		Game.NoExceptions();
	}

	[Fact]
	public void PauseMenuOpensHatsAndHelpAndComesBack()
	{
		Play(1, 2, "HUD");
		Game.Key(KeyCode.Escape);
		Assert.True(Menu("PauseMenu", 5));
		Game.Tap(PauseMenu.ButtonHats);
		Assert.True(Menu("CustomizationMenu", 20));
		// Escape from the hats screen goes back to the pause menu, not to the level.
		Game.Key(KeyCode.Escape);
		Assert.True(Menu("PauseMenu", 5));
		Game.Tap(PauseMenu.ButtonHelp);
		Assert.True(Menu("HelpScreen", 20));
		// Help keeps the game paused.
		Assert.Equal(0f, Time.timeScale);
		Game.Tap(HelpScreen.ButtonBack);
		Assert.True(Menu("PauseMenu", 30));
		Game.Tap(PauseMenu.ButtonLevelSelect);
		Assert.True(Game.Until(() => Application.loadedLevelName == "MainMenu" && CritterEscape.CurrentMenu == "LevelSelect", 60));
		// Leaving for the level select restores timeScale 1 and clears the modal flag.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(CritterEscape.ModalScreenIsActive);
		Game.NoExceptions();
	}

	[Fact]
	public void PrologueHudShowsTooltipsAndPausesIntoTheTrainingLevel()
	{
		Game.Boot();
		Game.Frames(2);
		CritterEscape.CurrentChapter = 0;
		CritterEscape.CurrentLevel = 1;
		// Loading the scene directly skips the comic that CritterEscape.LoadLevel would show
		// first.
		Application.LoadLevel("Level124");
		Assert.True(Menu("PrologueHUD"));
		// a tooltip trigger shows its tooltip a second after the player enters it
		GameObject tip = new GameObject("Tooltip");
		tip.AddComponent<PrologueTooltipTriggerScript>().TooltipId = 3;
		Engine.TriggerEnter(tip, CritterEscape.Player.GetComponent<CharacterController>());
		// Forty frames pass the one-second delay.
		Game.Frames(40);
		Assert.Equal(1f, PrologueHUD.Tooltip.Alpha);
		// Tooltip 3 is the third row of the tooltip strip, the base y plus 2 row heights, so ids
		// count from 1.
		Assert.Equal(GUIAtlas.HUDAtlas_TEXT_PrologueTooltips.y + 2 * GUIAtlas.HUDAtlas_TEXT_PrologueTooltips.height, PrologueHUD.Tooltip.TexturePosition.y);

		// the tooltip outlasts the pause, but not the level
		Game.Tap(PrologueHUD.Pause);
		Assert.True(Menu("PauseMenu", 20));
		Game.Tap(PauseMenu.ButtonResume);
		Assert.True(Menu("PrologueHUD", 20));
		Assert.Equal(1f, PrologueHUD.Tooltip.Alpha);
		Game.Key(KeyCode.Escape);
		Game.Tap(PauseMenu.ButtonRestart);
		Assert.True(Reloaded("Level124", "PrologueHUD"));
		// After the restart the tooltip is hidden again.
		Assert.Equal(0f, PrologueHUD.Tooltip.Alpha);

		Game.Key(KeyCode.Escape);
		Game.Tap(PauseMenu.ButtonLevelSelect);
		// From training, level select goes to the chapter select rather than the level select.
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "ChapterSelect", 60));
		Game.NoExceptions();
	}

	[Fact]
	public void OfferPowerUpsLeadToThePauseMenu()
	{
		Game.Boot();
		Game.Frames(2);
		CritterEscape.CurrentChapter = 1;
		// Two earlier failures make the level start on the offer, with game time stopped.
		CritterEscape.LevelFailCount = 2;
		CritterEscape.LoadLevel(2);
		Assert.True(Menu("PreLevelOfferMenu"));
		Assert.Equal(0f, Time.timeScale);
		Game.Tap(PreLevelOfferMenu.ButtonPowerUps);
		Assert.True(Menu("PauseMenu", 20));
		// The pause menu opened from the offer keeps the game paused.
		Assert.Equal(0f, Time.timeScale);
		Game.NoExceptions();
	}

	[Fact]
	public void FirstTimeCardNamesTheNewThingAndTapLoadsTheLevel()
	{
		Game.Boot();
		Game.Frames(2);
		CritterEscape.CurrentChapter = 1;
		CritterEscape.LoadLevel(3);
		Assert.True(Game.Until(() => Application.loadedLevelName == "InterLevel" && CritterEscape.CurrentMenu == "PreLevelMenu"));
		Game.Frames(1);
		// Level 3 introduces the ghost pickup; its title and description are laid out one glyph
		// per character, spaces included.
		Assert.Contains(Engine.Drawn, d => d.Material == "mPickup_Ghost");
		Assert.Equal("ghost".Length, PreLevelMenu.TitleText.Characters.Count);
		Assert.Equal("become invisible to enemies".Length, PreLevelMenu.DescriptionText.Characters.Count);
		// No text key is missing from the atlas.
		Assert.DoesNotContain(Engine.Output, l => l.StartsWith("Key:"));
		// A tap on the card loads the level.
		Game.Tap(700, 600);
		Assert.True(Game.Until(() => Application.loadedLevelName == "Level3" && CritterEscape.CurrentMenu == "HUD", 60));
		Game.NoExceptions();
	}

	[Fact]
	public void TallyShowsTheStarsAndItsButtonsRetryGoOnAndLeave()
	{
		Play(1, 2, "HUD");
		// This call before the finish leads the tally to set AC34.
		CritterEscape.CheckForCrystalAchievement("LevelsReplayed", 50);
		Complete();
		Assert.True(Menu("PostLevelMenu"));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("AC34"));
		// Level 2 scores two stars, the challenge star shows the same medium blue star, and the
		// hidden item, not found, shows at 0.25 alpha.
		Assert.Equal(2, PostLevelMenu.Stars.Count(s => s.TexturePosition == GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar));
		Assert.Equal(GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar, PostLevelMenu.ChallengeStar.TexturePosition);
		Assert.Equal(0.25f, PostLevelMenu.HiddenItem.Alpha);
		Assert.Equal("sneaky".Length, PostLevelMenu.ChallengeText.Characters.Count);

		Game.Tap(PostLevelMenu.ButtonRetry);
		Assert.True(Reloaded("Level2", "HUD"));
		// Retry counts one replay and plays sRetry.
		Assert.Equal(1, CritterEscape.LevelsReplayed);
		Assert.Contains("sRetry", Engine.Sounds);
		Complete();
		Assert.True(Menu("PostLevelMenu"));
		Game.Tap(PostLevelMenu.ButtonNext);
		// Next from level 2 goes to level 3's first-time card.
		Assert.True(Game.Until(() => Application.loadedLevelName == "InterLevel" && CritterEscape.CurrentMenu == "PreLevelMenu"));
		Assert.Equal(3, CritterEscape.CurrentLevel);

		// LoadLevel(4) reaches the HUD directly, with no card in between.
		CritterEscape.LoadLevel(4);
		Assert.True(Menu("HUD"));
		Complete();
		Assert.True(Menu("PostLevelMenu"));
		Game.Tap(PostLevelMenu.ButtonLevelSelect);
		Assert.True(Game.Until(() => Application.loadedLevelName == "MainMenu" && CritterEscape.CurrentMenu == "LevelSelect", 60));
		// Going back to the level select plays sMain.
		Assert.Contains("sMain", Engine.Sounds);
		Game.NoExceptions();
	}

	[Fact]
	public void BonusTallyCountsTheTacosAndGoesOnOnlyToAnOpenBonusLevel()
	{
		Play(4, 110, "HUD");
		CritterEscape.BonusTacosCollected = 3;
		CritterEscape.BonusTacosTotal = 12;
		CritterEscape.LastBonusCrystalCollected = true;
		Complete();
		Assert.True(Menu("PostBonusMenu"));
		// The counter text "3/12" is four glyphs.
		Assert.Equal("3/12".Length, PostBonusMenu.TacoCounter.Characters.Count);
		Assert.Equal(1f, PostBonusMenu.Crystal.Alpha);
		Game.Tap(PostBonusMenu.ButtonRetry);
		Assert.True(Reloaded("Level110", "HUD"));

		// Next goes on only to an open bonus level: L111 is opened here and L112 is not, so the
		// second Next returns to the level select.
		CritterEscape.LevelData["L111"]["L"] = 1;
		Complete();
		Assert.True(Menu("PostBonusMenu"));
		Game.Tap(PostBonusMenu.ButtonNext);
		Assert.True(Reloaded("Level111", "HUD"));
		Complete();
		Assert.True(Menu("PostBonusMenu"));
		Game.Tap(PostBonusMenu.ButtonNext);
		Assert.True(Game.Until(() => Application.loadedLevelName == "MainMenu" && CritterEscape.CurrentMenu == "LevelSelect", 60));
		Game.NoExceptions();
	}
}
