/*
 * Sets up shared game state once per run and shows the first menu. The first Awake creates a
 * persistent "CritterEscape" object and copies this component's inspector prefabs, audio clips and
 * settings into CritterEscape statics. It then builds the zone library, counts levels, loads saved
 * data and marks the game initialized. Later Awakes skip all of that, and every Awake sets music
 * volume and picks whether to show the default menu. AlertButtonClicked acts on alert buttons only
 * while a connection response is awaited.
 */
using UnityEngine;

public class StartMenuController : MonoBehaviour {
	/// <summary>
	/// AlertButtonClicked reacts only while this is true.
	/// </summary>
	public static bool	WaitingForConnectionResponse = false;

	public CritterEscape.SupportedLanguages 	DefaultLanguage;	// set to start-level language
	public CritterEscape.ProductionAPIs			ProductionAPI;		// set to start-level PID
	public bool									AllLevelsPlayable;	// for debug
	public bool									ResetDataOnStartup;	// for debug
	
	/// <summary>
	/// Hidden fields keep their serialized values; this one is copied to CritterEscape.EditorMode.
	/// </summary>
	[HideInInspector]
	public bool IsEditorMode;
	
	[HideInInspector]
	public bool DisplayDebugTools					= true;			// display 'Reset Data' and 'END' buttons on main menu
	
	[HideInInspector]
	public CritterEscape.ControlSchemes InitialControlScheme;
	
	[HideInInspector]
	public bool EnableJoystickChase	= true;			// used with Pokki integration
	
	/// <summary>
	/// Copied to CritterEscape.GameVersion on first Awake.
	/// </summary>
	[HideInInspector]
	public float DefaultGameVersion	= 1.1f;			// e.g. 1.1, 1.2, etc
	
	public GameObject PlayerPrefab;
	public GameObject PlayerGHPrefab;
	public GameObject PoofPrefab;
	public GameObject SmokePrefab;
	
	// Music and SFX are set at editor level for quick access
	// so that re-encoding of the data file is not necessary
	public AudioClip sClick;
	public AudioClip sPurchase;
	
	public AudioClip sAlarmLoop;
	
	public AudioClip sCCTheme;
	public AudioClip sTFTheme;
	public AudioClip sLABTheme;
	public AudioClip sPROTheme;
	public AudioClip sBonusTheme;
	
	public AudioClip sGHTheme;
	
	public AudioClip sLevelComplete;
	public AudioClip sLevelFailed;
	public AudioClip sChallengeComplete;
	public AudioClip sChallengeFailed;
	
	public AudioClip sMightyMuckTheme;
	public AudioClip sClownTheme;
	public AudioClip sCowboyTheme;
	public AudioClip sFruitTheme;
	public AudioClip sHeadphonesTheme;
	public AudioClip sTophatTheme;
	public AudioClip sVikingTheme;
	public AudioClip sEndLevelDoor;
	
	void Awake () {
		// The static flag means reloading this scene creates no second CritterEscape object.
		if (!CritterEscape.Initialized) {
			// Time scale is global and survives scene loads, so it is reset here.
			Time.timeScale = 1f;
			
			GameObject go = new GameObject();
			go.name = "CritterEscape";
			CritterEscape cge = go.AddComponent<CritterEscape>();
			
			// Preloaded Prefabs
			CritterEscape.PlayerPrefab = PlayerPrefab;
			CritterEscape.PlayerGHPrefab = PlayerGHPrefab;
			CritterEscape.PoofPrefab = PoofPrefab;
			CritterEscape.SmokePrefab = SmokePrefab;
			
			// Preloaded Audio Clips
			CritterEscape.EditorMode = IsEditorMode;
			CritterEscape.AllLevelsArePlayable = AllLevelsPlayable;
			CritterEscape.GameVersion = DefaultGameVersion;
			
			CritterEscape.JoystickChases = false;
			
			CritterEscape.sClick = sClick;
			CritterEscape.sPurchase = sPurchase;

			CritterEscape.sAlarmLoop = sAlarmLoop;
			
			CritterEscape.sCCTheme = sCCTheme;
			CritterEscape.sTFTheme = sTFTheme;
			CritterEscape.sLABTheme = sLABTheme;
			CritterEscape.sPROTheme = sPROTheme;
			CritterEscape.sBonusTheme = sBonusTheme;
			
			CritterEscape.sGHTheme = sGHTheme;
			
			CritterEscape.sLevelComplete = sLevelComplete;
			CritterEscape.sLevelFailed = sLevelFailed;
			CritterEscape.sChallengeComplete = sChallengeComplete;
			CritterEscape.sChallengeFailed = sChallengeFailed;
			
			CritterEscape.sMightyMuckTheme = sMightyMuckTheme;
			CritterEscape.sClownTheme = sClownTheme;
			CritterEscape.sCowboyTheme = sCowboyTheme;
			CritterEscape.sFruitTheme = sFruitTheme;
			CritterEscape.sHeadphonesTheme = sHeadphonesTheme;
			CritterEscape.sTophatTheme = sTophatTheme;
			CritterEscape.sVikingTheme = sVikingTheme;
			CritterEscape.sEndLevelDoor = sEndLevelDoor;
			
			// Configuration Data
			CritterEscape.CurrentLanguage = DefaultLanguage;
			CritterEscape.ProductionAPI = ProductionAPI;
			CritterEscape.DefaultMenu = "LoadingScreen_Zalrizo";
			
			// Keeps the object and its CritterEscape component alive across scene changes.
			DontDestroyOnLoad (go);

			CritterEscape.LastZoomLevel = 2f;
			
			float res_x = Screen.width;
			float res_y = Screen.height;
			
			// Stores reciprocals, computed once: a width of 1024 gives 1/1024, about 0.000977.
			CritterEscape.InverseResolution  = new Vector2(1f/res_x,1f/res_y);
			
			GUIAtlas.Init();
			
			// Zones must be built before the level count below reads them.
			CritterEscape.BuildZoneLibrary();
			
			CritterEscape.Game = cge;
			
			// Example: chapters with 10, 12 and 8 levels across all zones give FinalLevel 30.
			int levelCount = 0;
			foreach (ZoneData zData in CritterEscape.Zones) {
				foreach (ChapterData cData in zData.Chapters) {
					levelCount += cData.Levels.Count;
				}
			}
			CritterEscape.FinalLevel = levelCount;
			
			CritterEscape.LoadGameData();

			// Set last, after data is loaded, so a second Awake skips all the setup above.
			CritterEscape.Initialized = true;
			
			CritterEscape.DTouch = new Vector2(0f,0f);
		}
		
		if (CritterEscape.Setting_MusicEnabled && (!CritterEscape.IsMuted)) {
			// Runs on every Awake and needs an AudioSource on this object.
			audio.volume = 1f;
		}
		
		// For this API no menu is shown here.
		if (CritterEscape.ProductionAPI == CritterEscape.ProductionAPIs.IXDALOR) {
			// wait for network response
			
		} else {
			Debug.Log("Displaying Default Menu: " + CritterEscape.DefaultMenu);
			CritterEscape.DisplayMenu(CritterEscape.DefaultMenu);
		}
	}
	
	void OnDestroy() {
	}

	void Start () {
	}
	
	void AlertButtonClicked(string text) {
		if (WaitingForConnectionResponse) {
			if (text == "Retry") {
				WaitingForConnectionResponse = false;
			} else { // "Wait" or "Later"
				// Any button other than "Retry" quits the application.
				Application.Quit();
			}
		}
	}
}
