// The start-menu side screens: the studio splash, settings and media.
using UnityEngine;
using Xunit;

/// <summary>
/// Walks the start menu's side screens by tapping their buttons and pressing keys, then checks the
/// menu name, the settings and the saved state. Game.Restart on the same save folder shows what a
/// new start reads back. ToTitle boots and waits for the title screen. FromGear taps the gear,
/// waits 20 frames for the buttons to fan out, then taps one and waits for its menu.
/// </summary>
public class MenusATests
{
	static void ToTitle()
	{
		Game.Boot();
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "StartMenu"));
	}

	// The gear fans out the info, media and options buttons.
	static void FromGear(Sprite button, string menu)
	{
		Game.Tap(StartMenu.ButtonGear);
		Game.Frames(20);
		Game.Tap(button);
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == menu));
	}

	[Fact]
	public void SplashesLeadToTheTitleScreen()
	{
		Game.Boot();
		Game.Frames(2);
		Assert.Equal("LoadingScreen_Zalrizo", CritterEscape.CurrentMenu);
		// Any tap moves past the first splash.
		Game.Tap(480, 320);
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "LoadingScreen_SelrolinStudios", 30));
		// the studio logo leaves by its timer
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "StartMenu", 120));
		Assert.Equal("StartMenu", CritterEscape.DefaultMenu);
		Game.Frames(20);
		Assert.False(StartMenu.UseIntroBG);
		Assert.NotEmpty(Engine.Drawn);
		Game.NoExceptions();
	}

	[Fact]
	public void SettingsAreSavedAndComeBack()
	{
		ToTitle();
		FromGear(StartMenu.ButtonOptions, "SettingsMenu");
		Assert.Equal(CritterEscape.ControlSchemes.PathDrawing, CritterEscape.ControlScheme);
		// Each tap flips one setting: music off, sound off (listener volume 0), and the control
		// scheme from PathDrawing to JoystickFixed.
		Game.Tap(SettingsMenu.ButtonMusic);
		Game.Tap(SettingsMenu.ButtonSound);
		Game.Tap(SettingsMenu.ButtonControls);
		Assert.Equal(0f, AudioListener.volume);
		Game.Tap(SettingsMenu.ButtonBack);
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "StartMenu"));

		Game.Restart();
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "StartMenu"));
		Assert.False(CritterEscape.Setting_MusicEnabled);
		Assert.True(CritterEscape.IsMuted);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(CritterEscape.ControlSchemes.JoystickFixed, CritterEscape.ControlScheme);

		// Escape saves too
		FromGear(StartMenu.ButtonOptions, "SettingsMenu");
		// A second tap on sound turns it back on, which only a saved setting carries across the
		// Restart below.
		Game.Tap(SettingsMenu.ButtonSound);
		Game.Key(KeyCode.Escape);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		Game.Restart();
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "StartMenu"));
		Assert.False(CritterEscape.IsMuted);
		Game.NoExceptions();
	}

	[Fact]
	public void MediaOpensUnlockedComicsOnly()
	{
		ToTitle();
		// Only MC3 is set, so media entry 3 opens and entry 4 stays shut.
		PreviewLabs.PlayerPrefs.SetInt("MC3", 1);
		FromGear(StartMenu.ButtonMedia, "MediaMenu");
		Game.Tap(MediaMenu.Entries[4]);
		Game.Frames(20);
		Assert.Equal("MediaMenu", CritterEscape.CurrentMenu);
		Game.Tap(MediaMenu.Entries[3]);
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "MediaViewer"));
		Assert.Equal(3, CritterEscape.MediaID);
		Game.Tap(MediaViewer.ButtonBack);
		Assert.True(Game.Until(() => CritterEscape.CurrentMenu == "MediaMenu"));
		// Escape from the media menu returns to the title at once, with no frames in between.
		Game.Key(KeyCode.Escape);
		Assert.Equal("StartMenu", CritterEscape.CurrentMenu);
		Game.NoExceptions();
	}
}
