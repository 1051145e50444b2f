/*
 * Acts as the game's global hub: static fields hold settings, per-level stats, lifetime counters
 * and the level progress table, and static methods switch menus, scenes, music and alarms.
 * LoadGameData creates any missing PreviewLabs.PlayerPrefs keys with defaults and copies them into
 * the statics, and SaveGameData writes them back and flushes. A finished level runs
 * LevelCompleted, then CheckForAchievement, then FadeToFunction, whose coroutine waits for
 * LevelFadeAlpha to reach 1 before calling the chosen load method. Static methods that start
 * coroutines, play music or add menu components go through the Game instance, and level lookups
 * need BuildZoneLibrary and LoadGameData to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

public partial class CritterEscape : MonoBehaviour
{
		// constants and static vars

		public static CritterEscape.SupportedLanguages CurrentLanguage = CritterEscape.SupportedLanguages.ENGLISH;
		/// <summary>
		/// Read only inside LoadGameData, and only when the "SEAC" key is missing, so it must be
		/// set before that first load to affect the default control scheme; with the default NONE a
		/// first run gets path drawing.
		/// </summary>
		public static CritterEscape.ProductionAPIs ProductionAPI = CritterEscape.ProductionAPIs.NONE;

		public static float GameVersion;
		/// <summary>
		/// The scene instance that static methods rely on for StartCoroutine, the theme AudioSource
		/// and menu components; FadeToFunction, the alarm methods, SetTheme and DisplayMenu all
		/// dereference it without a null check.
		/// </summary>
		public static CritterEscape Game;
		/// <summary>
		/// SetTheme, SetThemeToBase and ReloadLevel read MightyMuckActive from it, and
		/// FadeToFunctionRoutine reads HasDied, so it must be assigned before those run.
		/// </summary>
		public static CEPlayer Player;

		public static LineDrawer ActiveLineDrawer;

		/// <summary>
		/// Progress table keyed "L1", "L2" and so on; each inner dictionary holds "L" (unlocked
		/// flag), "C" (completed flag) and "A" (achievement count, 0 to 3). LoadGameData rebuilds
		/// it for levels 1 to FinalLevel from the keys "L{x}L", "L{x}C" and "L{x}A", and
		/// SaveGameData writes the same range back.
		/// </summary>
		public static Dictionary<string,Dictionary<string,int>> LevelData;
		/// <summary>
		/// Persisted as an index under "LHAT"; any name not in the SaveGameData switch is saved as
		/// 0 and loads back as "Basic".
		/// </summary>
		public static string ActiveHat = "Basic";
		public static bool EditorMode = false;
		public static bool JoystickChases = false;
		/// <summary>
		/// Only JoystickFixed survives a save; SaveGameData stores 1 for it and 0 for everything
		/// else, and LoadGameData turns 0 into PathDrawing, so the loose joystick and D-pad schemes
		/// come back as path drawing after a restart.
		/// </summary>
		public static CritterEscape.ControlSchemes ControlScheme = CritterEscape.ControlSchemes.JoystickLoose;
		public static CameraController CameraController;
		public static bool GameplayActive = false;
		public static Vector2 InverseResolution;
		public static Vector2 BaseResolution = new Vector2(960f, 640f);
		public static LevelScript ActiveLevelScript;
		public static string InterLevelScene = "DefaultTally";
		/// <summary>
		/// Set by UnlockAllLevelData; it is never written to PreviewLabs.PlayerPrefs, so it lasts
		/// only for the current run.
		/// </summary>
		public static bool AllLevelsArePlayable = false;
		public static bool IsMuted = false;
		public static bool IsPreLevel;
		public static bool IsBonus;
		public static bool Initialized = false;
		public static float LastZoomLevel;
		public static bool RefreshHUD = false;
		/// <summary>
		/// FadeToFunctionRoutine polls this until it reaches 1 and nothing here raises it, so
		/// whatever draws the fade must advance it or the routine never reaches its action.
		/// </summary>
		public static float LevelFadeAlpha = 0;
		/// <summary>
		/// Cleared by FadeToFunctionRoutine to ask for a fade out.
		/// </summary>
		public static bool LevelFadeIn = true;
		public static InterLevelController InterLevelControl;
		/// <summary>
		/// Latest value per lifetime counter name, filled by CheckForCrystalAchievement and read by
		/// BatchUpdateCrystalAchievements; it is created in BuildZoneLibrary, so queuing before
		/// that throws.
		/// </summary>
		public static Dictionary<string,int> CrystalAchievmentUpdateList;

		/// <summary>
		/// Cleared by ResetLevelStats at every level change.
		/// </summary>
		public static float DMagnitude = 0;
		/// <summary>
		/// Screen position of the D-pad, set by SetDpadFocus only for the two D-pad schemes.
		/// </summary>
		public static Vector2 DFocus = new Vector2();
		public static Vector2 DTouch = new Vector2();
		/// <summary>
		/// Used as the AudioListener volume when the saved mute flag is off; muting sets the
		/// listener to 0 instead.
		/// </summary>
		public static float GlobalVolume = 1f;
		/// <summary>
		/// Scene-change methods set this to "RESUME", an empty string or null depending on how the
		/// level is left.
		/// </summary>
		public static string LastTheme = "NONE";
		public static bool GotNewAchievement = false;
		public static bool GotAchievement = false;
		/// <summary>
		/// Toggles in LoadLevel so a chapter transition scene is shown once before the level at the
		/// same number loads.
		/// </summary>
		public static bool LevelNeedsTransition = true;
		public static bool UnlockedBonusLevel = false;
		public static bool UnlockedNewChapter = false;
		public static GameObject PlayerPrefab;
		public static GameObject PlayerGHPrefab;
		public static GameObject PoofPrefab;
		public static GameObject SmokePrefab;
		public static GameObject StaticSpherePrefab;
		public static float SleepDistance = 4800f;
		public static bool ContinueMoving = false;
		public static bool DynamicCameraEnabled = true;

		// Audio

		public static bool Setting_MusicEnabled = true;
		/// <summary>
		/// LoadGameData forces this and Setting_FixedDPad to true on every load; neither is read
		/// from or written to saved data.
		/// </summary>
		public static bool Setting_SwipeEnabled = true;
		public static bool Setting_FixedDPad = true;
		public static bool Setting_TiltEnabled = true;
		/// <summary>
		/// Created on demand by SetTheme; ToggleMusic, DisableMusic, EnableMusic and the tally
		/// fades use it without a null check, so SetTheme must have run first.
		/// </summary>
		[HideInInspector]
		public AudioSource ActiveTheme;
		/// <summary>
		/// Holds the clip that was playing before SetTheme last swapped clips.
		/// </summary>
		[HideInInspector]
		public AudioClip LastActiveTheme;
		public static AudioClip sClick;
		public static AudioClip sPurchase;
		public static AudioClip sAlarmLoop;
		private bool MouseDown;
		private bool MouseClicked;
		public static AudioClip sCCTheme;
		public static AudioClip sTFTheme;
		public static AudioClip sLABTheme;
		public static AudioClip sPROTheme;
		public static AudioClip sBonusTheme;
		public static AudioClip sGHTheme;
		public static AudioClip sLevelComplete;
		public static AudioClip sLevelFailed;
		public static AudioClip sChallengeComplete;
		public static AudioClip sChallengeFailed;
		public static AudioClip sMightyMuckTheme;
		public static AudioClip sClownTheme;
		public static AudioClip sCowboyTheme;
		public static AudioClip sFruitTheme;
		public static AudioClip sHeadphonesTheme;
		public static AudioClip sTophatTheme;
		public static AudioClip sVikingTheme;
		public static AudioClip sEndLevelDoor;

		// Metrics

		public static string CutsceneToLoad = "IntroCutscene";
		/// <summary>
		/// LoadLevel sets 4 for chapter 0 and 0 for a chapter transition before loading
		/// TransitionScene.
		/// </summary>
		public static int MotionComicId = 0;
		/// <summary>
		/// While true, LevelCompleted and LevelFailed do nothing, which keeps a level from ending
		/// twice; it starts true and nothing here sets it to false.
		/// </summary>
		public static bool GameplayEnded = true;
		/// <summary>
		/// ToggleMusic treats 0 as "no volume stored", so a stored value of 0 cannot be told apart
		/// from none.
		/// </summary>
		public static float StoredMusicVolume = 0;
		/// <summary>
		/// Mirrors Time.timeScale as set by SetGameTimeScale; other paths here set Time.timeScale
		/// to 1 without updating it.
		/// </summary>
		public static float GameTimeScale = 1;
		public static float TotalDistanceTraveled = 0;
		public static int LastLevelPlayed = 0;
		/// <summary>
		/// Time.time when ActivateAlarm last ran; DisableAlarm reports Time.time minus this value.
		/// </summary>
		public static float TimeAlarmActive = 0;
		/// <summary>
		/// Set in BuildZoneLibrary and again on resume in OnApplicationPause, so "Time Logged In
		/// App" measures from the latest start or resume.
		/// </summary>
		public static float SessionStartTime = 0;
		public static int MediaID = 0;
		public static float PrologueTooltipActiveTime = 0;
		public static bool IsMediaCutscene;
		public static bool AdDownloadCompleted = false;
		public static bool AdImageDownloadCompleted = false;
		public static bool NoInternetConnection = false;
		/// <summary>
		/// These per-session counters are floats so they can go straight to the float TrackEvent
		/// overload on quit.
		/// </summary>
		public static float LevelsPlayedThisSession = 0;
		public static float LevelsCompletedThisSession = 0;
		public static float LevelsFailedThisSession = 0;
		public static float LevelsRestartedThisSession = 0;
		public static float InAppPurchasesThisSession = 0;
		public static int LevelFailCount = 0;
		public static bool HasDisplayedPromoAd = false;
		public static bool LastBonusCrystalCollected = false;
		public static bool ModalScreenIsActive = false;
		public static bool IsPlayingNonLevelTheme = false;
		public static float EnemyViewMod = 1;

		public static string DefaultMenu = "StartMenu";
		public static string CurrentMenu = "NONE";
		public static int AchievementPoints = 0;
		public static int CurrentZone = 0;
		public static int CurrentChapter = 0;
		public static int CurrentLevel = 0;
		/// <summary>
		/// Upper bound for LoadLevel and for the loops that load, save and reset LevelData.
		/// </summary>
		public static int FinalLevel = 36;
		/// <summary>
		/// Each of these three flags is saved as 1 or 0 under the key of the same name.
		/// </summary>
		public static bool GHP1 = false;
		public static bool GHP2 = false;
		public static bool GHP3 = false;
		public static int LightningPurchaseCost = 1;
		public static int GhostPurchaseCost = 1;
		public static int BeakerPurchaseCost = 1;
		public static int WelkHatPurchaseCost = 1;
		public static int MightyMuckPurchaseCost = 3;
		/// <summary>
		/// The usable count is PlayerPowerUps, not this value alone.
		/// </summary>
		public static int PlayerPowerUpsPurchased = 0;
		public static int PlayerPowerUpsSpent = 0;
		/// <summary>
		/// Every prologue step loads the same scene, "Level" plus this id.
		/// </summary>
		public static int PrologueLevelId = 124;
		public static int PrologueTooltipId = 0;

		public static float TransitionAudioTime = 19;
		/// <summary>
		/// Read by the Sneaky check (must be 0) and the Showoff check (at least TotalEnemies).
		/// </summary>
		public static int TimesSeenByEnemies;
		/// <summary>
		/// With TimeLevelPaused this gives the Speedy elapsed time, Time.time minus
		/// (TimeLevelStarted plus TimeLevelPaused).
		/// </summary>
		public static float TimeLevelStarted;
		public static float TimeLevelPaused;
		public static float TimePauseStarted;
		/// <summary>
		/// PickupsCollected and TotalPickups feed the Greedy and Risky checks; the enemy and
		/// critter counts below feed Bully, Clever and Heroic.
		/// </summary>
		public static int PickupsCollected;
		public static int TotalPickups;
		public static int EnemiesDefeated;
		public static int TotalEnemies;
		public static int RescuedCritters;
		public static int TrappedCritters;
		public static int LostCritters;
		/// <summary>
		/// When true, CheckForAchievement adds one more to the level's achievement count on top of
		/// any challenge.
		/// </summary>
		public static bool FoundHiddenItem;
		public static int CurrentPrologueLevel = 0;
		public static int PrologueTacos;
		public static int BonusTacosCollected;
		public static int BonusTacosTotal;
		public static int ButterfliesCollected;
		public static bool Alarmed;
		/// <summary>
		/// BuildZoneLibrary fills this with one zone whose chapters sit at indexes 0 to 5, and
		/// CurrentZone and CurrentChapter index into it.
		/// </summary>
		public static List<ZoneData> Zones;
		public static bool HasFailedChallenge = false;
		public static bool HasCompletedChallenge = false;
		public static Rect ChallengeStarTexture;

		/// <summary>
		/// Lifetime counters: LoadGameData reads each from its "A_" key, SaveGameData writes it
		/// back, and BatchUpdateCrystalAchievements compares queued values against the thresholds.
		/// </summary>
		public static int WelkGuardsKOd;
		public static int KOdByWelkGuard;
		public static int ScientistsAlerted;
		public static int ScientistsKOd;
		public static int CagesOpened;
		public static int CrittersSacrificed;
		public static int CrittersRescued;
		public static int KOdByOozePit;
		public static int KOdByTCB;
		public static int KOdByFirePit;
		public static int GuardamatonsKOd;
		public static int KOdByGuardamaton;
		public static int KOdByLaserGrid;
		public static int RampagePickupsCollected;
		public static int GhostPickupsCollected;
		public static int WelkHatPickupsCollected;
		public static int FlashPickupsCollected;
		public static int GaseousPickupsCollected;
		public static int TotalPickupsCollected;
		public static int AlarmsCanceledByPickups;
		public static int EscapeAlertedGuardByPickup;
		public static int SwitchesHit;
		public static int KOdEnemiesWithTraps;
		public static int KOdByTraps;
		public static int TotalButterfliesCollected;
		public static int LevelsReplayed;

		// Properties

		public static int PlayerPowerUps
		{ 
			get 
			{ 
				// Purchased minus spent, floored at zero: 5 purchased and 2 spent gives 3, while 5
				// purchased and 7 spent gives 0.
				return PlayerPowerUpsPurchased - PlayerPowerUpsSpent > 0 ? PlayerPowerUpsPurchased - PlayerPowerUpsSpent :  0;
			}
		}
	
		// Unity Calls

		void Start()
		{
			// Starts the orientation loop by name, the form of StartCoroutine that
			// StopCoroutine(string) can also stop.
			StartCoroutine("CheckDeviceOrientation");
		}
	
		/// <summary>
		/// Every half second, copies the device's landscape orientation to the screen; portrait,
		/// face-up and unknown readings leave the screen orientation as it was. It loops until the
		/// object is disabled or destroyed.
		/// </summary>
		IEnumerator CheckDeviceOrientation()
		{
			while(true)
			{
				if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
				{
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				}
				else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
				{
					Screen.orientation = ScreenOrientation.LandscapeRight;
				}
				yield return new WaitForSeconds(0.5f);
			}
		}

		/// <summary>
		/// Clears the per-level counters and flags so the next level starts from zero; lifetime
		/// counters, LevelData and settings are untouched. Every scene change below calls it before
		/// loading.
		/// </summary>
		public static void ResetLevelStats()
		{
			StoreMenu.ReturnToPauseMenu = false;
			TimesSeenByEnemies = 0;
			TimeLevelStarted = 0;
			TimeLevelPaused = 0;
			PickupsCollected = 0;
			TotalPickups = 0;
			EnemiesDefeated = 0;
			TotalEnemies = 0;
			RescuedCritters = 0;
			TrappedCritters = 0;
			LostCritters = 0;
			PrologueTacos = 0;
			BonusTacosCollected = 0;
			BonusTacosTotal = 0;
			DMagnitude = 0;
			ButterfliesCollected = 0;
			LastBonusCrystalCollected = false;
			HasFailedChallenge = false;
			HasCompletedChallenge = false;
			FoundHiddenItem = false;
			GotNewAchievement = false;
			GotAchievement = false;
			UnlockedBonusLevel = false;
			UnlockedNewChapter = false;
			Alarmed = false;
		}

		/// <summary>
		/// Tears down the current menu, then builds the requested one; asking for the menu already
		/// shown does nothing. "NONE" means only tear down.
		/// </summary>
		public static void DisplayMenu(string name)
		{
			if(name != CurrentMenu)
			{
				// Teardown runs only if the current menu registered a layer, so the first call,
				// with CurrentMenu "NONE", skips it.
				if(SpriteCamera.LayerNames.ContainsKey(CurrentMenu))
				{
					// The menu's Close runs before its sprite layers and render entry are removed
					// and its component destroyed.
					CloseMenu(CurrentMenu);
					SpriteCollection.RemoveLayers();
					SpriteCamera.RenderList.Remove(SpriteCamera.LayerNames[CurrentMenu]);
					Destroy(Game.gameObject.GetComponent(CurrentMenu));
				}
		
				CurrentMenu = name;
				if(name != "NONE")
				{
					// SetupMenu returns the sprite layer the menu built; storing it under the menu
					// name lets the next switch find and remove that layer.
					int layer = SetupMenu(CurrentMenu);
			
					// Reopening a menu overwrites its old layer number instead of adding a
					// duplicate key.
					if(SpriteCamera.LayerNames.ContainsKey(name))
					{
						SpriteCamera.LayerNames[name] = layer;
					}
					else
					{
						SpriteCamera.LayerNames.Add(name,layer);
					}
			
					SpriteCamera.RenderList.Add(SpriteCamera.LayerNames[CurrentMenu]);
					// The component type is looked up from the menu name, so each name must match
					// a component class.
					Game.gameObject.AddComponent(CurrentMenu);
				}
			}
		}
	
		/// <summary>
		/// Maps a menu name to that menu's static Setup and returns the layer it creates; an
		/// unknown name falls to the default case and builds the start menu.
		/// </summary>
		public static int SetupMenu(string name)
		{
			int layer = -1;
			switch(name)
			{
			   case "StartMenu" : 
			   layer = StartMenu.Setup();
			   break;
		   
		   	   case "AboutPage" : 
			   layer = AboutPage.Setup();
			   break;
		   
			   case "ChapterSelect" : 
			   layer = ChapterSelect.Setup();
			   break;
			
			   case "LevelSelect" : 
			   layer = LevelSelect.Setup();
			   break;
			
			   case "PreLevelMenu" :
			   layer = PreLevelMenu.Setup();
			   break;
		
			   case "PostLevelMenu" : 
			   layer = PostLevelMenu.Setup();
			   break;
			
			   case "PauseMenu" :
			   layer = PauseMenu.Setup();
			   break;

			   case "HelpScreen" :
			   layer = HelpScreen.Setup();
			   break;

			   case "HUD" :
			   layer = HUD.Setup();
			   break;
			
			   case "LoadingScreen_Zalrizo" :
			   layer = LoadingScreen_Zalrizo.Setup();
			   break;
			
			   case "LoadingScreen_SelrolinStudios" :
			   layer = LoadingScreen_SelrolinStudios.Setup();
			   break;
			
			   case "PrologueHUD" :
			   layer = PrologueHUD.Setup();
			   break;
			
			   case "MotionComic" :
			   layer = MotionComic.Setup();
			   break;
			
			   case "PostBonusMenu" : 
			   layer = PostBonusMenu.Setup();
			   break;
			
			   case "MediaMenu" : 
			   layer = MediaMenu.Setup();
			   break;
			
			   case "MediaViewer" : 
			   layer = MediaViewer.Setup();
			   break;
			
			   case "SettingsMenu" : 
			   layer = SettingsMenu.Setup();
			   break;
			
			   case "MoreMuckMenu" : 
			   layer = MoreMuckMenu.Setup();
			   break;
			
			   case "PreLevelOfferMenu" : 
			   layer = PreLevelOfferMenu.Setup();
			   break;
			
			   case "StoreMenu" : 
			   layer = StoreMenu.Setup();
			   break;
			   
			   case "CustomizationMenu" :
			   layer = CustomizationMenu.Setup();
			   break;
			
			   default :
			   layer = StartMenu.Setup();
			   break;
				
			}
			
			return layer;
		}
	
		/// <summary>
		/// Calls the matching static Close; an unknown name, including "NONE", does nothing.
		/// </summary>
		public static void CloseMenu(string name)
		{
			switch(name)
			{
			   case "StartMenu" : 
			   StartMenu.Close();
			   break;
		   
		   	   case "AboutPage" :
			   AboutPage.Close();
			   break;
			
			   case "ChapterSelect" : 
			   ChapterSelect.Close();
			   break;
			
			   case "LevelSelect" : 
			   LevelSelect.Close();
			   break;
			
			   case "PreLevelMenu" :
			   PreLevelMenu.Close();
			   break;
		
			   case "PostLevelMenu" :
			   PostLevelMenu.Close();
			   break;
			
			   case "PauseMenu" :
			   PauseMenu.Close();
			   break;

			   case "HelpScreen" :
			   HelpScreen.Close();
			   break;

			   case "HUD" :
			   HUD.Close();
			   break;
			
			   case "LoadingScreen_Zalrizo" :
			   LoadingScreen_Zalrizo.Close();
			   break;
			
			   case "LoadingScreen_SelrolinStudios" :
			   LoadingScreen_SelrolinStudios.Close();
			   break;
			
			   case "PrologueHUD" :
			   PrologueHUD.Close();
			   break;
			
			   case "MotionComic" :
			   MotionComic.Close();
			   break;
			
			   case "PostBonusMenu" : 
			   PostBonusMenu.Close();
			   break;
			
			   case "MediaMenu" : 
			   MediaMenu.Close();
			   break;

			   case "MediaViewer" : 
			   MediaViewer.Close();
			   break;
			
			   case "SettingsMenu" : 
			   SettingsMenu.Close();
			   break;
			
			   case "MoreMuckMenu" : 
			   MoreMuckMenu.Close();
			   break;
			
			   case "PreLevelOfferMenu" : 
			   PreLevelOfferMenu.Close();
			   break;
         
			   case "StoreMenu" : 
			   StoreMenu.Close();
			   break;
			   
			   case "CustomizationMenu" :
			   CustomizationMenu.Close();
			   break;
			
			   default :
			   break;
			}
		}
	
		// Metrics
	
		public static void TrackEvent(string name)
		{
			// Each TrackEvent overload passes its arguments straight to the Lumos.Event overload
			// with the same shape.
			Lumos.Event(name);
		}
	
		public static void TrackEvent(string name, int value)
		{
			Lumos.Event(name, value);
		}
	
		public static void TrackEvent(string name, float value)
		{
			Lumos.Event(name, value);
		}
	
		public static void TrackEvent(string name, bool repeatable)
		{
			Lumos.Event(name, repeatable);
		}
	
		public static void TrackEvent(string name, int value, bool repeatable)
		{
			Lumos.Event(name, value, repeatable);
		}
	
		public static void TrackEvent(string name, float value, bool repeatable)
		{
			Lumos.Event(name, value, repeatable);
		}

		// Preview Labs Saving / Loading

		// Initializing Save File
		
		public static void LoadGameData()
		{
			// Each setting below follows one pattern: if the key is missing, write its default,
			// then read it. Once this finishes every key exists, so later reads and lookups in
			// LevelData find a value.
			Debug.Log("Loading Saved Data from: " + Application.persistentDataPath + "/PlayerPrefs.txt");

			// Achievement Points
			if(PreviewLabs.PlayerPrefs.HasKey("AP") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AP",0);
			}
			AchievementPoints = PreviewLabs.PlayerPrefs.GetInt("AP");
			
			// Current Level
			if(PreviewLabs.PlayerPrefs.HasKey("LPL") == false)
			{
				// A new save starts at level 1.
				PreviewLabs.PlayerPrefs.SetInt("LPL",1);
			}
			CurrentLevel = PreviewLabs.PlayerPrefs.GetInt("LPL");
			
			// First Time Opening the Game
			if(PreviewLabs.PlayerPrefs.HasKey("FT") == false)
			{
				// Only whether "FT" exists matters; its value is never read, so the first-play
				// help shows once per save.
				PreviewLabs.PlayerPrefs.SetInt("FT",1);
				HelpScreen.IsFirstPlay = true;
			}
			
			// Is Game Muted?
			if(PreviewLabs.PlayerPrefs.HasKey("MUTE") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MUTE",0);
			}
			
			// Mute works at the listener, so it silences every AudioSource, themes included.
			if(PreviewLabs.PlayerPrefs.GetInt("MUTE") == 1)
			{
				IsMuted = true;
				AudioListener.volume = 0;
			}
			else
			{
				IsMuted = false;
				AudioListener.volume = CritterEscape.GlobalVolume;
			}
			
			// Load Chosen Controls
			if(PreviewLabs.PlayerPrefs.HasKey("SEAC") == false)
			{
				// On first run the IXDALOR build defaults to the fixed joystick and other builds
				// default to path drawing.
				if(ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR)
				{
					PreviewLabs.PlayerPrefs.SetInt("SEAC",1);
				}
				else
				{
					PreviewLabs.PlayerPrefs.SetInt("SEAC",0);
				}
			}
			
			// Any stored value other than 1 gives path drawing.
			if(PreviewLabs.PlayerPrefs.GetInt("SEAC") == 1)
			{
				CritterEscape.ControlScheme = CritterEscape.ControlSchemes.JoystickFixed;
			}
			else
			{
				CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
			}
			
			// Reset on every load regardless of what was saved.
			Setting_SwipeEnabled = true;
			
			Setting_FixedDPad = true;
			
			// Load UseBGMusic
			if(PreviewLabs.PlayerPrefs.HasKey("SEME") == false)
			{
				// Music defaults to on.
				PreviewLabs.PlayerPrefs.SetInt("SEME",1);
			}
			if(PreviewLabs.PlayerPrefs.GetInt("SEME") == 1)
			{
				Setting_MusicEnabled = true;
			}
			else
			{
				Setting_MusicEnabled = false;
			}
			
			// Load Lumins
			if(PreviewLabs.PlayerPrefs.HasKey("LUMP") == false)
			{
				// A new player starts with 5 purchased and 0 spent, so PlayerPowerUps is 5.
				PreviewLabs.PlayerPrefs.SetInt("LUMP",5);
			}
			PlayerPowerUpsPurchased = PreviewLabs.PlayerPrefs.GetInt("LUMP");
			
			// Load Lumins Spent
			if(PreviewLabs.PlayerPrefs.HasKey("LUMS") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("LUMS",0);
			}
			PlayerPowerUpsSpent = PreviewLabs.PlayerPrefs.GetInt("LUMS");
			
			// Load GuideHatUnlocked
			if(PreviewLabs.PlayerPrefs.HasKey("CHP2") == false)
			{
				// "CHP2" and "CHP3" are only created here, and ResetAllSavedData sets them to 0;
				// no code here reads them.
				PreviewLabs.PlayerPrefs.SetInt("CHP2",0);
			}
			
			// Load AbboHatUnlocked
			if(PreviewLabs.PlayerPrefs.HasKey("CHP3") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("CHP3",0);
			}
			
			// Load Active Hat
			if(PreviewLabs.PlayerPrefs.HasKey("LHAT") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("LHAT", 0);
			}
			// Inverse of the switch in SaveGameData; a new hat needs a number in both switches, or
			// it loads back as "Basic".
			switch(PreviewLabs.PlayerPrefs.GetInt("LHAT"))
			{
				case 1 : ActiveHat = "Clown"; break;
				case 2 : ActiveHat = "Cowboy"; break;
				case 3 : ActiveHat = "Fire"; break;
				case 4 : ActiveHat = "Fruit"; break;
				case 5 : ActiveHat = "Hazmat"; break;
				case 6 : ActiveHat = "Headphones"; break;
				case 7 : ActiveHat = "Kilowatt"; break;
				case 8 : ActiveHat = "Nerd"; break;
				case 9 : ActiveHat = "Ninja"; break;
				case 10 : ActiveHat = "Tophat"; break;
				case 11 : ActiveHat = "Viking"; break;
				case 12 : ActiveHat = "Winged"; break;
				default : ActiveHat = "Basic"; break;
			}
			
			// Load Hat 1
			if(PreviewLabs.PlayerPrefs.HasKey("HAT1") == false)
			{
				// The twelve "HAT" flags are created at 0 but not read here; ResetAllSavedData
				// writes them back to 0.
				PreviewLabs.PlayerPrefs.SetInt("HAT1",0);
			}
			// Load Hat 2
			if(PreviewLabs.PlayerPrefs.HasKey("HAT2") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT2",0);
			}
			// Load Hat 3
			if(PreviewLabs.PlayerPrefs.HasKey("HAT3") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT3",0);
			}
			// Load Hat 4
			if(PreviewLabs.PlayerPrefs.HasKey("HAT4") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT4",0);
			}
			// Load Hat 5
			if(PreviewLabs.PlayerPrefs.HasKey("HAT5") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT5",0);
			}
			// Load Hat 6
			if(PreviewLabs.PlayerPrefs.HasKey("HAT6") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT6",0);
			}
			// Load Hat 7
			if(PreviewLabs.PlayerPrefs.HasKey("HAT7") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT7",0);
			}
			// Load Hat 8
			if(PreviewLabs.PlayerPrefs.HasKey("HAT8") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT8",0);
			}
			// Load Hat 9
			if(PreviewLabs.PlayerPrefs.HasKey("HAT9") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT9",0);
			}
			// Load Hat 10
			if(PreviewLabs.PlayerPrefs.HasKey("HAT10") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT10",0);
			}
			// Load Hat 11
			if(PreviewLabs.PlayerPrefs.HasKey("HAT11") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT11",0);
			}
			// Load Hat 12
			if(PreviewLabs.PlayerPrefs.HasKey("HAT12") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("HAT12",0);
			}
			
			// Load Motion Comics
			if(PreviewLabs.PlayerPrefs.HasKey("MC1") == false)
			{
				// The twelve "MC" flags follow the same pattern: created at 0, not read here,
				// reset by ResetAllSavedData.
				PreviewLabs.PlayerPrefs.SetInt("MC1",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC2") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC2",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC3") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC3",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC4") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC4",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC5") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC5",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC6") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC6",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC7") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC7",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC8") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC8",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC9") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC9",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC10") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC10",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC11") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC11",0);
			}
			if(PreviewLabs.PlayerPrefs.HasKey("MC12") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("MC12",0);
			}
			
			// Crystal Achievments
			
			// welkGuardsKOd
			if(PreviewLabs.PlayerPrefs.HasKey("A_WGKO") == false)
			{
				// Each lifetime counter below uses an "A_" key, and SaveGameData writes each one
				// back under the same key.
				PreviewLabs.PlayerPrefs.SetInt("A_WGKO",0);
			}
			WelkGuardsKOd = PreviewLabs.PlayerPrefs.GetInt("A_WGKO");
			
			// guardsKOdByWelkGuard
			if(PreviewLabs.PlayerPrefs.HasKey("A_KOWG") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_KOWG",0);
			}
			KOdByWelkGuard = PreviewLabs.PlayerPrefs.GetInt("A_KOWG");
			
			// welkScientistsAlerted
			if(PreviewLabs.PlayerPrefs.HasKey("A_SA") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_SA",0);
			}
			ScientistsAlerted = PreviewLabs.PlayerPrefs.GetInt("A_SA");
			
			// welkScientistsKOd
			if(PreviewLabs.PlayerPrefs.HasKey("A_SKO") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_SKO",0);
			}
			ScientistsKOd = PreviewLabs.PlayerPrefs.GetInt("A_SKO");
			
			// cagesOpened
			if(PreviewLabs.PlayerPrefs.HasKey("A_CO") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_CO",0);
			}
			CagesOpened = PreviewLabs.PlayerPrefs.GetInt("A_CO");
			
			// crittersSacrificed
			if(PreviewLabs.PlayerPrefs.HasKey("A_CS") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_CS",0);
			}
			CrittersSacrificed = PreviewLabs.PlayerPrefs.GetInt("A_CS");
			
			// crittersRescued
			if(PreviewLabs.PlayerPrefs.HasKey("A_CR") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_CR",0);
			}
			CrittersRescued = PreviewLabs.PlayerPrefs.GetInt("A_CR");
			
			// kodByOozePit
			if(PreviewLabs.PlayerPrefs.HasKey("A_OPKO") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_OPKO",0);
			}
			KOdByOozePit = PreviewLabs.PlayerPrefs.GetInt("A_OPKO");
			
			// kodByTCB
			if(PreviewLabs.PlayerPrefs.HasKey("A_TCBKO") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_TCBKO",0);
			}
			KOdByTCB = PreviewLabs.PlayerPrefs.GetInt("A_TCBKO");
			
			// kodByFirePit
			if(PreviewLabs.PlayerPrefs.HasKey("A_FPKO") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_FPKO",0);
			}
			KOdByFirePit = PreviewLabs.PlayerPrefs.GetInt("A_FPKO");
			
			// guardamatonsKOd
			if(PreviewLabs.PlayerPrefs.HasKey("A_GKO") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_GKO",0);
			}
			GuardamatonsKOd = PreviewLabs.PlayerPrefs.GetInt("A_GKO");
			
			// kodByGuardaMaton
			if(PreviewLabs.PlayerPrefs.HasKey("A_KOG") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_KOG",0);
			}
			KOdByGuardamaton = PreviewLabs.PlayerPrefs.GetInt("A_KOG");
			
			// kodByLaserGrid
			if(PreviewLabs.PlayerPrefs.HasKey("A_LGKO") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_LGKO",0);
			}
			KOdByLaserGrid = PreviewLabs.PlayerPrefs.GetInt("A_LGKO");
			
			// rampagePickupsCollected
			if(PreviewLabs.PlayerPrefs.HasKey("A_RPC") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_RPC",0);
			}
			RampagePickupsCollected = PreviewLabs.PlayerPrefs.GetInt("A_RPC");
			
			// ghostPickupsCollected
			if(PreviewLabs.PlayerPrefs.HasKey("A_GPC") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_GPC",0);
			}
			GhostPickupsCollected = PreviewLabs.PlayerPrefs.GetInt("A_GPC");
			
			// welkHatPickupsCollected
			if(PreviewLabs.PlayerPrefs.HasKey("A_WHPC") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_WHPC",0);
			}
			WelkHatPickupsCollected = PreviewLabs.PlayerPrefs.GetInt("A_WHPC");
			
			// flashPickupsCollected
			if(PreviewLabs.PlayerPrefs.HasKey("A_FPC") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_FPC",0);
			}
			FlashPickupsCollected = PreviewLabs.PlayerPrefs.GetInt("A_FPC");
			
			// gaseousPickupsCollected
			if(PreviewLabs.PlayerPrefs.HasKey("A_GASPC") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_GASPC",0);
			}
			GaseousPickupsCollected = PreviewLabs.PlayerPrefs.GetInt("A_GASPC");
			
			// totalPickupsCollected
			if(PreviewLabs.PlayerPrefs.HasKey("A_TPC") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_TPC",0);
			}
			TotalPickupsCollected = PreviewLabs.PlayerPrefs.GetInt("A_TPC");
			
			// alarmsCanceledByPickups
			if(PreviewLabs.PlayerPrefs.HasKey("A_ACBP") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_ACBP",0);
			}
			AlarmsCanceledByPickups = PreviewLabs.PlayerPrefs.GetInt("A_ACBP");
			
			// escapeAlertedGuardByPickup
			if(PreviewLabs.PlayerPrefs.HasKey("A_EAGBP") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_EAGBP",0);
			}
			EscapeAlertedGuardByPickup = PreviewLabs.PlayerPrefs.GetInt("A_EAGBP");
			
			// switchesHit
			if(PreviewLabs.PlayerPrefs.HasKey("A_SH") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_SH",0);
			}
			SwitchesHit = PreviewLabs.PlayerPrefs.GetInt("A_SH");
			
			// kodEnemiesWithTraps
			if(PreviewLabs.PlayerPrefs.HasKey("A_KOEWT") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_KOEWT",0);
			}
			KOdEnemiesWithTraps = PreviewLabs.PlayerPrefs.GetInt("A_KOEWT");
			
			// kodbyTraps
			if(PreviewLabs.PlayerPrefs.HasKey("A_KOBT") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_KOBT",0);
			}
			KOdByTraps = PreviewLabs.PlayerPrefs.GetInt("A_KOBT");
			
			// totalButterfliesCollected
			if(PreviewLabs.PlayerPrefs.HasKey("A_BC") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_BC",0);
			}
			TotalButterfliesCollected = PreviewLabs.PlayerPrefs.GetInt("A_BC");

			// levelsReplayed
			if(PreviewLabs.PlayerPrefs.HasKey("A_LR") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("A_LR",0);
			}
			LevelsReplayed = PreviewLabs.PlayerPrefs.GetInt("A_LR");
			
			// Load Grassy Hill 1
			if(PreviewLabs.PlayerPrefs.HasKey("GHP1") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP1",0);
			}
			// Only a stored 1 sets the flag; any other value leaves the static as it was, false by
			// default.
			if(PreviewLabs.PlayerPrefs.GetInt("GHP1") == 1)
			{
				GHP1 = true;
			}

			// Load Grassy Hill 2
			if(PreviewLabs.PlayerPrefs.HasKey("GHP2") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP2",0);
			}
			if(PreviewLabs.PlayerPrefs.GetInt("GHP2") == 1)
			{
				GHP2 = true;
			}
			
			// Load Grassy Hill 3
			if(PreviewLabs.PlayerPrefs.HasKey("GHP3") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP3",0);
			}
			if(PreviewLabs.PlayerPrefs.GetInt("GHP3") == 1)
			{
				GHP3 = true;
			}
			
			// Store Levels Info
			LevelData = new Dictionary<string, Dictionary<string,int>>();

			if(PreviewLabs.PlayerPrefs.HasKey("IAPAD") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("IAPAD",0);
			}
			if(PreviewLabs.PlayerPrefs.GetInt("IAPAD") == 1)
			{
				HasDisplayedPromoAd = true;
			}

			// "AC1" to "AC36" are crystal achievement flags; BatchUpdateCrystalAchievements sets
			// AC6 to AC35 and CheckForFinalCrystalAchievement sets AC36, but none of them is read
			// into a static here.
			if(PreviewLabs.PlayerPrefs.HasKey("AC1") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC1",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC2") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC2",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC3") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC3",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC4") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC4",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC5") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC5",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC6") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC6",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC7") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC7",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC8") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC8",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC9") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC9",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC10") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC10",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC11") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC11",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC12") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC12",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC13") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC13",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC14") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC14",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC15") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC15",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC16") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC16",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC17") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC17",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC18") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC18",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC19") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC19",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC20") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC20",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC21") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC21",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC22") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC22",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC23") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC23",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC24") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC24",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC25") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC25",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC26") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC26",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC27") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC27",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC28") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC28",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC29") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC29",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC30") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC30",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC31") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC31",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC32") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC32",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC33") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC33",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC34") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC34",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC35") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC35",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("AC36") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("AC36",0);
			}

			// "UC1" and "UC2" record that the chapter-unlock notice for 36 and 72 achievements has
			// been shown, so CheckForAchievement raises UnlockedNewChapter only once each.
			if(PreviewLabs.PlayerPrefs.HasKey("UC1") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("UC1",0);
			}

			if(PreviewLabs.PlayerPrefs.HasKey("UC2") == false)
			{
				PreviewLabs.PlayerPrefs.SetInt("UC2",0);
			}
			
			// For x = 3 this ensures "L3L", "L3C" and "L3A" exist and builds LevelData["L3"] from
			// them; only level 1 defaults to unlocked.
			for(int x = 1; x <= FinalLevel; x++)
			{
				if(PreviewLabs.PlayerPrefs.HasKey("L" + x + "L") == false)
				{
					if(x == 1)
					{
						PreviewLabs.PlayerPrefs.SetInt("L" + x + "L",1);
					}
					else
					{
						PreviewLabs.PlayerPrefs.SetInt("L" + x + "L",0);
					}
				}
				if(PreviewLabs.PlayerPrefs.HasKey("L" + x + "C") == false)
				{
					PreviewLabs.PlayerPrefs.SetInt("L" + x + "C",0);
				}
				if(PreviewLabs.PlayerPrefs.HasKey("L" + x + "A") == false)
				{
					PreviewLabs.PlayerPrefs.SetInt("L" + x + "A",0);
				}
				// A fresh inner dictionary replaces any earlier one, so calling LoadGameData again
				// drops unsaved changes to LevelData.
				LevelData["L" + x] = new Dictionary<string,int>();
				LevelData["L" + x]["L"] = PreviewLabs.PlayerPrefs.GetInt("L" + x + "L");
				LevelData["L" + x]["C"] = PreviewLabs.PlayerPrefs.GetInt("L" + x + "C");
				LevelData["L" + x]["A"] = PreviewLabs.PlayerPrefs.GetInt("L" + x + "A");
			}
		}

		/// <summary>
		/// Copies the in-memory statics back to their keys; values set directly elsewhere ("AC",
		/// "UC", hats, comics) are not rewritten here, but the final Flush covers them too.
		/// SaveGameData is the only method here that calls Flush.
		/// </summary>
		public static void SaveGameData()
		{
			// Save Current Status of Lumins
			PreviewLabs.PlayerPrefs.SetInt("LUMP",PlayerPowerUpsPurchased);
			
			// Save Lumins Spent
			PreviewLabs.PlayerPrefs.SetInt("LUMS",PlayerPowerUpsSpent);
			
			// Save Active Hat
			switch(ActiveHat)
			{
				// Clown to Winged map to 1 to 12, and anything else, including "Basic", maps to 0.
				case "Clown" : PreviewLabs.PlayerPrefs.SetInt("LHAT", 1); break;
				case "Cowboy" : PreviewLabs.PlayerPrefs.SetInt("LHAT",2); break;
				case "Fire" : PreviewLabs.PlayerPrefs.SetInt("LHAT",3); break;
				case "Fruit" : PreviewLabs.PlayerPrefs.SetInt("LHAT",4); break;
				case "Hazmat" : PreviewLabs.PlayerPrefs.SetInt("LHAT",5); break;
				case "Headphones" : PreviewLabs.PlayerPrefs.SetInt("LHAT",6); break;
				case "Kilowatt" : PreviewLabs.PlayerPrefs.SetInt("LHAT",7); break;
				case "Nerd" : PreviewLabs.PlayerPrefs.SetInt("LHAT",8); break;
				case "Ninja" : PreviewLabs.PlayerPrefs.SetInt("LHAT",9); break;
				case "Tophat" : PreviewLabs.PlayerPrefs.SetInt("LHAT",10); break;
				case "Viking" : PreviewLabs.PlayerPrefs.SetInt("LHAT",11); break;
				case "Winged" : PreviewLabs.PlayerPrefs.SetInt("LHAT",12); break;
				default : PreviewLabs.PlayerPrefs.SetInt("LHAT",0); break;
			}
		
			// Save if Grassy Hill 1 is unlocked
			if(GHP1 == true)
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP1",1);
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP1",0);
			}
			// Save if Grassy Hill 2 is unlocked
			if(GHP2 == true)
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP2",1);
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP2",0);
			}
			// Save if Grassy Hill 3 is unlocked
			if(GHP3 == true)
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP3",1);
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetInt("GHP3",0);
			}
			
			// Save Mute Status
			if(IsMuted == true)
			{
				PreviewLabs.PlayerPrefs.SetInt("MUTE",1);
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetInt("MUTE",0);
			}
			
			// Save Music/Control Settings
			if(Setting_MusicEnabled == true)
			{
				PreviewLabs.PlayerPrefs.SetInt("SEME",1);
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetInt("SEME",0);
			}
			
			// Only JoystickFixed is stored as 1, matching the load rule.
			if(ControlScheme == CritterEscape.ControlSchemes.JoystickFixed)
			{
				PreviewLabs.PlayerPrefs.SetInt("SEAC",1);
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetInt("SEAC",0);
			}
			
			// Save Crystal Achievments
			
			// welkGuardsKOd
			PreviewLabs.PlayerPrefs.SetInt("A_WGKO",WelkGuardsKOd);
			
			// guardsKOdByWelkGuard
			PreviewLabs.PlayerPrefs.SetInt("A_KOWG",KOdByWelkGuard);
			
			// welkScientistsAlerted
			PreviewLabs.PlayerPrefs.SetInt("A_SA",ScientistsAlerted);
			
			// welkScientistsKOd
			PreviewLabs.PlayerPrefs.SetInt("A_SKO",ScientistsKOd);
			
			// cagesOpened
			PreviewLabs.PlayerPrefs.SetInt("A_CO",CagesOpened);
			
			// crittersSacrificed
			PreviewLabs.PlayerPrefs.SetInt("A_CS",CrittersSacrificed);
			
			// crittersRescued
			PreviewLabs.PlayerPrefs.SetInt("A_CR",CrittersRescued);
			
			// kodByOozePit
			PreviewLabs.PlayerPrefs.SetInt("A_OPKO",KOdByOozePit);
			
			// kodByTCB
			PreviewLabs.PlayerPrefs.SetInt("A_TCBKO",KOdByTCB);
			
			// kodByFirePit
			PreviewLabs.PlayerPrefs.SetInt("A_FPKO",KOdByFirePit);
			
			// guardamatonsKOd
			PreviewLabs.PlayerPrefs.SetInt("A_GKO",GuardamatonsKOd);
			
			// kodByGuardaMaton
			PreviewLabs.PlayerPrefs.SetInt("A_KOG",KOdByGuardamaton);
			
			// kodByLaserGrid
			PreviewLabs.PlayerPrefs.SetInt("A_LGKO",KOdByLaserGrid);
			
			// rampagePickupsCollected
			PreviewLabs.PlayerPrefs.SetInt("A_RPC",RampagePickupsCollected);
			
			// ghostPickupsCollected
			PreviewLabs.PlayerPrefs.SetInt("A_GPC",GhostPickupsCollected);
			
			// welkHatPickupsCollected
			PreviewLabs.PlayerPrefs.SetInt("A_WHPC",WelkHatPickupsCollected);
			
			// flashPickupsCollected
			PreviewLabs.PlayerPrefs.SetInt("A_FPC",FlashPickupsCollected);
			
			// gaseousPickupsCollected
			PreviewLabs.PlayerPrefs.SetInt("A_GASPC",GaseousPickupsCollected);
			
			// totalPickupsCollected
			PreviewLabs.PlayerPrefs.SetInt("A_TPC",TotalPickupsCollected);
			
			// alarmsCanceledByPickups
			PreviewLabs.PlayerPrefs.SetInt("A_ACBP",AlarmsCanceledByPickups);
			
			// escapeAlertedGuardByPickup
			PreviewLabs.PlayerPrefs.SetInt("A_EAGBP",EscapeAlertedGuardByPickup);
			
			// switchesHit
			PreviewLabs.PlayerPrefs.SetInt("A_SH",SwitchesHit);
			
			// kodEnemiesWithTraps
			PreviewLabs.PlayerPrefs.SetInt("A_KOEWT",KOdEnemiesWithTraps);
			
			// kodbyTraps
			PreviewLabs.PlayerPrefs.SetInt("A_KOBT",KOdByTraps);
			
			// totalButterfliesCollected
			PreviewLabs.PlayerPrefs.SetInt("A_BC",TotalButterfliesCollected);

			// levelsReplayed
			PreviewLabs.PlayerPrefs.SetInt("A_LR",LevelsReplayed);
			
			PreviewLabs.PlayerPrefs.SetInt("AP",AchievementPoints);
			
			PreviewLabs.PlayerPrefs.SetInt("LPL",CurrentLevel);
			
			if(HasDisplayedPromoAd == true)
			{
				PreviewLabs.PlayerPrefs.SetInt("IAPAD",1);
			}
			else
			{
				PreviewLabs.PlayerPrefs.SetInt("IAPAD",0);
			}
			
			// Save Levels Info
			for(int x = 1; x <= FinalLevel; x++)
			{
				// Needs LevelData entries for levels 1 to FinalLevel, so LoadGameData must have
				// run before any save, including saves from OnApplicationPause and
				// OnApplicationQuit.
				PreviewLabs.PlayerPrefs.SetInt("L" + x + "L",LevelData["L" + x]["L"]);
				PreviewLabs.PlayerPrefs.SetInt("L" + x + "C",LevelData["L" + x]["C"]);
				PreviewLabs.PlayerPrefs.SetInt("L" + x + "A",LevelData["L" + x]["A"]);
			}
			// Commits every value set since the last flush, including values written by other
			// methods.
			PreviewLabs.PlayerPrefs.Flush();
		}
	
		// Saved Data Functions
		
		public static void AddLumins(int amt)
		{
			// Adds to the purchased total; a negative amount lowers it, and PlayerPowerUps still
			// floors the result at zero.
			PlayerPowerUpsPurchased += amt;
			if(amt < 0)
			{
				amt = 0;
			}
		}
		
		// Audio
		
		public static void SetTheme(AudioClip clip)
		{
			// While Mighty Muck is active the theme is left alone entirely.
			if(!Player.MightyMuckActive)
			{
				if(Game.ActiveTheme == null)
				{
					// The theme AudioSource is created on first use and then reused.
					Game.ActiveTheme = Game.gameObject.AddComponent<AudioSource>();
				}
				
				// Passing the clip already playing does not restart it; only loop and volume are
				// reapplied.
				if(clip != Game.ActiveTheme.clip)
				{
					Game.LastActiveTheme = Game.ActiveTheme.clip;
					Game.ActiveTheme.clip = clip;
					Game.ActiveTheme.Play();
				}
				
				Game.ActiveTheme.loop = true;
				
				if(Setting_MusicEnabled)
				{
					// Volume follows the music setting, while overall mute is applied through
					// AudioListener.volume.
					Game.ActiveTheme.volume = 1;
				}
				else
				{
					Game.ActiveTheme.volume = 0;
				}
			}
		}
		
		public static void SetThemeToBase()
		{
			if(!Player.MightyMuckActive)
			{
				// Picks the theme by chapter name; a chapter name not listed keeps the current
				// theme. Needs Zones from BuildZoneLibrary.
				ChapterData data = Zones[CurrentZone].Chapters[CurrentChapter];
				
				switch(data.Name)
				{
					case "Training" : SetTheme(sPROTheme); break;
					case "Welk Lab" : SetTheme(sLABTheme); break;
					case "Testing Facility" : SetTheme(sTFTheme); break;
					case "Command Center" : SetTheme(sCCTheme); break;
					case "Bonus Levels" : SetTheme(sBonusTheme); break;
					case "Grassy Hill" : SetTheme(sGHTheme); break;
				}
			}
		}
		
		public static void ToggleMusic()
		{
			// Uses StoredMusicVolume as the toggle state: at volume 1 the first call stores 1 and
			// silences, and the second restores 1 and clears the store. If the theme is already
			// silent, the store stays 0 and the next call mutes again.
			if(StoredMusicVolume == 0)
			{
				StoredMusicVolume = Game.ActiveTheme.volume;
				Game.ActiveTheme.volume = 0;
			}
			else
			{
				Game.ActiveTheme.volume = StoredMusicVolume;
				StoredMusicVolume = 0;
			}
		}
		
		public static void DisableMusic()
		{
			// Unlike ToggleMusic, this leaves StoredMusicVolume unchanged.
			Game.ActiveTheme.volume = 0;
		}
		
		public static void EnableMusic()
		{
			// Restores whatever ToggleMusic last stored, which is 0 when nothing is stored.
			Game.ActiveTheme.volume = CritterEscape.StoredMusicVolume;
		}
	
		public static void PlaySound(AudioClip clip, Vector3 pos)
		{
			// Sounds are skipped while muted or when the clip is null; PlayClipAtPoint plays the
			// clip on a temporary source at the position.
			if(!IsMuted && clip != null)
			{
				AudioSource.PlayClipAtPoint(clip, pos);
			}
		}
	
		public static void PlaySound(AudioClip clip, Vector3 pos, float volume)
		{
			if(!IsMuted && clip != null)
			{
				AudioSource.PlayClipAtPoint(clip, pos, volume);
			}
		}
	
		// Settings
		
		public static void SimulateFirstPlay()
		{
			// Sets the first-play flag and restarts at the studio loading screen, repeating the
			// new-player path without clearing saved progress.
			HelpScreen.IsFirstPlay = true;
			DisplayMenu("LoadingScreen_SelrolinStudios");
		}
		
		public static void SetDpadFocus()
		{
			// Puts the D-pad centre 150 scaled units in from the chosen side and that far from the
			// bottom; on a 960x640 screen with AspectMod (1,1) the left pad is at (150, 490) and
			// the right at (810, 490).
			if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.DPadLeft)
			{
				CritterEscape.DFocus = new Vector2(150 * GUIAtlas.AspectMod.x, Screen.height - 150 * GUIAtlas.AspectMod.y);
			}
			else if(CritterEscape.ControlScheme == CritterEscape.ControlSchemes.DPadRight)
			{
				CritterEscape.DFocus = new Vector2(Screen.width - 150 * GUIAtlas.AspectMod.x, Screen.height - 150 * GUIAtlas.AspectMod.y);
			}
		}
	
		public static void ResetLuminCounts()
		{
			// Marks every purchased power-up as spent, so PlayerPowerUps becomes 0; the key is
			// written now but only flushed by a later SaveGameData.
			PreviewLabs.PlayerPrefs.SetInt("LUMS",PlayerPowerUpsPurchased);
			PlayerPowerUpsSpent = PlayerPowerUpsPurchased;
		}
	
		public static void ResetSavedChallengeData()
		{
			// Store Levels Info
			for(int x = 1; x <= FinalLevel; x++)
			{
				// Zeroes both the achievement count and the unlock flag for every level, level 1
				// included; completion flags stay.
				LevelData["L" + x]["A"] = 0;
				LevelData["L" + x]["L"] = 0;
			}
		}
	
		public static void SetTestSavedChallengeData()
		{
			// Store Levels Info
			ResetSavedChallengeData();
			// After the reset, gives levels 2 to 18 one achievement each, a total of 17 from
			// GetAchievementCount; it needs LevelData entries up to "L18".
			for(int x = 2; x <= 18; x++)
			{
				LevelData["L" + x]["A"] = 1;
			}
		}
	
		public static void UnlockAllLevelData()
		{
			// Changes in-memory flags only; the three GHP flags are saved by the next
			// SaveGameData, while AllLevelsArePlayable is never saved.
			AllLevelsArePlayable = true;
			 GHP1 = true;
			GHP2 = true;
			GHP3 = true;
		}
	
		public static void ResetAllSavedData()
		{
			// Store Levels Info
			for(int x = 1; x <= FinalLevel; x++)
			{
				// Restores LevelData to a new-save state with only level 1 unlocked; the
				// achievement points, power-up counts, lifetime counters and "AC" flags are not
				// touched.
				if(x == 1)
				{
					LevelData["L" + x]["L"] = 1;
				}
				else
				{
					LevelData["L" + x]["L"] = 0;
				}
				LevelData["L" + x]["C"] = 0;
				LevelData["L" + x]["A"] = 0;
			}
			HelpScreen.IsFirstPlay = true;
	
			// Reset Hat Data
			PreviewLabs.PlayerPrefs.SetInt("HAT1",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT2",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT3",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT4",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT5",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT6",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT7",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT8",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT9",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT10",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT11",0);
			PreviewLabs.PlayerPrefs.SetInt("HAT12",0);
			PreviewLabs.PlayerPrefs.SetInt("CHP2",0);
			PreviewLabs.PlayerPrefs.SetInt("CHP3",0);
			
			PreviewLabs.PlayerPrefs.SetInt("MC1",0);
			PreviewLabs.PlayerPrefs.SetInt("MC2",0);
			PreviewLabs.PlayerPrefs.SetInt("MC3",0);
			PreviewLabs.PlayerPrefs.SetInt("MC4",0);
			PreviewLabs.PlayerPrefs.SetInt("MC5",0);
			PreviewLabs.PlayerPrefs.SetInt("MC6",0);
			PreviewLabs.PlayerPrefs.SetInt("MC7",0);
			PreviewLabs.PlayerPrefs.SetInt("MC8",0);
			PreviewLabs.PlayerPrefs.SetInt("MC9",0);
			PreviewLabs.PlayerPrefs.SetInt("MC10",0);
			PreviewLabs.PlayerPrefs.SetInt("MC11",0);
			PreviewLabs.PlayerPrefs.SetInt("MC12",0);
	
			GHP1 = false;
			GHP2 = false;
			GHP3 = false;
		}
		
		public static void SetGameTimeScale(float v)
		{
			// Keeps the scale at or above 0.01 so time never stops completely: 0 and -1 both
			// become 0.01, and 0.5 stays 0.5; there is no upper bound.
			if(v <= 0.01f)
			{
				v = 0.01f;
			}
			GameTimeScale = v;
			Time.timeScale = v;
		}
	
		// Level State Change
		
		public static void ReloadLevel()
		{
			// Teardown order: count the restart, stop the alarm coroutine, tell the level script
			// it is unloading, pick the theme marker, restore normal time, clear stats, then load
			// the scene.
			Debug.Log("Reloading Level");
			LevelsRestartedThisSession++;
			DisableAlarm();
			
			if(ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
			}
			
			// During Mighty Muck the marker is emptied rather than set to "RESUME".
			if(Player.MightyMuckActive)
			{
				LastTheme = string.Empty;
			}
			else
			{
				LastTheme = "RESUME";
			}

			// Time.timeScale is global and carries across scene loads, so a paused or slowed level
			// would otherwise reload slowed.
			Time.timeScale = 1;

			ResetLevelStats();
			
			// Chapter 5 always reloads the scene "Level139" and saves 139 as the last level,
			// whatever CurrentLevel is.
			if(CurrentChapter == 5)
			{
				PreviewLabs.PlayerPrefs.SetInt("LPL",139);
				Application.LoadLevel("Level139");
			}
			else
			{
			    Debug.Log("Loading Level from Reload Level: " + CurrentLevel);
				PreviewLabs.PlayerPrefs.SetInt("LPL",CurrentLevel);
				Application.LoadLevel("Level" + CurrentLevel);
			}
		}
	
		/// <summary>
		/// The three Return methods share the same teardown and differ only in the DefaultMenu they
		/// set before loading the "MainMenu" scene.
		/// </summary>
		public static void ReturnToStartMenu()
		{
			DisableAlarm();
			if(ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
			}
			LastTheme = null;
			Time.timeScale = 1;
			ResetLevelStats();
			DefaultMenu = "StartMenu";
			Application.LoadLevel("MainMenu");
		}
	
		public static void ReturnToLevelSelect()
		{
			DisableAlarm();
			if(ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
			}
			LastTheme = null;
			Time.timeScale = 1;
			ResetLevelStats();
			DefaultMenu = "LevelSelect";
			Application.LoadLevel("MainMenu");
		}
		
		public static void ReturnToChapterSelect()
		{
			DisableAlarm();
			if(ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
			}
			LastTheme = null;
			Time.timeScale = 1;
			ResetLevelStats();
			DefaultMenu = "ChapterSelect";
			Application.LoadLevel("MainMenu");
		}
		
		/// <summary>
		/// Counts a play even when the number is out of range; numbers outside 1 to FinalLevel then
		/// load nothing.
		/// </summary>
		public static void LoadLevel(int LevelNumber)
		{
			LevelsPlayedThisSession++;

			if(LevelNumber > 0 && LevelNumber <= FinalLevel)
			{
				ResetLevelStats();
				CurrentLevel = LevelNumber;
				PreviewLabs.PlayerPrefs.SetInt("LPL",CurrentLevel);
				IsPreLevel = false;
				// Chapter 0 goes through TransitionScene with comic 4, chapter 4 loads its level
				// scene directly, chapter 5 always loads "Level139", and other chapters use the
				// transition and pre-level rules below.
				if(CurrentChapter == 0)
				{
					MotionComicId = 4;
					Application.LoadLevel("TransitionScene");
				}
				else if(CurrentChapter == 4)
				{
					Application.LoadLevel("Level" + CurrentLevel);
				}
				else if(CurrentChapter == 5)
				{
					Application.LoadLevel("Level" + 139);
				}
				else
				{
					ChapterData cData = Zones[CurrentZone].Chapters[CurrentChapter];
					// Here LevelData names the level description type, while LevelData["..."]
					// elsewhere indexes the static progress dictionary. The modulo maps a global
					// level number into the chapter's list: level 40 gives index 3, the entry
					// built as "Level 4" of the Testing Facility.
					LevelData lData = cData.Levels[(CurrentLevel - 1) % 36];
					
					// Check If Level Has a PreLevel Screen
				   	if(lData.FirstTimeDisplay != null && LevelData["L" + CurrentLevel]["C"] == 0)
				   	{
			   			IsPreLevel = true;
				   	}
					
					// levelPastChapterEnd counts the level from the end of the chapter, chapter 1
					// ending at level 36. With CurrentChapter 2 and level 49 it is 49
					// - 72 = -23, and (-23 - 1) % 12 is 0 in C#, which triggers a transition.
					int levelPastChapterEnd = CurrentLevel - (CurrentChapter * 36);
					// A transition shows before levels 1, 13 and 25 of a chapter: for chapter 1,
					// level 13 gives 13 - 36 = -23 and (-24) % 12 = 0. The first call loads
					// TransitionScene and clears LevelNeedsTransition; the next call for the same
					// level takes the else branch and sets it back to true.
					if((levelPastChapterEnd - 1) % 12 == 0 && LevelNeedsTransition == true)
					{
						MotionComicId = 0;
						LevelNeedsTransition = false;
						Application.LoadLevel("TransitionScene");
					}
					else
					{
						LevelNeedsTransition = true;
						if(IsPreLevel)
						{
							// A first-time level that has a pre-level screen goes through the
							// "InterLevel" scene with IsPreLevel set.
							Application.LoadLevel("InterLevel");
						}
						else
						{
							Application.LoadLevel("Level" + CurrentLevel);
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Advances to the next level, either continuing the chapter or, past its last level,
		/// moving to the next chapter and chapter select.
		/// </summary>
		public static void NextLevel()
		{
			CurrentLevel++;
			
			// If Still In Chapter, Go To Next Level
			int levelPastChapterEnd = CurrentLevel - (CurrentChapter * 36);
			
			if(CurrentLevel <= 109)
			{
				// levelPastChapterEnd is 1 only just past the chapter's last level; e.g. chapter
				// 1, level 37 gives 37 - 36 = 1, so the chapter advances and the player returns
				// to chapter select.
				if(levelPastChapterEnd != 1)
				{
					// Unlocks the level being entered before loading it.
					LevelData["L" + CurrentLevel]["L"] = 1;
					LoadLevel(CurrentLevel);
				}
				else
				{
					// If At End of the Chapter, Return to Chapter Select
					CurrentChapter++;
					// After chapter 1's level 36, CurrentLevel is 37 and the chapter becomes 2, so
					// CurrentLevel = 1 + (2 - 1) * 36 = 37, the new chapter's first level.
					CurrentLevel = 1 + ((CurrentChapter - 1) * 36);
					ReturnToChapterSelect();
				}
			}
			else
			{
				// Beyond level 109 the level loads only if its entry exists and is unlocked;
				// ContainsKey keeps a missing entry from throwing.
				if(LevelData.ContainsKey("L" + CurrentLevel) && LevelData["L" + CurrentLevel]["L"] == 1)
				{
					// If Not At End of the Chapter, Continue the Chapter
					LoadLevel(CurrentLevel);
				}
				else
				{
					// Else Return to Level Select
					CurrentLevel = 1;
					ReturnToLevelSelect();
				}
			}
		}
	
		/// <summary>
		/// Unlike LevelCompleted it sends OnLevelComplete without OnLevelUnload and has no
		/// GameplayEnded guard. With CurrentPrologueLevel starting at 0, completions at 0, 1 and 2
		/// advance it, and the completion at 3 goes to the cutscene branch.
		/// </summary>
		public static void PrologueLevelCompleted()
		{
			DisableAlarm();
			ResetLevelStats();
			if(ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);
			}
			if(CurrentPrologueLevel < 3)
			{
				FadeToFunction("NextPrologueLevel");
			}
			else
			{
				FadeToFunction("PrologueCutscene");
			}
		}
		
		/// <summary>
		/// The scene is the same for every prologue step, and only CurrentPrologueLevel changes;
		/// the saved last level is CurrentLevel, not the prologue scene id.
		/// </summary>
		public static void NextPrologueLevel()
		{
			DisableAlarm();
			if(ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
			}
			CurrentPrologueLevel++;
			PrologueTacos = 0;
			LastTheme = "RESUME";
			Time.timeScale = 1;
			ResetLevelStats();
			PreviewLabs.PlayerPrefs.SetInt("LPL",CurrentLevel);
			Application.LoadLevel("Level" + PrologueLevelId);
		}
		
		/// <summary>
		/// Same as NextPrologueLevel but keeps the step number and records a reset event.
		/// </summary>
		public static void ReloadPrologueLevel()
		{
			DisableAlarm();
			if(ActiveLevelScript != null)
			{
				ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
			}
			TrackEvent("Levels Reset",true);
			PrologueTacos = 0;
			LastTheme = "RESUME";
			Time.timeScale = 1;
			ResetLevelStats();
			PreviewLabs.PlayerPrefs.SetInt("LPL",CurrentLevel);
			Application.LoadLevel("Level" + PrologueLevelId);
		}
	
		/// <summary>
		/// Marks the level completed, unlocks the next one and hands over to CheckForAchievement,
		/// which starts the fade to a tally screen; the GameplayEnded guard makes a second call in
		/// the same level do nothing.
		/// </summary>
		public static void LevelCompleted()
		{
			if(!GameplayEnded)
			{
				LevelsCompletedThisSession++;
				GameplayEnded = true;
				GameplayActive = false;
				DisableAlarm();
				
		    	if(ActiveLevelScript != null)
				{
					// The script gets OnLevelUnload before OnLevelComplete.
					ActiveLevelScript.SendMessage("OnLevelUnload", SendMessageOptions.DontRequireReceiver);
					ActiveLevelScript.SendMessage("OnLevelComplete", SendMessageOptions.DontRequireReceiver);
				}
				
				LevelData["L" + CurrentLevel]["C"] = 1;
				// Only levels up to 108 are unlocked here, so completing 108 does not open 109;
				// bonus levels open through the achievement thresholds instead.
				if(CurrentLevel + 1 <= 108)
				{
					LevelData["L" + (CurrentLevel + 1)]["L"] = 1;
				}
				CheckForAchievement();
			}
		}
	
		/// <summary>
		/// Guarded like LevelCompleted; after the fade, ReloadLevel restarts the same level,
		/// waiting an extra 2 seconds if the player died.
		/// </summary>
		public static void LevelFailed()
		{
			if(!GameplayEnded)
			{
				LevelsFailedThisSession++;
				GameplayEnded = true;
				GameplayActive = false;
				DisableAlarm();
				
				if(ActiveLevelScript != null)
				{
					ActiveLevelScript.SendMessage("OnLevelFailed", SendMessageOptions.DontRequireReceiver);
				}
				
				FadeToFunction("ReloadLevel");
			}
		}
	
		/// <summary>
		/// Scores the level just finished: 1 for completion, plus 1 if its challenge was met, plus
		/// 1 for the hidden item, so 1 to 3. Chapters 0 and 5 score nothing and start no fade,
		/// chapter 4 records 1 and shows the bonus tally, and other chapters show the normal tally.
		/// </summary>
		public static void CheckForAchievement()
		{
			UnlockedBonusLevel = false;
			UnlockedNewChapter = false;
			
			if(CurrentChapter == 0)
			{
			
			}
			else if(CurrentChapter == 4)
			{
				LevelData["L" + CurrentLevel]["A"] = 1;
				FadeToFunction("BonusTallyScreen");
			}
			else if(CurrentChapter == 5)
			{
			
			}
			else
			{
				int achievementQty = 1;
				
				ChapterData cData = Zones[CurrentZone].Chapters[CurrentChapter];
				LevelData lData = cData.Levels[(CurrentLevel - 1) % 36];
				
				switch(lData.Challenge)
				{
					case CritterEscape.ChallengeTypes.Greedy:
					// Uses >=, so a level with no pickups passes at 0 of 0.
					if(PickupsCollected >= TotalPickups)
					{
						achievementQty++;
					}
					break;
					
					case CritterEscape.ChallengeTypes.Sneaky:
					if(TimesSeenByEnemies == 0)
					{
						achievementQty++;
					}
					break;
					
					case CritterEscape.ChallengeTypes.Speedy:
					// Started at 100 s, paused 5 s and finished at 118 s gives 118 - 105 = 13,
					// which passes a SpeedyTime of 16 but fails one of 13.
					if((Time.time - (TimeLevelStarted + TimeLevelPaused)) < lData.SpeedyTime)
					{
						achievementQty++;
					}
					break;
					
					case CritterEscape.ChallengeTypes.Bully:
					// Requires every enemy defeated; a level with no enemies passes at 0 of 0. The
					// Clever case below applies the same test.
					if(EnemiesDefeated == TotalEnemies)
					{
						achievementQty++;
					}
					break;
					
					case CritterEscape.ChallengeTypes.Risky:
					if(PickupsCollected == 0)
					{
						achievementQty++;
					}
					break;
					
					case CritterEscape.ChallengeTypes.Heroic:
					// Rescued 5 and lost 1 gives 4, which passes when 4 critters were trapped; any
					// positive net is also added to the lifetime CrittersRescued and queued for
					// the batch check.
					int netRescued = RescuedCritters - LostCritters;
					if(netRescued > 0)
					{
						if(netRescued == TrappedCritters)
						{
							achievementQty++;
						}
						CrittersRescued += netRescued;
						CheckForCrystalAchievement("CrittersRescued", CrittersRescued);
					}
					break;
					
					case CritterEscape.ChallengeTypes.Showoff:
					if(TimesSeenByEnemies >= TotalEnemies)
					{
						achievementQty++;
					}
					break;
					
					case CritterEscape.ChallengeTypes.Clever:
					if(EnemiesDefeated == TotalEnemies)
					{
						achievementQty++;
					}
					break;
				}
				
				if(achievementQty > 1)
				{
					GotAchievement = true;
					// Events are tracked only for chapters whose Index is not 0, 4 or 5.
					if(cData.Index.ToString() != "4" && cData.Index.ToString() != "0" && cData.Index.ToString() != "5")
					{
						TrackEvent("Challenges Completed",false);
					}
				}
				
				if(FoundHiddenItem)
				{
					achievementQty++;
					if(cData.Index.ToString() != "4" && cData.Index.ToString() != "0" && cData.Index.ToString() != "5")
					{
						TrackEvent("Crystals Found",false);
					}
				}
				
				// Keeps the best result: a stored 3 is not lowered by a replay scoring 2.
				if(LevelData["L" + CurrentLevel]["A"] < achievementQty)
				{
					LevelData["L" + CurrentLevel]["A"] = achievementQty;
				}
				
				// Determine if Achievement Count Warrants BonusLevels
				int nextGHPort = 0;
				// Finds the first locked bonus level among 109 to 120; when all are unlocked
				// nextGHPort stays 0.
				for(int i = 1; i <= 12; i++)
				{
					if(LevelData["L" + (i + 108)]["L"] == 0)
					{
						nextGHPort = i;
						break;
					}
				}
				
				int acCount = GetAchievementCount();
							
				// The first locked bonus level needs 25 times its position among 109 to 120: level
				// 109 (i = 1) needs 25 achievements, level 110 needs 50.
				if(acCount >= (25 * nextGHPort))
				{
		            UnlockedBonusLevel = true;
					LevelData["L" + (108 + nextGHPort)]["L"] = 1;
				}
				
				// Check if offer or chapter one should be unlocked
				if(acCount >= 36)
				{
					// At 36 achievements level 36 is unlocked if still locked, and the "UC1" flag
					// keeps the new-chapter notice to one showing; the 72 check does the same for
					// level 72 with "UC2".
					if(LevelData["L" + 36]["L"] == 0)
					{
						LevelData["L" + 36]["L"] = 1;
						if(PreviewLabs.PlayerPrefs.GetInt("UC1") == 0)
						{
							PreviewLabs.PlayerPrefs.SetInt("UC1",1);
							UnlockedNewChapter = true;
						}
					}
				}
				if(acCount >= 72)
				{
					if(LevelData["L" + 72]["L"] == 0)
					{
						LevelData["L" + 72]["L"] = 1;
						if(PreviewLabs.PlayerPrefs.GetInt("UC2") == 0)
						{
							PreviewLabs.PlayerPrefs.SetInt("UC2",1);
							UnlockedNewChapter = true;
						}
					}
				}
				
				// Every scored chapter ends on the normal tally screen after the fade.
				FadeToFunction("TallyScreen");
			}
		}
	
		/// <summary>
		/// Sums the "A" counts of levels 1 to 108; with at most 3 per level the maximum is 108 * 3
		/// = 324, the total CheckForFinalCrystalAchievement requires.
		/// </summary>
		public static int GetAchievementCount()
		{
			int acCount = 0;
			for(int i = 1; i <= 108; i++)
			{
				acCount += LevelData["L" + (i)]["A"];
			}
			return acCount;
		}
	
		/// <summary>
		/// Adds up the unlock flags of every level in LevelData.
		/// </summary>
		public static int GetUnlockedCount()
		{
			int lCount = 0;
			foreach(KeyValuePair<string, Dictionary<string,int>> entry in LevelData)
			{
				lCount += entry.Value["L"];
			}
			return lCount;
		}
	
		public static void LoadTallyScreen()
		{
			// Both tally loaders use the "InterLevel" scene that LoadLevel also uses for pre-level
			// screens; IsPreLevel false and IsBonus tell the two tally kinds apart.
			IsPreLevel = false;
			IsBonus = false;
			Application.LoadLevel("InterLevel");
		}
		
		public static void LoadBonusTallyScreen()
		{
			IsPreLevel = false;
			IsBonus = true;
			Application.LoadLevel("InterLevel");
		}
		
		public static void LoadCutScene(string cutscene)
		{
			// Stores the cutscene name and loads the "CutsceneLoader" scene.
			CutsceneToLoad = cutscene;
			Application.LoadLevel("CutsceneLoader");
		}
		
		public static void FadeToFunction(string functionToCall)
		{
			// Static callers cannot start coroutines, so the fade runs on the Game instance.
			Game.StartCoroutine(Game.FadeToFunctionRoutine(functionToCall));
		}
		
		public IEnumerator FadeToFunctionRoutine(string functionToCall)
		{
			// Asks for a fade out, then waits frame by frame until LevelFadeAlpha reaches 1 before
			// running the named action; an unknown name just fades.
			LevelFadeIn = false;
			while(LevelFadeAlpha < 1)
			{
				yield return new WaitForEndOfFrame();
			}
			
			switch(functionToCall)
			{
				case "ReloadLevel" : 
				// A death adds 2 seconds before the reload.
				if(Player.HasDied == true)
				{
					yield return new WaitForSeconds(2f);
				}
				ReloadLevel();
				break;
			
				case "NextLevel" :
				yield return new WaitForSeconds(3f);
				NextLevel();
				break;
				
				case "TallyScreen" :
				// Waits one frame, then silences the theme before loading the tally; the bonus
				// tally below does not wait.
				yield return null;
				Game.ActiveTheme.volume = 0;
				LoadTallyScreen();
				break;
				
				case "BonusTallyScreen" :
				Game.ActiveTheme.volume = 0;
				LoadBonusTallyScreen();
				break;
			
				case "NextPrologueLevel" : 
				if(Player.HasDied == true)
				{
					yield return new WaitForSeconds(2f);
				}
				NextPrologueLevel();
				break;
				
				case "PrologueCutscene" :
				// After the prologue, sends the player to chapter 1, level 1; with
				// LevelNeedsTransition true and (1 - 36 - 1) % 12 = 0, LoadLevel first shows
				// TransitionScene.
				yield return new WaitForSeconds(2f);
				LevelNeedsTransition = true;
				CurrentChapter = 1;
				CurrentLevel = 1;
				LoadLevel(CurrentLevel);
				break;
			}
		}
		
		// Alarm Functions
	
		public static void ActivateAlarm()
		{
			// Order matters: the time is recorded first, then DisableAlarm stops any running
			// AlarmSequence so the new one starts a fresh 10-second count, and the sound plays
			// once right away.
			TimeAlarmActive = Time.time;
			Alarmed = true;
			ActiveLevelScript.SendMessage("OnAlarmActivated", SendMessageOptions.DontRequireReceiver);
			DisableAlarm();
			Game.StartCoroutine("AlarmSequence");
			PlaySound(sAlarmLoop,Vector3.zero);
		}
		
		public static void DisableAlarm()
		{
			// Reports time since TimeAlarmActive and stops AlarmSequence only; it neither clears
			// Alarmed nor stops PermalarmSequence.
			TrackEvent("Time Alarm Active", (Time.time - TimeAlarmActive), true);
			Game.StopCoroutine("AlarmSequence");
		}
	
		/// <summary>
		/// Stopping before starting keeps a single permanent alarm loop running; it ends only when
		/// Alarmed becomes false.
		/// </summary>
		public static void ActivatePermalarm()
		{
			Alarmed = true;
			ActiveLevelScript.SendMessage("OnAlarmActivated", SendMessageOptions.DontRequireReceiver);
			Game.StopCoroutine("PermalarmSequence");
			Game.StartCoroutine("PermalarmSequence");
			PlaySound(sAlarmLoop,Vector3.zero);
		}
	
		public static void ActivateStephenAlarm()
		{
			// Runs a short fading alarm with no Alarmed flag or HUD change.
			Game.StartCoroutine("StephenAlarmSequence");
		}
	
		public IEnumerator StephenAlarmSequence()
		{
			// Plays at 0.5, 2, 3.5 and 5 seconds with volume 0.7, 0.5, 0.3 and 0.1, each only
			// while gameplay is active and not ended.
			yield return new WaitForSeconds(0.5f);
			if(GameplayActive == true && GameplayEnded == false)
			{
				PlaySound(sAlarmLoop,Vector3.zero,0.7f);
			}
			
			yield return new WaitForSeconds(1.5f);
			if(GameplayActive == true && GameplayEnded == false)
			{
				PlaySound(sAlarmLoop,Vector3.zero,0.5f);
			}
			
			yield return new WaitForSeconds(1.5f);
			if(GameplayActive == true && GameplayEnded == false)
			{
				PlaySound(sAlarmLoop,Vector3.zero,0.3f);
			}
			
			yield return new WaitForSeconds(1.5f);
			if(GameplayActive == true && GameplayEnded == false)
			{
				PlaySound(sAlarmLoop,Vector3.zero,0.1f);
			}
		}
	
		public IEnumerator AlarmSequence()
		{
			// Tints the HUD alarm for up to 10 one-second ticks or until Alarmed is cleared.
			HUD.Alarm.Alpha = 0.15f;
			
			float tmr = 0;
			while(tmr < 10 && Alarmed == true)
			{
				yield return new WaitForSeconds(1f);
				tmr += 1;
				// tmr takes whole values, so the remainder by 1.5 is zero only at 3, 6 and 9,
				// giving three repeats of the sound.
				if(tmr % 1.5f == 0)
				{   
					if(GameplayActive == true && GameplayEnded == false)
					{
						PlaySound(sAlarmLoop,Vector3.zero);
					}
				}
			}
			// Clears the tint and Alarmed, which also ends any PermalarmSequence loop at its next
			// tick.
			HUD.Alarm.Alpha = 0;
			Alarmed = false;
			
			DisableAlarm();
		}
	
		public IEnumerator PermalarmSequence()
		{
			int tmr = 0;
			while(Alarmed == true)
			{
				yield return new WaitForSeconds(1f);
				tmr++;
				// Repeats the alarm sound every third second while Alarmed stays true.
				if(tmr % 3 == 0)
				{   
					PlaySound(sAlarmLoop,Vector3.zero);
				}
			}
		}
		
		private void OnApplicationQuit()
		{
			// Saving comes first so progress is kept even if the metrics calls fail;
			// LumosEvents.Send then pushes the queued events.
			CritterEscape.SaveGameData();
			
			TrackEvent("Time Logged In App",(Time.time - SessionStartTime),true);
			
			TrackEvent("Levels Completed Per Session",LevelsCompletedThisSession,true);
			TrackEvent("Levels Failed Per Session",LevelsFailedThisSession,true);
			TrackEvent("Levels Played Per Session",LevelsPlayedThisSession,true);
			TrackEvent("Levels Restarted Per Session",LevelsRestartedThisSession,true);
			TrackEvent("In App Purchases Per Session",InAppPurchasesThisSession,true);
			TrackEvent("Last Level Played During First Session",LastLevelPlayed,false);
			
			LumosEvents.Send();
		}
		
		private void OnApplicationPause(bool paused)
		{
			// On pause, saves and logs the session time; on resume, restarts the session clock so
			// the next log measures from the resume.
			if(paused)
			{
				CritterEscape.SaveGameData();
				TrackEvent("Time Logged In App",(Time.time - SessionStartTime),true);
			}
			else
			{
				SessionStartTime = Time.time;
			}
		}
	
		// Build Library
		
		public static void BuildZoneLibrary()
		{
			// Builds the chapter and level tables; it also resets time scale and the session clock
			// and creates the crystal update list, so it must run before any call that queues
			// crystal achievements or looks up Zones.
			Time.timeScale = 1;
			SessionStartTime = Time.time;
			
			CrystalAchievmentUpdateList = new Dictionary<string, int>();
			
			// Build Zone Library
			// Build Chapter Library / Create Level Data
			// Populate Chapter Library with Chapter Data / Populate Level Data
			// Populate Zone Library with Chapter Data
			
			// Zone Library
			
			Zones = new List<ZoneData>();
			
			// Chapter Library
			
			List<ChapterData> cLib = new List<ChapterData>();
			
			// Create Levels For Individual Chapters
			List<LevelData> lData = new List<LevelData>();
	
			// Training
			lData.Clear();
			// One list object is cleared and refilled for each chapter before being passed to its
			// ChapterData. Chapters are added in index order 0 to 5, so Chapters[CurrentChapter]
			// finds the matching chapter.
			lData.Add(new LevelData(0, "Level 0", CritterEscape.ChallengeTypes.Training));
			cLib.Add(new ChapterData(0,"Training", lData, GUIAtlas.ChapterAtlas_GRAPHIC_CritterTraining, GUIAtlas.TitleAtlas_TEXT_CritterTrainingChapterTitle));
			
			// Welk Lab
			lData.Clear();
			// The first argument numbers levels 0 to 119 across chapters 1 to 4; the optional
			// string and the numeric last argument, which appears only on Speedy and Bonus
			// entries, are passed as given.
			lData.Add(new LevelData(0, "Level 1", CritterEscape.ChallengeTypes.Sneaky, "Challenge_Sneaky"));
			lData.Add(new LevelData(1, "Level 2", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(2, "Level 3", CritterEscape.ChallengeTypes.Sneaky, "Pickup_Ghost"));
			lData.Add(new LevelData(3, "Level 4", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(4, "Level 5", CritterEscape.ChallengeTypes.Speedy, "Challenge_Speedy",13));
			lData.Add(new LevelData(5, "Level 6", CritterEscape.ChallengeTypes.Speedy, "Pickup_Flash",11));
			lData.Add(new LevelData(6, "Level 7", CritterEscape.ChallengeTypes.Speedy,14));
			lData.Add(new LevelData(7, "Level 8", CritterEscape.ChallengeTypes.Speedy, "Pickup_Rampage",16));
			lData.Add(new LevelData(8, "Level 9", CritterEscape.ChallengeTypes.Bully, "Challenge_Bully"));
			lData.Add(new LevelData(9, "Level 10", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(10, "Level 11", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(11, "Level 12", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(12, "Level 13", CritterEscape.ChallengeTypes.Heroic, "Challenge_Heroic"));
			lData.Add(new LevelData(13, "Level 14", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(14, "Level 15", CritterEscape.ChallengeTypes.Heroic,"Trap_OozePit"));
			lData.Add(new LevelData(15, "Level 16", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(16, "Level 17", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(17, "Level 18", CritterEscape.ChallengeTypes.Speedy,"Enemy_WelkScientist",16));
			lData.Add(new LevelData(18, "Level 19", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(19, "Level 20", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(20, "Level 21", CritterEscape.ChallengeTypes.Sneaky, "Obstacle_SwitchesAndDoors"));
			lData.Add(new LevelData(21, "Level 22", CritterEscape.ChallengeTypes.Speedy, 25));
			lData.Add(new LevelData(22, "Level 23", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(23, "Level 24", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(24, "Level 25", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(25, "Level 26", CritterEscape.ChallengeTypes.Speedy, 27));
			lData.Add(new LevelData(26, "Level 27", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(27, "Level 28", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(28, "Level 29", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(29, "Level 30", CritterEscape.ChallengeTypes.Speedy, 41));
			lData.Add(new LevelData(30, "Level 31", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(31, "Level 32", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(32, "Level 33", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(33, "Level 34", CritterEscape.ChallengeTypes.Speedy, 40));
			lData.Add(new LevelData(34, "Level 35", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(35, "Level 36", CritterEscape.ChallengeTypes.Bully));
			cLib.Add(new ChapterData(1,"Welk Lab", lData, GUIAtlas.ChapterAtlas_GRAPHIC_C1Illustration, GUIAtlas.TitleAtlas_TEXT_MuckLabsChapterTitle));
			
			// Testing Facility
			lData.Clear();
			lData.Add(new LevelData(36, "Level 1", CritterEscape.ChallengeTypes.Risky, "Challenge_Risky"));
			lData.Add(new LevelData(37, "Level 2", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(38, "Level 3", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(39, "Level 4", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(40, "Level 5", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(41, "Level 6", CritterEscape.ChallengeTypes.Speedy, "Pickup_Gaseous", 12));
			lData.Add(new LevelData(42, "Level 7", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(43, "Level 8", CritterEscape.ChallengeTypes.Greedy, "Challenge_Greedy"));
			lData.Add(new LevelData(44, "Level 9", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(45, "Level 10", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(46, "Level 11", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(47, "Level 12", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(48, "Level 13", CritterEscape.ChallengeTypes.Speedy, 29));
			lData.Add(new LevelData(49, "Level 14", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(50, "Level 15", CritterEscape.ChallengeTypes.Risky, "Trap_Firepit"));
			lData.Add(new LevelData(51, "Level 16", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(52, "Level 17", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(53, "Level 18", CritterEscape.ChallengeTypes.Heroic, "Enemy_TCB3"));
			lData.Add(new LevelData(54, "Level 19", CritterEscape.ChallengeTypes.Speedy, 24));
			lData.Add(new LevelData(55, "Level 20", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(56, "Level 21", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(57, "Level 22", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(58, "Level 23", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(59, "Level 24", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(60, "Level 25", CritterEscape.ChallengeTypes.Speedy, 35));
			lData.Add(new LevelData(61, "Level 26", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(62, "Level 27", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(63, "Level 28", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(64, "Level 29", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(65, "Level 30", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(66, "Level 31", CritterEscape.ChallengeTypes.Speedy, 34));
			lData.Add(new LevelData(67, "Level 32", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(68, "Level 33", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(69, "Level 34", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(70, "Level 35", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(71, "Level 36", CritterEscape.ChallengeTypes.Heroic));
			cLib.Add(new ChapterData(2,"Testing Facility", lData, GUIAtlas.LiteAtlas_GRAPHIC_CritterFirePit, GUIAtlas.TitleAtlas_TEXT_TestingFacilityChapterTitle));
	
			// Command Center
			lData.Clear();
			lData.Add(new LevelData(72, "Level 1", CritterEscape.ChallengeTypes.Showoff, "Challenge_Showoff"));
			lData.Add(new LevelData(73, "Level 2", CritterEscape.ChallengeTypes.Showoff));
			lData.Add(new LevelData(74, "Level 3", CritterEscape.ChallengeTypes.Showoff));
			lData.Add(new LevelData(75, "Level 4", CritterEscape.ChallengeTypes.Showoff));
			lData.Add(new LevelData(76, "Level 5", CritterEscape.ChallengeTypes.Sneaky,"Pickup_WelkUniform"));
			lData.Add(new LevelData(77, "Level 6", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(78, "Level 7", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(79, "Level 8", CritterEscape.ChallengeTypes.Clever, "Challenge_Clever"));
			lData.Add(new LevelData(80, "Level 9", CritterEscape.ChallengeTypes.Clever));
			lData.Add(new LevelData(81, "Level 10", CritterEscape.ChallengeTypes.Clever));
			lData.Add(new LevelData(82, "Level 11", CritterEscape.ChallengeTypes.Clever));
			lData.Add(new LevelData(83, "Level 12", CritterEscape.ChallengeTypes.Heroic, "Enemy_Guardamaton"));
			lData.Add(new LevelData(84, "Level 13", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(85, "Level 14", CritterEscape.ChallengeTypes.Speedy, "Trap_LaserGrid",24));
			lData.Add(new LevelData(86, "Level 15", CritterEscape.ChallengeTypes.Showoff));
			lData.Add(new LevelData(87, "Level 16", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(88, "Level 17", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(89, "Level 18", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(90, "Level 19", CritterEscape.ChallengeTypes.Clever));
			lData.Add(new LevelData(91, "Level 20", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(92, "Level 21", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(93, "Level 22", CritterEscape.ChallengeTypes.Speedy, 33));
			lData.Add(new LevelData(94, "Level 23", CritterEscape.ChallengeTypes.Showoff));
			lData.Add(new LevelData(95, "Level 24", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(96, "Level 25", CritterEscape.ChallengeTypes.Bully));
			lData.Add(new LevelData(97, "Level 26", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(98, "Level 27", CritterEscape.ChallengeTypes.Clever));
			lData.Add(new LevelData(99, "Level 28", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(100, "Level 29", CritterEscape.ChallengeTypes.Risky));
			lData.Add(new LevelData(101, "Level 30", CritterEscape.ChallengeTypes.Speedy, 30));
			lData.Add(new LevelData(102, "Level 31", CritterEscape.ChallengeTypes.Showoff));
			lData.Add(new LevelData(103, "Level 32", CritterEscape.ChallengeTypes.Sneaky));
			lData.Add(new LevelData(104, "Level 33", CritterEscape.ChallengeTypes.Greedy));
			lData.Add(new LevelData(105, "Level 34", CritterEscape.ChallengeTypes.Clever));
			lData.Add(new LevelData(106, "Level 35", CritterEscape.ChallengeTypes.Heroic));
			lData.Add(new LevelData(107, "Level 36", CritterEscape.ChallengeTypes.Bully));
			cLib.Add(new ChapterData(3,"Command Center", lData, GUIAtlas.LiteAtlas_GRAPHIC_CritterLaserGrid, GUIAtlas.TitleAtlas_TEXT_CommandCenterChapterTitle));
			
			// Bonus Levels
			lData.Clear();
			lData.Add(new LevelData(108, "Level 1", CritterEscape.ChallengeTypes.Bonus,18));
			lData.Add(new LevelData(109, "Level 2", CritterEscape.ChallengeTypes.Bonus, 21));
			lData.Add(new LevelData(110, "Level 3", CritterEscape.ChallengeTypes.Bonus, 17));
			lData.Add(new LevelData(111, "Level 4", CritterEscape.ChallengeTypes.Bonus, 15));
			lData.Add(new LevelData(112, "Level 5", CritterEscape.ChallengeTypes.Bonus, 43));
			lData.Add(new LevelData(113, "Level 6", CritterEscape.ChallengeTypes.Bonus, 20));
			lData.Add(new LevelData(114, "Level 7", CritterEscape.ChallengeTypes.Bonus, 23));
			lData.Add(new LevelData(115, "Level 8", CritterEscape.ChallengeTypes.Bonus, 23));
			lData.Add(new LevelData(116, "Level 9", CritterEscape.ChallengeTypes.Bonus, 17));
			lData.Add(new LevelData(117, "Level 10", CritterEscape.ChallengeTypes.Bonus, 21));
			lData.Add(new LevelData(118, "Level 11", CritterEscape.ChallengeTypes.Bonus, 17));
			lData.Add(new LevelData(119, "Level 12", CritterEscape.ChallengeTypes.Bonus, 27));
			cLib.Add(new ChapterData(4,"Bonus Levels", lData, GUIAtlas.ChapterAtlas_GRAPHIC_C3Illustration, GUIAtlas.TitleAtlas_TEXT_BonusLevelsChapterTitle));
			
			// Grassy Hill
			
			lData.Clear();
			// Grassy Hill has one entry; LoadLevel and ReloadLevel send chapter 5 to "Level139"
			// without indexing it.
			lData.Add(new LevelData(0, "Level -1", CritterEscape.ChallengeTypes.Butterflies));
			cLib.Add(new ChapterData(5,"Grassy Hill", lData, GUIAtlas.ChapterAtlas_GRAPHIC_C3Illustration, GUIAtlas.TitleAtlas_TEXT_GrassyHillChapterTitle));
			
			// Add Chapter Library to Zone Library
			
			Zones.Add(new ZoneData(0,"Welk Tower",cLib,new Rect(0,0,1024,1024)));	
		}
		
		// Information Functions
		
		public static string GetDisplayTitle(string type)
		{
			// Matches the lowercased type and returns its display text, "bully" becoming
			// "clobber"; an unknown type returns an empty string.
			string str = string.Empty;
			
			switch(type.ToLower())
			{
				case "sneaky" : 
				str = "sneaky";
				break;
				case "ghost" : 
				str = "ghost";
				break;
				case "speedy" : 
				str = "speedy";
				break;
				case "flash" : 
				str = "flash";
				break;
				case "rampage" : 
				str = "rampage";
				break;
				case "bully" : 
				str = "clobber";
				break;
				case "greedy" : 
				str = "greedy";
				break;
				case "training" : 
				str = "training";
				break;
				case "bonus" : 
				str = "bonus";
				break;
				case "butterflies" : 
				str = "butterflies";
				break;
				case "oozepit" : 
				str = "ooze pits";
				break;
				case "welkscientist" : 
				str = "welk scientist";
				break;
				case "switchesanddoors" : 
				str = "switches and doors";
				break;
				case "risky" : 
				str = "risky";
				break;
				case "gaseous" : 
				str = "gaseous";
				break;
				case "heroic" : 
				str = "heroic";
				break;
				case "firepit" : 
				str = "fire pits";
				break;
				case "tcb3" : 
				str = "tcb3";
				break;
				case "showoff" : 
				str = "showoff";
				break;
				case "welkuniform" : 
				str = "welk uniform";
				break;
				case "clever" : 
				str = "clever";
				break;
				case "guardamaton" : 
				str = "guardamaton";
				break;
				case "lasergrid" : 
				str = "laser grid";
				break;
			}
			
			return str;
		}
		
		public static string GetDisplayDescription(string type)
		{
			// Same keys as GetDisplayTitle, returning a short description; unknown types return an
			// empty string.
			string str = string.Empty;
			
			switch(type.ToLower())
			{
				case "sneaky" : 
				str = "escape without being detected";
				break;
				case "ghost" : 
				str = "become invisible to enemies";
				break;
				case "speedy" : 
				str = "escape before the timer expires";
				break;
				case "flash" : 
				str = "increase your speed";
				break;
				case "rampage" : 
				str = "dominate your enemies";
				break;
				case "bully" : 
				str = "knock out all enemies and escape";
				break;
				case "greedy" : 
				str = "collect all items and escape";
				break;
				case "training" : 
				str = "collect the crystals";
				break;
				case "bonus" : 
				str = "collect all the crystals";
				break;
				case "butterflies" : 
				str = "collect the butterflies";
				break;
				case "oozepit" : 
				str = "beware of toxic green ooze";
				break;
				case "welkscientist" : 
				str = "alerts all guards if alarmed";
				break;
				case "switchesanddoors" : 
				str = "step on switches to open doors";
				break;
				case "risky" : 
				str = "escape without using items";
				break;
				case "gaseous" : 
				str = "noxious fumes daze your enemies";
				break;
				case "heroic" : 
				str = "rescue all critters and escape";
				break;
				case "firepit" : 
				str = "flames torch muck and enemies";
				break;
				case "tcb3" : 
				str = "test control bots eliminate muck";
				break;
				case "showoff" : 
				str = "alert all captors and escape";
				break;
				case "welkuniform" : 
				str = "blend in with your enemies";
				break;
				case "clever" : 
				str = "knockout all captors and escape";
				break;
				case "guardamaton" : 
				str = "programmed to seek and destroy";
				break;
				case "lasergrid" : 
				str = "approach with extreme caution";
				break;
			}
			
			return str;
		}
	
		public static void CheckForCrystalAchievement(string type, int val)
		{
			// Keeps only the newest value per counter name; nothing is judged until
			// BatchUpdateCrystalAchievements runs.
			if(CrystalAchievmentUpdateList.ContainsKey(type))
			{
				CrystalAchievmentUpdateList[type] = val;
			}
			else
			{
				CrystalAchievmentUpdateList.Add(type, val);
			}
		}
	
		public static void BatchUpdateCrystalAchievements()
		{
			// Thresholds use ==, so a flag is set only when the queued value equals the threshold
			// at batch time: a WelkGuardsKOd of 50 sets "AC6", while 51 sets nothing. Flags are
			// never cleared, and the list is not emptied, so entries are checked again on later
			// batches.
			foreach(KeyValuePair<string, int> r in CrystalAchievmentUpdateList)
			{
				string key = r.Key;
				int val = r.Value;
				
				switch(key)
				{
					case "WelkGuardsKOd":
					if(val == 50 && PreviewLabs.PlayerPrefs.GetInt("AC6") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC6",1);
					}
					if(val == 500 && PreviewLabs.PlayerPrefs.GetInt("AC7") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC7",1);
					}
					break;
				
					case "KOdByWelkGuard":
					if(val == 50 && PreviewLabs.PlayerPrefs.GetInt("AC8") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC8",1);
					}
					if(val == 500 && PreviewLabs.PlayerPrefs.GetInt("AC9") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC9",1);
					}
					break;
				
					case "ScientistsAlerted":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC10") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC10",1);
					}
					break;
				
					case "ScientistsKOd":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC11") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC11",1);
					}
					break;
				
					case "CagesOpened":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC12") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC12",1);
					}
					break;
					
					case "CrittersSacrificed":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC13") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC13",1);
					}
					break;
					
					case "CrittersRescued":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC14") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC14",1);
					}
					break;
					
					case "KOdByOozePit":
					if(val == 50 && PreviewLabs.PlayerPrefs.GetInt("AC15") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC15",1);
					}
					break;
				
					case "KOdByTCB":
					if(val == 200 && PreviewLabs.PlayerPrefs.GetInt("AC16") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC16",1);
					}
					break;
				
					case "KOdByFirePit":
					if(val == 50 && PreviewLabs.PlayerPrefs.GetInt("AC17") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC17",1);
					}
					break;
					
					case "GuardamatonsKOd":
					if(val == 30 && PreviewLabs.PlayerPrefs.GetInt("AC18") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC18",1);
					}
					if(val == 300 && PreviewLabs.PlayerPrefs.GetInt("AC19") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC19",1);
					}
					break;
				
					case "KOdByGuardamaton":
					if(val == 30 && PreviewLabs.PlayerPrefs.GetInt("AC20") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC20",1);
					}
					if(val == 300 && PreviewLabs.PlayerPrefs.GetInt("AC21") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC21",1);
					}
					break;
				
					case "KOdByLaserGrid":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC22") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC22",1);
					}
					break;
				
					case "RampagePickupsCollected":
					if(val == 250 && PreviewLabs.PlayerPrefs.GetInt("AC23") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC23",1);
					}
					break;
				
					case "GhostPickupsCollected":
					if(val == 200 && PreviewLabs.PlayerPrefs.GetInt("AC24") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC24",1);
					}
					break;
				
					case "WelkHatPickupsCollected":
					// Flag numbers do not follow key order: welk hat pickups set AC27, flash AC25,
					// gaseous AC26, butterflies AC35 and levels replayed AC34.
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC27") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC27",1);
					}
					break;
				
					case "FlashPickupsCollected":
					if(val == 150 && PreviewLabs.PlayerPrefs.GetInt("AC25") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC25",1);
					}
					break;
				
					case "GaseousPickupsCollected":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC26") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC26",1);
					}
					break;
				
					case "TotalPickupsCollected":
					if(val == 1500 && PreviewLabs.PlayerPrefs.GetInt("AC28") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC28",1);
					}
					break;
					
					case "AlarmsCanceledByPickups":
					if(val == 25 && PreviewLabs.PlayerPrefs.GetInt("AC29") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC29",1);
					}
					break;
				
					case "EscapeAlertedGuardByPickup":
					if(val == 10 && PreviewLabs.PlayerPrefs.GetInt("AC30") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC30",1);
					}
					break;
				
					case "SwitchesHit":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC31") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC31",1);
					}
					break;
					
					case "KOdEnemiesWithTraps":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC32") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC32",1);
					}
					break;
				
					case "KOdByTraps":
					if(val == 250 && PreviewLabs.PlayerPrefs.GetInt("AC33") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC33",1);
					}
					break;
				
					case "TotalButterfliesCollected":
					if(val == 100 && PreviewLabs.PlayerPrefs.GetInt("AC35") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC35",1);
					}
					break;
				
					case "LevelsReplayed":
					if(val == 50 && PreviewLabs.PlayerPrefs.GetInt("AC34") == 0)
					{
						PreviewLabs.PlayerPrefs.SetInt("AC34",1);
					}
					break;
					
					default :
					// Names not handled above are logged and skipped.
					Debug.Log("Logging Unknown Achievement: " + key);
					break;
				}
			}
			
			CheckForFinalCrystalAchievement();
		}
		
		public static void CheckForFinalCrystalAchievement()
		{
			// Awards "AC36" once, when every lifetime counter has reached its highest threshold
			// (using >=) and all 108 levels hold 3 achievements, 324 in total.
			if(PreviewLabs.PlayerPrefs.GetInt("AC36") == 0)
			{
				if(TotalButterfliesCollected >= 100
					&& TotalPickupsCollected >= 1500
					&& WelkGuardsKOd >= 500
					&& KOdByWelkGuard >= 500
					&& ScientistsAlerted >= 100
					&& ScientistsKOd >= 100
					&& CagesOpened >= 100
					&& CrittersSacrificed >= 100
					&& CrittersRescued >= 100
					&& KOdByOozePit >= 50
					&& KOdByTCB >= 200
					&& KOdByFirePit >= 50
					&& GuardamatonsKOd >= 30
					&& KOdByGuardamaton >= 30
					&& KOdByLaserGrid >= 100
					&& RampagePickupsCollected >= 250
					&& GhostPickupsCollected >= 200
					&& WelkHatPickupsCollected >= 100
					&& FlashPickupsCollected >= 150
					&& GaseousPickupsCollected >= 100
					&& AlarmsCanceledByPickups >= 25
					&& EscapeAlertedGuardByPickup >= 10
					&& SwitchesHit >= 100
					&& KOdEnemiesWithTraps >= 100
					&& KOdByTraps >= 250
					&& LevelsReplayed >= 50
					&& CritterEscape.GetAchievementCount() == 324)
				{
					PreviewLabs.PlayerPrefs.SetInt("AC36",1);
				}
			}
		}
}
