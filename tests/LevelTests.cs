// The level jobs: start, complete, fail, transitions, training, bonus levels, alarms, save and load.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives whole levels through the frame loop. Each test boots to the first menu and loads a level
/// through CritterEscape, then acts as the game would: it fires the finish pad's trigger, melts the
/// player, drags a route or raises alarms. Game.Until then waits for the scene and the menu to
/// change. Results are read from CritterEscape's statics, from its LevelData table keyed by "L"
/// plus the level number, from PreviewLabs.PlayerPrefs, and from the sounds and output the engine
/// records. Frame counts read as 30 frames a second.
/// </summary>
public class LevelTests
{
	// boots to the first menu and loads the level through CritterEscape.LoadLevel, as the level select does
	static void Start(int chapter, int level)
	{
		Game.Boot();
		Game.Frames(2);
		CritterEscape.CurrentChapter = chapter;
		CritterEscape.LoadLevel(level);
		// Waits up to 30 frames for both the level scene and a spawned player, so a level that
		// first shows a comic or a card cannot start through this helper.
		Assert.True(Game.Until(() => Application.loadedLevelName == "Level" + level && CritterEscape.Player != null, 30));
	}

	static bool Scene(string name, string menu, int frames = 300)
	{
		// The scene and the menu must both match on the same frame, within the given number of
		// frames.
		return Game.Until(() => Application.loadedLevelName == name && CritterEscape.CurrentMenu == menu, frames);
	}

	static void EnterFinishPad()
	{
		// Finishing is the finish pad's trigger seeing the player's CharacterController; the one
		// frame after it lets the trigger's work run.
		Engine.TriggerEnter(GameObject.Find("FinishPad"), CritterEscape.Player.GetComponent<CharacterController>());
		Game.Frames(1);
	}

	[Fact]
	public void LevelStartSpawnsThePlayerAndShowsTheHud()
	{
		Start(3, 87);
		Game.Frames(2);
		// Level start adds the camera scripts to the main camera and places the player one unit
		// above the StartPoint.
		GameObject cam = Camera.mainCamera.gameObject;
		Assert.NotNull(cam.GetComponent<CameraController>());
		Assert.NotNull(cam.GetComponent<SpriteCamera>());
		Assert.Equal(GameObject.FindGameObjectWithTag("StartPoint").transform.position + Vector3.up, CritterEscape.Player.transform.position);
		Assert.Contains("Level87 Loaded", Engine.Output);
		Assert.Contains("Level87 Started", Engine.Output);
		// Chapter 3 plays sCCTheme at full volume.
		Assert.Equal(CritterEscape.sCCTheme, CritterEscape.Game.ActiveTheme.clip);
		Assert.Equal(1f, CritterEscape.Game.ActiveTheme.volume);
		Assert.Equal("HUD", CritterEscape.CurrentMenu);
		Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
		Assert.NotNull(CritterEscape.ActiveLineDrawer);

		// M toggles the theme's volume between 0 and 1.
		Game.Key(KeyCode.M);
		Assert.Equal(0f, CritterEscape.Game.ActiveTheme.volume);
		Game.Key(KeyCode.M);
		Assert.Equal(1f, CritterEscape.Game.ActiveTheme.volume);
		Game.NoExceptions();
	}

