/*
 * The host's typed commands, one a line (see README): the player's clicks, keys, waiting and
 * contacts, and the editor's inspector, scene loading and views of the scene and PlayerPrefs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host {
	/// <summary>
	/// Run is the single entry for a typed line: it splits the line into words, picks a case by the
	/// first word and turns any exception into an "error: ..." reply, so a bad line never ends the
	/// input loop. Object, Active and Part turn names into objects and components, and Inspector
	/// reads and writes their fields. PrefsPath and Quit are shared with the program's read loop.
	/// </summary>
	public static class Commands {
		public static string PrefsPath = "playerprefs.txt";
		/// <summary>
		/// Set only by the quit command; once it is true, the program reads no further lines and
		/// skips its own save.
		/// </summary>
		public static bool Quit;

		// The start: the menu, build index 1, and its first frame.
		public static void Start ()
		{
			Engine.LoadLevel (1);
			Engine.Frame ();
		}

		// An active object by name or "a/b" path; else any object of that name, for the inspector.
		static GameObject Object (string name)
		{
			// GameObject.Find returns only active objects; the search over Engine.Objects below
			// also reaches inactive ones, such as hidden dialogs.
			GameObject go = GameObject.Find (name);
			if (go == null) {
				// The leading slash makes the suffix test match whole path steps: "/UI
				// Root/Pause_btn" ends with "/Pause_btn" but not with "/btn". The first match in
				// Engine.Objects order wins.
				go = Engine.Objects.FirstOrDefault (o => o.name == name || ("/" + Path (o.transform)).EndsWith ("/" + name));
			}
			if (go == null) {
				throw new ArgumentException ("no object " + name);
			}
			return go;
		}

		/// <summary>
		/// Player-style commands use this instead of Object, so hidden UI cannot be clicked or
		/// pressed.
		/// </summary>
		static GameObject Active (string name)
		{
			GameObject go = GameObject.Find (name);
			if (go == null) {
				throw new ArgumentException ("no active object " + name);
			}
			return go;
		}

		// A component of the object by its type name; "GameObject" is the object itself.
		static object Part (string objectName, string componentName)
		{
			if (componentName == "GameObject") {
				return Object (objectName);
			}
			// The type is found by its short name across every loaded assembly. The first type
			// that derives from Component wins, so two components with the same short name in
			// different namespaces resolve to whichever comes first.
			Type type = AppDomain.CurrentDomain.GetAssemblies ().SelectMany (a => a.GetTypes ()).FirstOrDefault (t => t.Name == componentName && typeof(Component).IsAssignableFrom (t));
			// Calls the generic GetComponent<T> through reflection because the type is known only
			// at run time; the result is null when the type was not found or the object lacks it.
			Component c = type == null ? null : (Component)typeof(GameObject).GetMethod ("GetComponent").MakeGenericMethod (type).Invoke (Object (objectName), null);
			if (c == null) {
				throw new ArgumentException (objectName + " has no " + componentName);
			}
			return c;
		}

		static float Number (string text)
		{
			// The invariant culture makes "0.5" parse the same on every machine; "0,5" throws, and
			// Run reports that as an error.
			return float.Parse (text, CultureInfo.InvariantCulture);
		}

		// Words split at spaces; "double quotes" keep a name with spaces ("UI Root") together.
		static string[] Words (string line)
		{
			// Example: set "UI Root" PauseMenuScript enabled true gives five words, with "UI Root"
			// as the second word.
			return System.Text.RegularExpressions.Regex.Matches (line, "\"([^\"]*)\"|(\\S+)").Cast<System.Text.RegularExpressions.Match> ().Select (m => m.Groups [1].Success ? m.Groups [1].Value : m.Groups [2].Value).ToArray ();
		}

		static string Contact (string[] w, string message)
		{
			// w[1] receives the message and w[2] is passed as the other object; both must be
			// active.
			Engine.Contact (Active (w [1]), message, Active (w [2]));
			return message + " sent to " + w [1] + " with " + w [2];
		}

		static string Path (Transform t)
		{
			// Builds the full path recursively, for example "UI Root/NGUI_PauseScreen/Resume_btn".
			return t.parent == null ? t.name : Path (t.parent) + "/" + t.name;
		}

		public static string Run (string line)
		{
			string[] w = Words (line);
			// A blank line gives an empty reply, which the program does not print.
			if (w.Length == 0) {
				return string.Empty;
			}
			// A command with too few words throws IndexOutOfRangeException here, which becomes an
			// error reply.
			try {
				switch (w [0]) {
				case "click":
					Engine.Click (Active (w [1]).transform.position);
					return "clicked " + w [1];
				case "key":
					// Enum.Parse is case-sensitive here, so "Escape" works and "escape" is an
					// error.
					Engine.PressKey ((KeyCode)Enum.Parse (typeof(KeyCode), w [1]));
					return "pressed " + w [1];
				case "wait":
					Engine.Wait (Number (w [1]));
					return "waited " + w [1] + " s";
				case "move":
					// Uses Object, so inactive objects can be moved too; the reply reads the
					// position back.
					Object (w [1]).transform.position = new Vector3 (Number (w [2]), Number (w [3]), Number (w [4]));
					return w [1] + " moved to " + Object (w [1]).transform.position;
				case "enter":
					return Contact (w, "OnTriggerEnter");
				case "stay":
					return Contact (w, "OnTriggerStay");
				case "exit":
					return Contact (w, "OnTriggerExit");
				case "hit":
					return Contact (w, "OnCollisionEnter");
				case "leave":
					return Contact (w, "OnCollisionExit");
				case "anim":
					Active (w [1]).SendMessage (w [2]);
					return w [2] + " sent to " + w [1];
				case "press":
					// The pointer is moved and one frame is run before OnPress(true) is sent.
					// Release sends OnPress(false) first and then runs the frame.
					Engine.MovePointer (Active (w [1]).transform.position);
					Engine.Frame ();
					Active (w [1]).SendMessage ("OnPress", true);
					return "pressed " + w [1];
				case "drag": {
					// from is read before the pointer moves, so the drag delta is to minus from:
					// from (100, 100) to (300, 160) sends OnDrag (200, 60).
					Vector3 from = Input.mousePosition, to = new Vector3 (Number (w [2]), Number (w [3]), 0);
					Engine.MovePointer (to);
					Engine.Frame ();
					Active (w [1]).SendMessage ("OnDrag", new Vector2 (to.x - from.x, to.y - from.y));
					return "dragged " + w [1] + " to " + to;
				}
				case "release":
					Active (w [1]).SendMessage ("OnPress", false);
					Engine.Frame ();
					return "released " + w [1];
				case "set": {
					object c = Part (w [1], w [2]);
					// The value is every word from the fifth on, joined by single spaces, so "1 2
					// 3" arrives whole for a Vector3. The reply reads the field back after the
					// write.
					Inspector.Set (c, w [3], string.Join (" ", w.Skip (4)));
					return w [1] + " " + w [2] + " " + w [3] + " = " + Inspector.Show (Inspector.Get (c, w [3]));
				}
				case "get":
					return w [1] + " " + w [2] + " " + w [3] + " = " + Inspector.Show (Inspector.Get (Part (w [1], w [2]), w [3]));
				case "call": {
					object c = Part (w [1], w [2]);
					string[] args = w.Skip (4).ToArray ();
					// Takes the first method with that name whose required parameters number no
					// more than the arguments given and whose total is at least that many. Foo(int
					// a, int b = 2) matches one argument or two.
					MethodInfo m = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault (x => x.Name == w [3] && x.GetParameters ().Count (p => !p.IsOptional) <= args.Length && x.GetParameters ().Length >= args.Length);
					if (m == null) {
						throw new ArgumentException (w [2] + " has no method " + w [3] + " taking " + args.Length + " arguments");
					}
					ParameterInfo[] ps = m.GetParameters ();
					// Trailing parameters that were not given take their declared default values.
					object[] values = ps.Select ((p, i) => i < args.Length ? Inspector.Convert (args [i], p.ParameterType) : p.DefaultValue).ToArray ();
					// An exception inside the invoked method arrives wrapped in
					// TargetInvocationException; the catch below unwraps it.
					object result = m.Invoke (c, values);
					return w [1] + " " + w [2] + " " + w [3] + (m.ReturnType == typeof(void) ? " called" : " returned " + Inspector.Show (result));
				}
				case "load":
					// Takes a build index in registration order, for example 1 for menu or 6 for
					// CustomizeMenu.
					Engine.LoadLevel (int.Parse (w [1]));
					Engine.Frame ();
					return "loaded " + Application.loadedLevelName;
				case "show": {
					StringBuilder text = new StringBuilder ("scene " + Application.loadedLevelName);
					// Lists only objects that are active in the hierarchy, in Engine.Objects
					// order, with any UILabel text in quotes.
					foreach (GameObject go in Engine.Objects.Where (o => o.activeInHierarchy)) {
						UILabel label = go.GetComponent<UILabel> ();
						text.Append ("\n  " + Path (go.transform) + (label != null ? " \"" + label.text + "\"" : string.Empty));
					}
					return text.ToString ();
				}
				case "prefs":
					// Ordinal order gives the same listing in every culture, with upper-case keys
					// before lower-case ones.
					return string.Join ("\n", Engine.Prefs.OrderBy (p => p.Key, StringComparer.Ordinal).Select (p => p.Key + " = " + p.Value));
				case "quit":
					// Saves before setting Quit, so the reply can name the file.
					Engine.SavePrefs (PrefsPath);
					Quit = true;
					return "prefs saved to " + PrefsPath;
				default:
					// An unknown word is not an exception; it gets its own reply.
					return "unknown command: " + w [0];
				}
			} catch (Exception e) {
				// Reports the invoked method's own exception message rather than the reflection
				// wrapper's.
				if (e is TargetInvocationException && e.InnerException != null) {
					e = e.InnerException;
				}
				return "error: " + e.Message;
			}
		}
	}
}
