// Gameplay: the encryptor, the traps and the target dummy, on objects made here.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests
{
	// a level in chapter 1 in play, with its player at the origin
	static CEPlayer Level()
	{
		// Sets the shared statics that the tests below read back or depend on: a game instance, an
		// empty table of crystal achievement updates, chapter 1, and gameplay active and not yet
		// ended.
		Game.Fresh();
		CritterEscape.Game = new GameObject("CritterEscape").AddComponent<CritterEscape>();
		CritterEscape.CrystalAchievmentUpdateList = new Dictionary<string, int>();
		CritterEscape.CurrentChapter = 1;
		CritterEscape.GameplayActive = true;
		CritterEscape.GameplayEnded = false;
		// The player stands one unit up at the origin. Enemies and critters in the tests stand
		// three units away along x or z.
		CritterEscape.Player = Character<CEPlayer>("Player", new Vector3(0, 1, 0));
		return CritterEscape.Player;
	}

	/// <summary>
	/// Builds a character of type T at a position. The CharacterController is added before T, so it
	/// is already on the object when T is added.
	/// </summary>
	static T Character<T>(string name, Vector3 at) where T : CECharacter
	{
		GameObject g = new GameObject(name);
		g.transform.position = at;
		g.AddComponent<CharacterController>();
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Gives an object a renderer whose material is made from a null shader. Tests can then read
	/// renderer.enabled and the material's texture offset.
	/// </summary>
	static GameObject Lit(string name)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<Renderer>().material = new Material((Shader)null);
		return g;
	}

	/// <summary>
	/// Fires a trigger enter on the trap's object with the character's cached collider, standing in
	/// for a character walking into the trap.
	/// </summary>
	static void Touch(CETrap trap, CECharacter who) { Engine.TriggerEnter(trap.gameObject, who.CachedCollider); }

	[Fact]
	public void EncryptorRoundTripsAndRefusesAWrongKey()
	{
		byte[] key = new byte[16], iv = new byte[16];
		iv[3] = 7;
		// A text of over 300 characters makes the round trip cover far more than a short prefix.
		string save = "<critter> " + new string('x', 300);
		byte[] secret = new Encryptor(key, iv).Encrypt(save);
		Assert.Equal(save, new Encryptor(key, iv).Decrypt<string>(secret));
		// With one key byte changed, Decrypt must return null rather than throw or hand back
		// altered text.
		key[0] = 1;
		Assert.Null(new Encryptor(key, iv).Decrypt<string>(secret));
	}

	[Fact]
	public void TrapDoorOpensForThePlayerAndMeltsWhatTouchesItOpen()
	{
		CEPlayer player = Level();
		CECharacter enemy = Character<CECharacter>("Guard", new Vector3(3, 1, 0));
		NPC_RescuedCritter critter = Character<NPC_RescuedCritter>("Caged", new Vector3(0, 1, 3));
		// The pit asset and the bubble emitter are set before Engine.Frame runs the first frame,
		// and the door starts closed.
		Trap_TrapDoor door = new GameObject("OozePit").AddComponent<Trap_TrapDoor>();
		door.AnimatedAsset = Lit("Pit");
		door.Bubbles = door.gameObject.AddComponent<ParticleEmitter>();
		Engine.Frame();

		// closed: an enemy and a disguised player leave it shut
		Touch(door, enemy);
		player.DisguiseMode = true;
		Touch(door, player);
		// 45 frames is longer than the open delay measured below. A door still shut here therefore
		// means neither touch started it.
		Game.Frames(45);
		Assert.False(door.IsOpen);

		// the player opens it after its delay; what touched it closed is then hit (Mighty Muck keeps the player)
		player.DisguiseMode = false;
		player.MightyMuckActive = true;
		// With disguise off, the touch starts the delay. The door is still shut after 30 frames
		// and open by 38, so it opens 31 to 38 frames after the touch.
		Touch(door, player);
		Game.Frames(30);
		Assert.False(door.IsOpen);
		Game.Frames(8);
		Assert.True(door.IsOpen && door.Bubbles.emit);
		Assert.True(enemy.HasDied && !player.HasDied);
		// The enemy's death counts as one knock-out by a trap.
		Assert.Equal(1, CritterEscape.KOdEnemiesWithTraps);
		// The dead enemy is drawn toward the door: 10 frames later its distance to the door is
		// smaller.
		float far = Vector3.Distance(enemy.CachedTransform.position, door.CachedTransform.position);
		Game.Frames(10);
		Assert.True(Vector3.Distance(enemy.CachedTransform.position, door.CachedTransform.position) < far);

		// open: the Hazmat hat protects the player and the critters; a rampage only ends
		player.MightyMuckActive = false;
		CritterEscape.ActiveHat = "Hazmat";
		Touch(door, player);
		Touch(door, critter);
		Assert.False(player.HasDied || critter.HasDied);
		CritterEscape.ActiveHat = "Basic";
		// With the basic hat on, a critter touching the open door dies and counts as one critter
		// sacrificed.
		Touch(door, critter);
		Assert.True(critter.HasDied);
		Assert.Equal(1, CritterEscape.CrittersSacrificed);
		// A rampaging player touching the open door ends Hulk mode and dies. This counts one ooze
		// pit knock-out and one failed level, and ends gameplay.
		player.HulkMode = true;
		Touch(door, player);
		Assert.True(player.HasDied && !player.HulkMode);
		Assert.Equal(1, CritterEscape.KOdByOozePit);
		Assert.Equal(1, CritterEscape.LevelsFailedThisSession);
		Assert.True(CritterEscape.GameplayEnded);

		// After 140 more frames the door has closed, its bubbles have stopped and the pit
		// texture's vertical offset is back at 0.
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
		// The second grid is made first and is the first grid's only conductor. Its own conductor
		// list is empty, so the hand-on ends there.
		Trap_LaserGrid next = new GameObject("Grid2").AddComponent<Trap_LaserGrid>();
		Trap_LaserGrid grid = new GameObject("Grid1").AddComponent<Trap_LaserGrid>();
		next.lasers = Lit("Lasers2");
		grid.lasers = Lit("Lasers1");
		next.Duration = grid.Duration = 1f;
		next.Conductors = new List<Trap_LaserGrid>();
		grid.Conductors = new List<Trap_LaserGrid> { next };
		Engine.Frame();
		// A grid starts dark: after the first frame its laser renderer is off.
		Assert.False(grid.lasers.renderer.enabled);

		// dark, it harms nobody
		Touch(grid, player);
		Assert.False(player.HasDied);

		// Activate(null) lights the grid. From then on, touches are tested with Mighty Muck and
		// then the Kilowatt hat, each of which keeps the player alive; the hat also spares the
		// critter.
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
		// Both grids have a Duration of 1. After 31 frames the first grid is dark and its
		// conductor is lit.
		Game.Frames(31);
		Assert.False(grid.IsActive || grid.lasers.renderer.enabled);
		Assert.True(next.IsActive && next.lasers.renderer.enabled);
		player.HulkMode = true;
		// A rampage in a lit grid ends Hulk mode and kills the player, counting one laser grid
		// knock-out and one failed level.
		Touch(next, player);
		Assert.True(player.HasDied && !player.HulkMode);
		Assert.Equal(1, CritterEscape.KOdByLaserGrid);
		Assert.Equal(1, CritterEscape.LevelsFailedThisSession);
		// Activate called with a game object on a grid that is already lit turns it off.
		next.Activate(grid.gameObject);
		Assert.False(next.IsActive || next.lasers.renderer.enabled);
		Game.NoExceptions();
	}

	[Fact]
	public void PrologueDeathReloadsThePrologueLevel()
	{
		CEPlayer player = Level();
		// Chapter 0 is the prologue. A sliced player there reloads the prologue's level by name
		// and adds no failed level.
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
		// With Hulk mode on, the player attacks. 15 frames with the dummy 3.5 units away bring no
		// whack sound.
		player.HulkMode = true;
		GameObject dummy = new GameObject("Dummy");
		dummy.transform.position = new Vector3(3.5f, 1, 0);
		dummy.AddComponent<Animation>();
		dummy.AddComponent<TargetDummyScript>().sWhack = new AudioClip { name = "whack" };
		Game.Frames(15);
		Assert.Empty(Engine.Sounds);

		// AttackRange is squared: 2.5 units away is within it
		dummy.transform.position = new Vector3(2.5f, 1, 0);
		// Within 12 frames the dummy is hit once, and the player has turned to face it along +x.
		Game.Frames(12);
		Assert.Equal(new[] { "whack" }, Engine.Sounds);
		Assert.True(player.CachedTransform.forward.x > 0.99f);
		// No second hit comes in the next 36 frames, but one lands in the 24 after that. The gap
		// between the two sounds is therefore over 36 frames and under 72.
		Game.Frames(36);
		Assert.Single(Engine.Sounds);
		Game.Frames(24);
		Assert.Equal(2, Engine.Sounds.Count);
	}
}
