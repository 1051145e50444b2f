/*
 * Offers power-ups over a paused level. Setup stops game time, marks a modal screen, records when
 * the pause began, then builds a dimmed backdrop, a 9-slice panel, the offer text, two buttons and
 * the player's power-up count on one layer. Once awake, an instance polls input once a frame from
 * a coroutine. Accepting hands over to the pause menu with the pause left in place. Declining, by
 * button or Escape, reverses the pause steps and brings back the HUD for the current chapter.
 */
using UnityEngine;
using System.Collections;

public class PreLevelOfferMenu : MonoBehaviour
{
	#region Static GUI Elements
	public static Sprite BG;
	public static GUIPanel Panel;
	public static Sprite OfferText;
	public static Sprite ButtonPowerUps;
	public static Sprite ButtonNoThanks;
	public static TextLabel CurrencyCounter;
	#endregion
	
	protected bool isTapped = false;
	protected Vector2 mouseDown;
	protected Vector2 mouseUp;
	protected bool mouseDownLastFrame = false;
	protected bool mouseDownThisFrame = false;
	
	/// <summary>
	/// Shown by LevelScript in place of the HUD, after the second failure in a row. The level
	/// waits under it, paused as under the pause menu.
	/// </summary>
	public static int Setup()
	{
		// These three steps are reversed in DoAction when the player declines; TimePauseStarted is
		// read there to add to TimeLevelPaused.
		Time.timeScale = 0;
		CritterEscape.ModalScreenIsActive = true;
		CritterEscape.TimePauseStarted = Time.time;
		
		Material titleMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mTitleAtlas_"+CritterEscape.CurrentLanguage) as Material;
		Material atlasMaterial = Resources.Load("GUI/Materials/"+CritterEscape.CurrentLanguage+"/mHUDAtlas_"+CritterEscape.CurrentLanguage) as Material;
		int layer = SpriteCollection.AddLayer();
		
		BG = new Sprite(titleMaterial); SpriteCollection.PushBack(layer, BG);
		BG.TexturePosition = new Rect(GUIAtlas.TitleAtlas_GRAPHIC_BlackSpace);
		// The black region at 60% opacity, stretched over the screen, dims the level behind it.
		BG.Alpha = 0.6f;
		
		Panel = new GUIPanel(layer, atlasMaterial, GUIAtlas.HUDAtlas_9SLICE_Standard);
		
		OfferText = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, OfferText);
		OfferText.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_PowerUpOffer);
		
		ButtonPowerUps = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonPowerUps);
		ButtonPowerUps.TexturePosition = new Rect(GUIAtlas.HUDAtlas_TEXT_PowerUpsButton);
		
		ButtonNoThanks = new Sprite(atlasMaterial); SpriteCollection.PushBack(layer, ButtonNoThanks);
		ButtonNoThanks.TexturePosition = new Rect(GUIAtlas.HUDAtlas_GRAPHIC_CancelPurchaseButton);
		
		CurrencyCounter = new TextLabel(layer, titleMaterial, GUIAtlas.TitleAtlas_NUMBERS_Teal);
		// The text is "P" followed by the count, so 7 power-ups gives "P7", drawn with the title
		// atlas's teal digits.
		CurrencyCounter.SetText("P" + CritterEscape.PlayerPowerUps.ToString());
		
		Redraw(Screen.width, Screen.height);
		return layer;
	}
	
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float w = screenWidth;
		float h = screenHeight;
		float halfW = w*0.5f;
		float halfH = h*0.5f;
		float aMod = GUIAtlas.AspectMod.x;
		float aModY = GUIAtlas.AspectMod.y;
		
		BG.ScreenPosition = new Rect(0, 0, w, h);
		// The panel is 640 by 420 scaled units, centred on the screen.
		Panel.SetSize(new Vector2(640*aMod, 420*aModY));
		Panel.SetPosition(new Vector2(halfW, halfH));
		
		// The offer text is centred 110 scaled units above the screen centre.
		OfferText.ScreenPosition = new Rect(halfW-OfferText.TexturePosition.width*0.5f*aMod, halfH-(OfferText.TexturePosition.height*0.5f+110f)*aModY, OfferText.TexturePosition.width*aMod, OfferText.TexturePosition.height*aModY);
		// Power-ups is centred 150 scaled units left of the middle and 40 below it; No thanks
		// mirrors it 150 to the right.
		ButtonPowerUps.ScreenPosition = new Rect(halfW-(ButtonPowerUps.TexturePosition.width*0.5f+150f)*aMod, halfH-(ButtonPowerUps.TexturePosition.height*0.5f-40f)*aModY, ButtonPowerUps.TexturePosition.width*aMod, ButtonPowerUps.TexturePosition.height*aModY);
		ButtonNoThanks.ScreenPosition = new Rect(halfW-(ButtonNoThanks.TexturePosition.width*0.5f-150f)*aMod, halfH-(ButtonNoThanks.TexturePosition.height*0.5f-40f)*aModY, ButtonNoThanks.TexturePosition.width*aMod, ButtonNoThanks.TexturePosition.height*aModY);
		// The counter is centred 150 scaled units below the middle.
		CurrencyCounter.SetPosition(new Rect(halfW-CurrencyCounter.TotalWidth*0.5f*aMod, halfH+(150f-CurrencyCounter.TotalHeight*0.5f)*aModY, 0, 0));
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
		// Escape declines the offer.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Once set, later Escape presses and clicks are ignored.
			if(!isTapped)
			{
				isTapped = true;
				DoAction(ButtonNoThanks);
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
			else if(ButtonPowerUps.ScreenPosition.Contains(mouseDown) && ButtonPowerUps.ScreenPosition.Contains(mouseUp))
			{
				// Power-ups is tested first, and the first rect holding both points wins.
				StartCoroutine(ButtonHit(ButtonPowerUps));
			}
			else if(ButtonNoThanks.ScreenPosition.Contains(mouseDown) && ButtonNoThanks.ScreenPosition.Contains(mouseUp))
			{
				StartCoroutine(ButtonHit(ButtonNoThanks));
			}
		}
	}
	
	private IEnumerator ButtonHit(Sprite button)
	{
		isTapped = true;
		SelrolinGUIInterpolation.InterpolateGUI(button, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, new Vector3(1f,0f,0f), new Vector3(1f,0f,0f), 2.0f);
		CritterEscape.PlaySound(CritterEscape.sClick, Vector3.zero);
		// With timeScale at 0, WaitForSeconds would not finish, so this loop counts
		// realtimeSinceStartup for 0.4 seconds and yields one frame at a time.
		float t = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - t < 0.4f)
		{
			yield return null;
		}
		
		DoAction(button);
	}
	
	/// <summary>
	/// The power-ups are bought in the pause menu, which keeps the pause and resumes into the HUD.
	/// </summary>
	private void DoAction(Sprite button)
	{
		if(button == ButtonPowerUps)
		{
			CritterEscape.DisplayMenu("PauseMenu");
		}
		else
		{
			// Undoes Setup: clears the modal flag, restores GameTimeScale and adds the paused span
			// to TimeLevelPaused, in that order.
			CritterEscape.ModalScreenIsActive = false;
			Time.timeScale = CritterEscape.GameTimeScale;
			CritterEscape.TimeLevelPaused += Time.time - CritterEscape.TimePauseStarted;
			// Chapter 0 gets PrologueHUD; any other chapter gets HUD.
			CritterEscape.DisplayMenu(CritterEscape.CurrentChapter == 0 ? "PrologueHUD" : "HUD");
		}
	}
}
