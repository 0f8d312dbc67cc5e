// Stand-in for Unity's runtime services and plain components (UnityEngine.Time, Input,
// Application, Screen, Debug, Resources, Camera, Physics, colliders, Rigidbody, Animator, audio,
// sprites, materials, NavMeshAgent and NavMeshObstacle). Components record what they are told;
// NavMeshAgent walks straight to its destination; Physics.Raycast sees sphere colliders only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		internal static float time;
		internal static float unscaledTime;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		/// <summary>True in the one frame in which the host pressed the key.</summary>
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }
	}

	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		/// <summary>The game's platform: its back key is Escape.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>The folder that PERSISTENT_DATA_PATH names, else ./save.</summary>
		public static string persistentDataPath {
			get { return Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH") ?? Path.GetFullPath ("save"); }
		}

		public static void Quit () { Engine.quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite> ();

		public static Object Load (string path)
		{
			GameObject prefab;
			return Engine.prefabs.TryGetValue (path, out prefab) ? prefab : null;
		}

		/// <summary>A Sprite for the placeholder image Resources/&lt;path&gt;.png beside the program.</summary>
		public static Object Load (string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof (Sprite)) {
				return Load (path);
			}
			Sprite sprite;
			if (!sprites.TryGetValue (path, out sprite) && File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"))) {
				sprite = new Sprite { name = Path.GetFileName (path) };
				sprites [path] = sprite;
			}
			return sprite;
		}
	}

	public class Camera : Behaviour
	{
		const float fieldOfView = 60f;

		/// <summary>The camera of the object tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go ? go.GetComponent<Camera> () : null;
			}
		}

		/// <summary>A ray from the camera through a screen point (pixels, y up).</summary>
		public Ray ScreenPointToRay (Vector3 pos)
		{
			float h = (float)Math.Tan (fieldOfView * Math.PI / 360);
			float x = (pos.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height;
			float y = (pos.y / Screen.height * 2 - 1) * h;
			return new Ray (transform.position, transform.rotation * new Vector3 (x, y, 1));
		}
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>The nearest active sphere collider along the ray.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.objects.Where (o => o.live && o.activeInHierarchy)) {
				foreach (SphereCollider s in go.components.OfType<SphereCollider> ()) {
					Vector3 oc = ray.origin - s.transform.position;
					float b = Vector3.Dot (oc, ray.direction);
					float disc = b * b - (Vector3.Dot (oc, oc) - s.radius * s.radius);
					if (disc < 0) {
						continue;
					}
					float t = -b - (float)Math.Sqrt (disc);
					t = t >= 0 ? t : -b + (float)Math.Sqrt (disc);
					if (t >= 0 && t < nearest) {
						nearest = t;
						hitInfo.collider = s;
					}
				}
			}
			return hitInfo.collider != null;
		}
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		/// <summary>The forces it was given, added up.</summary>
		Vector3 force;

		public void AddForce (Vector3 force, ForceMode mode) { this.force += force; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string lastTrigger { get; private set; }
		public readonly SortedDictionary<string, int> integers = new SortedDictionary<string, int> ();

		public void SetTrigger (string name) { lastTrigger = name; }
		public void SetInteger (string name, int value) { integers [name] = value; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>The clip that the last Play started.</summary>
		public AudioClip playing { get; private set; }

		public void Play () { playing = clip; }
	}

	public class Texture2D : Object
	{
		public int width = 1;
		public int height = 1;
	}

	public class Sprite : Object
	{
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
	}

	public class Material : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class NavMeshAgent : Behaviour
	{
		const float speed = 1f;
		Vector3 destination;
		bool hasDestination;

		public void SetDestination (Vector3 target)
		{
			destination = target;
			hasDestination = true;
		}

		/// <summary>Moves straight toward the destination at its speed.</summary>
		internal override void Tick (bool fullFrame)
		{
			if (hasDestination) {
				transform.position = Vector3.MoveTowards (transform.position, destination, speed * Time.deltaTime);
			}
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public float radius = 0.5f;
	}
}
