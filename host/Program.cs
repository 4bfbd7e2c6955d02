/*
 * The start: a console program that does Unity's part. It loads the PlayerPrefs file, opens the
 * menu (build index 1), runs the typed commands of Commands one a line from standard input, and
 * writes the PlayerPrefs file on quit or at the end of the input.
 */
using System;
using UnityEngine;

namespace Host {
	public static class Program {
		public static void Main (string[] args)
		{
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args [i] == "--prefs") {
					Commands.PrefsPath = args [i + 1];
				}
			}
			Scenes.Register ();
			Engine.LoadPrefs (Commands.PrefsPath);
			Commands.Start ();
			string line;
			while (!Commands.Quit && (line = Console.ReadLine ()) != null) {
				string result = Commands.Run (line);
				if (result.Length > 0) {
					Console.WriteLine ("> " + result);
				}
			}
			if (!Commands.Quit) {
				Engine.SavePrefs (Commands.PrefsPath);
			}
		}
	}
}
