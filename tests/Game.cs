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
