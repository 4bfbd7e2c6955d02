/*
 * Stand-in for Unity's runtime services: Application (build list and scene loading), PlayerPrefs
 * (in memory; the host loads and saves a file), Input (set by the host for one frame), Time,
 * Debug and Resources (prefabs through builders the host registers, blank placeholders for
 * missing art).
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get { return Engine.LevelName; } }

		public static int levelCount { get { return Engine.Scenes.Count; } }

		// Loads at the end of the frame, as Unity does.
		public static void LoadLevel (int index)
		{
			Engine.pendingLevel = index;
		}

		public static AsyncOperation LoadLevelAdditiveAsync (string levelName)
		{
			foreach (KeyValuePair<string, Action> scene in Engine.Scenes) {
				if (scene.Key == levelName) {
					Engine.Build (scene.Value);
				}
			}
			return new AsyncOperation ();
		}

		// The browser is a host program: the address is logged.
		public static void OpenURL (string url)
		{
			Engine.Log ("Application.OpenURL: " + url);
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			object value;
			return values.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static string GetString (string key)
		{
			object value;
			return values.TryGetValue (key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}
	}

	public enum KeyCode {
		Space = 32,
		Escape = 27
	}

	public static class Input {
		internal static bool mouseDown;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}
	}

	public static class Time {
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Debug {
		public static void Log (object message)
		{
			Engine.Log (message == null ? "Null" : message.ToString ());
		}
	}

	public static class Resources {
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		public static Object Load (string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(GameObject)) {
				GameObject prefab;
				Func<GameObject> builder;
				if (!prefabs.TryGetValue (path, out prefab) && Engine.Prefabs.TryGetValue (path, out builder)) {
					prefab = new GameObject (path.Substring (path.LastIndexOf ('/') + 1), builder);
					prefabs [path] = prefab;
				}
				return prefab;
			}
			// Missing art: a blank placeholder named after the path.
			Object placeholder = systemTypeInstance == typeof(Texture2D) ? new Texture2D (1, 1) : (Object)new Material ();
			placeholder.name = path;
			return placeholder;
		}

		public static T Load<T> (string path) where T : Object
		{
			return Load (path, typeof(T)) as T;
		}
	}
}
