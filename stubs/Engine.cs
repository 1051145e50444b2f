// Stand-in for the Unity player loop (not Unity's API): the objects of the scene, the frame loop with
// Awake/Start/FixedUpdate/Update/LateUpdate, coroutines, Invoke, end-of-frame Destroy, scene loads through
// the builder that the host registers, and the host's side of input, screen, log and drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>One Graphics.DrawTexture call of the last rendered frame.</summary>
	public struct DrawCall
	{
		public Rect Screen;
		public Rect Source;
		public string Texture;
		public string Material;
		public Color Color;
	}

	public static class Engine
	{
		// the frame step, in seconds of both game and real time
		const float FrameStep = 1f / 30f;

		/// <summary>Builds the scene of that name; the start (player/) registers it.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Receives AndroidJavaObject.Call(method, args); the start registers it.</summary>
		public static Action<string, object[]> JavaCallHandler;
		/// <summary>Every line the game logged (Debug.Log, print, errors), in order.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>The exceptions the game's code threw and the loop caught.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>The names of the clips played, in order.</summary>
		public static readonly List<string> Sounds = new List<string>();
		/// <summary>What Graphics.DrawTexture drew in the last rendered frame.</summary>
		public static List<DrawCall> Drawn = new List<DrawCall>();
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> startPending = new List<Component>();
		static readonly List<Object> destroyPending = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static List<DrawCall> drawing = new List<DrawCall>();
		static string pendingScene;
		static bool inEndOfFrame;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseHeldLastFrame;
		internal static Vector3 mousePosition;

		internal static int frameCount;
		internal static double time, realtime, timeScale = 1;
		internal static float deltaTime;
		internal static bool inFixedUpdate;
		internal static int screenWidth = 960, screenHeight = 640;
		internal static string loadedLevel = "";
		internal static string dataPath;
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static NetworkReachability InternetReachability = NetworkReachability.NotReachable;
		internal static DeviceOrientation DeviceOrientation = DeviceOrientation.LandscapeLeft;

		internal static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed && !g.pendingDestroy).ToList(); } }
		public static string PersistentDataPath
		{
			get { if (dataPath == null) { dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data"); Directory.CreateDirectory(dataPath); } return dataPath; }
			set { Directory.CreateDirectory(value); dataPath = value; PreviewLabs.PlayerPrefs.Unload(); }
		}

		/// <summary>Forgets every object, coroutine, input, log line and cached asset, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
			}
			objects.Clear(); startPending.Clear(); destroyPending.Clear(); routines.Clear(); invokes.Clear();
			Output.Clear(); Exceptions.Clear(); Sounds.Clear(); Drawn = new List<DrawCall>(); drawing = new List<DrawCall>();
			keysDown.Clear(); mouseHeld = mouseHeldLastFrame = false; mousePosition = Vector3.zero;
			pendingScene = null; loadedLevel = ""; QuitRequested = false; inEndOfFrame = false;
			frameCount = 0; time = realtime = 0; timeScale = 1; deltaTime = 0;
			screenWidth = 960; screenHeight = 640; assets.Clear(); AudioListener.volume = 1;
			InternetReachability = NetworkReachability.NotReachable;
			PreviewLabs.PlayerPrefs.Unload();
		}

		internal static void Log(string line)
		{
			Output.Add(line);
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		#region Host input
		/// <summary>Mouse (touch) position with Unity's bottom-left origin, and whether it is held.</summary>
		public static void SetMouse(float x, float y, bool held)
		{
			mousePosition = new Vector3(x, y, 0);
			mouseHeld = held;
		}
		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>Loads the scene now, as Application.LoadLevel does at the end of a frame.</summary>
		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			DoPendingLoad();
		}

		/// <summary>The collider enters the trigger of that object: OnTriggerEnter on its components.</summary>
		public static void TriggerEnter(GameObject trigger, Collider other)
		{
			foreach (Component c in trigger.Live.ToList())
				if (c is Behaviour) Call(c, "OnTriggerEnter", other);
		}

		/// <summary>Sends the message to every live behaviour, as Unity does for OnApplicationPause and OnApplicationQuit.</summary>
		static void Broadcast(string message, object value)
		{
			foreach (GameObject g in Objects)
				foreach (Component c in g.Live.ToList())
					if (c is MonoBehaviour) Call(c, message, value);
		}
		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void Quit() { Broadcast("OnApplicationQuit", null); }

		/// <summary>A prefab: an object outside the scene whose components wake only in its clones.</summary>
		public static GameObject CreateAsset(string name) { return new GameObject(name, true); }
		#endregion

		#region Frame loop
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		public static void Frame()
		{
			frameCount++;
			realtime += FrameStep;
			// deltaTime here is always the fixed step times timeScale, while in Unity it follows
			// the real duration of each frame.
			deltaTime = (float)(FrameStep * timeScale);
			time += deltaTime;

			foreach (Component c in startPending.ToList())
			{
				if (c.destroyed || c.pendingDestroy) { startPending.Remove(c); continue; }
				if (!Runs(c)) continue;
				startPending.Remove(c);
				Call(c, "Start", null);
			}

			inFixedUpdate = true;
			// FixedUpdate runs exactly once per frame here, while Unity runs it on its own fixed
			// timestep (0.02 s by default), zero or more times per frame.
			Each("FixedUpdate");
			Resume(w => w is WaitForFixedUpdate);
			inFixedUpdate = false;

			Each("Update");
			Resume(w => w == null || w is WaitForSeconds ws && time >= ws.until || w is WWW www && www.isDone
				|| w is Coroutine co && co.done || !(w is WaitForSeconds || w is WWW || w is Coroutine || w is WaitForEndOfFrame || w is WaitForFixedUpdate));
			foreach (Invocation inv in invokes.ToList())
			{
				if (time < inv.at || inv.frame >= frameCount) continue;
				invokes.Remove(inv);
				if (Live(inv.owner)) Call(inv.owner, inv.method, null);
			}
			Each("LateUpdate");

			drawing = new List<DrawCall>();
			foreach (GameObject g in Objects)
			{
				Camera cam = g.GetComponent<Camera>();
				if (cam == null || !cam.enabled || !g.active) continue;
				foreach (Component c in g.Live.ToList())
					if (c is Behaviour b && b.enabled) Call(c, "OnPostRender", null);
			}
			// OnGUI is called once per frame here, while Unity calls it several times per frame,
			// once for each GUI event such as layout and repaint.
			Each("OnGUI");
			Drawn = drawing;

			inEndOfFrame = true;
			Resume(w => w is WaitForEndOfFrame);
			inEndOfFrame = false;

			DoDestroys();
			DoPendingLoad();
			keysDown.Clear();
			mouseHeldLastFrame = mouseHeld;
		}

		static bool Runs(Component c)
		{
			return c.go != null && c.go.active && !c.pendingDestroy && !c.destroyed && (!(c is Behaviour b) || b.enabled);
		}

		static void Each(string message)
		{
			foreach (GameObject g in Objects)
				foreach (Component c in g.Live.ToList())
					if (c is MonoBehaviour && Runs(c) && !startPending.Contains(c)) Call(c, message, null);
		}

		internal static void Draw(DrawCall call) { drawing.Add(call); }
		#endregion

		#region Objects
		internal static void Register(GameObject g) { objects.Add(g); }

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour) || c.awake || !c.go.active) return;
			c.awake = true;
			Call(c, "Awake", null);
			startPending.Add(c);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (g != null) g.kept = true;
		}

		internal static void ScheduleDestroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed || obj.pendingDestroy || obj is Transform) return;
			obj.pendingDestroy = true;
			destroyPending.Add(obj);
		}

		static void DoDestroys()
		{
			while (destroyPending.Count > 0)
			{
				Object o = destroyPending[0];
				destroyPending.RemoveAt(0);
				DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour) Call(c, "OnDestroy", null);
				routines.RemoveAll(r => r.owner == c);
				invokes.RemoveAll(i => i.owner == c);
				startPending.Remove(c);
				if (c.go != null && !(c is Transform)) c.go.components.Remove(c);
			}
			o.pendingDestroy = false;
			o.destroyed = true;
		}

		static void DoPendingLoad()
		{
			if (pendingScene == null) return;
			string scene = pendingScene;
			pendingScene = null;
			DoDestroys();
			foreach (GameObject g in objects.ToList())
				if (!g.kept) DestroyNow(g);
			loadedLevel = scene;
			if (SceneBuilder == null) { Log("LoadLevel: no scene builder for '" + scene + "'"); return; }
			try { SceneBuilder(scene); } catch (Exception e) { LogException(e); }
		}

		internal static void RequestLoad(string name) { pendingScene = name; }

		internal static Object Clone(Object original)
		{
			// Instantiating a Component returns that same component here, while Unity clones its
			// GameObject and returns the copy's matching component.
			if (!(original is GameObject src)) return original;
			GameObject copy = new GameObject(src.name + "(Clone)") { tag = src.tag, active = src.active };
			copy.transform.position = src.transform.position;
			copy.transform.rotation = src.transform.rotation;
			var map = new Dictionary<Component, Component> { { src.transform, copy.transform } };
			foreach (Component c in src.components.Where(c => !(c is Transform)).ToList())
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var pair in map)
				if (!(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			foreach (Component n in copy.components.ToList()) Awaken(n);
			return copy;
		}

		// copies what Unity serialises: values, strings, object references (own components remapped) and lists of them
		static void CopyFields(Component from, Component to, Dictionary<Component, Component> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				// Every instance field is copied, private ones included, except readonly ones.
				// Unity's Instantiate copies only serialised fields, so a private field without
				// SerializeField carries its value into the clone here but goes back to its
				// default in Unity.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					object v = f.GetValue(from);
					if (v is Component own && map.ContainsKey(own)) v = map[own];
					else if (v is Array a) v = a.Clone();
					else if (v is IList list && f.FieldType.IsGenericType) v = Activator.CreateInstance(f.FieldType, list);
					else if (v != null && !(v is string) && !(v is Object) && !f.FieldType.IsValueType) continue;
					f.SetValue(to, v);
				}
			}
		}

		internal static bool Live(Object o) { return (object)o != null && !o.destroyed && !o.pendingDestroy; }

		internal static Type FindType(string name)
		{
			lock (typeCache)
			{
				Type t;
				if (typeCache.TryGetValue(name, out t)) return t;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
					t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
					if (t != null) break;
				}
				if (t != null) typeCache[name] = t;
				return t;
			}
		}
		#endregion

		#region Messages
		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "|" + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methodCache[key] = m;
			return m;
		}

		internal static bool TryInvoke(Component target, string name, object value, out object result)
		{
			result = null;
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			try
			{
				result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (Exception e) { LogException(e); }
			return true;
		}

		/// <summary>Calls the message method by name, private ones included; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(Component target, string name, object value)
		{
			object result;
			if (!TryInvoke(target, name, value, out result)) return false;
			if (result is IEnumerator e && target is MonoBehaviour mb) StartRoutine(mb, e, null);
			return true;
		}
		#endregion

		#region Coroutines
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public object wait;
			public int frame;
			public Coroutine handle;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public int frame;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name, handle = new Coroutine() };
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (name == null || r.name == name)).ToList())
				End(r);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = time + delay, frame = frameCount });
		}

		static void End(Routine r)
		{
			routines.Remove(r);
			r.handle.done = true;
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || !routines.Contains(r)) { End(r); return; }
			object w = r.body.Current;
			if (w is IEnumerator nested && r.owner != null) w = StartRoutine(r.owner, nested, null);
			if (w is WaitForSeconds ws) ws.until = time + ws.seconds;
			r.wait = w;
			r.frame = w is WaitForEndOfFrame && !inEndOfFrame ? frameCount - 1 : frameCount;
		}

		static void Resume(Func<object, bool> ready)
		{
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r) || r.frame >= frameCount) continue;
				// A routine here ends only when its owner is destroyed or pending destruction,
				// while Unity also stops a behaviour's coroutines when its GameObject is
				// deactivated.
				if (r.owner != null && (r.owner.destroyed || r.owner.pendingDestroy)) { End(r); continue; }
				if (ready(r.wait)) Step(r);
			}
		}
		#endregion
	}
}
