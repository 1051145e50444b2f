using UnityEngine;
using System.Collections;

public class MotionComic : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite Comic;
	public static int ComicId;
	#endregion
	
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Shown by the transition scene. MotionComicId 4 is the prologue's comic (MC2); 0 is one of
	/// the three transitions of chapters 1 to 3, which come at the first, 13th and 25th level of
	/// the chapter (MC3 to MC11). Showing a comic unlocks it in the media menu.
	/// </summary>
	public static int Setup()
	{
		if(CritterEscape.MotionComicId == 4)
		{
			ComicId = 2;
		}
		else
		{
			ComicId = 3+(CritterEscape.CurrentChapter-1)*3+((CritterEscape.CurrentLevel-1)%36)/12;
		}
		PreviewLabs.PlayerPrefs.SetInt("MC"+ComicId, 1);
		
		Material comicMaterial = Resources.Load("GUI/Materials/Comics/mComic"+ComicId) as Material;
		int layer = SpriteCollection.AddLayer();
		
		Comic = new Sprite(comicMaterial); SpriteCollection.PushBack(layer, Comic);
		Comic.TexturePosition = new Rect(0,0,1024,1024);
		
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		Comic.ScreenPosition = new Rect(0,0,screenWidth,screenHeight);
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
		// Escape skips the comic, as a tap does.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Continue();
		}
		else
		if(Input.GetKeyDown(KeyCode.Menu))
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
			
			if(Comic.ScreenPosition.Contains(mouseDown) && Comic.ScreenPosition.Contains(mouseUp))
			{
				Continue();
			}
		}
	}
	
	/// <summary>
	/// The prologue scene is loaded directly, since LoadLevel sends chapter 0 back to the
	/// transition scene. A chapter's level goes through LoadLevel, which now finds
	/// LevelNeedsTransition cleared and loads the level, or its pre-level card.
	/// </summary>
	private void Continue()
	{
		if(CritterEscape.MotionComicId == 4)
		{
			Application.LoadLevel("Level"+CritterEscape.PrologueLevelId);
		}
		else
		{
			CritterEscape.LoadLevel(CritterEscape.CurrentLevel);
		}
	}
}
