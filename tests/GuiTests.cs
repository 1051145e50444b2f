// The GUI helpers: the sprite camera, the tweens on the pump, sprite particles, bitmap text, the camera
// matrix blend, the texture scroller and the two EZ GUI buttons, each run through the engine's frame loop.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the GUI helpers by running them through Game.Frames and reading what the engine recorded:
/// Engine.Drawn for sprites that reach the screen, Engine.Output for log lines, and the sprites'
/// own fields for tweens. Each test starts from Game.Fresh, so statics such as
/// SpriteCamera.RenderList begin as initialised. Start then adds a camera and one sprite layer, and
/// Pushed puts sprites into that layer. Several tests set Time.timeScale to 0 to show that tweens
/// and the matrix blend advance on real time. The frame counts read as 30 frames a second.
/// </summary>
public class GuiTests
{
	/// <summary>
	/// Loaded again on each read; the draw test expects this resource's name, mChapterAtlas, as the
	/// drawn material.
	/// </summary>
	static Material Atlas { get { return Resources.Load("GUI/Materials/Generic/mChapterAtlas") as Material; } }

	// a fresh engine with a camera that draws one new sprite layer
	static int Start()
	{
		// Fresh must come first: it resets the engine and restores the statics, which would
		// otherwise undo the camera and the layer added below.
		Game.Fresh();
		GUIAtlas.Init();
		// Tagged MainCamera so Unity finds it as the main camera; SpriteCamera draws the layers
		// listed in its RenderList.
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<SpriteCamera>();
		// A new layer is drawn only once its number is in RenderList; the draw test clears that
		// list to stop every draw.
		int layer = SpriteCollection.AddLayer();
		SpriteCamera.RenderList.Add(layer);
		return layer;
	}

	static Sprite Pushed(int layer, Rect screen)
	{
		Sprite s = new Sprite(Atlas);
		// The positions are set after pushing; the layer holds the sprite object itself, so these
		// and later changes still reach the next frame's draw.
		SpriteCollection.PushBack(layer, s);
		// A 512 by 256 block at the atlas origin; the draw test expects it as the UV rect (0,
		// 0.75, 0.5, 0.25), with v counted from the bottom.
		s.TexturePosition = new Rect(0, 0, 512, 256);
		s.ScreenPosition = screen;
		return s;
	}

	[Fact]
	public void SpriteCameraDrawsThePushedLayer()
	{
		int layer = Start();
		Sprite a = Pushed(layer, new Rect(100, 50, 200, 100));
		// Scale grows the rect about its centre: 200 by 100 at (100, 50) has its centre at (200,
		// 100), and 1.5 times that size is 300 by 150, so the drawn rect starts at (50, 25).
		a.Scale = 1.5f;
		a.Alpha = 0.5f;
		// A sprite with alpha 0 is not drawn, so three pushed sprites give two draw calls.
		Pushed(layer, new Rect(0, 0, 10, 10)).Alpha = 0;
		Sprite c = Pushed(layer, new Rect(400, 300, 20, 20));
		// Its own material and a 256 by 128 texture; a texture rect covering that whole texture
		// maps to the source rect (0, 0, 1, 1).
		c.RenderMaterial = new Material(Shader.Find("Selrolin/HUDShader")) { name = "ad", mainTexture = new Texture2D(256, 128) { name = "ad" } };
		c.TexturePosition = new Rect(0, 0, 256, 128);
		Game.Frames(1);

		// Draws follow push order: the atlas sprite comes first and the sprite with its own
		// material second.
		Assert.Equal(2, Engine.Drawn.Count);
		DrawCall first = Engine.Drawn[0];
		Assert.Equal(new Rect(50, 25, 300, 150), first.Screen);
		Assert.Equal(new Rect(0, 0.75f, 0.5f, 0.25f), first.Source);
		Assert.Equal(0.5f, first.Color.a);
		Assert.Equal("mChapterAtlas", first.Material);
		Assert.Equal("ad", Engine.Drawn[1].Material);
		Assert.Equal(new Rect(0, 0, 1, 1), Engine.Drawn[1].Source);

		// Removing a sprite from its layer drops its draw on the next frame.
		SpriteCollection.Remove(layer, a);
		Game.Frames(1);
		Assert.Equal("ad", Assert.Single(Engine.Drawn).Material);
		// With no layer in the render list nothing is drawn, even though the layer still holds its
		// sprite.
		SpriteCamera.RenderList.Clear();
		Game.Frames(1);
		Assert.Empty(Engine.Drawn);
		Game.NoExceptions();
	}

