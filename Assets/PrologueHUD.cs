using UnityEngine;

/// <summary>
/// The training chapter's HUD: HUD's pause button, Escape and pause, with the chapter's tooltips.
/// </summary>
public class PrologueHUD : HUD
{
	#region Static GUI Elements
	public static Sprite Tooltip;
	#endregion
	
	public static new int Setup()
	{
		int layer = HUD.Setup();
		
		Tooltip = new Sprite(Pause.Material); SpriteCollection.PushBack(layer, Tooltip);
		
		UpdateTooltip();
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static new void Redraw(int screenWidth, int screenHeight)
	{
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		HUD.Redraw(screenWidth, screenHeight);
		Tooltip.ScreenPosition = new Rect(screenWidth*0.5f-Tooltip.TexturePosition.width*0.5f*aMod, 130f*aModY, Tooltip.TexturePosition.width*aMod, Tooltip.TexturePosition.height*aModY);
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
}
