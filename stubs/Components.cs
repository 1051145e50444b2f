// Stand-in for UnityEngine's built-in components (Camera, Renderer, LineRenderer, Collider, CharacterController,
// ParticleEmitter, Animation, AudioSource, AudioListener): they keep their state; nothing is rendered, heard or simulated.
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return Engine.Objects.Where(g => g.active && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>())
					.FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera mainCamera { get { return main; } }
		public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
		/// <summary>The ray from the camera through the screen point (bottom-left origin), with Unity's default 60° field of view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)System.Math.Tan(System.Math.PI / 6), aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * tan * aspect, (position.y / Screen.height * 2f - 1f) * tan, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
	}

	public sealed class LineRenderer : Renderer
	{
		// nothing is rendered and nothing reads the line back
		public void SetWidth(float start, float end) { }
		public void SetVertexCount(int count) { }
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;
		public virtual Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public sealed class CharacterController : Collider
	{
		// Unity's default capsule: radius 0.5, height 2
		public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(1f, 2f, 1f)); } }
		/// <summary>No physics: the controller moves the whole way.</summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		public bool Play(string animation) { return true; }
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public void Play()
		{
			Engine.Sounds.Add(clip != null ? clip.name : "");
		}
		public void Stop() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Engine.Sounds.Add(clip != null ? clip.name : "");
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
