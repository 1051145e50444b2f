/*
 * Drives a loaded level. Start registers it as the active level script and runs SetupLevel, whose
 * SendMessage call runs OnLevelLoad to spawn the player; LoadSounds runs after that. Each frame it
 * handles the HUD and music keys, and each physics step moves the shared fade alpha toward 0 or 1.
 * OnLevelComplete, OnLevelFailed and OnLevelUnload update sound, tracking and the shared fail
 * counter, which SetupLevel reads on the next load to decide whether to show the offer menu.
 */
using System;
using UnityEngine;

public class LevelScript : MonoBehaviour {
	private float TimeAtLoad;

	// Use this for initialization
	private void Start () {
		CritterEscape.DisplayMenu("NONE");		        
        
		CritterEscape.ActiveLevelScript = this;
        
        SetupLevel ();
        LoadSounds();
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.H))
        { 
            HUD.ToggleHudDisplay();
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            CritterEscape.ToggleMusic();
        }
    }

	private void FixedUpdate ()
    {
		if(CritterEscape.LevelFadeIn) {
			if(CritterEscape.LevelFadeAlpha > 0)
			{
				// Fades at 3 units per second. Starting from the 1.25 set in SetupLevel, alpha
				// stays above 1 for about 0.08 s and reaches 0 after about 0.42 s.
				CritterEscape.LevelFadeAlpha -= Time.deltaTime * 3;
			}
			
			if(CritterEscape.LevelFadeAlpha < 0)
			{
				CritterEscape.LevelFadeAlpha = 0;
			}				
		}
		else {
			if(CritterEscape.LevelFadeAlpha < 1)
			{
				CritterEscape.LevelFadeAlpha += Time.deltaTime * 3;
			}
			
			if(CritterEscape.LevelFadeAlpha > 1)
			{
				CritterEscape.LevelFadeAlpha = 1;
			}				
		}
	}

    public virtual void LoadSounds() {        
    }	
    
    public virtual void SetupLevel() {                          
		CritterEscape.SleepDistance = 2700;
		
		// CameraController is added only if it is absent, while SpriteCamera below is added on
		// every setup.
		if(Camera.mainCamera.gameObject.GetComponent<CameraController>() == null) {
			Camera.mainCamera.gameObject.AddComponent<CameraController>();
		}
	
		CritterEscape.TimeLevelStarted = Time.time;
		
		Camera.mainCamera.gameObject.AddComponent<SpriteCamera>();
		
		CritterEscape.LevelFadeAlpha = 1.25f;
		CritterEscape.LevelFadeIn = true;
		
		// Calls OnLevelLoad on this object's components, including the one below, before any menu
		// is chosen. Nothing goes wrong if no component receives it.
		SendMessage("OnLevelLoad", SendMessageOptions.DontRequireReceiver);
		
		// Example: if the player fails level 5 twice with no other level in between, the count is
		// 2. The next load of level 5 then shows the offer menu, and HasDisplayedPromoAd blocks it
		// after that.
		if(CritterEscape.LevelFailCount == 2 && !CritterEscape.HasDisplayedPromoAd)
		{
			CritterEscape.HasDisplayedPromoAd = true;
			CritterEscape.DisplayMenu("PreLevelOfferMenu");
		}
		else
		{
			ChapterData chapter = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
			if(chapter.Index.ToString() == "0") {
				CritterEscape.DisplayMenu("PrologueHUD");
			}
			else {
				CritterEscape.DisplayMenu("HUD");
			}
		}		                        
    }

	public void OnLevelUnload()
	{
		if(CritterEscape.Player.MightyMuckActive && CritterEscape.ActiveHat == "Basic") {
			Debug.Log("Removing Mighty Muck theme");
			CritterEscape.Player.MightyMuckActive = false;
			CritterEscape.SetTheme(CritterEscape.Game.LastActiveTheme);
		}
		
	    if(CritterEscape.Game.ActiveTheme != null) {
	        CritterEscape.Game.ActiveTheme.volume = 0;
        }
  
		if(CritterEscape.Alarmed) {
			CritterEscape.Alarmed = false;	
			CritterEscape.Game.StopCoroutine("PermalarmSequence");
		}
		
		PauseMenu.ResetPurchases();
										
		// TimeAtLoad is set at the end of OnLevelLoad, so this measures the time since the player
		// was spawned.
		float timeSpent = Time.time - TimeAtLoad;
		CritterEscape.TrackEvent("Time Logged In Levels", timeSpent, true);
		
		if(CritterEscape.LastLevelPlayed != CritterEscape.CurrentLevel)
		{
			CritterEscape.LevelFailCount = 0;
		}
		
		CritterEscape.LastLevelPlayed = CritterEscape.CurrentLevel;
	}
	
	public void OnLevelLoad()
	{
		CritterEscape.GameplayActive = true;
		ChapterData chapter = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
		GameObject player;
		
		if(chapter.Index.ToString() == "5") {
			player = (GameObject) Instantiate(CritterEscape.PlayerGHPrefab);
		}
		else {
			player = (GameObject) Instantiate(CritterEscape.PlayerPrefab);
		}
        
        CritterEscape.Player = player.GetComponent<CEPlayer>();
		GameObject startPoint = GameObject.FindGameObjectWithTag("StartPoint");		
		// Needs an object tagged StartPoint; the player starts one unit above it and takes its
		// rotation.
		player.transform.position = startPoint.transform.position + Vector3.up;
		player.transform.rotation = startPoint.transform.rotation;
		
		SendMessage("OnLevelStart", SendMessageOptions.DontRequireReceiver);		
		CritterEscape.GameplayEnded = false;		
		CritterEscape.SetThemeToBase();		
		
		if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.PathDrawing)
		{
			CritterEscape.ActiveLineDrawer = gameObject.AddComponent<LineDrawer>();
		}
			
		TimeAtLoad = Time.time;
	}
	
	public void OnLevelComplete()
	{				
		ChapterData chapter = CritterEscape.Zones[CritterEscape.CurrentZone].Chapters[CritterEscape.CurrentChapter];
		if(chapter.Index.ToString() == "1" || chapter.Index.ToString() == "2" || chapter.Index.ToString() == "3") {
            CritterEscape.PlaySound(CritterEscape.sEndLevelDoor, Vector3.zero);
        }

        CritterEscape.Game.ActiveTheme.volume = 0;

        CritterEscape.TrackEvent("Levels Completed", true);
		
		// The saved AC5 key is set when the count first reaches 300, and the key check stops this
		// block from running again while the key is 1.
		if(CritterEscape.GetAchievementCount() >= 300 && PreviewLabs.PlayerPrefs.GetInt("AC5") == 0) {							
			PreviewLabs.PlayerPrefs.SetInt("AC5", 1);
			
			if(CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.CRYSTAL) {
			}			
		}		
	}
	
	public void OnLevelFailed()
	{		
        CritterEscape.PlaySound(CritterEscape.sLevelFailed, Vector3.zero);
        CritterEscape.Game.ActiveTheme.volume = 0;
		
		CritterEscape.TrackEvent("Levels Failed", true);
		// Counts only consecutive failures on the same level; a failure on another level starts
		// the count again.
		if(CritterEscape.LastLevelPlayed != CritterEscape.CurrentLevel)
		{
			CritterEscape.LevelFailCount = 0;
		}
		CritterEscape.LevelFailCount++;
		CritterEscape.LastLevelPlayed = CritterEscape.CurrentLevel;
	}
}
