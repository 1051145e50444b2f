/*
 * Shows the result of a bonus level: how many of its tacos were collected and whether its crystal
 * was taken, framed by the title and buttons of the level tally it extends.
 */
using UnityEngine;

/// <summary>
/// A tally like PostLevelMenu, whose background, heading, buttons and input it shares.
/// </summary>
public class PostBonusMenu : PostLevelMenu
{
	#region Static GUI Elements
	public static Sprite Taco;
	public static TextLabel TacoCounter;
	public static Sprite Crystal;
	#endregion
	
	/// <summary>
	/// The bonus tally: the tacos collected out of the level's total, and its crystal.
	/// </summary>
	public static new int Setup()
	{
		Material chapterMaterial = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
		Material titleMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		AddTitle(layer, atlasMaterial);
		
		Taco = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Taco);
		Taco.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Taco);
		
		TacoCounter = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
		TacoCounter.Kerning = -2f;
		// Reads collected over total, e.g. "7/10"; the negative kerning pulls the digits closer
		// together.
		TacoCounter.SetText(CritterEscape.BonusTacosCollected + "/" + CritterEscape.BonusTacosTotal);
		
		Crystal = new Sprite(chapterMaterial); SpriteCollection.PushBack(layer, Crystal);
		Crystal.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_MediumRedCrystal);
		// Full opacity when the crystal was collected, faint at 0.25 otherwise.
		Crystal.Alpha = CritterEscape.LastBonusCrystalCollected ? 1f : 0.25f;
		
		AddButtons(layer, atlasMaterial);
		
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	/// <summary>
	/// This hides PostLevelMenu.Redraw rather than overriding it, because static methods are not
	/// virtual, so only a call naming PostBonusMenu runs this layout.
	/// </summary>
	public static new void Redraw(int screenWidth, int screenHeight)
	{
		float halfW = screenWidth*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		RedrawTitleAndButtons(screenWidth, screenHeight);
		Place(Taco, halfW-200f*aMod, 250f);
		// Starts 140 scaled units left of centre and is centred vertically on row 250, the same
		// row as the taco and the crystal.
		TacoCounter.SetPosition(new Rect(halfW-140f*aMod, (250f-TacoCounter.TotalHeight*0.5f)*aModY, 0, 0));
		Place(Crystal, halfW+200f*aMod, 250f);
	}
}
