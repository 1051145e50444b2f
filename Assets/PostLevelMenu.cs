/*
 * Builds the level-complete tally screen as one sprite layer, lays it out for the current screen
 * size, and turns taps on its three buttons into the next level, a retry or the level select.
 * Setup fills the static sprite fields through AddTitle, the star loop and AddButtons, then calls
 * Redraw, which positions everything through Place. Redraw can be called again with a new screen
 * size, but only after Setup has filled those fields. Once awake, an instance polls input once a
 * frame from a coroutine. A button acts only when the press and the release both land inside it,
 * and isTapped lets just the first action through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PostLevelMenu : MonoBehaviour
{
	#region Static GUI Elements
	/// <summary>
	/// Static so that the static Setup and Redraw can reach them; each Setup replaces them, so
	/// Redraw positions only the last tally built.
	/// </summary>
	public static Sprite BG;
	public static Sprite TitleComplete;
	public static List<Sprite> Stars;
	public static TextLabel ChallengeText;
	public static Sprite ChallengeStar;
	public static Sprite HiddenItem;
	public static Sprite ButtonLevelSelect;
	public static Sprite ButtonRetry;
	public static Sprite ButtonNext;
	#endregion
	
	/// <summary>
	/// Set by Escape or by a button coroutine; from then on releases and Escape presses do nothing,
	/// so a second action can't start during the 0.4-second animation.
	/// </summary>
	protected bool isTapped = false;
	/// <summary>
	/// Screen point with a top-left origin, taken on the frame the button goes down and kept until
	/// the next press, so the release can be tested against the same rect.
	/// </summary>
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// The tally: the level's best score as stars, this run's challenge and hidden item. The
	/// counters the run added to are checked for crystals here.
	/// </summary>
	public static int Setup()
	{
		CritterEscape.BatchUpdateCrystalAchievements();
		
		ChapterData cData = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
		// CurrentLevel is 1-based and wraps at 36: level 1 and level 37 both give index 0, and
		// level 36 gives index 35.
		LevelData lData = cData.Levels[(CritterEscape.CurrentLevel - 1) % 36];
		// Read from the record keyed "L" plus the level number, so level 5 reads
		// LevelData["L5"]["A"].
		int stars = CritterEscape.LevelData["L" + CritterEscape.CurrentLevel]["A"];
		
		Material chapterMaterial = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		// Every sprite below goes onto this new layer, and its index is the return value.
		int layer = SpriteCollection.AddLayer();
		
		AddTitle(layer, atlasMaterial);
		
		Stars = new List<Sprite>();
		for(int i=0; i<3; i++)
		{
			Sprite s = new Sprite(chapterMaterial); SpriteCollection.PushBack(layer, s);
			// Star i is lit when i < stars: with 2, stars 0 and 1 are blue and star 2 is dark; 0
			// or less lights none and 3 or more lights all three.
			s.TexturePosition = new Rect(i < stars ? GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar : GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark);
			Stars.Add(s);
		}
		
		// TextLabel receives the layer in its constructor instead of being pushed here.
		ChallengeText = new TextLabel(layer, atlasMaterial, GUIAtlas.HUDAtlas_NUMBERS_Letters);
		ChallengeText.SetText(CritterEscape.GetDisplayTitle(lData.Challenge.ToString()));
		
		// GotAchievement is set when the challenge was met, before the hidden item is counted.
		ChallengeStar = new Sprite(chapterMaterial); SpriteCollection.PushBack(layer, ChallengeStar);
		ChallengeStar.TexturePosition = new Rect(CritterEscape.GotAchievement ? GUIAtlas.ChapterAtlas_GRAPHIC_MediumBlueStar : GUIAtlas.ChapterAtlas_GRAPHIC_SmallStarDark);
		
		HiddenItem = new Sprite(chapterMaterial); SpriteCollection.PushBack(layer, HiddenItem);
		HiddenItem.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_MediumRedCrystal);
		// The crystal is always drawn; at a quarter opacity it marks an item not found.
		HiddenItem.Alpha = CritterEscape.FoundHiddenItem ? 1f : 0.25f;
		
		AddButtons(layer, atlasMaterial);
		
		// Layout reads the texture rects set above, so Redraw has to come after them.
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	/// <summary>
	/// The background and the heading of a tally; PostBonusMenu shares them.
	/// </summary>
	protected static void AddTitle(int layer, Material atlasMaterial)
	{
		BG = new Sprite(Resources.Load("GUI/Materials/Backgrounds/mWelkTowerBG") as Material); SpriteCollection.PushBack(layer, BG);
		// The fixed 1024-pixel square is stretched over the whole screen in RedrawTitleAndButtons.
		BG.TexturePosition = new Rect(0, 0, 1024, 1024);
		
		TitleComplete = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, TitleComplete);
		TitleComplete.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_LevelComplete);
	}
	
	/// <summary>
	/// The three buttons of a tally, pushed last so they lie over the rest.
	/// </summary>
	protected static void AddButtons(int layer, Material atlasMaterial)
	{
		ButtonLevelSelect = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonLevelSelect);
		ButtonLevelSelect.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LevelSelectButton);
		
		ButtonRetry = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonRetry);
		ButtonRetry.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_RetryButton);
		
		ButtonNext = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonNext);
		ButtonNext.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_NextButton);
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float halfW = screenWidth*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		RedrawTitleAndButtons(screenWidth, screenHeight);
		for(int i=0; i<3; i++)
		{
			// Stars sit 130 scaled units apart around the centre: i = 0 gives halfW - 130*aMod, i
			// = 1 the centre, i = 2 halfW + 130*aMod.
			Place(Stars[i], halfW+(i-1)*130f*aMod, 190f);
		}
		// The label's left edge is TotalWidth + 40 scaled units left of centre, and its top is
		// half its height above the 330 row, so the text ends just left of the challenge star.
		ChallengeText.SetPosition(new Rect(halfW-(ChallengeText.TotalWidth+40f)*aMod, (330f-ChallengeText.TotalHeight*0.5f)*aModY, 0, 0));
		// Adding half the star's width cancels the half width that Place subtracts, so the star's
		// left edge lands at halfW + 20*aMod.
		Place(ChallengeStar, halfW+20f*aMod+ChallengeStar.TexturePosition.width*0.5f*aMod, 330f);
		Place(HiddenItem, halfW+250f*aMod, 330f);
	}
	
	protected static void RedrawTitleAndButtons(int screenWidth, int screenHeight)
	{
		float halfW = screenWidth*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		
		BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		Place(TitleComplete, halfW, 75f);
		Place(ButtonLevelSelect, halfW-220f*aMod, 520f);
		Place(ButtonRetry, halfW, 520f);
		Place(ButtonNext, halfW+220f*aMod, 520f);
	}
	
	/// <summary>
	/// Centres the sprite at x and at y scaled units from the top.
	/// </summary>
	protected static void Place(Sprite s, float x, float y)
	{
		// Example: a 100 by 50 texture with AspectMod (1,1), x = 400 and y = 190 gives the rect
		// (350, 165, 100, 50).
		s.ScreenPosition = new Rect(x-s.TexturePosition.width*0.5f*GUIAtlas.AspectMod.x, (y-s.TexturePosition.height*0.5f)*GUIAtlas.AspectMod.y, s.TexturePosition.width*GUIAtlas.AspectMod.x, s.TexturePosition.height*GUIAtlas.AspectMod.y);
	}
	
	public static void Close()
	{
	}
	
	void Awake()
	{
		// The polling loop lives as long as this component.
		StartCoroutine(CoroutineUpdate());
	}
	
	private IEnumerator CoroutineUpdate()
	{
		while(true)
		{
			// Input is read once per frame, after rendering.
			yield return new WaitForEndOfFrame();
			DoUpdate();
		}
	}
	
	private void DoUpdate()
	{
		// Escape leaves for the level select at once.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// The guard stops an Escape during a button animation from starting a second action.
			if(!isTapped)
			{
				isTapped = true;
				DoAction(ButtonLevelSelect);
			}
		}
		else if(Input.GetKeyDown(KeyCode.Menu))
		{
		}
		else
		{
			// Mouse state is sampled only on frames without Escape or Menu, so a press or release
			// on such a frame is seen on the next one.
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			// Has to run after DoClick, which compares the two flags to find the press and release
			// edges.
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	public void DoClick()
	{
		float mouseX = Input.mousePosition.x;
		// Flips Unity's bottom-left mouse y to the top-left origin of ScreenPosition: on a
		// 600-pixel screen, y = 100 becomes 500.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
		// Dragging off a button before letting go cancels it, because both points must lie in its
		// rect.
		if(mouseDownLastFrame == true && mouseDownThisFrame == false)
		{
			mouseUp = new Vector2(mouseX, mouseY);
			if(isTapped)
			{
			}
			else if(ButtonNext.ScreenPosition.Contains(mouseDown) && ButtonNext.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine(ButtonHit(ButtonNext, CritterEscape.InterLevelControl.sNext));
			}
			else if(ButtonRetry.ScreenPosition.Contains(mouseDown) && ButtonRetry.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine(ButtonHit(ButtonRetry, CritterEscape.InterLevelControl.sRetry));
			}
			else if(ButtonLevelSelect.ScreenPosition.Contains(mouseDown) && ButtonLevelSelect.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine(ButtonHit(ButtonLevelSelect, CritterEscape.InterLevelControl.sMain));
			}
		}
	}
	
	private IEnumerator ButtonHit(Sprite button, AudioClip sound)
	{
		isTapped = true;
		SelrolinGUIInterpolation.InterpolateGUI(button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(sound, Vector3.zero);
		// WaitForSeconds counts scaled time, so the thump and sound play for 0.4 seconds before
		// the action runs.
		yield return new WaitForSeconds(0.4f);
		
		DoAction(button);
	}
	
	private void DoAction(Sprite button)
	{
		if(button == ButtonNext)
		{
			CritterEscape.NextLevel();
		}
		else if(button == ButtonRetry)
		{
			// Pre-increment, so the new total is checked: 4 becomes 5 and 5 is passed on.
			CritterEscape.CheckForCrystalAchievement("LevelsReplayed", ++CritterEscape.LevelsReplayed);
			CritterEscape.ReloadLevel();
		}
		else
		{
			// Any other sprite, including the one passed from the Escape path, goes back to the
			// level select.
			CritterEscape.ReturnToLevelSelect();
		}
	}
}