	/// <summary>
	/// Each row gives the tween kind, the start and end scale, and the highest and lowest scale
	/// seen on the way: THUMP starts and ends at 1 but swells to 1.2 and dips to 0.65, and ELASTIC
	/// overshoots to 1.25 before it settles at 1.
	/// </summary>
	[Theory]
	[InlineData(SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, 0f, 1f, 1f, 0f)]
	[InlineData(SelrolinGUIInterpolation.InterpolationTypes.THUMP, 1f, 1f, 1.2f, 0.65f)]
	[InlineData(SelrolinGUIInterpolation.InterpolationTypes.SHORTTHUMP, 1f, 1f, 1.05f, 0.95f)]
	[InlineData(SelrolinGUIInterpolation.InterpolationTypes.ELASTIC, 0f, 1f, 1.25f, 0f)]
	[InlineData(SelrolinGUIInterpolation.InterpolationTypes.BOUNCE, 0f, 1f, 1f, 0f)]
	public void TweensScaleToTheirEndOnRealTimeWhilePaused(SelrolinGUIInterpolation.InterpolationTypes kind, float from, float to, float highest, float lowest)
	{
		int layer = Start();
		Sprite s = Pushed(layer, new Rect(0, 0, 10, 10));
		// Game time stands still, so the tween can only finish on real time; Time.time still at 0
		// at the end shows that game time never moved.
		Time.timeScale = 0;
		SelrolinGUIInterpolationInstance tween = SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.SCALE, kind, new Vector3(from, 0, 0), new Vector3(to, 0, 0), 1f);
		// afterTop starts at the end value and only drops once the scale has reached that end; for
		// BOUNCE it records the lowest rebound, 0.55.
		float max = s.Scale, min = s.Scale, afterTop = to;
		// Sixty frames is two seconds, twice the tween's 1 s duration, so every kind must be done
		// by the last frame.
		for (int i = 0; i < 60; i++)
		{
			Game.Frames(1);
			max = Math.Max(max, s.Scale);
			min = Math.Min(min, s.Scale);
			if (max >= to) afterTop = Math.Min(afterTop, s.Scale);
		}

