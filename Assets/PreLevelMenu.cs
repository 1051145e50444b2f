/*
 * Shows the introduction card for something a level brings in, with a translated title and
 * description, and starts the level on a tap. Setup works out the type from the level's
 * FirstTimeDisplay, loads a card material named after the full string, builds one layer and lays
 * it out with Redraw. Once awake, an instance polls input once a frame from a coroutine. Escape
 * returns to the level select, and a release anywhere plays the card's thump and then loads the
 * level scene; isTapped lets only one of these through.
 */
using UnityEngine;
using System.Collections;

public class PreLevelMenu : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite BG;
	public static Sprite Card;
	public static TextLabel TitleText;
	public static TextLabel DescriptionText;
	#endregion
	
	protected bool isTapped = false;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// The card for what the level brings in first, such as "Challenge_Sneaky" or "Trap_OozePit".
	/// The part after the underscore is the type that names it and tells what it does.
	/// </summary>
	public static int Setup()
	{
		ChapterData cData = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
		// Same wrapping index as the tally: level 37 gives index 0.
		LevelData lData = cData.Levels[(CritterEscape.CurrentLevel - 1) % 36];
		// With no underscore, IndexOf returns -1, the substring starts at 0 and the whole string
		// is kept.
		string type = lData.FirstTimeDisplay.Substring(lData.FirstTimeDisplay.IndexOf('_') + 1);
		
		Material bgMaterial = Resources.Load("GUI/Materials/Backgrounds/mWelkTowerBG") as Material;
		// The material name uses the full string with "m" in front, for example "mTrap_OozePit".
		Material cardMaterial = Resources.Load("GUI/Materials/Generic/m" + lData.FirstTimeDisplay) as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		BG = new Sprite(bgMaterial); SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(0, 0, 1024, 1024);
		
		Card = new Sprite(cardMaterial); SpriteCollection.PushBack(layer, Card);
		// Reads a 512 by 320 pixel region from the top-left corner of the card's texture.
		Card.TexturePosition = new Rect(0, 0, 512, 320);
		
		TitleText = new TextLabel(layer, atlasMaterial, GUIAtlas.HUDAtlas_NUMBERS_Letters);
		TitleText.SetText(CritterEscape.GetDisplayTitle(type));
		
		DescriptionText = new TextLabel(layer, atlasMaterial, GUIAtlas.HUDAtlas_NUMBERS_Letters);
		DescriptionText.SetText(CritterEscape.GetDisplayDescription(type));
		
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float halfW = screenWidth*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		// The card is centred horizontally with its top 100 scaled units down; the title sits at
		// 40 above it and the description at 460 below it.
		Card.ScreenPosition = new Rect(halfW-Card.TexturePosition.width*0.5f*aMod, 100f*aModY, Card.TexturePosition.width*aMod, Card.TexturePosition.height*aModY);
		TitleText.SetPosition(new Rect(halfW-TitleText.TotalWidth*0.5f*aMod, 40f*aModY, 0, 0));
		DescriptionText.SetPosition(new Rect(halfW-DescriptionText.TotalWidth*0.5f*aMod, 460f*aModY, 0, 0));
	}
	
	public static void Close()
	{
	}
	
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
	}
	
	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}
	
	private void DoUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Once set, later Escape presses and taps are ignored.
			if(!isTapped)
			{
				isTapped = true;
				CritterEscape.ReturnToLevelSelect();
			}
		}
		else if(Input.GetKeyDown(KeyCode.Menu))
		{
		}
		else
		{
			// Sampled only on frames without Escape or Menu.
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	/// <summary>
	/// A tap anywhere goes on to the level.
	/// </summary>
	public void DoClick()
	{
		// Acts on the release edge only and records no press position, so any press and release on
		// the screen counts.
		if(mouseDownLastFrame == true && mouseDownThisFrame == false && !isTapped)
		{
			StartCoroutine("CardHit");
		}
	}
	
	/// <summary>
	/// Loads the level scene itself: CritterEscape.LoadLevel would send an uncompleted level with
	/// a card back to this screen.
	/// </summary>
	private IEnumerator CardHit()
	{
		isTapped = true;
		SelrolinGUIInterpolation.InterpolateGUI(Card, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		// Scaled-time wait that lets the thump and click play first.
		yield return new WaitForSeconds(0.4f);
		
		// The scene name is "Level" plus the number, for example "Level12".
		Application.LoadLevel("Level" + CritterEscape.CurrentLevel);
	}
}
