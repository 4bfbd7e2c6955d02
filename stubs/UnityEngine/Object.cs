/*
 * Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
 * Behaviour, MonoBehaviour): the members the game's scripts call. A destroyed object compares
 * equal to null and converts to false, as in Unity. The life cycle itself runs in Engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) {
				return IsNull (a) && IsNull (b);
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object ? this == (Object)other : (other == null && destroyed);
		}

		public override int GetHashCode ()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}

		public static void Destroy (Object obj)
		{
			Engine.Destroy (obj, false);
		}

		public static void DestroyImmediate (Object obj)
		{
			Engine.Destroy (obj, true);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) {
				go.transform.root.gameObject.keep = true;
			}
		}

		public static Object Instantiate (Object original)
		{
			return Engine.Instantiate (original);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool keep;
		internal Func<GameObject> prefabBuilder;
		/// <summary>
		/// Any string is accepted here, and FindGameObjectsWithTag gives an empty array for an
		/// unknown tag, while Unity throws for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			Attach (new Transform ());
			Engine.Register (this);
		}

		// A prefab asset: not in the scene; Instantiate runs its builder.
		internal GameObject (string name, Func<GameObject> builder)
		{
			// No Transform is attached, so transform gives null on this object, whereas in Unity
			// every GameObject has one.
			this.name = name;
			prefabBuilder = builder;
		}

		public Transform transform {
			get { return components.Count > 0 ? (Transform)components [0] : null; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				Transform parent = transform.parent;
				return !destroyed && active && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			// Turning an active object off makes no call here, whereas Unity calls OnDisable on
			// its enabled behaviours.
			active = value;
			if (!was && activeInHierarchy) {
				Engine.Awaken (this, true);
			}
		}

		Component Attach (Component c)
		{
			c.owner = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach ((Component)Activator.CreateInstance (type));
			Engine.Serialize (c);
			if (c is MonoBehaviour) {
				Engine.Track ((MonoBehaviour)c);
				Engine.Awaken (this, false);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)c;
				}
			}
			return null;
		}

		public Camera camera { get { return GetComponent<Camera> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public void SendMessage (string methodName)
		{
			Engine.Send (this, methodName, null, false);
		}

		public void SendMessage (string methodName, object value)
		{
			Engine.Send (this, methodName, value, true);
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.Objects) {
				if (go.activeInHierarchy && Engine.PathMatches (go.transform, name)) {
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Engine.Objects) {
				if (go.activeInHierarchy && go.tag == tag) {
					found.Add (go);
				}
			}
			return found.ToArray ();
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T> () where T : Component
		{
			return owner.GetComponent<T> ();
		}

		public Camera camera { get { return owner.camera; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.animation; } }
	}

	public class Behaviour : Component {
		internal bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				bool was = enabledFlag;
				// Only the off-to-on change calls anything; Unity also calls OnDisable when an
				// enabled behaviour on an active object is turned off.
				enabledFlag = value;
				if (!was && value && this is MonoBehaviour && ((MonoBehaviour)this).awoken && gameObject.activeInHierarchy) {
					Engine.Call ((MonoBehaviour)this, "OnEnable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction {
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}
}
