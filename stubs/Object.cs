// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): objects, hierarchy, components and messages, driven by
// the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object tests false and compares equal to null.</summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		public static Object Instantiate (Object original) { return Engine.Clone (original); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Clone (original);
			Transform t = copy is GameObject go ? go.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) { Engine.destroyQueue.Add (obj); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool asset;
		internal bool keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; internal set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>In a scene: neither destroyed nor part of a registered prefab.</summary>
		internal bool live { get { return !destroyed && !transform.root.gameObject.asset; } }

		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			bool wasActive = activeInHierarchy;
			active = value;
			if (value && activeInHierarchy) {
				Engine.Enable (this);
			} else if (wasActive) {
				Engine.Disable (this);
			}
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) {
					return t;
				}
			}
			return default (T);
		}

		public T [] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>AddComponent&lt;RectTransform&gt;() replaces the Transform, as in Unity.</summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			if (c is Transform rect) {
				Transform old = transform;
				rect.localPosition = old.localPosition;
				rect.localRotation = old.localRotation;
				rect.localScale = old.localScale;
				rect.SetParent (old.parent, false);
				old.SetParent (null, false);
				foreach (Transform child in old) {
					child.SetParent (rect, false);
				}
				components.Remove (old);
				transform = rect;
			}
			Attach (c);
			if (c is Behaviour b) {
				Engine.behaviours.Add (b);
				if (live && activeInHierarchy) {
					Engine.Wake (b);
				}
			}
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public void SendMessage (string methodName) { Engine.Send (this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { Engine.Send (this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { Engine.Send (this, methodName, null, false, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { Engine.Send (this, methodName, value, true, options); }

		public void SendMessageUpwards (string methodName, SendMessageOptions options) { SendMessageUpwards (methodName, null, false, options); }
		public void SendMessageUpwards (string methodName, object value, SendMessageOptions options) { SendMessageUpwards (methodName, value, true, options); }

		void SendMessageUpwards (string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			// The options argument is ignored: every object up the chain is sent with
			// DontRequireReceiver, so nothing is reported when none has the method, unlike Unity
			// with RequireReceiver.
			for (Transform t = transform; t != null; t = t.parent) {
				Engine.Send (t.gameObject, methodName, value, hasValue, SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>The first active object in a scene with that name.</summary>
		public static GameObject Find (string name)
		{
			// Matches the whole name only; Unity treats a name containing '/' as a path, which
			// finds nothing here.
			return Engine.objects.FirstOrDefault (o => o.name == name && o.live && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			// Any tag is accepted: an unknown one gives null here, unlike Unity, which throws for
			// a tag that is not defined.
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.live && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectField;

		/// <summary>As in Unity, reading it from a destroyed component throws.</summary>
		public GameObject gameObject {
			get {
				if (destroyed) {
					throw new MissingReferenceException ("The object of type '" + GetType ().Name + "' has been destroyed but you are still trying to access it.");
				}
				return gameObjectField;
			}
			internal set { gameObjectField = value; }
		}
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Only the getter is overridden, so setting name on a component stores it in the component
		/// and renames nothing, unlike Unity, where it renames the GameObject.
		/// </summary>
		public override string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage (methodName, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { gameObject.SendMessage (methodName, value, options); }
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException (string message) : base (message) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		[NonSerialized] internal bool awake;
		[NonSerialized] internal int enabledFrame;

		/// <summary>Called once a frame by the engine while the object is active and enabled.</summary>
		internal virtual void Tick (bool fullFrame) { }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public static void print (object message) { Debug.Log (message); }

		internal override void Tick (bool fullFrame)
		{
			if (!started) {
				started = true;
				Engine.Call (this, "Start");
			}
			if (fullFrame) {
				Engine.Call (this, "Update");
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public void SetParent (Transform p) { SetParent (p, true); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 position = this.position;
			Quaternion rotation = this.rotation;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = p;
			if (p != null) {
				p.children.Add (this);
			}
			// Only position and rotation are restored and scale is left as it was, unlike Unity,
			// which also adjusts localScale to keep the world scale.
			if (worldPositionStays) {
				this.position = position;
				this.rotation = rotation;
			}
		}

		/// <summary>A path of child names joined by '/', inactive children included.</summary>
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public Vector3 position {
			// Parent scale is left out, unlike Unity, where a scaled parent scales the child's
			// offset too.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }

		public void LookAt (Transform target) { LookAt (target.position); }

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-6f) {
				rotation = Quaternion.LookRotation (d);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
