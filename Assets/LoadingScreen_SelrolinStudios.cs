using UnityEngine;

/// <summary>
/// The studio's logo, shown and skipped like the publisher's splash that comes before it.
/// </summary>
public class LoadingScreen_SelrolinStudios : LoadingScreen_Zalrizo {
	
	public static new int Setup()
	{
		int mainLayer = LoadingScreen_Zalrizo.Setup();
		Screen1.TexturePosition = new Rect(GUIAtlas.AboutAtlas_TEXT_SelrolinStudiosSmall);
		Redraw(Screen.width, Screen.height);
		return mainLayer;
	}
	
	protected override void FadedOut()
	{
		// The last splash: the title screen fades in from white, and a later return to the main
		// menu opens the title screen instead of the splashes.
		StartMenu.UseIntroBG = true;
		CritterEscape.DefaultMenu = "StartMenu";
		CritterEscape.DisplayMenu("StartMenu");
	}
}
