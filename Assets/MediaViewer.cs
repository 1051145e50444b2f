/*
 * Shows one unlocked comic page full screen with a back button, and returns to the media menu on
 * that button or on Escape. Setup loads the page named by CritterEscape.MediaID into static
 * sprites on a new layer and places them through Redraw. The instance polls input after each frame
 * and treats a press and release both inside the back button as a tap, which plays a thump and a
 * click before going back 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;

public class MediaViewer : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite Comic;
	public static Sprite ButtonBack;
	#endregion
	
	/// <summary>
	/// Game time at Setup; Close logs the time since then as time spent viewing.
	/// </summary>
	public static float TimeStarted;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Shows the comic that MediaMenu picked in MediaID, the same page MotionComic shows in the
	/// story.
	/// </summary>
	public static int Setup()
	{
		Material comicMaterial = Resources.Load("GUI/Materials/Comics/mComic"+CritterEscape.MediaID) as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		Comic = new Sprite(comicMaterial); SpriteCollection.PushBack(layer, Comic);
		Comic.TexturePosition = new Rect(0,0,1024,1024);
		
		ButtonBack = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonBack);
		ButtonBack.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BackButton);
		
		TimeStarted = Time.time;
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float h = screenHeight;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		// The 1024x1024 page is stretched over the whole screen, so its aspect follows the
		// screen's.
		Comic.ScreenPosition = new Rect(0,0,screenWidth,screenHeight);
		// The same spot as the media menu's back button: centred 70 scaled units in from the left
		// and 70 up from the bottom.
		ButtonBack.ScreenPosition = new Rect((70f-ButtonBack.TexturePosition.width*0.5f)*aMod, h-(70f+ButtonBack.TexturePosition.height*0.5f)*aModY, ButtonBack.TexturePosition.width*aMod, ButtonBack.TexturePosition.height*aModY);
	}
	
	public static void Close()
	{
		CritterEscape.TrackEvent("Time Logged In Media Viewer", Time.time-TimeStarted, true);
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
			// Goes back at once, without the thump and the delay of BackHit.
			CritterEscape.DisplayMenu("MediaMenu");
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
		// Flipped so it counts from the top, like the sprite rects.
		float mouseY = Screen.height - Input.mousePosition.y;
		
		if(mouseDownLastFrame == false && mouseDownThisFrame == true)
		{
			mouseDown = new Vector2(mouseX, mouseY);
		}
		if(mouseDownLastFrame == true && mouseDownThisFrame == false)
		{
			mouseUp = new Vector2(mouseX, mouseY);
			
			// The comic itself takes no tap here; only the back button does.
			if(ButtonBack.ScreenPosition.Contains(mouseDown) && ButtonBack.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine("BackHit");
			}
		}
	}
	
	private IEnumerator BackHit()
	{
		SelrolinGUIInterpolation.InterpolateGUI(ButtonBack, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		yield return new WaitForSeconds(0.4f);
		
		CritterEscape.DisplayMenu("MediaMenu");
	}
}