		Assert.False(tween.isActive);
		Assert.Equal(to, s.Scale, 4);
		Assert.Equal(highest, max, 4);
		Assert.Equal(lowest, min, 4);
		if (kind == SelrolinGUIInterpolation.InterpolationTypes.BOUNCE) Assert.Equal(0.55f, afterTop, 4);
		Assert.Equal(0f, Time.time);
		Game.NoExceptions();
	}

	[Fact]
	public void TweensMoveAndFadeAndSurviveASceneLoad()
	{
		int layer = Start();
		Sprite s = Pushed(layer, new Rect(100, 200, 10, 10));
		// POSITION moves the sprite by the given amount from where it stands: (100, 200) plus (50,
		// -20) ends at (150, 180).
		SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT, Vector3.zero, new Vector3(50, -20, 0), 0.5f);
		// ALPHA takes absolute values, here from 1 down to 0.25.
		SelrolinGUIInterpolation.InterpolateGUI(s, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEIN, new Vector3(1, 0, 0), new Vector3(0.25f, 0, 0), 0.5f);
		// Loading a scene must not stop the running tweens.
		Engine.LoadScene("Nowhere");
		// Eight frames is about half of the 0.5 s, so alpha lies strictly between its ends; ten
		// more frames pass the end.
		Game.Frames(8);
		Assert.InRange(s.Alpha, 0.26f, 0.99f);
		Game.Frames(10);

		Assert.Equal(new Rect(150, 180, 10, 10), s.ScreenPosition);
		Assert.Equal(0.25f, s.Alpha);
		Game.NoExceptions();
	}

	[Fact]
	public void ParticlesSpawnAgeAndLeave()
	{
		int layer = Start();
		SelrolinParticle2dSystem system = new SelrolinParticle2dSystem(Atlas, new Rect(0, 0, 16, 16), layer);
		// Every 0.2 s two particles spawn, and each lives 0.5 s.
		system.SpawnRate = 0.2f;
		system.SpawnCount = 2;
		system.ParticleLifespan = 0.5f;
		system.Position = new Vector2(100, 100);
		// Velocity is per frame: 3 px a frame gives the 9 px checked after three frames.
		system.InitialVelocity = new Vector2(3, 0);
		// Each frame multiplies alpha by 0.9, so three frames leave 0.729 of it.
		system.AlphaDampening = 0.9f;
		system.Start();
		Assert.True(Game.Until(() => system.Particles.Count > 0, 30));
		// Stopping spawning right after the first burst keeps exactly that burst of two.
		system.Active = false;
		Assert.Equal(2, system.Particles.Count);
		Sprite p = system.Particles[0].spriteInstance;
		float x = p.ScreenPosition.x, alpha = p.Alpha;
		Game.Frames(3);

		Assert.Equal(x + 9, p.ScreenPosition.x, 3);
		Assert.Equal(alpha * 0.9f * 0.9f * 0.9f, p.Alpha, 4);
		Assert.Equal(2, Engine.Drawn.Count);
		// The 0.5 s lifespan is 15 frames, well inside the 30 allowed; one frame later their draws
		// are gone too.
		Assert.True(Game.Until(() => system.Particles.Count == 0, 30));
		Game.Frames(1);
		Assert.Empty(Engine.Drawn);
		system.Destroy();
		Game.NoExceptions();
	}

	[Fact]
	public void TextLabelLaysOutAndAnimatesItsText()
	{
		int layer = Start();
		Material font = Resources.Load("GUI/Materials/ENGLISH/mTitleAtlas_ENGLISH") as Material;
		// The 'x' has no entry in the numbers atlas, so it is logged as a missing key and skipped.
		// That leaves four glyphs, with the '/' third.
		TextLabel label = new TextLabel(new Rect(100, 50, 0, 0), "12x/3", layer, font, GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke);
		Assert.Contains("Key: _x_ does not exist.", Engine.Output);
		// Glyphs step 25 px from the label's x, and TotalWidth is 4 times 25.
		Assert.Equal(new[] { 100f, 125f, 150f, 175f }, label.Characters.Select(c => c.ScreenPosition.x));
		Assert.Equal(GUIAtlas.TitleAtlas_NUMBERS_WhiteStroke['/'], label.Characters[2].TexturePosition);
		Assert.Equal(100f, label.TotalWidth);

		// Position moves relative to where the label is and alpha goes to an absolute value: the
		// glyphs end 10 right and 20 down, at y 70, with alpha 0.5.
		label.AnimatePosition(new Vector3(10, 20, 0), 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		label.AnimateAlpha(0.5f, 0.2f, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT);
		Game.Frames(10);
		Assert.Equal(new[] { 110f, 135f, 160f, 185f }, label.Characters.Select(c => c.ScreenPosition.x));
		Assert.All(label.Characters, c => Assert.Equal(70f, c.ScreenPosition.y));
		Assert.All(label.Characters, c => Assert.Equal(0.5f, c.Alpha));

		// When animated, the new glyph starts at scale 0 but keeps the label's alpha of 0.5, then
		// grows to scale 1 within 20 frames.
		label.SetText("7", true);
		Assert.Equal(0f, label.Characters[0].Scale);
		Assert.Equal(0.5f, label.Characters[0].Alpha);
		Game.Frames(20);
		Assert.Equal(1f, label.Characters[0].Scale);
		Assert.Single(Engine.Drawn);
		// Clear takes the glyphs off the layer, so nothing is drawn on the next frame.
		label.Clear();
		Game.Frames(1);
		Assert.Empty(Engine.Drawn);
		Game.NoExceptions();
	}

	[Fact]
	public void MatrixBlenderBlendsTheProjectionOnRealTime()
	{
		Game.Fresh();
		MatrixBlender blender = new GameObject("cam").AddComponent<MatrixBlender>();
		Matrix4x4 target = new Matrix4x4();
		target[0, 0] = 3;
		target[1, 3] = -2;
		Time.timeScale = 0;
		// A 1 s blend with timeScale at 0: after 15 frames, half a second, each changed element is
		// roughly halfway, and after 31 frames it sits on the target.
		blender.BlendToMatrix(target, 1f);
		Game.Frames(15);
		Assert.InRange(blender.camera.projectionMatrix[0, 0], 1.5f, 2.5f);
		Assert.InRange(blender.camera.projectionMatrix[1, 3], -1.5f, -0.5f);
		Game.Frames(16);

		Assert.Equal(3f, blender.camera.projectionMatrix[0, 0]);
		Assert.Equal(-2f, blender.camera.projectionMatrix[1, 3]);
		Game.NoExceptions();
	}

	[Fact]
	public void ShaderScrollerAdvancesItsMaterialTime()
	{
		Game.Fresh();
		// The increment depends on the name shared by the object and its material: Water gets 0.1,
		// CMDAtlas_Screens gets 0.005.
		ShaderScroller plain = Scroller("Water");
		ShaderScroller screens = Scroller("CMDAtlas_Screens");
		Game.Frames(30);

		// the value it sets on its material
		FieldInfo time = typeof(ShaderScroller).GetField("incrementValue", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal(0.1f, (float)time.GetValue(plain), 4);
		Assert.Equal(0.005f, (float)time.GetValue(screens), 4);
		Game.NoExceptions();
	}

	static ShaderScroller Scroller(string name)
	{
		GameObject g = new GameObject(name);
		// a renderer's own copy of its material, as Unity names it
		Material own = new Material(Shader.Find("Selrolin/Scroll")) { name = name + " (Instance)" };
		own.SetFloat("_TimeMod", 0);
		g.AddComponent<Renderer>().material = own;
		return g.AddComponent<ShaderScroller>();
	}

	[Fact]
	public void WebLinkButtonOpensItsUrlOnlyWhenTheNetworkIsReachable()
	{
		Game.Fresh();
		UIBtnWWW button = UIBtnWWW.Create("Link", Vector3.zero);
		button.URL = "http://www.studio.example/";
		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		// Before any reachability is set, this tap opens nothing.
		button.OnInput(ref tap);
		Game.Frames(2);
		Assert.DoesNotContain(Engine.Output, l => l.StartsWith("OpenURL"));

		// Once the network is reachable, the same tap logs exactly one OpenURL line.
		Engine.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		button.OnInput(ref tap);
		Game.Frames(2);
		Assert.Single(Engine.Output, l => l == "OpenURL: http://www.studio.example/");
		Game.NoExceptions();
	}

	[Fact]
	public void ActionButtonSetsTheRayState()
	{
		Game.Fresh();
		UIActionBtn button = UIActionBtn.Create("Action", Vector3.zero);
		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		// A tap sets the shared manager's ray state to Momentary; UIManager.instance creates that
		// manager if none exists yet.
		button.OnInput(ref tap);
		Assert.Equal(UIManager.RAY_ACTIVE_STATE.Momentary, UIManager.instance.RayActive);
		Game.NoExceptions();
	}
}
