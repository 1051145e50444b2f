/*
 * Lists the twelve story extras as a four-by-three grid of thumbnails, with a back button in the
 * bottom-left corner. Unlocked entries show their comic page and locked ones a locked tile. Setup
 * builds the sprites on a new layer into static fields and calls Redraw, which lays out those same
 * fields; the component instance only handles input. After each rendered frame DoUpdate compares
 * the mouse button with the previous frame, so DoClick sees where a press starts and where it
 * ends. A tap counts only when both land inside the same sprite, and it plays a thump and a click
 * before opening the movie, the comic viewer or the start menu 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MediaMenu : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite BG;
	public static Sprite Heading;
	public static Sprite ButtonBack;
	/// <summary>
	/// Keyed 1 to TotalEntries in story order and rebuilt by each Setup.
	/// </summary>
	public static Dictionary<int, Sprite> Entries;
	/// <summary>
	/// EntryHit treats the entry equal to this value as the outro movie, and Redraw places entries
	/// beyond twelve in further rows below the grid.
	/// </summary>
	public static int TotalEntries = 12;
	#endregion
	
	/// <summary>
	/// Game time at Setup; Close logs the time since then as the time spent in this menu.
	/// </summary>
	public static float TimeStarted;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	/// <summary>
	/// Button state of the previous and current frame; DoClick uses the pair to find the frame a
	/// press starts and the frame it ends.
	/// </summary>
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Entry n is unlocked once the story has shown it and set "MC" + n: 1 is the intro movie,
	/// 12 the outro movie and 2 to 11 the motion comics.
	/// </summary>
	public static int Setup()
	{
		Material backMaterial = Resources.Load("GUI/Materials/Backgrounds/mAboutContentBG") as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material chapterMaterial = Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material;
		int layer = SpriteCollection.AddLayer();
		
		BG = new Sprite(backMaterial); SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(0,0,1024,1024);
		
		Heading = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Heading);
		Heading.TexturePosition = new Rect(GUIAtlas.TitleAtlas_TEXT_MediaHeading);
		
		Entries = new Dictionary<int, Sprite>();
		for(int i=1; i<=TotalEntries; i++)
		{
			Sprite s;
			// Unlock state is read only here, so an entry unlocked while the menu is open keeps
			// its locked tile until Setup runs again.
			if(IsUnlocked(i))
			{
				// An unlocked entry shows its own comic page as a thumbnail.
				s = new Sprite(Resources.Load("GUI/Materials/Comics/mComic"+i) as Material);
				s.TexturePosition = new Rect(0,0,1024,1024);
			}
			else
			{
				s = new Sprite(chapterMaterial);
				s.TexturePosition = new Rect(GUIAtlas.ChapterAtlas_GRAPHIC_LevelLockedSquareButton);
			}
			SpriteCollection.PushBack(layer, s);
			Entries.Add(i, s);
		}
		
		ButtonBack = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
		
		TimeStarted = Time.time;
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static bool IsUnlocked(int entry)
	{
		// Only a stored 1 unlocks an entry; the key is "MC" followed by the entry number, e.g.
		// "MC5", the same key MotionComic sets when it shows that comic.
		return PreviewLabs.PlayerPrefs.GetInt("MC"+entry) == 1;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float halfW = w*0.5f;
		float halfH = h*0.5f;
		// Scale from the atlas's reference layout to this screen; every offset and size below is
		// in reference units multiplied by these.
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0,0,screenWidth,screenHeight);
		// Centred horizontally, with its top 25 scaled units below the top edge.
		Heading.ScreenPosition = new Rect(halfW-Heading.TexturePosition.width*0.5f*aMod, 25f*aModY, Heading.TexturePosition.width*aMod, Heading.TexturePosition.height*aModY);
		
		// Four columns 200 scaled units apart and three rows 130 apart, in story order. Every entry
		// gets the same 160x106 cell, whatever its art.
		for(int i=1; i<=TotalEntries; i++)
		{
			// For entry 1, column 0%4-1.5 = -1.5 gives x = halfW-300*aMod, and row 0/4-1 = -1
			// gives y = halfH-140*aModY. Entry 12 gives column 1.5 and row 1, so x =
			// halfW+300*aMod and y = halfH+120*aModY. The -10 lifts the whole grid.
			float x = halfW+((i-1)%4-1.5f)*200f*aMod;
			float y = halfH+((i-1)/4-1)*130f*aModY-10f*aModY;
			// x and y are the cell's centre, so the rect starts half a cell to the left and above
			// it.
			Entries[i].ScreenPosition = new Rect(x-80f*aMod, y-53f*aModY, 160f*aMod, 106f*aModY);
		}
		
		// Centred 70 scaled units in from the left edge and 70 up from the bottom edge.
		ButtonBack.ScreenPosition = new Rect((70f-ButtonBack.TexturePosition.width*0.5f)*aMod, h-(70f+ButtonBack.TexturePosition.height*0.5f)*aModY, ButtonBack.TexturePosition.width*aMod, ButtonBack.TexturePosition.height*aModY);
	}
	
	public static void Close()
	{
		CritterEscape.TrackEvent("Time Logged In Media Menu", Time.time-TimeStarted, true);
	}
	
	void Awake()
	{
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
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CritterEscape.DisplayMenu("StartMenu");
		}
		else
		if(Input.GetKeyDown(KeyCode.Menu))
		{
		}
		else
		{
			mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
			DoClick();
			// Stored after DoClick, so DoClick still sees the previous frame's value here.
			mouseDownLastFrame = mouseDownThisFrame;
		}
	}
	
	public void DoClick()
	{
		float mouseX = Input.mousePosition.x;
		// Input.mousePosition counts up from the bottom while the sprite rects count down from the
		// top, so y is flipped to match them.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
		if(mouseDownLastFrame == true && mouseDownThisFrame == false)
		{
			mouseUp = new Vector2(mouseX, mouseY);
			
			// A locked entry takes no tap.
			foreach(KeyValuePair<int, Sprite> entry in Entries)
			{
				// Press and release must both land in the same cell, so a drag from one entry to
				// another opens neither.
				if(entry.Value.ScreenPosition.Contains(mouseDown) && entry.Value.ScreenPosition.Contains(mouseUp) && IsUnlocked(entry.Key))
				{
					StartCoroutine(EntryHit(entry.Key));
				}
			}
			
			if(ButtonBack.ScreenPosition.Contains(mouseDown) && ButtonBack.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine("BackHit");
			}
		}
	}
	
	/// <summary>
	/// The movies are replayed through the cutscene scene, which comes back here because
	/// IsMediaCutscene is set; the comics open in the viewer.
	/// </summary>
	private IEnumerator EntryHit(int entry)
	{
		SelrolinGUIInterpolation.InterpolateGUI(Entries[entry], SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		yield return new WaitForSeconds(0.4f);
		
		if(entry == 1)
		{
			CritterEscape.IsMediaCutscene = true;
			CritterEscape.LoadCutScene("CritterEscape_Intro.mp4");
		}
		else if(entry == TotalEntries)
		{
			CritterEscape.IsMediaCutscene = true;
			CritterEscape.LoadCutScene("CritterEscape_Outro_"+CritterEscape.CurrentLanguage+".mp4");
		}
		else
		{
			// Must be set before the viewer opens, since MediaViewer.Setup loads the comic this
			// number names.
			CritterEscape.MediaID = entry;
			CritterEscape.DisplayMenu("MediaViewer");
		}
	}
	
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		yield return new WaitForSeconds(0.4f);
		
		CritterEscape.DisplayMenu("StartMenu");
	}
}
