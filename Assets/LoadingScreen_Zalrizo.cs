using UnityEngine;
using System.Collections;

public class LoadingScreen_Zalrizo : MonoBehaviour {
	//Statics
		//Images
		public static Sprite Screen1;
		public static bool FadeOut;
		
		//Input
		protected Vector2 mouseDown;
		protected Vector2 mouseUp;
		protected bool mouseDownLastFrame;
		protected bool mouseDownThisFrame;
		
	
	/*
	 * <summary>
	 * 	Called when loading the screen the first time. Used to setup images.
	 * </summary>
	 */
	public static int Setup()
	{
		//Init Load Images and Sprites to move to the CritterEscape
		int mainLayer = SpriteCollection.AddLayer();
		
		Material aboutMat = Resources.Load("GUI/Materials/" + CritterEscape.CurrentLanguage + "/mAboutAtlas_" + CritterEscape.CurrentLanguage) as Material;
		
		#region Menus
		//Main menu
		Screen1 = new Sprite(aboutMat);
		SpriteCollection.PushBack(mainLayer, Screen1);
		Screen1.TexturePosition = new Rect(GUIAtlas.AboutAtlas_GRAPHIC_ZalrizoLogo);
		#endregion
		
		FadeOut = false;
		
		Redraw(Screen.width, Screen.height);
		return mainLayer;
	}
	
	#region Level and Graphics Storage
	/*
	 * <summary>
	 * 	Called everytime the screen size is changed.
	 * 	<para>Screen.width and screen.height do not always match current dimensions, so they are passed via screenWidth and screenHeight.</para>
	 * </summary>
	 * <param name="screenWidth">Current width.</param>
	 * <param name="screenHeight">Current height.</param>
	 */
	public static void Redraw(int screenWidth, int screenHeight)
	{
		float cx = screenWidth / 2f;
		float cy = screenHeight / 2f;
		
		#region Menus
		Screen1.ScreenPosition = new Rect(cx - Screen1.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x,
			cy - Screen1.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y,
			Screen1.TexturePosition.width * GUIAtlas.AspectMod.x,
			Screen1.TexturePosition.height * GUIAtlas.AspectMod.y);
		#endregion
	}
	#endregion
	
	/*
	 * <summary>
	 * 	Called when leaving this screen.
	 * </summary>
	 */
	public static void Close ()
	{
		
	}
	
	#region Update
	void Awake()
	{
		StartCoroutine(CoroutineUpdate());
		StartCoroutine("Autoskip");
	}
	IEnumerator CoroutineUpdate ()
	{
		
		while(true)
		{
			yield return new WaitForEndOfFrame();
			
			DoUpdate();
		}
	}
	void DoUpdate ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) { FadeOut = true; return;}
		if (Input.GetKeyDown(KeyCode.Menu)) { return;}
		#region Mouse Input
		mouseDownThisFrame = Input.GetKey(KeyCode.Mouse0);
		DoClick();
		mouseDownLastFrame = mouseDownThisFrame;
		#endregion
		
		if (FadeOut) {
			if (Screen1.Alpha > 0f) {
				// Fades over half a second. The alpha is clamped to exactly zero so the equality
				// test below fires only once and moves to the next screen.
				Screen1.Alpha = Screen1.Alpha - (Time.deltaTime * 2f);
				if (Screen1.Alpha < 0.0f) Screen1.Alpha = 0.0f;
				if (Screen1.Alpha == 0f) { FadeOut = false;
					FadedOut();
				}
			}
		}
	}
	
	protected virtual void FadedOut()
	{
		CritterEscape.DisplayMenu("LoadingScreen_SelrolinStudios");
	}
	#endregion
	
	/*
	 * <summary>
	 * 	Called every frame to determine if the screen has been tapped.
	 * </summary>
	 */
	public void DoClick()
	{
		float mouseX = Input.mousePosition.x;
		float mouseY = Screen.height - Input.mousePosition.y;
		if (!mouseDownLastFrame && mouseDownThisFrame) {
			mouseDown = new Vector2(mouseX,mouseY);
		}
		if (mouseDownLastFrame && !mouseDownThisFrame) {
			mouseUp = new Vector2(mouseX,mouseY);
			
			// A tap, the Escape key or the 2.5 s auto-skip each start the same fade. Whichever
			// comes first takes effect, and the rest make no further change.
			if (!FadeOut) {
				FadeOut = true;
			}
		}
	}
	
	IEnumerator Autoskip()
	{
		yield return new WaitForSeconds(2.5f);
		FadeOut = true;
	}
}
