using UnityEngine;
using System.Collections;

public class PrologueHUD : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite Pause;
	public static Sprite Tooltip;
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
		
		Tooltip = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Tooltip);
		
		Pause = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, Pause);
		Pause.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_PauseButton);
		
		UpdateTooltip();
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		Pause.ScreenPosition = new Rect(screenWidth-(Pause.TexturePosition.width+20f)*aMod, 20f*aModY, Pause.TexturePosition.width*aMod, Pause.TexturePosition.height*aModY);
		Tooltip.ScreenPosition = new Rect(screenWidth*0.5f-Tooltip.TexturePosition.width*0.5f*aMod, 130f*aModY, Tooltip.TexturePosition.width*aMod, Tooltip.TexturePosition.height*aModY);
	}
	
	public static void Close()
	{
	}
	
	public static void ActivateTooltip(int id)
	{
		CritterEscape.PrologueTooltipId = id;
		CritterEscape.PrologueTooltipActiveTime = Time.time;
		UpdateTooltip();
	}
	
	public static void DisableActiveTooltip()
	{
		CritterEscape.PrologueTooltipId = 0;
		UpdateTooltip();
	}
	
	/// <summary>
	/// Shows the active tooltip again when the HUD comes back from the pause menu. One activated
	/// before this level started belongs to an earlier run and stays hidden.
	/// </summary>
	private static void UpdateTooltip()
	{
		Rect r = GUIAtlas.HUDAtlas_TEXT_PrologueTooltips;
		int id = CritterEscape.PrologueTooltipId;
		Tooltip.TexturePosition = new Rect(r.x, r.y+(id-1)*r.height, r.width, r.height);
		if(id != 0 && CritterEscape.PrologueTooltipActiveTime >= CritterEscape.TimeLevelStarted)
		{
			Tooltip.Alpha = 1f;
		}
		else
		{
			Tooltip.Alpha = 0f;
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
