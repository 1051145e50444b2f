using UnityEngine;
using System.Collections;

public class HUD : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite Pause;
	// The red tint over the level; CritterEscape.AlarmSequence sets its Alpha.
	public static Sprite Alarm;
	public static bool IsHidden = false;
	#endregion
	
	protected bool isTapped = false;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	public static int Setup()
	{
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		// Pushed first, so the tint lies under the pause button.
		Alarm = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Alarm);
		Alarm.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_AlarmOverlay);
		Alarm.Alpha = 0f;
		
		Pause = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Pause);
		Pause.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PauseButton);
		Pause.Alpha = IsHidden ? 0f : 1f;
		
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		Alarm.ScreenPosition = new Rect(0, 0, screenWidth, screenHeight);
		Pause.ScreenPosition = new Rect(screenWidth-(Pause.TexturePosition.width+20f)*aMod, 20f*aModY, Pause.TexturePosition.width*aMod, Pause.TexturePosition.height*aModY);
	}
	
	public static void Close()
	{
	}
	
	/// <summary>
	/// The H key in a level. The pause button stays where it is while hidden, so LineDrawer still
	/// leaves its rect alone.
	/// </summary>
	public static void ToggleHudDisplay()
	{
		IsHidden = !IsHidden;
		if(Pause != null)
		{
			Pause.Alpha = IsHidden ? 0f : 1f;
		}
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
		// Escape, the Android back button, pauses as the button does.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!isTapped)
			{
				isTapped = true;
				CritterEscape.TimePauseStarted = Time.time;
				CritterEscape.DisplayMenu("PauseMenu");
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
			if(!isTapped && Pause.ScreenPosition.Contains(mouseDown) && Pause.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine("PauseHit");
			}
		}
	}
	
	/// <summary>
	/// The pause starts at the tap, so the thump's 0.4 s counts as paused time. The wait runs on
	/// real time, as path drawing may have slowed the game.
	/// </summary>
	private IEnumerator PauseHit()
	{
		isTapped = true;
		CritterEscape.TimePauseStarted = Time.time;
		SelrolinGUIInterpolation.InterpolateGUI(Pause, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		float t = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - t < 0.4f)
		{
			yield return null;
		}
		
		CritterEscape.DisplayMenu("PauseMenu");
	}
}
