// Stand-in for UnityEngine's static services (Time, Screen, Input, Application, Debug, Physics, GUI, iPhoneUtils,
// AndroidJavaObject), the yield instructions, WWW, enums and attributes. The host (player/ or a test) sets input,
// screen and platform answers through Engine; platform calls are logged; casts test the colliders' boxes (no simulation).
// GUI draws nothing; its button answers the host's pointer.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		/// <summary>Scaled; inside FixedUpdate the scaled fixed step.</summary>
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale { get { return (float)Engine.timeScale; } set { Engine.timeScale = value < 0 ? 0 : value; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
	}

	public static class Screen
	{
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		public static int touchCount { get { return Engine.mouseHeld ? 1 : 0; } }
		public static DeviceOrientation deviceOrientation { get { return Engine.DeviceOrientation; } }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 ? Engine.mouseHeld && !Engine.mouseHeldLastFrame : Engine.keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return key == KeyCode.Mouse0 ? Engine.mouseHeld : Engine.keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseHeld && !Engine.mouseHeldLastFrame; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static string loadedLevelName { get { return Engine.loadedLevel; } }
		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
		public static void Quit() { Engine.Log("Application.Quit"); Engine.QuitRequested = true; }
		public static NetworkReachability internetReachability { get { return Engine.InternetReachability; } }
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Casts against the colliders' bounds as boxes: active objects whose layer is in the mask, triggers left out.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject g in Engine.Objects)
			{
				if (!g.active || (layerMask & 1 << g.layer) == 0) continue;
				foreach (Component c in g.Live)
				{
					float t;
					if (c is Collider col && !col.isTrigger && Enters(col.bounds, ray, out t) && t <= distance)
					{
						distance = t;
						hitInfo.collider = col;
						hitInfo.point = ray.origin + ray.direction * t;
					}
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Raycast(start, end - start, Vector3.Distance(start, end), layerMask); }

		// slab test: the distance at which the ray enters the box; as in Unity, a ray that starts inside does not hit it
		static bool Enters(Bounds b, Ray ray, out float enter)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { b.center.x, b.center.y, b.center.z }, h = { b.size.x / 2f, b.size.y / 2f, b.size.z / 2f };
			float exit = float.MaxValue;
			enter = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (Math.Abs(o[i] - c[i]) > h[i]) return false;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter > 0f && enter <= exit;
		}
	}

	/// <summary>Immediate-mode GUI (top-left origin): nothing is drawn; a button answers true on the frame the host's
	/// press is released inside it.</summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return Engine.mouseHeldLastFrame && !Engine.mouseHeld && position.Contains(new Vector2(Engine.mousePosition.x, Screen.height - Engine.mousePosition.y));
		}
		public static string TextArea(Rect position, string text) { return text; }
		public static string TextField(Rect position, string text) { return text; }
		public static void Label(Rect position, string text) { }
	}

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			Engine.Log("PlayMovie: " + path);
		}
	}

	/// <summary>A Java object of the Android player: calls go to the handler the host registers.</summary>
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string methodName, params object[] args)
		{
			if (Engine.JavaCallHandler != null) Engine.JavaCallHandler(methodName, args);
			else Engine.Log("AndroidJavaObject " + className + "." + methodName + ": no Java side");
		}
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(FieldType);
		}
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

	#region Yield instructions
	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal double until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// <summary>A download: fails at once while the host says the network is not reachable.</summary>
	public sealed class WWW
	{
		readonly Task<byte[]> download;
		string failure;
		public WWW(string url)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable) failure = "Could not resolve host: no network";
			else download = new HttpClient().GetByteArrayAsync(url);
		}
		internal bool isDone { get { return download == null || download.IsCompleted; } }
		public string error { get { return failure ?? (download != null && download.IsFaulted ? download.Exception.GetBaseException().Message : null); } }
		public string text { get { return error == null && download != null && isDone ? System.Text.Encoding.UTF8.GetString(download.Result) : ""; } }
		public Texture2D texture
		{
			get
			{
				byte[] b = error == null && download != null && isDone ? download.Result : new byte[0];
				// a PNG header gives the size; other data makes an empty texture
				bool png = b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return new Texture2D(png ? b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19] : 0, png ? b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] : 0);
			}
		}
	}
	#endregion

	#region Enums and attributes
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum PrimitiveType { Cube = 3 }
	public enum DeviceOrientation { LandscapeLeft = 3, LandscapeRight = 4 }
	public enum ScreenOrientation { LandscapeLeft = 3, LandscapeRight = 4 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
	public enum KeyCode
	{
		Escape = 27, H = 104, M = 109, Menu = 319, Mouse0 = 323
	}
	public enum iPhoneMovieControlMode { Hidden = 3 }
	public enum iPhoneMovieScalingMode { AspectFill = 2 }

	public sealed class HideInInspector : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type requiredComponent;
		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}
	#endregion
}
