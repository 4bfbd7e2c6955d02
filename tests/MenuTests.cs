/*
 * Checks the main menu, level select, shop, daily bonus, wheel of fortune and sign-in flows. Most
 * tests start the game with a dictionary of saved preferences built by Saved, then click through
 * menus with Game.Run and check Save_score.Instance, saved preferences and the lines logged in
 * Engine.Lines. The Prizes table and Counters share one column order, money, flashbacks and skips,
 * so the wheel tests can compare before-and-after counters piece by piece. Achievements clears the
 * shared unlocked list before each check so that it returns only what that one check unlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class MenuTests {
		/// <summary>
		/// Days are compared as the day of the year, which is the same kind of value the saved day
		/// keys hold here.
		/// </summary>
		static int Today { get { return DateTime.Now.DayOfYear; } }

		static int DaysAgo (int days)
		{
			return DateTime.Now.AddDays (-days).DayOfYear;
		}

		/// <summary>
		/// Starts from a save on its first day, where today's spin is already used and there are 3
		/// flashbacks and 1 skip. The arguments come as alternating key and value pairs, and each
		/// one overwrites a default. For example, Saved("FirstDay", DaysAgo(3), "DailyReward", 2)
		/// moves the first day back three days and adds a DailyReward entry.
		/// </summary>
		static Dictionary<string, object> Saved (params object[] pairs)
		{
			Dictionary<string, object> prefs = new Dictionary<string, object> { { "currentdayofyear", 1 }, { "FirstDay", Today }, { "LastDayOfSpin", Today }, { "Bought_FlashBack", 3 }, { "Bought_SkipLevel", 1 } };
			for (int i = 0; i < pairs.Length; i += 2) {
				prefs [(string)pairs [i]] = pairs [i + 1];
			}
			return prefs;
		}

		static string[] Achievements ()
		{
			// The unlocked list is shared, so it is cleared first; otherwise unlocks from earlier
			// clicks or checks would show up in the result.
			PlayGameServices.Unlocked.Clear ();
			GameObject.Find ("GoogleGamesManager").GetComponent<GoogleScript> ().CheckAchievements ();
			return PlayGameServices.Unlocked.ToArray ();
		}

		[Fact]
		public void PlayOnAFreshSaveStartsLevelOneWithTheTutorial ()
		{
			Game.Start ();
			Game.Run ("click LoginNo", "click Play_btn", "wait 3");
			Assert.Equal ("GameLevel", Application.loadedLevelName);
			Assert.True (Save_score.Instance.Tutorial);
			// A fresh save counts as the first time playing, so Play goes straight into level 1 of
			// area 1 with the tutorial on.
			Assert.True (Save_score.Instance.FirstTimePlaying);
			Assert.Equal (1, Save_score.Instance.PlayArea);
			Assert.Equal (1, Save_score.Instance.current_lvl);
			Assert.Equal (1, Game.Pref ("current_lvl"));
			Game.NoExceptions ();
		}

		[Fact]
		public void MenuButtonsOpenTheLevelSelectOnceALevelWasPlayedTheShopAndTheStore ()
		{
			// With one level already played, Play opens the level select instead of a level.
			Game.Start (Saved ("TotalLevelsPlayed", 1));
			Game.Run ("click LoginNo", "click more_btn");
			Assert.Contains (Engine.Lines, l => l.StartsWith ("Application.OpenURL: http"));
			Game.Run ("click Play_btn", "wait 3");
			Assert.Equal ("LevelSelect", Application.loadedLevelName);
			Assert.False (Save_score.Instance.Tutorial);
			Assert.False (Save_score.Instance.FirstTimePlaying);

			Game.Start ();
			Game.Run ("click LoginNo", "click Shop_btn", "wait 3");
			Assert.Equal ("Shop", Application.loadedLevelName);
			Game.NoExceptions ();
		}

		[Fact]
		public void LoginYesSignsInAndUnlocksFirstPlayOnceLoginNoOnlyCloses ()
		{
			Game.Start ();
			Assert.Contains ("PlayGameServices: init YOUR_CLIENT_ID.apps.googleusercontent.com", Engine.Lines);
			Game.Run ("click LoginNo");
			Assert.Equal ("False", Game.Get ("FirstLogin", "GameObject", "activeSelf"));
			Assert.False (PlayGameServices.isSignedIn ());
			Assert.Equal (0, Game.Pref ("LoginGooglePlus"));
			Assert.Empty (PlayGameServices.Unlocked);

			Game.Start ();
			Game.Run ("click LoginYes");
			Assert.Equal ("False", Game.Get ("FirstLogin", "GameObject", "activeSelf"));
			Assert.True (PlayGameServices.isSignedIn ());
			Assert.Equal (1, Game.Pref ("LoginGooglePlus"));
			// Signing in from the login prompt unlocks FirstPlay once and sets its preference to
			// 0; later clicks on the achievements and leaderboard buttons unlock nothing more.
			Assert.Equal (new[] { "FirstPlay" }, PlayGameServices.Unlocked);
			Assert.Equal (0, Game.Pref ("FirstPlay"));
			Game.Run ("click ach_btn", "click Menu_Highscore_Button");
			Assert.Equal (new[] { "FirstPlay" }, PlayGameServices.Unlocked);
			Game.NoExceptions ();
		}

		[Fact]
		public void AchievementAndLeaderboardButtonsSignInFirstThenShow ()
		{
			foreach (string button in new[] { "ach_btn", "Menu_Highscore_Button" }) {
				string shown = button == "ach_btn" ? "PlayGameServices: achievements shown" : "PlayGameServices: leaderboards shown";
				Game.Start ();
				// After LoginNo, the first click on either button only signs in and saves the
				// login flag; the second click opens the list.
				Game.Run ("click LoginNo", "click " + button);
				Assert.True (PlayGameServices.isSignedIn ());
				Assert.Equal (1, Game.Pref ("LoginGooglePlus"));
				Assert.DoesNotContain (shown, Engine.Lines);
				Game.Run ("click " + button);
				Assert.Contains (shown, Engine.Lines);
			}
			Game.NoExceptions ();
		}

		[Fact]
		public void SendButtonSubmitsTheScoreOnlyInHighMode ()
		{
			Game.Start ();
			Game.Run ("click LoginYes");
			Save_score.Instance.current_score = 241;
			Game.Run ("click Send_btn");
			// Outside high mode, clicking send submits nothing.
			Assert.DoesNotContain (Engine.Lines, l => l.Contains ("submitted"));
			Save_score.Instance.mode_high ();
			Game.Run ("click Send_btn");
			Assert.Contains ("PlayGameServices: score 241 submitted to Leaderboard_1", Engine.Lines);
			Game.NoExceptions ();
		}

		[Fact]
		public void CheckAchievementsFollowsTheCounterThresholds ()
		{
			Game.Start ();
			Game.Run ("click LoginNo");
			Save_score s = Save_score.Instance;
			// Counters are set before sign-in to show that nothing unlocks while signed out. After
			// authenticate alone nothing unlocks either, until the LoginGooglePlus preference is
			// also set.
			s.TotalCarCrash = 5;
			Assert.Empty (Achievements ());
			PlayGameServices.authenticate ();
			Assert.Empty (Achievements ());
			PlayerPrefs.SetInt ("LoginGooglePlus", 1);
			PlayerPrefs.SetInt ("FirstPlay", 0);
			s.TotalCarCrash = 4;
			Assert.Equal (new[] { "Crash1" }, Achievements ());
			s.TotalCarCrash = 5;
			// Counter achievements are reported again on every check while their counter stays
			// high enough: 4 crashes give Crash1, and 5 give Crash1 and Crash5.
			Assert.Equal (new[] { "Crash1", "Crash5" }, Achievements ());
			s.TotalCarCrash = 0;
			s.TotalUsedFlashback = 3;
			Assert.Equal (new[] { "FlashBack3" }, Achievements ());
			// Two flashbacks are below the FlashBack3 threshold, and 6 skips reach both SkipLevel3
			// and SkipLevel6.
			s.TotalUsedFlashback = 2;
			s.TotalUsedLevelSkip = 6;
			Assert.Equal (new[] { "SkipLevel3", "SkipLevel6" }, Achievements ());
			s.TotalUsedLevelSkip = 0;
			s.Money = 10000;
			s.TotalStarsCollected = 50;
			// The star and money achievements are checked only after a level is complete.
			Assert.Empty (Achievements ());
			s.level_comp = true;
			Assert.Equal (new[] { "Stars50", "Earn10k" }, Achievements ());
			s.Money = 9999;
			s.TotalStarsCollected = 101;
			// 101 stars give both star achievements, and 9999 money is one short of Earn10k.
			Assert.Equal (new[] { "Stars50", "Stars100" }, Achievements ());
			s.TotalStarsCollected = 49;
			Assert.Empty (Achievements ());
			s.TutorialFinished = true;
			Assert.Equal (new[] { "FinTutorial" }, Achievements ());
			// FinTutorial is reported only once; the second check returns nothing.
			Assert.Empty (Achievements ());
			Game.NoExceptions ();
		}

		[Fact]
		public void DailyBonusPaysTheDaysRewardAndClosesOnAClick ()
		{
			// The save began three days ago and has DailyReward 2, so today pays the third reward:
			// 1000 money and the "dailybonus3" image.
			Game.Start (Saved ("FirstDay", DaysAgo (3), "DailyReward", 2));
			Assert.Equal (1000, Save_score.Instance.Money);
			Assert.Equal ("1000", Game.Get ("MoneyLabel", "UILabel", "text"));
			Assert.Equal ("True", Game.Get ("DailyBonus", "GameObject", "activeSelf"));
			Assert.Equal ("dailybonus3", GameObject.Find ("DailyBonus/background").GetComponent<UITexture> ().mainTexture.name);
			Game.Run ("wait 1");
			// The bonus panel stays open after a second and closes only when clicked.
			Assert.NotNull (GameObject.Find ("DailyBonus"));
			Game.Run ("click MoneyLabel", "wait 0.1");
			Assert.Null (GameObject.Find ("DailyBonus"));
			Assert.Contains (Engine.Lines, l => l.StartsWith ("Analytics: event DailyBonus"));
			Game.NoExceptions ();
		}

		[Fact]
		public void DailyBonusRewardTableAndNoRewardOnTheSameDayOrAMismatch ()
		{
			// Expected money for each day, where day d has DailyReward set to d - 1. Day 7 pays no
			// money but adds 10 flashbacks to the default 3.
			int[] money = { 200, 600, 1000, 1600, 2000, 3000, 0 };
			for (int day = 1; day <= 7; day++) {
				Game.Start (Saved ("FirstDay", DaysAgo (day), "DailyReward", day - 1));
				Assert.Equal (money [day - 1], Save_score.Instance.Money);
				Assert.Equal (day == 7 ? 13 : 3, Save_score.Instance.Bought_FlashBack);
				Assert.NotNull (GameObject.Find ("DailyBonus"));
			}
			// No reward is expected on the first day itself, or when DailyReward does not match
			// the number of days passed: three days with DailyReward 1 pays nothing.
			foreach (Dictionary<string, object> prefs in new[] { Saved ("DailyReward", 0), Saved ("FirstDay", DaysAgo (3), "DailyReward", 1) }) {
				Game.Start (prefs);
				Assert.Equal (0, Save_score.Instance.Money);
				Assert.Equal (3, Save_score.Instance.Bought_FlashBack);
				Assert.Equal ("False", Game.Get ("DailyBonus", "GameObject", "activeSelf"));
			}
			Game.NoExceptions ();
		}

		[Fact]
		public void DailyBonusPaysEachDayOfTheStreakInTurnAfterTheFirstStart ()
		{
			// The temporary file becomes the place where preferences are saved, and each restart
			// loads it, so money and reward progress carry over from one day to the next.
			string file = System.IO.Path.GetTempFileName ();
			Game.Start ();
			Host.Commands.PrefsPath = file;
			// Running totals of the per-day rewards: 200, then 200 + 600 = 800, then + 1000 =
			// 1800, and so on up to 8400; day 7 adds no money.
			int[] money = { 200, 800, 1800, 3400, 5400, 8400, 8400 };
			for (int day = 1; day <= 7; day++) {
				Game.Run ("quit");
				// A day later: the save's first day was that many days ago.
				Game.Start (new Dictionary<string, object> { { "FirstDay", DaysAgo (day) } }, file);
				Assert.Equal (money [day - 1], Save_score.Instance.Money);
				Game.Run ("click MoneyLabel", "wait 0.1");
				// Each day logs its own DailyBonus event number.
				Assert.Contains (Engine.Lines, l => l.StartsWith ("Analytics: event DailyBonus / " + day + " "));
			}
			Assert.Equal (13, Save_score.Instance.Bought_FlashBack);
			Game.NoExceptions ();
		}

		/// <summary>
		/// Expected change for each wheel piece, indexed by piece number, in the same column order
		/// as Counters: money, flashbacks, skips.
		/// </summary>
		static readonly int[,] Prizes = { { 0, 0, 0 }, { 200, 0, 0 }, { 0, 1, 0 }, { 150, 0, 0 }, { 50, 0, 0 }, { 0, 1, 1 }, { 500, 0, 0 }, { 1000, 0, 0 }, { 100, 0, 0 }, { 10, 0, 0 }, { 0, 0, 1 } };

		static int[] Counters ()
		{
			// The order money, flashbacks, skips must match the columns of Prizes.
			return new[] { Save_score.Instance.Money, Save_score.Instance.Bought_FlashBack, Save_score.Instance.Bought_SkipLevel };
		}

		[Fact]
		public void WheelSpinSlowsStopsOnAPieceAndPaysItsPrize ()
		{
			// Yesterday's spin date makes a free spin available even though only 4 stars are saved
			// for it.
			Game.Start (Saved ("LastDayOfSpin", Today - 1, "StarsCollectedForFreeSpin", 4));
			Assert.Equal ("True", Game.Get ("WheelOfFortune", "WheelOfFortune", "AllowSpin"));
			int[] before = Counters ();
			// A fixed random seed makes the spin, and the piece it stops on, the same on every
			// run.
			UnityEngine.Random.seed = 7;
			Game.Run ("click WheelOfFortune", "wait 1");
			Assert.Equal ("True", Game.Get ("WheelOfFortune", "WheelOfFortune", "Spinning"));
			Assert.Equal ("False", Game.Get ("WheelOfFortune", "WheelOfFortune", "AllowSpin"));
			// Starting a spin uses up the saved stars.
			Assert.Equal (0, Save_score.Instance.StarsCollectedForFreeSpin);
			// The speed is parsed with the invariant culture so that the decimal point is read the
			// same way on any machine locale.
			float speed = float.Parse (Game.Get ("WheelOfFortune", "WheelOfFortune", "RotatingSpeed"), System.Globalization.CultureInfo.InvariantCulture);
			Game.Run ("wait 1");
			Assert.True (float.Parse (Game.Get ("WheelOfFortune", "WheelOfFortune", "RotatingSpeed"), System.Globalization.CultureInfo.InvariantCulture) < speed);
			// 25 more seconds is enough for the wheel to slow down and stop.
			Game.Run ("wait 25");
			Assert.Equal ("False", Game.Get ("WheelOfFortune", "WheelOfFortune", "Spinning"));
			int piece = int.Parse (Game.Get ("WheelOfFortune", "WheelOfFortune", "ActivatedPiece"));
			Assert.Equal ("True", Game.Get ("Piece_" + piece, "GameObject", "activeSelf"));
			Assert.Contains ("Price: " + piece, Engine.Lines);
			int[] after = Counters ();
			for (int i = 0; i < 3; i++) {
				Assert.Equal (before [i] + Prizes [piece, i], after [i]);
			}
			Assert.Equal (after [0].ToString (), Game.Get ("MoneyLabel", "UILabel", "text"));
			Game.NoExceptions ();
		}

		[Fact]
		public void FreeSpinOnlyOnANewDayOrAfterTenStars ()
		{
			// Ten saved stars allow a spin even on the same day as the last spin.
			Game.Start (Saved ("StarsCollectedForFreeSpin", 10));
			Assert.Equal ("True", Game.Get ("WheelOfFortune", "WheelOfFortune", "AllowSpin"));
			// Nine stars with today's spin already used, and a fresh start with no saved
			// preferences, must both refuse to spin, pay nothing and log no prize.
			foreach (Dictionary<string, object> prefs in new[] { Saved ("StarsCollectedForFreeSpin", 9), null }) {
				Game.Start (prefs);
				Assert.Equal ("False", Game.Get ("WheelOfFortune", "WheelOfFortune", "AllowSpin"));
				int[] before = Counters ();
				Game.Run ("click WheelOfFortune", "wait 25");
				Assert.Equal ("False", Game.Get ("WheelOfFortune", "WheelOfFortune", "Spinning"));
				Assert.Equal (before, Counters ());
				Assert.DoesNotContain (Engine.Lines, l => l.StartsWith ("Price: "));
			}
			Game.NoExceptions ();
		}

		[Fact]
		public void EachWheelPiecePaysItsPrize ()
		{
			Game.Start ();
			for (int piece = 1; piece <= 10; piece++) {
				int[] before = Counters ();
				// Sets the piece directly and calls the payout, skipping the spin so that all ten
				// pieces can be checked in turn.
				Game.Run ("set WheelOfFortune WheelOfFortune ActivatedPiece " + piece, "call WheelOfFortune WheelOfFortune CheckPrice");
				int[] after = Counters ();
				for (int i = 0; i < 3; i++) {
					Assert.True (before [i] + Prizes [piece, i] == after [i], "piece " + piece + " counter " + i);
				}
				Assert.Equal (after [0].ToString (), Game.Get ("MoneyLabel", "UILabel", "text"));
			}
			Game.NoExceptions ();
		}

		static bool Locked (int level)
		{
			// A level counts as locked while the "Lock" child under its button is active.
			return GameObject.Find ("LevelButton_" + level).transform.Find ("Lock").gameObject.activeSelf;
		}

		[Fact]
		public void LevelSelectShowsEachAreasNumbersScoresAndLocks ()
		{
			Game.Start ();
			// Opens levels 1 and 2 of area 1 and gives a score to level 1 in both areas.
			Save_score.Instance.LevelsUnlocked [0] = 2;
			Save_score.Instance.LevelScores [0, 0] = 241;
			Save_score.Instance.LevelScores [1, 0] = 5;
			Game.Run ("load 2");
			Assert.Equal ("3", Game.Get ("LevelButton_3/LVL", "UILabel", "text"));
			// Scores are padded to four digits: 241 shows "0241", and 5 shows "0005".
			Assert.Equal ("0241", Game.Get ("LevelButton_1/SCORE", "UILabel", "text"));
			Assert.Equal ("0000", Game.Get ("LevelButton_2/SCORE", "UILabel", "text"));
			Assert.False (Locked (2));
			Assert.True (Locked (3));
			Game.Run ("click Window_2");
			Assert.Equal (2, Save_score.Instance.PlayArea);
			Assert.Equal ("0005", Game.Get ("LevelButton_1/SCORE", "UILabel", "text"));
			// Area 2 uses its own unlock count, so level 2 is locked there.
			Assert.True (Locked (2));
			Game.Run ("click LevelButton_2", "wait 3");
			// Clicking a locked level keeps the player in the level select.
			Assert.Equal ("LevelSelect", Application.loadedLevelName);
			Game.Run ("click Window_1");
			Assert.Equal (1, Save_score.Instance.PlayArea);
			Assert.False (Locked (2));
			Game.Run ("click LevelButton_16", "wait 3");
			Assert.Equal ("LevelSelect", Application.loadedLevelName);
			Game.Run ("click LevelButton_2", "wait 3");
			Assert.Equal ("GameLevel", Application.loadedLevelName);
			Assert.Equal (2, Save_score.Instance.current_lvl);
			// Starting level 2 from the level select does not turn the tutorial on.
			Assert.False (Save_score.Instance.Tutorial);
			Game.NoExceptions ();
		}

		[Fact]
		public void AnUnlockedLevelStartsItsAreasScene ()
		{
			Game.Play (2, 1);
			// Area 2 levels load the GameLevel2 scene and have no tutorial, while level 1 of area
			// 1 loads GameLevel with the tutorial on.
			Assert.Equal ("GameLevel2", Application.loadedLevelName);
			Assert.False (Save_score.Instance.Tutorial);
			Game.Play (1, 1);
			Assert.Equal ("GameLevel", Application.loadedLevelName);
			Assert.True (Save_score.Instance.Tutorial);
			Assert.Equal (1, Game.Pref ("current_lvl"));
			Game.NoExceptions ();
		}

		[Fact]
		public void LevelSelectAndShopGoBackToTheMenu ()
		{
			// Scenes 2 and 3 are each left once with the back button and once with the Escape key.
			foreach (string scene in new[] { "2", "3" }) {
				foreach (string back in new[] { "click BackButton", "key Escape" }) {
					Game.Start ();
					Game.Run ("load " + scene, back, "wait 3");
					Assert.Equal ("menu", Application.loadedLevelName);
				}
			}
			Game.Start ();
			// From the level select, the more button opens a URL and the shop button opens the
			// shop.
			Game.Run ("load 2", "click more_btn", "click Shop_btn", "wait 3");
			Assert.Contains (Engine.Lines, l => l.StartsWith ("Application.OpenURL: http"));
			Assert.Equal ("Shop", Application.loadedLevelName);
			Game.NoExceptions ();
		}

		[Fact]
		public void ShopItemsStartUnpaidPurchasesThatCreditNothing ()
		{
			Game.Start ();
			Game.Run ("load 3", "wait 0.1");
			Assert.Equal ("3", Game.Get ("FBA", "UILabel", "text"));
			Assert.Equal ("1", Game.Get ("SLA", "UILabel", "text"));
			// Every purchase stays unpaid, so the counters and their saved preferences must stay
			// at the default 0 money, 3 flashbacks and 1 skip.
			for (int item = 1; item <= 8; item++) {
				Game.Run ("click Item_" + item);
				Assert.Contains ("Unibiller: purchase of pack_" + item + " not paid", Engine.Lines);
			}
			Game.Run ("wait 0.1");
			Assert.Equal (new[] { 0, 3, 1 }, Counters ());
			Assert.Equal (new[] { 0, 3, 1 }, new[] { Game.Pref ("Money"), Game.Pref ("Bought_FlashBack"), Game.Pref ("Bought_SkipLevel") });
			Assert.Equal ("0", Game.Get ("MoneyLabel", "UILabel", "text"));
			// Adding items directly updates the shop labels after a frame: 3 + 2 flashbacks and 1
			// + 4 skips both show 5.
			Save_score.Instance.AddFlashBack (2);
			Save_score.Instance.AddSkip (4);
			Game.Run ("wait 0.02");
			Assert.Equal ("5", Game.Get ("FBA", "UILabel", "text"));
			Assert.Equal ("5", Game.Get ("SLA", "UILabel", "text"));
			Game.NoExceptions ();
		}
	}
}
