// Gameplay: the encryptor, the traps, the target dummy and the drawn route, on objects made here.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests
{
	// a level in chapter 1 in play, with its player at the origin
	static CEPlayer Level()
	{
		Game.Fresh();
		CritterEscape.Game = new GameObject("CritterEscape").AddComponent<CritterEscape>();
		CritterEscape.CrystalAchievmentUpdateList = new Dictionary<string, int>();
		CritterEscape.CurrentChapter = 1;
		CritterEscape.GameplayActive = true;
		CritterEscape.GameplayEnded = false;
		CritterEscape.Player = Character<CEPlayer>("Player", new Vector3(0, 1, 0));
		return CritterEscape.Player;
	}

	static T Character<T>(string name, Vector3 at) where T : CECharacter
	{
		GameObject g = new GameObject(name);
		g.transform.position = at;
		g.AddComponent<CharacterController>();
		return g.AddComponent<T>();
	}

	static GameObject Lit(string name)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<Renderer>().sharedMaterial = new Material((Shader)null);
		return g;
	}

	static void Touch(CETrap trap, CECharacter who) { Engine.TriggerEnter(trap.gameObject, who.CachedCollider); }

	[Fact]
	public void EncryptorRoundTripsAndRefusesAWrongKey()
	{
		byte[] key = new byte[16], iv = new byte[16];
		iv[3] = 7;
		string save = "<critter> " + new string('x', 300);
		byte[] secret = new Encryptor(key, iv).Encrypt(save);
		Assert.Equal(save, new Encryptor(key, iv).Decrypt<string>(secret));
		key[0] = 1;
		Assert.Null(new Encryptor(key, iv).Decrypt<string>(secret));
	}

	[Fact]
	public void TrapDoorOpensForThePlayerAndMeltsWhatTouchesItOpen()
	{
		CEPlayer player = Level();
		CECharacter enemy = Character<CECharacter>("Guard", new Vector3(3, 1, 0));
		NPC_RescuedCritter critter = Character<NPC_RescuedCritter>("Caged", new Vector3(0, 1, 3));
		Trap_TrapDoor door = new GameObject("OozePit").AddComponent<Trap_TrapDoor>();
		door.AnimatedAsset = Lit("Pit");
		door.Bubbles = door.gameObject.AddComponent<ParticleEmitter>();
		Engine.Frame();

		// closed: an enemy and a disguised player leave it shut
		Touch(door, enemy);
		player.DisguiseMode = true;
		Touch(door, player);
		Game.Frames(45);
		Assert.False(door.IsOpen);

		// the player opens it after its delay; what touched it closed is then hit (Mighty Muck keeps the player)
		player.DisguiseMode = false;
		player.MightyMuckActive = true;
		Touch(door, player);
		Game.Frames(30);
		Assert.False(door.IsOpen);
		Game.Frames(8);
		Assert.True(door.IsOpen && door.Bubbles.emit);
		Assert.True(enemy.HasDied && !player.HasDied);
		Assert.Equal(1, CritterEscape.KOdEnemiesWithTraps);
		float far = (enemy.CachedTransform.position - door.CachedTransform.position).magnitude;
		Game.Frames(10);
		Assert.True((enemy.CachedTransform.position - door.CachedTransform.position).magnitude < far);

		// open: the Hazmat hat protects the player and the critters; a rampage only ends
		player.MightyMuckActive = false;
		CritterEscape.ActiveHat = "Hazmat";
		Touch(door, player);
		Touch(door, critter);
		Assert.False(player.HasDied || critter.HasDied);
		CritterEscape.ActiveHat = "Basic";
		Touch(door, critter);
		Assert.True(critter.HasDied);
		Assert.Equal(1, CritterEscape.CrittersSacrificed);
		player.HulkMode = true;
		Touch(door, player);
		Assert.True(player.HasDied && !player.HulkMode);
		Assert.Equal(1, CritterEscape.KOdByOozePit);
		Assert.Equal(1, CritterEscape.LevelsFailedThisSession);
		Assert.True(CritterEscape.GameplayEnded);

		Game.Frames(140);
		Assert.False(door.IsOpen || door.Bubbles.emit);
		Assert.Equal(0f, door.AnimatedAsset.renderer.material.GetTextureOffset("_MainTex").y);
		Game.NoExceptions();
	}

	[Fact]
	public void LaserGridSlicesWhileLitThenHandsOnToItsConductor()
	{
		CEPlayer player = Level();
		CECharacter enemy = Character<CECharacter>("Guard", new Vector3(3, 1, 0));
		NPC_RescuedCritter critter = Character<NPC_RescuedCritter>("Caged", new Vector3(0, 1, 3));
		Trap_LaserGrid next = new GameObject("Grid2").AddComponent<Trap_LaserGrid>();
		Trap_LaserGrid grid = new GameObject("Grid1").AddComponent<Trap_LaserGrid>();
		next.lasers = Lit("Lasers2");
		grid.lasers = Lit("Lasers1");
		next.Duration = grid.Duration = 1f;
		next.Conductors = new List<Trap_LaserGrid>();
		grid.Conductors = new List<Trap_LaserGrid> { next };
		Engine.Frame();
		Assert.False(grid.lasers.renderer.enabled);

		// dark, it harms nobody
		Touch(grid, player);
		Assert.False(player.HasDied);

		grid.Activate(null);
		Assert.True(grid.IsActive && grid.lasers.renderer.enabled);
		player.MightyMuckActive = true;
		Touch(grid, player);
		player.MightyMuckActive = false;
		CritterEscape.ActiveHat = "Kilowatt";
		Touch(grid, player);
		Touch(grid, critter);
		Assert.False(player.HasDied || critter.HasDied);
		CritterEscape.ActiveHat = "Basic";
		Touch(grid, enemy);
		Touch(grid, critter);
		Assert.True(enemy.HasDied && critter.HasDied);
		Assert.Equal(1, CritterEscape.KOdEnemiesWithTraps);
		Assert.Equal(1, CritterEscape.CrittersSacrificed);
		Game.Frames(31);
		Assert.False(grid.IsActive || grid.lasers.renderer.enabled);
		Assert.True(next.IsActive && next.lasers.renderer.enabled);
		player.HulkMode = true;
		Touch(next, player);
		Assert.True(player.HasDied && !player.HulkMode);
		Assert.Equal(1, CritterEscape.KOdByLaserGrid);
		Assert.Equal(1, CritterEscape.LevelsFailedThisSession);
		next.Activate(grid.gameObject);
		Assert.False(next.IsActive || next.lasers.renderer.enabled);
		Game.NoExceptions();
	}

	[Fact]
	public void PrologueDeathReloadsThePrologueLevel()
	{
		CEPlayer player = Level();
		CritterEscape.CurrentChapter = 0;
		player.SetSliced();
		Engine.Frame();
		Assert.Equal("Level" + CritterEscape.PrologueLevelId, Application.loadedLevelName);
		Assert.Equal(0, CritterEscape.LevelsFailedThisSession);
	}

	[Fact]
	public void TargetDummyTakesRampageHitsInRangeWithACooldown()
	{
		CEPlayer player = Level();
		player.HulkMode = true;
		GameObject dummy = new GameObject("Dummy");
		dummy.transform.position = new Vector3(3.5f, 1, 0);
		dummy.AddComponent<Animation>();
		dummy.AddComponent<TargetDummyScript>().sWhack = new AudioClip { name = "whack" };
		Game.Frames(15);
		Assert.Empty(Engine.Sounds);

		// AttackRange is squared: 2.5 units away is within it
		dummy.transform.position = new Vector3(2.5f, 1, 0);
		Game.Frames(12);
		Assert.Equal(new[] { "whack" }, Engine.Sounds);
		Assert.True(dummy.GetComponent<Animation>().IsPlaying("Take 001"));
		Assert.True(player.CachedTransform.forward.x > 0.99f);
		Game.Frames(36);
		Assert.Single(Engine.Sounds);
		Game.Frames(24);
		Assert.Equal(2, Engine.Sounds.Count);
	}

	[Fact]
	public void LineDrawerDrawsRoutesAndThePlayerWalksOneNodeByNode()
	{
		CEPlayer player = Level();
		CritterEscape.ControlScheme = CritterEscape.ControlSchemes.PathDrawing;
		HUD.Pause = new Sprite(new Material((Shader)null));
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraController>();
		new GameObject("StartPoint") { tag = "StartPoint" }.transform.position = new Vector3(20, 0, 0);
		LineDrawer drawer = CritterEscape.ActiveLineDrawer = new GameObject("Level1").AddComponent<LineDrawer>();
		LineRenderer line = drawer.CamTarget.GetComponent<LineRenderer>();
		Engine.Frame();

		// the route services
		drawer.UpdatePath(new List<Vector3> { Vector3.zero, new Vector3(0, 1, 5) });
		Assert.Equal(2, line.positionCount);
		drawer.UpdatePath(new List<Vector3> { Vector3.zero });
		Assert.Equal(0, line.positionCount);
		drawer.Path.AddRange(new[] { new Vector3(0, 1, 5), new Vector3(0, 1, 10) });
		drawer.UpdateCritterPath();
		Assert.Equal(7, line.positionCount);
		Assert.Equal(player.CachedTransform.position, line.GetPosition(0));
		Assert.Equal(new Vector3(0, 1.1f, 10), drawer.CamTarget.position);
		List<Vector3> curve = (List<Vector3>)typeof(LineDrawer).GetMethod("RebuildCurve", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0) }, 3f });
		Assert.Equal(new[] { 0f, 3f, 6f, 9f, 10f }, curve.ConvertAll(v => v.x));
		Assert.Contains(Engine.Output, l => l.StartsWith("Rebuilding curve of 2 points"));

		// a press starts the route at the player; the points a drag locks (raycasts hit nothing here) are added by hand;
		// the release ends it at the last cursor point (the start point) and hands it to the player
		Engine.SetMouse(600, 300, true);
		Engine.Frame();
		Assert.True(drawer.isDrawing && Time.timeScale < 0.1f);
		drawer.Path.AddRange(new[] { new Vector3(10, 1, 0), new Vector3(10, 1, 10) });
		Engine.SetMouse(600, 300, false);
		Engine.Frame();
		Assert.False(drawer.isDrawing);
		Assert.Equal(new Vector3(20, 1, 0), drawer.Path[drawer.Path.Count - 1]);
		Assert.True(Game.Until(() => player.CurrentLinePathIndex == 2, 90));
		Assert.True((player.CachedTransform.position - new Vector3(10, 1, 0)).magnitude < 0.3f);
		Assert.True(Game.Until(() => player.CurrentLinePathIndex == 3, 90));
		Assert.True((player.CachedTransform.position - new Vector3(10, 1, 10)).magnitude < 0.3f);
		Assert.True(Game.Until(() => player.OnLastNode, 90));
		Assert.True((player.CachedTransform.position - new Vector3(20, 1, 0)).magnitude < 0.01f);
		Assert.Equal(1f, Time.timeScale);
		Game.NoExceptions();
	}
}
