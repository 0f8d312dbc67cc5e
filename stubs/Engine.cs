// Stand-in for the Unity engine's own loop, which scripts never call: the host side that the
// example and the tests drive. It keeps the scene's objects, runs frames (Start, Update, destroys
// and scene loads at the end of the frame), registers scenes and prefabs, and feeds key presses,
// pointer events and physics contacts to the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		/// <summary>Per-frame work of the stand-ins (tweens); each returns false when done.</summary>
		internal static readonly List<Func<bool>> tickers = new List<Func<bool>> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		internal static string pendingScene;
		internal static int frame;
		public static bool quitRequested { get; internal set; }

		public static void RegisterScene (string name, Action build) { scenes [name] = build; }

		/// <summary>Marks a root object as a prefab: it takes no part in the scene and stays across
		/// loads. With a path, Resources.Load finds it there.</summary>
		public static GameObject Prefab (GameObject root, string path = null)
		{
			root.asset = true;
			if (path != null) {
				prefabs [path] = root;
			}
			return root;
		}

		/// <summary>The scene's root objects, in the order they were made.</summary>
		public static IEnumerable<GameObject> Roots { get { return objects.Where (o => o.live && o.transform.parent == null).ToList (); } }

		public static void PressKey (KeyCode key) { Input.pressed.Add (key); }

		public static void PointerDown (GameObject go) { Pointer<IPointerDownHandler> (go, h => h.OnPointerDown (new PointerEventData ())); }
		public static void PointerUp (GameObject go) { Pointer<IPointerUpHandler> (go, h => h.OnPointerUp (new PointerEventData ())); }
		public static void PointerClick (GameObject go) { Pointer<IPointerClickHandler> (go, h => h.OnPointerClick (new PointerEventData ())); }

		static void Pointer<T> (GameObject go, Action<T> handle)
		{
			foreach (Component c in go.components.ToList ()) {
				if (c is T h && !c.destroyed) {
					Guard (() => handle (h));
				}
			}
		}

		/// <summary>A physics contact: OnCollisionEnter on the scripts of go.</summary>
		public static void Collide (GameObject go, Collider other)
		{
			foreach (Component c in go.components.ToList ()) {
				if (c is MonoBehaviour m) {
					Call (m, "OnCollisionEnter", new Collision { collider = other });
				}
			}
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Frame (float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += dt;
			for (int i = 0; i < behaviours.Count; i++) {
				Behaviour b = behaviours [i];
				if (b.enabled && b.awake && !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy) {
					Guard (() => b.Tick (b.enabledFrame < frame));
				}
			}
			tickers.RemoveAll (t => !t ());
			EndFrame ();
		}

		static void EndFrame ()
		{
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue [0];
				destroyQueue.RemoveAt (0);
				if (o is GameObject go) {
					go.transform.SetParent (null, false);
					Kill (go);
				} else if (o is Component c && !(o is Transform)) {
					c.destroyed = true;
					c.gameObjectField.components.Remove (c);
				}
			}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				foreach (GameObject root in Roots) {
					if (!root.keep) {
						Kill (root);
					}
				}
				scenes [scene] ();
			}
			behaviours.RemoveAll (b => b.destroyed);
			objects.RemoveAll (o => o.destroyed);
			Input.pressed.Clear ();
		}

		static void Kill (GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			foreach (Transform child in go.transform) {
				Kill (child.gameObject);
			}
		}

		/// <summary>Awake (the first time) and OnEnable for the scripts of an object that is made or shown.</summary>
		internal static void Enable (GameObject go)
		{
			if (!go.live) {
				return;
			}
			foreach (Component c in go.components.ToList ()) {
				if (c is Behaviour b) {
					Wake (b);
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.active) {
					Enable (child.gameObject);
				}
			}
		}

		/// <summary>OnDisable for the awake scripts of an object that is hidden.</summary>
		internal static void Disable (GameObject go)
		{
			if (!go.live) {
				return;
			}
			foreach (Component c in go.components.ToList ()) {
				if (c is Behaviour b && b.awake) {
					Call (b, "OnDisable");
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.active) {
					Disable (child.gameObject);
				}
			}
		}

		internal static void Wake (Behaviour b)
		{
			b.enabledFrame = frame;
			if (!b.awake) {
				b.awake = true;
				Call (b, "Awake");
			}
			Call (b, "OnEnable");
		}

		/// <summary>Instantiate: copies the whole hierarchy and the components' fields, with references
		/// into the original pointing into the copy.</summary>
		internal static Object Clone (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree (source, map);
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Key is Component c) {
					for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							if (!f.IsNotSerialized && !f.IsInitOnly) {
								f.SetValue (pair.Value, Remap (f.GetValue (c), map));
							}
						}
					}
				}
			}
			copy.name = source.name + "(Clone)";
			if (copy.active) {
				Enable (copy);
			}
			return (Object)map [original];
		}

		static GameObject CopyTree (GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject (source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			map [source] = go;
			foreach (Component c in source.components) {
				Component copy;
				if (c == source.transform) {
					copy = c is RectTransform ? go.AddComponent<RectTransform> () : go.transform;
				} else {
					copy = (Component)Activator.CreateInstance (c.GetType ());
					go.Attach (copy);
					if (copy is Behaviour b) {
						behaviours.Add (b);
					}
				}
				map [c] = copy;
			}
			foreach (Transform child in source.transform) {
				CopyTree (child.gameObject, map).transform.SetParent (go.transform, false);
			}
			return go;
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is Object o && map.TryGetValue (o, out object inside)) {
				return inside;
			}
			if (value is Object [] array) {
				Array copy = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue (Remap (array [i], map), i);
				}
				return copy;
			}
			return value;
		}

		/// <summary>SendMessage: calls the method on every script of an active object, private ones
		/// included. A missing receiver (with RequireReceiver) or a value of a type that the method
		/// does not take is logged as an error, and nothing is called.</summary>
		internal static void Send (GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (Component c in go.components.ToList ()) {
				MethodInfo m = c is MonoBehaviour && !c.destroyed ? FindMethod (c.GetType (), methodName) : null;
				if (m == null) {
					continue;
				}
				received = true;
				ParameterInfo [] ps = m.GetParameters ();
				if (ps.Length == 0) {
					Guard (() => m.Invoke (c, null));
				} else if (ps.Length == 1 && hasValue && ps [0].ParameterType.IsInstanceOfType (value)) {
					Guard (() => m.Invoke (c, new [] { value }));
				} else {
					Debug.Log (string.Format ("Error: failed to call function {0} of class {1}: it does not take the value {2}", methodName, c.GetType ().Name, value));
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log (string.Format ("Error: SendMessage {0} has no receiver!", methodName));
			}
		}

		/// <summary>Calls a message method of a script, if it has one.</summary>
		internal static void Call (Behaviour b, string methodName, params object [] args)
		{
			MethodInfo m = FindMethod (b.GetType (), methodName);
			if (m != null && m.GetParameters ().Length == args.Length) {
				Guard (() => m.Invoke (b, args));
			}
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		static MethodInfo FindMethod (Type type, string name)
		{
			MethodInfo found;
			if (!methods.TryGetValue ((type, name), out found)) {
				found = methods [(type, name)] = FindDeclared (type, name);
			}
			return found;
		}

		static MethodInfo FindDeclared (Type type, string name)
		{
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == name);
				if (m != null) {
					return m;
				}
			}
			return null;
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		static void Guard (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Debug.Log (inner.GetType ().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}
	}
}
