/*
 * Test helpers: start the game as the host does, with the engine's shared state reset, and play
 * it through the host's typed commands.
 */
using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests {
	public static class Game {
		static bool registered;

		// A start on the given PlayerPrefs file and values (none: the first start).
		public static void Start (IDictionary<string, object> prefs = null, string file = null)
		{
			Engine.Output = null;
			Engine.Reset ();
			if (file != null) {
				Engine.LoadPrefs (file);
			}
			if (!registered) {
				Scenes.Register ();
				registered = true;
			}
			if (prefs != null) {
				foreach (KeyValuePair<string, object> pair in prefs) {
					Engine.Prefs [pair.Key] = pair.Value;
				}
			}
			Commands.Start ();
		}

		// Runs host commands, one a line; a command that fails fails the test.
		public static string Run (params string[] lines)
		{
			string result = string.Empty;
			foreach (string line in lines) {
				result = Commands.Run (line);
				Assert.False (result.StartsWith ("error"), line + ": " + result);
			}
			return result;
		}

		// A field of a component as the host's get command shows it ("GameObject" for the object).
		public static string Get (string objectName, string component, string field)
		{
			string result = Run ("get \"" + objectName + "\" " + component + " " + field);
			return result.Substring (result.IndexOf (" = ") + 3);
		}

		// Starts the game and plays a level from the level select, as a player does, until the
		// vehicle has been started (area 1 level 1 also starts the tutorial).
		public static void Play (int area, int level, IDictionary<string, object> prefs = null)
		{
			Start (prefs);
			Run ("load 2", "click Window_" + area);
			Save_score.Instance.LevelsUnlocked [area - 1] = Math.Max (level, Save_score.Instance.LevelsUnlocked [area - 1]);
			Run ("click LevelButton_" + level, "wait 7");
		}

		public static int Pref (string key)
		{
			return PlayerPrefs.GetInt (key);
		}

		public static void NoExceptions ()
		{
			Assert.True (Engine.Exceptions.Count == 0, Engine.Exceptions.Count == 0 ? string.Empty : Engine.Exceptions [0].ToString ());
		}
	}
}
