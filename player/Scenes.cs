// The scenes of the game, built as Unity would load them from its scene files (which are not in the repository):
// the objects each scene holds and the inspector values of their scripts. Art and sound are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static CritterEscape.ProductionAPIs ProductionAPI = CritterEscape.ProductionAPIs.NONE;

	/// <summary>Hands the scene builder and the Android activity to the engine.</summary>
	public static void Register()
	{
		Engine.SceneBuilder = Build;
		Engine.JavaCallHandler = JavaCall;
	}

	public static void Build(string name)
	{
		if (name == "MainMenu")
		{
			Camera(true);
			StoreCam();
			GameObject boot = new GameObject("StartMenuController") { active = false };
			boot.AddComponent<AudioSource>();
			StartMenuController smc = boot.AddComponent<StartMenuController>();
			smc.DefaultLanguage = CritterEscape.SupportedLanguages.ENGLISH;
			smc.ProductionAPI = ProductionAPI;
			smc.PlayerPrefab = PlayerPrefab("PlayerPrefab");
			smc.PlayerGHPrefab = PlayerPrefab("PlayerGHPrefab");
			smc.PoofPrefab = (GameObject)Resources.Load("Effects/PoofPrefab", typeof(GameObject));
			smc.SmokePrefab = (GameObject)Resources.Load("Effects/SmokePrefab", typeof(GameObject));
			Clips(smc);
			boot.active = true;
		}
		else if (name == "InterLevel") Controller(typeof(InterLevelController));
		else if (name == "CutsceneLoader") Controller(typeof(CutsceneManager));
		else if (name == "TransitionScene") Controller(typeof(TransitionSceneController));
		else if (name.StartsWith("Level"))
		{
			// the camera stands above and behind the start point, looking down at it over the walkable ground (layer 8)
			GameObject cam = Camera(false);
			cam.transform.position = new Vector3(0f, 15f, -15f);
			cam.transform.rotation = Quaternion.AngleAxis(45f, Vector3.right);
			new GameObject("StartPoint") { tag = "StartPoint" };
			GameObject ground = new GameObject("Pathfinding") { layer = 8 };
			ground.transform.position = new Vector3(0f, -0.5f, 0f);
			ground.AddComponent<Collider>().size = new Vector3(200f, 1f, 200f);
			GameObject level = new GameObject(name) { active = false };
			level.AddComponent<LevelScript>();
			Type script = typeof(LevelScript).Assembly.GetType(name);
			if (script != null) level.AddComponent(script);
			level.active = true;
			GameObject pad = new GameObject("FinishPad");
			pad.AddComponent<Collider>().isTrigger = true;
			pad.AddComponent<FinishPadTrigger>();
			// the training level holds a tooltip trigger for the stage it is played as
			if (name == "Level" + CritterEscape.PrologueLevelId)
			{
				GameObject tip = new GameObject("Tooltip");
				tip.AddComponent<Collider>().isTrigger = true;
				tip.AddComponent<PrologueTooltipTriggerScript>().TooltipId = CritterEscape.CurrentPrologueLevel;
			}
		}
		else Debug.Log("No scene named " + name);
	}

	static GameObject Camera(bool withSpriteCamera)
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		if (withSpriteCamera) cam.AddComponent<SpriteCamera>();
		return cam;
	}

	static void Controller(Type controller)
	{
		Camera(true);
		GameObject g = new GameObject(controller.Name) { active = false };
		Clips(g.AddComponent(controller));
		g.active = true;
	}

	// the store screen's camera, as the MainMenu scene holds it: AutoCtrl's fields name the objects beside it
	static void StoreCam()
	{
		GameObject storeCam = new GameObject("StoreCam") { active = false };
		storeCam.AddComponent<Camera>();
		StoreUI su = storeCam.AddComponent<StoreUI>();
		AutoCtrl ac = storeCam.AddComponent<AutoCtrl>();
		GameObject storeUI = new GameObject("StoreUI") { active = false };
		su.st = storeUI.AddComponent<SpriteText>();
		ac.su = su;
		ac.storeUI = storeUI;
		ac.changeInfo = new GameObject("ChangeInfo") { active = false };
		storeCam.active = true;
	}

	static GameObject PlayerPrefab(string name)
	{
		GameObject prefab = Engine.CreateAsset(name);
		prefab.AddComponent<CharacterController>();
		prefab.AddComponent<CEPlayer>();
		return prefab;
	}

	// every AudioClip field of the script gets a blank clip named after the field
	static void Clips(Component script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Resources.Load("Audio/" + f.Name, typeof(AudioClip)));
	}

	// the Android activity: billing is not connected here, so every payment comes back unpaid
	static void JavaCall(string method, object[] args)
	{
		if (method != "Pay") { Debug.Log("Android: " + method); return; }
		Debug.Log("Pay " + args[0] + ": no billing service, unpaid");
		GameObject store = GameObject.Find("StoreCam");
		if (store != null) store.SendMessage("Failed", args[0]);
	}
}
