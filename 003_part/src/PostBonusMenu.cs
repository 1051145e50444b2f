using UnityEngine;
using System.Collections;

public class PostBonusMenu : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite BG;
	public static Sprite TitleComplete;
	public static Sprite Taco;
	public static TextLabel TacoCounter;
	public static Sprite Crystal;
	public static Sprite ButtonLevelSelect;
	public static Sprite ButtonRetry;
	public static Sprite ButtonNext;
	#endregion
	
	protected bool isTapped = false;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// The bonus tally: the tacos collected out of the level's total, and its crystal.
	/// </summary>
	public static int Setup()
	{
		Material bgMaterial = Resources.Load("GUI/Materials/Backgrounds/mWelkTowerBG") as Material;
		Material chapterMaterial = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
		Material titleMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		BG = new Sprite(bgMaterial); SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(0, 0, 1024, 1024);
		
		TitleComplete = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, TitleComplete);
		TitleComplete.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_LevelComplete);
		
		Taco = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Taco);
		Taco.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_Taco);
		
		TacoCounter = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
		TacoCounter.Kerning = -2f;
		TacoCounter.SetText(CritterEscape.BonusTacosCollected + "/" + CritterEscape.BonusTacosTotal);
		
		Crystal = new Sprite(chapterMaterial); SpriteCollection.PushBack(layer, Crystal);
		Crystal.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_MediumRedCrystal);
		Crystal.Alpha = CritterEscape.LastBonusCrystalCollected ? 1f : 0.25f;
		
		ButtonLevelSelect = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonLevelSelect);
		ButtonLevelSelect.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_LevelSelectButton);
		
		ButtonRetry = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonRetry);
		ButtonRetry.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_RetryButton);
		
		ButtonNext = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonNext);
		ButtonNext.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_NextButton);
		
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float halfW = screenWidth*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		Place(TitleComplete, halfW, 75f);
		Place(Taco, halfW-200f*aMod, 250f);
		TacoCounter.SetPosition(new Rect(halfW-140f*aMod, (250f-TacoCounter.TotalHeight*0.5f)*aModY, 0, 0));
		Place(Crystal, halfW+200f*aMod, 250f);
		Place(ButtonLevelSelect, halfW-220f*aMod, 520f);
		Place(ButtonRetry, halfW, 520f);
		Place(ButtonNext, halfW+220f*aMod, 520f);
	}
	
	/// <summary>
	/// Centres the sprite at x and at y scaled units from the top.
	/// </summary>
	private static void Place(Sprite s, float x, float y)
	{
		s.ScreenPosition = new Rect(x-s.TexturePosition.width*0.5f*GUIAtlas.AspectMod.x, (y-s.TexturePosition.height*0.5f)*GUIAtlas.AspectMod.y, s.TexturePosition.width*GUIAtlas.AspectMod.x, s.TexturePosition.height*GUIAtlas.AspectMod.y);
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
		// Escape leaves for the level select at once.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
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
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	public void DoClick()
	{
		float mouseX = Input.mousePosition.x;
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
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
			CritterEscape.CheckForCrystalAchievement("LevelsReplayed", ++CritterEscape.LevelsReplayed);
			CritterEscape.ReloadLevel();
		}
		else
		{
			CritterEscape.ReturnToLevelSelect();
		}
	}
}
