/*
 * Checks scene flow around the objects that persist across loads. The four objects named in Kept
 * must remain single, identical instances after trips away from the menu and back. The MenuSong
 * object picks which of its two sources plays. The LoadingScreen on "NGUI_LoadingUP" closes, loads
 * Save_score.NextScene, records PreviousScene and CurrentScene, then opens again. Scene names come
 * from Application.loadedLevelName and Engine.Scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class SceneTests {
		static readonly string[] Kept = { "Save_score", "MENU_SETTINGS", "MenuSong", "GoogleGamesManager" };

		static GameObject[] KeptObjects ()
		{
			// Single throws on zero or on two matches, so a destroyed or duplicated kept object
			// fails the test here.
			return Kept.Select (name => Engine.Objects.Single (o => o.name == name)).ToArray ();
		}

		static LoadingScreen Curtain ()
		{
			return GameObject.Find ("NGUI_LoadingUP").GetComponent<LoadingScreen> ();
		}

		[Fact]
		public void OneCopyOfTheKeptObjectsSurvivesAReturnToTheMenu ()
		{
			Game.Start ();
			Save_score first = Save_score.Instance;
			GameObject[] before = KeptObjects ();
			// The first trip goes from scene 2 back to the menu. The second goes from the menu to
			// the shop and back.
			Game.Run ("load 2", "click BackButton", "wait 3");
			Assert.Equal ("menu", Application.loadedLevelName);
			Game.Run ("click LoginNo", "click Shop_btn", "wait 3", "click BackButton", "wait 3");
			Assert.Equal ("menu", Application.loadedLevelName);
			// The arrays compare element by element with the first snapshot, so the same instances
			// must survive, not copies.
			Assert.Equal (before, KeptObjects ());
			Assert.Same (first, Save_score.Instance);
			Game.NoExceptions ();
		}

		[Fact]
		public void MenuSongPlaysMenuMusicInMenusGameMusicInLevelsAndNoneWhenMuted ()
		{
			Game.Start ();
			Game.Run ("wait 0.2");
			MenuSongScript song = GameObject.Find ("MenuSong").GetComponent<MenuSongScript> ();
			// In the menu the menu song plays at 0.5 and the game song is silent. Setting
			// MuteMusic to 1 silences both within 0.2 s.
			Assert.Equal (0.5f, song.MenuSongSoundSource.volume);
			Assert.Equal (0f, song.GameSongSoundSource.volume);
			Engine.Prefs ["MuteMusic"] = 1;
			Game.Run ("wait 0.2");
			Assert.Equal (0f, song.MenuSongSoundSource.volume);
			Assert.Equal (0f, song.GameSongSoundSource.volume);

			foreach (int area in new[] { 1, 2 }) {
				// In a level of area 1 or 2, the game song plays at 0.2 and the menu song is
				// silent. The component is looked up again after each Play.
				Game.Play (area, 2);
				song = GameObject.Find ("MenuSong").GetComponent<MenuSongScript> ();
				Assert.Equal (0f, song.MenuSongSoundSource.volume);
				Assert.Equal (0.2f, song.GameSongSoundSource.volume);
			}
			Engine.Prefs ["MuteMusic"] = 1;
			Game.Run ("wait 0.2");
			Assert.Equal (0f, song.MenuSongSoundSource.volume);
			Assert.Equal (0f, song.GameSongSoundSource.volume);
			Game.NoExceptions ();
		}

		[Fact]
		public void ClosingTheCurtainLoadsTheNextSceneWhichOpensIt ()
		{
			Game.Start ();
			Game.Run ("wait 1");
			Save_score.Instance.CurrentScene = 1;
			Save_score.Instance.NextScene = 3;
			// OpenClose(2) is called with CurrentScene 1 and NextScene 3. The loop polls in 0.02 s
			// steps, at most 200 times, until the menu is replaced.
			Curtain ().OpenClose (2);
			int frames = 0;
			while (Application.loadedLevelName == "menu" && frames++ < 200) {
				Game.Run ("wait 0.02");
			}
			Assert.Equal ("Shop", Application.loadedLevelName);
			// After the load, CurrentScene takes the NextScene value and PreviousScene keeps the
			// old current scene.
			Assert.Equal (3, Save_score.Instance.CurrentScene);
			Assert.Equal (1, Save_score.Instance.PreviousScene);
			Game.Run ("wait 0.1");
			GameObject upper = GameObject.Find ("UpperScreen");
			float y = upper.transform.localPosition.y;
			// Shortly after the load the upper screen is between 237 and 919. After 1.5 s more it
			// rests at 920 with its texture disabled.
			Assert.InRange (y, 237f, 919f);
			Game.Run ("wait 1.5");
			Assert.Equal (920f, upper.transform.localPosition.y);
			Assert.False (upper.GetComponent<UITexture> ().enabled);
			Game.NoExceptions ();
		}

		[Fact]
		public void ANextSceneOutOfRangeFallsBackToTheMenuOrTheLevelSelect ()
		{
			// Columns are NextScene, CurrentScene, and the expected CurrentScene. An invalid
			// NextScene (−1, 8, 9) gives scene 2 from scene 1 and scene 1 from scenes 3 or 5; the
			// valid 7 is used as is.
			int[,] cases = { { -1, 3, 1 }, { 9, 1, 2 }, { 8, 5, 1 }, { -1, 1, 2 }, { 7, 1, 7 } };
			Game.Start ();
			for (int i = 0; i < cases.GetLength (0); i++) {
				Save_score.Instance.NextScene = cases [i, 0];
				Save_score.Instance.CurrentScene = cases [i, 1];
				Curtain ().LoadSceneFunction ();
				Assert.Equal (cases [i, 1], Save_score.Instance.PreviousScene);
				Assert.Equal (cases [i, 2], Save_score.Instance.CurrentScene);
				Game.Run ("wait 0.02");
				// Engine.Scenes is indexed by scene number, and its Key is the scene name expected
				// once a frame has passed.
				Assert.Equal (Engine.Scenes [cases [i, 2]].Key, Application.loadedLevelName);
			}
			Game.NoExceptions ();
		}
	}
}
