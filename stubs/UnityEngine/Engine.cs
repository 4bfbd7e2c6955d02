/*
 * Stand-in for the Unity player loop, and the small surface the host drives it through (not
 * Unity's API): the build list and prefab builders, Frame, Wait, Click, PressKey, contacts, the
 * PlayerPrefs file, the list of exceptions thrown by scripts, and Reset for tests.
 *
 * A frame runs Start for scripts that have not started, then FixedUpdate, Update, coroutines and
 * OnDrawGizmos, then destroys what Destroy marked and loads the level LoadLevel asked for.
 * Awake and OnEnable wait while a scene or prefab builder runs, so the builder can set inspector
 * values first; objects made at play time get them at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Every Frame counts as this much game time and runs FixedUpdate exactly once, whereas in
		/// Unity frame length varies and FixedUpdate can run zero or several times in one frame.
		/// </summary>
		internal const float FrameTime = 0.02f;

		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>> ();
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>> ();
		public static readonly List<Exception> Exceptions = new List<Exception> ();
		public static readonly List<string> Lines = new List<string> ();
		public static Action<string> Output = Console.WriteLine;

		static int FrameCount;
		internal static string LevelName = string.Empty;
		internal static int pendingLevel = -1;

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<Object> pendingDestroy = new List<Object> ();
		static readonly List<GameObject> built = new List<GameObject> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static int loading;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int resumeFrame;
		}

		// Live scene objects, oldest first.
		public static IList<GameObject> Objects {
			get { return objects.AsReadOnly (); }
		}

		// PlayerPrefs, key to int or string.
		public static IDictionary<string, object> Prefs {
			get { return PlayerPrefs.values; }
		}

		public static void Log (string line)
		{
			Lines.Add (line);
			if (Output != null) {
				Output (line);
			}
		}

		static void LogException (Exception e)
		{
			Exceptions.Add (e);
			string at = e.StackTrace == null ? string.Empty : e.StackTrace.Split ('\n') [0].Trim ();
			Log (e.GetType ().Name + ": " + e.Message + "\n  " + at);
		}

		internal static void Register (GameObject go)
		{
			objects.Add (go);
			if (loading > 0) {
				built.Add (go);
			}
		}

		internal static void Track (MonoBehaviour mb)
		{
			behaviours.Add (mb);
		}

		// Unity's serialisation: a null public or [SerializeField] field of a [Serializable] class
		// gets a new instance, and a null serialised array or list an empty one.
		internal static void Serialize (object target)
		{
			Serialize (target, 0);
		}

		static void Serialize (object target, int depth)
		{
			if (depth > 7) {
				return;
			}
			for (Type t = target.GetType (); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!(f.IsPublic || f.IsDefined (typeof(SerializeField), false)) || f.IsInitOnly) {
						continue;
					}
					Type ft = f.FieldType;
					bool nested = ft.IsClass && ft != typeof(string) && !typeof(Object).IsAssignableFrom (ft) && ft.IsDefined (typeof(SerializableAttribute), false);
					object value = f.GetValue (target);
					if (value == null) {
						if (ft.IsArray) {
							value = Array.CreateInstance (ft.GetElementType (), 0);
						} else if (ft == typeof(string)) {
							value = string.Empty;
						} else if (nested || (ft.IsGenericType && ft.GetGenericTypeDefinition () == typeof(List<>))) {
							value = Activator.CreateInstance (ft);
						} else {
							continue;
						}
						f.SetValue (target, value);
					}
					if (nested) {
						Serialize (value, depth + 1);
					}
				}
			}
		}

		// Awake (also for disabled scripts) and OnEnable for the scripts of an active object. On
		// activation, scripts already awake get OnEnable again.
		internal static void Awaken (GameObject go, bool activation)
		{
			if (loading > 0 || !go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || (mb.awoken && !activation)) {
					continue;
				}
				if (!mb.awoken) {
					mb.awoken = true;
					Call (mb, "Awake");
				}
				if (mb.enabledFlag && !mb.destroyed && go.activeInHierarchy) {
					Call (mb, "OnEnable");
				}
			}
			if (activation) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					Awaken (child.gameObject, true);
				}
			}
		}

		static MethodInfo Method (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (!methods.TryGetValue (key, out found)) {
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters ().Length <= 1) {
							found = m;
							break;
						}
					}
				}
				methods [key] = found;
			}
			return found;
		}

		// Calls a script's message method, private ones included; an exception is logged and kept.
		internal static bool Call (MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Method (mb.GetType (), name);
			if (m == null) {
				return false;
			}
			int count = m.GetParameters ().Length;
			if (count == 1 && !hasArg) {
				return false;
			}
			try {
				m.Invoke (mb, count == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
			}
			return true;
		}

		internal static void Send (GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			if (go.activeInHierarchy) {
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour && !c.destroyed) {
						received |= Call ((MonoBehaviour)c, name, arg, hasArg);
					}
				}
			}
			if (!received) {
				Log ("SendMessage " + name + " has no receiver!");
			}
		}

		internal static bool PathMatches (Transform t, string path)
		{
			bool rooted = path.StartsWith ("/");
			string[] parts = path.TrimStart ('/').Split ('/');
			for (int i = parts.Length - 1; i >= 0; i--) {
				if (t == null || t.name != parts [i]) {
					return false;
				}
				t = t.parent;
			}
			return !rooted || t == null;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine ();
			r.owner = owner;
			r.body = body;
			if (Step (r)) {
				routines.Add (r);
			}
			return new Coroutine ();
		}

		// Runs a coroutine to its next yield: null (or anything else) waits a frame,
		// WaitForSeconds waits game time.
		static bool Step (Routine r)
		{
			try {
				if (!r.body.MoveNext ()) {
					return false;
				}
			} catch (Exception e) {
				LogException (e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Waits round up to whole 0.02 s frames, at least one. WaitForSeconds(0.05) gives 2.5
			// - 0.0001, which rounds up to 3 frames. The small subtraction keeps an exact multiple
			// such as 0.06 at 3 rather than 4 despite float error. Unlike Unity, a yielded
			// coroutine or other instruction is not waited for, only one frame.
			r.resumeFrame = FrameCount + (wait == null ? 1 : Math.Max (1, (int)Math.Ceiling (wait.seconds / FrameTime - 1e-4)));
			return true;
		}

		internal static void Destroy (Object obj, bool immediate)
		{
			// Destroying a Transform is silently skipped, whereas Unity refuses it with an error
			// message.
			if (ReferenceEquals (obj, null) || obj.destroyed || obj is Transform) {
				return;
			}
			if (immediate) {
				DestroyNow (obj);
			} else {
				pendingDestroy.Add (obj);
			}
		}

		static void DestroyNow (Object obj)
		{
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray ()) {
					DestroyNow (child.gameObject);
				}
				Transform parent = go.transform.parent;
				if (parent != null) {
					parent.children.Remove (go.transform);
				}
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				go.destroyed = true;
				objects.Remove (go);
			} else {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
		}

		static void FlushDestroys ()
		{
			while (pendingDestroy.Count > 0) {
				Object[] list = pendingDestroy.ToArray ();
				pendingDestroy.Clear ();
				foreach (Object obj in list) {
					DestroyNow (obj);
				}
			}
			behaviours.RemoveAll (b => b.destroyed);
			routines.RemoveAll (r => r.owner.destroyed);
		}

		// Runs a scene or prefab builder with Awake and OnEnable held back until it returns.
		internal static void Build (Action builder)
		{
			loading++;
			try {
				builder ();
			} catch (Exception e) {
				LogException (e);
			} finally {
				loading--;
			}
			if (loading == 0) {
				GameObject[] made = built.ToArray ();
				built.Clear ();
				foreach (GameObject go in made) {
					if (!go.destroyed) {
						Awaken (go, false);
					}
				}
			}
		}

		internal static Object Instantiate (Object original)
		{
			GameObject prefab = original as GameObject;
			if (prefab == null || prefab.prefabBuilder == null) {
				// Only a GameObject made by a prefab builder can be copied, and it is copied by
				// running the builder again, so state changed on the original at play time is not
				// carried over. Unity clones any object, scene objects and components included,
				// with their current values.
				throw new ArgumentException ("The Object you want to instantiate is null.");
			}
			GameObject made = null;
			Build (() => {
				made = prefab.prefabBuilder ();
				made.name = made.name + "(Clone)";
			});
			return made;
		}

		static void Load (int index)
		{
			if (index < 0 || index >= Scenes.Count) {
				Log ("Level " + index + " not in the build list");
				return;
			}
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.destroyed && go.transform.parent == null && !go.keep) {
					DestroyNow (go);
				}
			}
			FlushDestroys ();
			LevelName = Scenes [index].Key;
			Build (Scenes [index].Value);
			FlushDestroys ();
		}

		static bool Ready (MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabledFlag && mb.gameObject.activeInHierarchy;
		}

		static void Each (string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray ()) {
				if (Ready (mb) && mb.started) {
					Call (mb, message);
				}
			}
		}

		// ---- host surface ----

		public static void LoadLevel (int index)
		{
			Load (index);
		}

		public static void Frame ()
		{
			FrameCount++;
			for (bool any = true; any;) {
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray ()) {
					if (Ready (mb) && !mb.started) {
						mb.started = any = true;
						Call (mb, "Start");
					}
				}
			}
			Each ("FixedUpdate");
			Each ("Update");
			foreach (Routine r in routines.ToArray ()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
				} else if (FrameCount >= r.resumeFrame && !Step (r)) {
					routines.Remove (r);
				}
			}
			// OnDrawGizmos runs every frame here, though Unity calls it only in the editor.
			// LateUpdate, OnGUI and similar messages are never sent.
			Each ("OnDrawGizmos");
			Input.mouseDown = false;
			Input.keysDown.Clear ();
			FlushDestroys ();
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load (level);
			}
		}

		public static void Wait (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--) {
				Frame ();
			}
		}

		// A left click at a screen point, for one frame.
		public static void Click (Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.mouseDown = true;
			Frame ();
		}

		public static void MovePointer (Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
		}

		public static void PressKey (KeyCode key)
		{
			Input.keysDown.Add (key);
			Frame ();
		}

		// Sends a trigger (OnTrigger...) or collision (OnCollision...) message to target with
		// other's collider.
		public static void Contact (GameObject target, string message, GameObject other)
		{
			Collider collider = other.GetComponent<Collider> ();
			if (collider == null) {
				throw new ArgumentException (other.name + " has no collider");
			}
			if (message.StartsWith ("OnCollision")) {
				Collision collision = new Collision ();
				collision.otherCollider = collider;
				Send (target, message, collision, true);
			} else {
				Send (target, message, collider, true);
			}
		}

		public static void LoadPrefs (string path)
		{
			PlayerPrefs.values.Clear ();
			if (!File.Exists (path)) {
				return;
			}
			foreach (string line in File.ReadAllLines (path)) {
				string[] parts = line.Split ('\t');
				if (parts.Length != 3) {
					continue;
				}
				string key = Unescape (parts [1]);
				if (parts [0] == "I") {
					PlayerPrefs.values [key] = int.Parse (parts [2]);
				} else {
					PlayerPrefs.values [key] = Unescape (parts [2]);
				}
			}
		}

		public static void SavePrefs (string path)
		{
			StringBuilder text = new StringBuilder ();
			foreach (KeyValuePair<string, object> pair in PlayerPrefs.values) {
				text.Append (pair.Value is int ? "I\t" : "S\t").Append (Escape (pair.Key)).Append ('\t').Append (Escape (pair.Value.ToString ())).Append ('\n');
			}
			File.WriteAllText (path, text.ToString ());
		}

		static string Escape (string s)
		{
			return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n");
		}

		static string Unescape (string s)
		{
			return s.Replace ("\\n", "\n").Replace ("\\t", "\t").Replace ("\\\\", "\\");
		}

		// Empties the scene, PlayerPrefs, input and logs; the build list and prefabs stay.
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				DestroyNow (go);
			}
			objects.Clear ();
			behaviours.Clear ();
			routines.Clear ();
			pendingDestroy.Clear ();
			built.Clear ();
			loading = 0;
			pendingLevel = -1;
			FrameCount = 0;
			LevelName = string.Empty;
			PlayerPrefs.values.Clear ();
			Input.mouseDown = false;
			Input.keysDown.Clear ();
			Input.mousePosition = Vector3.zero;
			AudioListener.volume = 1;
			Exceptions.Clear ();
			Lines.Clear ();
			global::PlayGameServices.signedIn = false;
			global::PlayGameServices.Unlocked.Clear ();
		}
	}
}
