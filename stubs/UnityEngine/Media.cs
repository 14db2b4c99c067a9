// Stand-in for the Unity engine's animation, audio, particle, sprite, collider, camera ray and physics
// raycast, renderer, material, texture, GUI and Android types.
// They keep state only (playing or not, clip, time): the renderer, the audio device and the
// Android runtime are not rebuilt.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float time;
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name) { return this[name] != null && this[name].enabled; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
			if (this.clip == null) this.clip = clip;
		}

		public bool Play() { return clip != null && Play(states.First(s => s.clip == clip).name); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			// The mode argument is ignored and every state is stopped, as with StopAll, unlike
			// Unity, where StopSameLayer stops only the same layer's animations.
			foreach (AnimationState s in states) s.enabled = false;
			state.enabled = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }

		public int GetClipCount() { return states.Count; }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public int particleCount;

		public void Play() { isPlaying = true; particleCount = 1; }
		public void Clear() { particleCount = 0; }
	}

	public class Rigidbody2D : Component
	{
		public float angularVelocity;

		/// <summary>
		/// The torque is added straight to angularVelocity, with no mass, inertia or time step,
		/// unlike Unity's physics.
		/// </summary>
		public void AddTorque(float torque) { angularVelocity += torque; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Bounds bounds;
	}

	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	/// <summary>
	/// A screen point is taken as the world point straight ahead of the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0, 0, 1)); }
	}

	/// <summary>
	/// A ray hits the first enabled collider whose bounds hold its x and y.
	/// </summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Bounds b = c.bounds;
				if (c.enabled && System.Math.Abs(ray.origin.x - b.center.x) <= b.extents.x && System.Math.Abs(ray.origin.y - b.center.y) <= b.extents.y)
				{
					hit.collider = c;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, b.center.z - b.extents.z);
					return true;
				}
			}
			return false;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTexture(string name, Texture texture) { textures[name] = texture; if (name == "_MainTex") mainTexture = texture; }
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public Material[] materials { get { return new[] { material }; } }
	}

	public class BoxCollider : Collider { }

	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		/// <summary>
		/// The button always reports false, unlike Unity, which returns true on the frame it is
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T GetStatic<T>(string fieldName) { return default(T); }
	}
}