	[Fact]
	public void LevelCompleteScoresAndShowsTheTally()
	{
		Start(1, 14);
		// a heroic level: every trapped critter rescued, the hidden item found, and the 100th rescue
		CritterEscape.TrappedCritters = 2;
		CritterEscape.RescuedCritters = 2;
		CritterEscape.FoundHiddenItem = true;
		// 98 earlier rescues plus this level's 2 make 100, which the AC14 check below expects.
		CritterEscape.CrittersRescued = 98;
		Game.Frames(15);
		Vector3 pad = CritterEscape.Player.transform.position;
		EnterFinishPad();
		// off the pad the player runs forward at 17 units a second
		Game.Frames(1);
		// EnterFinishPad's frame plus one more: 2 frames at 17 units a second is 17 × 2 / 30,
		// about 1.13 units forward.
		Assert.True(Vector3.Distance(pad + Vector3.forward * (17f * 2 / 30f), CritterEscape.Player.transform.position) < 0.01f);
		Assert.True(Scene("InterLevel", "PostLevelMenu"));
		Assert.Equal(1, CritterEscape.LevelData["L14"]["C"]);
		Assert.Equal(3, CritterEscape.LevelData["L14"]["A"]);
		Assert.Equal(1, CritterEscape.LevelData["L15"]["L"]);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("AC14"));
		Game.NoExceptions();
	}

	[Fact]
	public void DrawnRouteIsWalkedToItsEndAndThePauseButtonDrawsNone()
	{
		Start(1, 2);
		Game.Frames(15);
		// from the player's screen point to the ground ahead of it: the line shows, the player walks it to its end
		Game.Drag(480, 301, 480, 203);
		LineDrawer drawer = CritterEscape.ActiveLineDrawer;
		Vector3 end = drawer.Path[drawer.Path.Count - 1];
		// The route must hold more than two points and end past z 7, on the ground ahead.
		Assert.True(drawer.Path.Count > 2 && end.z > 7f);
		Assert.True(drawer.CamTarget.GetComponent<LineRenderer>().enabled);
		// Walking the route takes under 90 frames; then OnLastNode is true and the player stands
		// on the route's last point.
		Assert.True(Game.Until(() => CritterEscape.Player.OnLastNode, 90));
		Assert.True(Vector3.Distance(end, CritterEscape.Player.transform.position) < 0.01f);
		// This drag starts on the pause button: it must add no route point and must open the pause
		// menu instead.
		Game.Drag(892, 68, 895, 70);
		Assert.Equal(end, drawer.Path[drawer.Path.Count - 1]);
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "PauseMenu", 30));
		Game.NoExceptions();
	}

	[Fact]
	public void LastLevelPlaysTheOutroThenTheTallyThenTheBonusChapter()
	{
		// Level 108 is the last of chapter 3: finishing it plays the outro movie before the tally
		// and sets MC12.
		Start(3, 108);
		EnterFinishPad();
		Assert.True(Scene("InterLevel", "PostLevelMenu"));
		Assert.Contains("PlayMovie: CritterEscape_Outro_ENGLISH.mp4", Engine.Output);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("MC12"));
		Assert.Equal(1, CritterEscape.LevelData["L108"]["C"]);
		// next: past the chapter's end the chapter select opens on the first level of the next chapter
		CritterEscape.NextLevel();
		Assert.True(Game.Until(() => Application.loadedLevelName == "MainMenu", 30));
		// Chapter 4 begins at level 109, so level numbers run on across chapters.
		Assert.Equal(4, CritterEscape.CurrentChapter);
		Assert.Equal(109, CritterEscape.CurrentLevel);
		Game.NoExceptions();
	}

	[Fact]
	public void TwelfthLevelComicAndFirstTimeCardComeBeforeTheLevel()
	{
		Game.Boot();
		Game.Frames(2);
		CritterEscape.CurrentChapter = 1;
		// Loading level 1 of chapter 1 goes first to the motion comic, not to the level.
		CritterEscape.LoadLevel(1);
		Assert.True(Scene("TransitionScene", "MotionComic", 30));
		Game.Frames(10);
		Game.Tap(480, 320);
		Assert.True(Scene("InterLevel", "PreLevelMenu"));
		// MC3 is the same key the media menu reads to open comic 3.
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("MC3"));
		Game.Frames(10);
		Game.Tap(480, 320);
		Assert.True(Scene("Level1", "HUD"));
		Game.NoExceptions();
	}

	[Fact]
	public void FailedLevelReloadsAndTheSecondFailureShowsTheOfferOnce()
	{
		Start(1, 2);
		string[] menus = new string[3];
		for (int i = 0; i < 3; i++)
		{
			CEPlayer old = CritterEscape.Player;
			// Each melt must spawn a new player in Level2 rather than leave the scene.
			old.SetMelted();
			Assert.True(Game.Until(() => CritterEscape.Player != null && CritterEscape.Player != old, 300));
			Assert.Equal("Level2", Application.loadedLevelName);
			Game.Frames(2);
			// The menu two frames after the respawn shows what that failure led to.
			menus[i] = CritterEscape.CurrentMenu;
			// the offer pauses the level: no thanks goes back to it
			if (menus[i] == "PreLevelOfferMenu")
			{
				Game.Tap(PreLevelOfferMenu.ButtonNoThanks);
				Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "HUD", 60));
				Assert.Equal(1f, Time.timeScale);
				Assert.False(CritterEscape.ModalScreenIsActive);
			}
		}
		// Only the second failure brings the offer; the third goes straight back to the HUD.
		Assert.Equal(new[] { "HUD", "PreLevelOfferMenu", "HUD" }, menus);
		Assert.Contains("sLevelFailed", Engine.Sounds);
		Game.NoExceptions();
	}

	[Fact]
	public void TrainingStagesRunInSequenceThenChapterOne()
	{
		Game.Boot();
		Game.Frames(2);
		// as the chapter select starts the training chapter
		CritterEscape.CurrentChapter = 0;
		CritterEscape.CurrentLevel = 1;
		CritterEscape.CurrentPrologueLevel = 1;
		// Training is Level124 under PrologueHUD, reached through a comic that sets MC2.
		CritterEscape.LoadLevel(1);
		Assert.True(Scene("TransitionScene", "MotionComic", 30));
		Game.Frames(10);
		Game.Tap(480, 320);
		Assert.True(Scene("Level124", "PrologueHUD"));
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("MC2"));

		// Each of the first two finish pads respawns the player in the next stage instead of
		// leaving the level, raising CurrentPrologueLevel to 2 and then 3.
		for (int stage = 2; stage <= 3; stage++)
		{
			CEPlayer old = CritterEscape.Player;
			EnterFinishPad();
			Assert.True(Game.Until(() => CritterEscape.Player != null && CritterEscape.Player != old, 300));
			Assert.Equal(stage, CritterEscape.CurrentPrologueLevel);
		}
		// The third finish leaves training for chapter 1, level 1, through that level's comic;
		// level 1 is still 0 in its "C".
		EnterFinishPad();
		Assert.True(Scene("TransitionScene", "MotionComic"));
		Assert.Equal(1, CritterEscape.CurrentChapter);
		Assert.Equal(1, CritterEscape.CurrentLevel);
		Assert.Equal(0, CritterEscape.LevelData["L1"]["C"]);
		Game.NoExceptions();
	}

	[Fact]
	public void BonusLevelsUnlockByAchievementCount()
	{
		// 24 stars before the level: its 2 stars pass the 25 that open the first bonus level
		Start(1, 2);
		// L3 to L10 is eight levels at 3 stars, 24 in all; level 2's own 2 stars make 26, past the
		// 25.
		for (int i = 3; i <= 10; i++) CritterEscape.LevelData["L" + i]["A"] = 3;
		EnterFinishPad();
		Assert.True(Scene("InterLevel", "PostLevelMenu"));
		Assert.Equal(1, CritterEscape.LevelData["L109"]["L"]);
		Assert.True(CritterEscape.UnlockedBonusLevel);

		// eleven open and 300 stars: the twelfth opens
		Start(1, 2);
		// L3 to L102 is 100 levels at 3 stars, 300 in all, before level 2's 2 are added.
		for (int i = 3; i <= 102; i++) CritterEscape.LevelData["L" + i]["A"] = 3;
		// L109 to L119 marks eleven bonus levels open.
		for (int i = 109; i <= 119; i++) CritterEscape.LevelData["L" + i]["L"] = 1;
		EnterFinishPad();
		Assert.True(Scene("InterLevel", "PostLevelMenu"));
		Assert.Equal(1, CritterEscape.LevelData["L120"]["L"]);
		Assert.True(CritterEscape.UnlockedBonusLevel);
		Game.NoExceptions();
	}

	[Fact]
	public void AlarmsDriveTheHudOverlayAndSounds()
	{
		Start(1, 2);
		Game.Frames(2);
		// A normal alarm sets the overlay to 0.15 at once and plays its first loop straight away.
		CritterEscape.ActivateAlarm();
		Game.Frames(1);
		Assert.Equal(0.15f, HUD.Alarm.Alpha);
		Assert.Single(Engine.Sounds, "sAlarmLoop");
		// Just over 10 s: four loops in all, after which the overlay is back at 0 and the alarm is
		// off.
		Game.Frames(10 * 30 + 5);
		Assert.Equal(4, Engine.Sounds.Count(s => s == "sAlarmLoop"));
		Assert.Equal(0f, HUD.Alarm.Alpha);
		Assert.False(CritterEscape.Alarmed);

		Engine.Sounds.Clear();
		// This alarm plays its four loops within 6 s.
		CritterEscape.ActivateStephenAlarm();
		Game.Frames(6 * 30);
		Assert.Equal(4, Engine.Sounds.Count(s => s == "sAlarmLoop"));

		// the permanent alarm sounds every 3 s until the level is left
		Engine.Sounds.Clear();
		CritterEscape.ActivatePermalarm();
		// Loops at 0, 3 and 6 s give three within 185 frames.
		Game.Frames(6 * 30 + 5);
		Assert.Equal(3, Engine.Sounds.Count(s => s == "sAlarmLoop"));
		Game.Frames(2 * 30);
		// Leaving the level ends the permanent alarm: no loop follows in the next 4 s.
		CritterEscape.ReturnToLevelSelect();
		Engine.Sounds.Clear();
		Game.Frames(4 * 30);
		Assert.DoesNotContain("sAlarmLoop", Engine.Sounds);
		Game.NoExceptions();
	}

	[Fact]
	public void PauseAndQuitSaveProgressForTheNextStart()
	{
		Start(1, 2);
		EnterFinishPad();
		Assert.True(Scene("InterLevel", "PostLevelMenu"));
		CritterEscape.PlayerPowerUpsSpent = 2;
		CritterEscape.ActiveHat = "Cowboy";
		CritterEscape.Setting_MusicEnabled = false;
		// Pausing the application saves, as the Restart on the same folder then shows.
		Engine.Pause(true);

		Game.Restart();
		Game.Frames(2);
		Assert.Equal(2, CritterEscape.LevelData["L2"]["A"]);
		Assert.Equal(1, CritterEscape.LevelData["L3"]["L"]);
		// After 2 power-ups are spent, PlayerPowerUps reads back as 3.
		Assert.Equal(3, CritterEscape.PlayerPowerUps);
		Assert.Equal("Cowboy", CritterEscape.ActiveHat);
		Assert.False(CritterEscape.Setting_MusicEnabled);
		CritterEscape.CurrentZone = 0;
		CritterEscape.CurrentChapter = 1;
		CritterEscape.DisplayMenu("LevelSelect");
		Assert.True(LevelSelect.LevelUnlockedSprites.ContainsKey(2));
		Assert.False(LevelSelect.LevelUnlockedSprites.ContainsKey(3));

		// quit saves too
		CritterEscape.LevelData["L3"]["A"] = 1;
		// Quitting saves the change made after the pause.
		Engine.Quit();
		Game.Restart();
		Game.Frames(2);
		Assert.Equal(1, CritterEscape.LevelData["L3"]["A"]);
		Game.NoExceptions();
	}
}
