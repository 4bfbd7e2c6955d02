/*
 * Tests the Save_score singleton through the Game and Engine harness. Each test starts a fresh
 * game, calls the component's methods directly, and checks both its fields and the stored
 * preference values read back with Game.Pref. The first test depends on order: Commands.PrefsPath
 * is set only before "quit", so the first start uses defaults and the second start reads the
 * written file. The other tests cover which area and level combinations raise unlocked counts,
 * where scores land, how counters add to stored values, and the mode, sound and store buttons.
 */
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests {
	public class SaveTests {
		[Fact]
		public void FirstStartWritesAFreshSaveThatTheNextStartLoads ()
		{
			// The temp path is assigned to Commands.PrefsPath only just before "quit", so this
			// first start runs with no save and gets the defaults checked below.
			string file = Path.GetTempFileName ();
			Game.Start ();
			// The defaults on a first start are zero money, three flashbacks, one skip, one
			// unlocked level in each of the two areas, and high quality cars on.
			Assert.Equal (0, Game.Pref ("Money"));
			Assert.Equal (3, Game.Pref ("Bought_FlashBack"));
			Assert.Equal (1, Game.Pref ("Bought_SkipLevel"));
			Assert.Equal (1, Game.Pref ("Area_0LevelsUnlocked"));
			Assert.Equal (1, Game.Pref ("Area_1LevelsUnlocked"));
			Assert.Equal (1, Game.Pref ("HighQualityCars"));
			Save_score.Instance.AddMoney (500);
			Commands.PrefsPath = file;
			Game.Run ("quit");

			// The restart reads the file written by "quit". The logged "Save Exist" line shows the
			// existing-save path was taken, and the 500 added before quitting comes back.
			Game.Start (file: file);
			Assert.Contains ("Save Exist", Engine.Lines);
			Assert.Equal (500, Save_score.Instance.Money);
			Game.NoExceptions ();
		}

		[Fact]
		public void SaveProgressUnlocksTheNextLevelOnlyFromTheNewestLevelOfAreasOneAndTwo ()
		{
			Game.Start ();
			Save_score s = Save_score.Instance;
			// PlayArea 2 maps to area index 1. Level 1 equals that area's unlocked count of 1, so
			// save_progress raises it to 2 and sets level_comp; area index 0 is untouched.
			s.PlayArea = 2;
			s.current_lvl = 1;
			s.save_progress ();
			Assert.True (s.level_comp);
			Assert.Equal (new[] { 1, 2 }, s.LevelsUnlocked);
			Assert.Equal (2, Game.Pref ("Area_1LevelsUnlocked"));
			Assert.Equal (1, Game.Pref ("Area_0LevelsUnlocked"));
			// Level 1 is no longer the newest level now that the count is 2, so a repeat call
			// leaves it at 2.
			s.save_progress ();
			Assert.Equal (2, Game.Pref ("Area_1LevelsUnlocked"));
			// PlayArea 1 maps to area index 0, whose count of 1 still matches level 1, so it rises
			// to 2.
			s.PlayArea = 1;
			s.save_progress ();
			Assert.Equal (new[] { 2, 2 }, s.LevelsUnlocked);
			Assert.Equal (2, Game.Pref ("Area_0LevelsUnlocked"));

			s.current_lvl = 2;
			// Areas 0 and 3 are outside areas one and two, so the counts stay at 2 even though
			// level 2 is now the newest in both. The current_lvl pref is still written.
			foreach (int area in new[] { 0, 3 }) {
				s.PlayArea = area;
				s.save_progress ();
				Assert.Equal (new[] { 2, 2 }, s.LevelsUnlocked);
				Assert.Equal (2, Game.Pref ("Area_0LevelsUnlocked"));
				Assert.Equal (2, Game.Pref ("Area_1LevelsUnlocked"));
			}
			Assert.Equal (2, Game.Pref ("current_lvl"));
			Game.NoExceptions ();
		}

		[Fact]
		public void SaveScoresStoresTheScoreOfItsLevelAndSavesEvenOutOfRange ()
		{
			Game.Start ();
			Save_score s = Save_score.Instance;
			// Area 2 and level 5 land at zero-based LevelScores[1, 4] and at key
			// Area_1_LevelScore4.
			s.PlayArea = 2;
			s.current_lvl = 5;
			s.current_score = 900;
			s.SaveScores ();
			Assert.Equal (900, s.LevelScores [1, 4]);
			Assert.Equal (900, Game.Pref ("Area_1_LevelScore4"));
			// A lower score overwrites the stored one, so the last score is kept rather than the
			// best.
			s.current_score = 300;
			s.SaveScores ();
			Assert.Equal (300, Game.Pref ("Area_1_LevelScore4"));

			// Each row is (PlayArea, current_lvl), and every row has an area or level outside the
			// stored range. The score is dropped in each case, but Money is still saved every
			// time.
			int[,] cases = { { 0, 1 }, { 3, 1 }, { 1, 0 }, { 1, 17 }, { 2, 17 } };
			for (int i = 0; i < cases.GetLength (0); i++) {
				s.PlayArea = cases [i, 0];
				s.current_lvl = cases [i, 1];
				s.current_score = 50 + i;
				s.Money = 70 + i;
				s.SaveScores ();
				Assert.Equal (70 + i, Game.Pref ("Money"));
			}
			// A total of 300 shows that the single cell at [1, 4] is the only one ever written.
			int sum = 0;
			foreach (int score in s.LevelScores) {
				sum += score;
			}
			Assert.Equal (300, sum);
			Assert.Equal (300, Game.Pref ("Area_1_LevelScore4"));
			Game.NoExceptions ();
		}

		[Fact]
		public void CountersAddToTheStoredCountAndMoneyHasNoLowerBound ()
		{
			Game.Start ();
			Save_score s = Save_score.Instance;
			// AddFlashBack adds to the stored pref, not the field: 2 + 5 = 7 replaces the field's
			// 10.
			s.Bought_FlashBack = 10;
			Engine.Prefs ["Bought_FlashBack"] = 2;
			s.AddFlashBack (5);
			Assert.Equal (7, s.Bought_FlashBack);
			Assert.Equal (7, Game.Pref ("Bought_FlashBack"));
			s.Bought_SkipLevel = 10;
			// The same rule applies to skips: stored 4 + 1 = 5.
			Engine.Prefs ["Bought_SkipLevel"] = 4;
			s.AddSkip (1);
			Assert.Equal (5, s.Bought_SkipLevel);
			Assert.Equal (5, Game.Pref ("Bought_SkipLevel"));

			// Money starts at 0, so 0 + 10 − 15 = −5 with no clamping. The Bought_FlashBack field
			// set to 1 is not saved by DecreaseMoney, so the pref stays 7.
			s.AddMoney (10);
			s.Bought_FlashBack = 1;
			s.DecreaseMoney (15);
			Assert.Equal (-5, s.Money);
			Assert.Equal (-5, Game.Pref ("Money"));
			Assert.Equal (7, Game.Pref ("Bought_FlashBack"));
			Game.NoExceptions ();
		}

		[Fact]
		public void SkippingLevelMovesLvlNumOnlyFromTheFurthestLevel ()
		{
			Game.Start ();
			Save_score s = Save_score.Instance;
			// Skipping from level 1, the furthest level, raises lvl_num to 2. Repeating from level
			// 1 leaves it at 2.
			s.current_lvl = 1;
			s.SkippingLevel ();
			Assert.True (s.level_comp);
			Assert.Equal (2, s.lvl_num);
			Assert.Equal (2, Game.Pref ("lvl_num"));
			s.SkippingLevel ();
			Assert.Equal (2, Game.Pref ("lvl_num"));
			s.current_lvl = 2;
			// The Money field is set to 40, yet the Money pref still reads 0 after the skip.
			s.Money = 40;
			s.SkippingLevel ();
			Assert.Equal (3, Game.Pref ("lvl_num"));
			Assert.Equal (2, Game.Pref ("current_lvl"));
			Assert.Equal (0, Game.Pref ("Money"));

			// Restarting from a copy of the current prefs loads lvl_num 3, and skipping from level
			// 3 then moves it to 4.
			Game.Start (new Dictionary<string, object> (Engine.Prefs));
			Assert.Equal (3, Save_score.Instance.lvl_num);
			Save_score.Instance.current_lvl = 3;
			Save_score.Instance.SkippingLevel ();
			Assert.Equal (4, Game.Pref ("lvl_num"));
			Game.NoExceptions ();
		}

		[Fact]
		public void ModeAndSoundToggleAndMoreGamesOpensTheStore ()
		{
			Game.Start ();
			Save_score s = Save_score.Instance;
			// mode_switch turns "high" back to "relax" and turns any other value into "high". It
			// also clears LoginSwitch.
			Assert.Equal ("relax", s.game_mode);
			s.LoginSwitch = true;
			s.mode_switch ();
			Assert.Equal ("high", s.game_mode);
			Assert.False (s.LoginSwitch);
			s.mode_switch ();
			Assert.Equal ("relax", s.game_mode);
			s.game_mode = "other";
			s.mode_switch ();
			Assert.Equal ("high", s.game_mode);

			// sound_fun flips both the mute field and the attached AudioSource's mute.
			AudioSource source = s.GetComponent<AudioSource> ();
			s.sound_fun ();
			Assert.True (s.mute && source.mute);
			s.sound_fun ();
			Assert.False (s.mute || source.mute);

			// The harness logs Application.OpenURL calls, so the store link can be checked in
			// Engine.Lines.
			s.more_games_fun ();
			Assert.Contains ("Application.OpenURL: http://www.amazon.com/gp/mas/dl/android?p=com.example.driving_game&showAll=1", Engine.Lines);
			Game.NoExceptions ();
		}
	}
}
