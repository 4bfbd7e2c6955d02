/*
 * Plays levels through the host's text commands, via the Game helpers, to check what a crash and
 * the in-level menus do: the delayed failure and its score screen, the flashback rewind and its
 * fixed sample window, level skips, pause and settings, and when interstitial ads are requested.
 * Each test begins with Game.Play or Game.Start, which reset the engine's shared state, and ends
 * with Game.NoExceptions, so an exception logged by any script fails it. The helpers below only
 * build command sequences or read values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests {
	public class CrashTests {
		/// <summary>
		/// Name of the vehicle's spawned object in the levels played here; GameObject.Find and the
		/// hit, enter and move commands all look it up by this name.
		/// </summary>
		const string Car = "Excavator(Clone)";
		/// <summary>
		/// The exact log line written when an interstitial is requested; Count compares whole
		/// lines, so any change to its wording makes the ad tests count zero.
		/// </summary>
		const string Ad = "AdmobAd: interstitial ad requested";

		/// <summary>
		/// Waits 1.1 seconds, just past the delay the first test brackets between 0.9 and 1.1, so
		/// the level has failed; the further 2.5 seconds match that test's wait before it reads the
		/// failed screen.
		/// </summary>
		static void Crash ()
		{
			Game.Run ("hit " + Car + " Wall", "wait 1.1", "wait 2.5");
		}

		/// <summary>
		/// The spot name is fixed to level 2, the level every caller plays through Game.Play (1,
		/// 2); spot 2 is the level's last.
		/// </summary>
		static void Park (int spot)
		{
			Game.Run ("enter " + Car + " HIT1", "enter " + Car + " HIT2", "enter " + Car + " parking_spot_2_" + spot, "wait 3.5");
		}

		/// <summary>
		/// The host's get command returns values as text, so activeSelf is compared with "True".
		/// </summary>
		static bool Active (string name)
		{
			return Game.Get (name, "GameObject", "activeSelf") == "True";
		}

		static Vector3 Position ()
		{
			return GameObject.Find (Car).transform.position;
		}

		static FlashBackScript Rewind ()
		{
			return GameObject.Find (Car).GetComponent<FlashBackScript> ();
		}

		/// <summary>
		/// The interstitial test expects 0 after its second Game.Play, so it relies on the log
		/// starting empty with each start.
		/// </summary>
		static int Count (string line)
		{
			return Engine.Lines.FindAll (l => l == line).Count;
		}

		[Fact]
		public void CrashFailsTheLevelASecondLaterAndTheFailedScreenKeepsATenth ()
		{
			Game.Play (1, 2);
			Save_score.Instance.AddMoney (500);
			// The coin pickup is this test's only scoring step; waiting 0.9 and then 0.2 seconds
			// more brackets the delay between the hit and the failure.
			Game.Run ("enter " + Car + " PickUpCoin", "hit " + Car + " Wall", "wait 0.9");
			Assert.False (Save_score.Instance.level_failed);
			Game.Run ("wait 0.2");
			Assert.True (Save_score.Instance.level_failed);
			Assert.True (Save_score.Instance.Pause);
			Assert.Equal (1, Save_score.Instance.TotalCarCrash);
			Assert.True (Active ("NGUI_LevelFailedScreen"));

			Game.Run ("wait 2.5");
			// Expected total: the score of 100, plus 10% for one star of three, times the 10% left
			// after the crash penalty, so 100 × 1.1 × 0.1 = 11, rounded up by CeilToInt.
			float tot = 100;
			tot *= 1 + 1 / 10f;
			tot *= 0.1f;
			int total = Mathf.CeilToInt (tot);
			Assert.Equal ("100", Game.Get ("SC_GameScore", "UILabel", "text"));
			Assert.Equal ("1/3 +10%", Game.Get ("SC_Star", "UILabel", "text"));
			Assert.Equal ("-90%", Game.Get ("SC_Crash", "UILabel", "text"));
			Assert.Equal (total.ToString (), Game.Get ("SC_Total", "UILabel", "text"));
			// The total is expected as the saved level score and on top of the 500 coins given at
			// the start.
			Assert.Equal (total, Game.Pref ("Area_0_LevelScore1"));
			Assert.Equal (500 + total, Game.Pref ("Money"));
			Assert.Equal (1, Game.Pref ("TotalCarCrash"));
			Game.NoExceptions ();
		}

		[Fact]
		public void OnlyAnObstacleHitWhileDrivingCrashes ()
		{
			Game.Play (2, 1);
			// A hit on Trailer_1 is expected to count as reaching the trailer, not as a crash: no
			// failure after 1.5 seconds, OnTrailer set and the HUD in its trailer view.
			Game.Run ("hit " + Car + " Trailer_1", "wait 1.5");
			Assert.False (Save_score.Instance.level_failed);
			Assert.True (GameObject.Find (Car).GetComponent<ParkingSpot> ().OnTrailer);
			Assert.Equal ("True", Game.Get ("UI Root", "HUD_CameraScript", "GotoTrailerView"));

			// While paused a wall hit must not fail the level even after 1.5 seconds; after
			// Resume_btn the same hit fails it within 1.1 seconds.
			Game.Run ("click Pause_btn", "hit " + Car + " Wall", "wait 1.5");
			Assert.False (Save_score.Instance.level_failed);
			Game.Run ("click Resume_btn", "hit " + Car + " Wall", "wait 1.1");
			Assert.True (Save_score.Instance.level_failed);
			Game.NoExceptions ();
		}

		[Fact]
		public void FlashBackAsksSpendsOneRewindsAndDrivesOn ()
		{
			Game.Play (1, 2);
			// Each move is followed by 1.1 seconds so that a sample of the position is taken
			// before the next step; the coin is picked up between the two moves.
			Game.Run ("move " + Car + " -30 0 -60", "wait 1.1", "enter " + Car + " PickUpCoin", "move " + Car + " -40 0 -60", "wait 1.1");
			Crash ();
			Game.Run ("click FlashBack_btn");
			Assert.Equal ("Are you sure you want to use a flashback?", Game.Get ("Label1", "UILabel", "text"));
			Assert.Equal ("You have 3 flashbacks left.", Game.Get ("Label2", "UILabel", "text"));
			// AYS_No must close the prompt without spending a flashback.
			Game.Run ("click AYS_No");
			Assert.False (Active ("AYS"));
			Assert.Equal (3, Save_score.Instance.Bought_FlashBack);

			// Confirming spends one flashback at once, saves the count, and swaps the failed
			// screen for the rewind screen with the camera's grayscale effect on.
			Game.Run ("click FlashBack_btn", "click AYS_Yes", "wait 0.1");
			Assert.Equal (2, Save_score.Instance.Bought_FlashBack);
			Assert.Equal (2, Game.Pref ("Bought_FlashBack"));
			Assert.True (Active ("NGUI_FlashBack"));
			Assert.False (Active ("NGUI_LevelFailedScreen"));
			Assert.Equal ("True", Game.Get ("Main Camera", "GrayscaleEffect", "enabled"));
			// Halfway along the slider the car is expected at (-20, 0, -60) with the score back at
			// 0, its value before the coin.
			Game.Run ("set NGUISlider UISlider value 0.5", "wait 0.2");
			Assert.Equal (new Vector3 (-20, 0, -60), Position ());
			Assert.Equal (0, Save_score.Instance.current_score);

			// After SelectFlashBack the next move is expected as the newest sample, so recording
			// goes on after a rewind.
			Game.Run ("click SelectFlashBack", "wait 0.1");
			Assert.False (Active ("NGUI_FlashBack"));
			Assert.False (Save_score.Instance.Pause);
			Assert.Equal ("False", Game.Get ("Main Camera", "GrayscaleEffect", "enabled"));
			Game.Run ("move " + Car + " -25 0 -60", "wait 1.1");
			Assert.Equal (new Vector3 (-25, 0, -60), Rewind ().FlashBackPositionList [Rewind ().FlashBackPositionList.Count - 1]);

			// A count of 1 checks the singular wording; using it saves 0.
			Save_score.Instance.Bought_FlashBack = 1;
			Crash ();
			Game.Run ("click FlashBack_btn");
			Assert.Equal ("You have 1 flashback left.", Game.Get ("Label2", "UILabel", "text"));
			Game.Run ("click AYS_Yes", "wait 0.1", "click SelectFlashBack");
			Assert.Equal (0, Game.Pref ("Bought_FlashBack"));

			// With none left the prompt offers 10; the host logs the store purchase as not paid,
			// so the count stays 0 and the level stays failed.
			Crash ();
			Game.Run ("click FlashBack_btn");
			Assert.Equal ("You do not have a flashback", Game.Get ("Label1", "UILabel", "text"));
			Assert.Equal ("Would you like to buy 10?", Game.Get ("Label2", "UILabel", "text"));
			Game.Run ("click AYS_Yes", "wait 0.1");
			Assert.Contains ("Unibiller: purchase of pack_7 not paid", Engine.Lines);
			Assert.Equal (0, Save_score.Instance.Bought_FlashBack);
			Assert.False (Active ("NGUI_FlashBack"));
			Assert.True (Save_score.Instance.level_failed);
			Game.NoExceptions ();
		}

		[Fact]
		public void FlashBackKeepsAFixedWindowPinnedAtTheCrash ()
		{
			Game.Play (1, 2);
			FlashBackScript rewind = Rewind ();
			Vector3 start = Position ();
			// Each move plus 1.1 seconds adds one sample while both lists stay at 30 entries with
			// the newest at [29]; the moves go to x = −25, −30, −35 and −40.
			for (int i = 1; i <= 4; i++) {
				Game.Run ("move " + Car + " " + (-20 - 5 * i) + " 0 -60", "wait 1.1");
				Assert.Equal (30, rewind.FlashBackPositionList.Count);
				Assert.Equal (30, rewind.FlashBackScoreList.Count);
				Assert.Equal (Position (), rewind.FlashBackPositionList [29]);
			}
			// The crash position is recorded and the move to the origin after the crash is not:
			// [29] holds (-50, 0, -70), [28] the last move (x = −40), [25] the first (x = −25),
			// and [24] the start.
			Game.Run ("move " + Car + " -50 0 -70", "hit " + Car + " Wall", "wait 0.1", "move " + Car + " 0 0 0", "wait 1.5");
			Assert.Equal (30, rewind.FlashBackPositionList.Count);
			Assert.Equal (new Vector3 (-50, 0, -70), rewind.FlashBackPositionList [29]);
			Assert.Equal (new Vector3 (-40, 0, -60), rewind.FlashBackPositionList [28]);
			Assert.Equal (start, rewind.FlashBackPositionList [24]);

			// Confirming puts the car one sample before the crash, at [28].
			Game.Run ("wait 2.5", "click FlashBack_btn", "click AYS_Yes", "wait 0.1");
			Assert.Equal (new Vector3 (-40, 0, -60), Position ());
			// Slider value v selects index CeilToInt (v × 29) − 1: 0.9 gives ceil (26.1) − 1 = 26,
			// the x = −30 sample checked below; 0.5 gives 14; 0 gives −1, for which no entry is
			// compared but the car is expected at its start.
			foreach (float v in new[] { 0.9f, 0.5f, 0f }) {
				// InvariantCulture keeps the decimal separator a dot whatever the machine's
				// culture.
				Game.Run ("set NGUISlider UISlider value " + v.ToString (System.Globalization.CultureInfo.InvariantCulture), "wait 0.2");
				int index = Mathf.CeilToInt (v * 29) - 1;
				Assert.Equal (index, rewind.FlashBackAmmount);
				if (index >= 0) {
					Assert.Equal (rewind.FlashBackPositionList [index], Position ());
				}
			}
			Assert.Equal (new Vector3 (-30, 0, -60), rewind.FlashBackPositionList [26]);
			Assert.Equal (start, Position ());
			Game.NoExceptions ();
		}

		[Fact]
		public void SkipSpendsASkipAndLoadsTheNextLevelOrOffersAPurchase ()
		{
			Game.Play (1, 1);
			// Area 1 level 1 opens the tutorial, which SkipTutorial closes before the crash.
			Game.Run ("click SkipTutorial");
			Crash ();
			Game.Run ("click Skip_btn");
			Assert.Equal ("Are you sure you want to skip the level?", Game.Get ("Label1", "UILabel", "text"));
			Assert.Equal ("You can skip 1 more time.", Game.Get ("Label2", "UILabel", "text"));
			// The 7 seconds are the wait Game.Play uses after a level start; the skip is expected
			// to load level 2 and save it with no skips left.
			Game.Run ("click AYS_Yes", "wait 7");
			Assert.Equal ("02", Game.Get ("LevelLabel", "UILabel", "text"));
			Assert.Equal (2, Game.Pref ("current_lvl"));
			Assert.Equal (2, Game.Pref ("lvl_num"));
			Assert.Equal (0, Game.Pref ("Bought_SkipLevel"));
			Assert.Equal (1, Save_score.Instance.TotalUsedLevelSkip);

			// With no skips left the prompt offers 5; the unpaid purchase leaves the level and the
			// counts unchanged, and AYS_No closes the prompt.
			Crash ();
			Game.Run ("click Skip_btn");
			Assert.Equal ("You cannot skip the level", Game.Get ("Label1", "UILabel", "text"));
			Assert.Equal ("Would you like to buy 5?", Game.Get ("Label2", "UILabel", "text"));
			Game.Run ("click AYS_Yes", "wait 3");
			Assert.Contains ("Unibiller: purchase of pack_8 not paid", Engine.Lines);
			Assert.Equal (2, Save_score.Instance.current_lvl);
			Assert.Equal (0, Save_score.Instance.Bought_SkipLevel);
			Assert.Equal (2, Save_score.Instance.TotalLevelsPlayed);
			Game.Run ("click AYS_No");
			Assert.False (Active ("AYS"));

			Game.Run ("click quit_btn", "wait 3");
			Assert.Equal ("menu", Application.loadedLevelName);
			Game.NoExceptions ();
		}

		[Fact]
		public void PauseHoldsTheVelocityAndResumeGivesItBack ()
		{
			Game.Play (1, 2);
			Vector3 velocity = new Vector3 (3, 0, 4);
			// The velocity is set directly; pausing is expected to store it in CarVel and zero the
			// body's velocity, and resuming to give it back.
			GameObject.Find (Car).rigidbody.velocity = velocity;
			Game.Run ("click Pause_btn");
			Assert.True (Save_score.Instance.Pause);
			Assert.Equal (velocity, Save_score.Instance.CarVel);
			Assert.Equal (Vector3.zero, GameObject.Find (Car).rigidbody.velocity);
			Assert.True (Active ("NGUI_PauseScreen"));
			Assert.Equal ("True", Game.Get ("UI Root", "PauseMenuScript", "enabled"));

			Game.Run ("click Resume_btn", "wait 0.1");
			Assert.False (Save_score.Instance.Pause);
			Assert.Equal (velocity, GameObject.Find (Car).rigidbody.velocity);
			Assert.False (Active ("NGUI_PauseScreen"));
			Assert.Equal ("False", Game.Get ("UI Root", "PauseMenuScript", "enabled"));
			Assert.Equal (0, Game.Pref ("PopOpen"));
			Game.NoExceptions ();
		}

		[Fact]
		public void SettingsPanelTogglesTheSettingsAndHoldsThePauseButtons ()
		{
			Game.Play (1, 2);
			// Each of S1 to S3 is expected to follow one setting by its alpha: S1 opaque while
			// high quality is on, S2 and S3 while sound and music are muted.
			Game.Run ("click Pause_btn", "click Settings_btn");
			Assert.True (Active ("SettingsMenu"));
			Assert.Equal (1f, GameObject.Find ("S1").GetComponent<UITexture> ().color.a);
			Assert.Equal (0f, GameObject.Find ("S2").GetComponent<UITexture> ().color.a);

			Game.Run ("click QualityButton", "click MuteSound", "click MuteMusic");
			Assert.Equal (0, Game.Pref ("HighQualityCars"));
			Assert.Equal (1, Game.Pref ("MuteSound"));
			Assert.Equal (1, Game.Pref ("MuteMusic"));
			Assert.Equal (0f, AudioListener.volume);
			Assert.Equal (0f, GameObject.Find ("S1").GetComponent<UITexture> ().color.a);
			Assert.Equal (1f, GameObject.Find ("S2").GetComponent<UITexture> ().color.a);
			Assert.Equal (1f, GameObject.Find ("S3").GetComponent<UITexture> ().color.a);

			// With the settings panel open, Resume_btn and select_btn are expected to do nothing:
			// still paused and still in GameLevel after 3 seconds.
			Game.Run ("click Resume_btn", "click select_btn", "wait 3");
			Assert.True (Save_score.Instance.Pause);
			Assert.Equal ("GameLevel", Application.loadedLevelName);

			// A second round toggles each setting back, with the listener volume back at 1.
			Game.Run ("click QualityButton", "click MuteSound", "click MuteMusic");
			Assert.Equal (1, Game.Pref ("HighQualityCars"));
			Assert.Equal (0, Game.Pref ("MuteSound"));
			Assert.Equal (0, Game.Pref ("MuteMusic"));
			Assert.Equal (1f, AudioListener.volume);
			Assert.Equal (0f, GameObject.Find ("S3").GetComponent<UITexture> ().color.a);

			// Only once DoneButton has closed the panel does Resume_btn unpause.
			Game.Run ("click DoneButton");
			Assert.False (Active ("SettingsMenu"));
			Game.Run ("click Resume_btn");
			Assert.False (Save_score.Instance.Pause);
			Game.NoExceptions ();
		}

		[Fact]
		public void PauseMenuSettingsOutlastSavesLoadsAndRestarts ()
		{
			string file = System.IO.Path.GetTempFileName ();
			Game.Play (1, 2);
			Game.Run ("click Pause_btn", "click Settings_btn", "click QualityButton", "click MuteSound", "click MuteMusic", "click DoneButton", "click Resume_btn", "wait 0.1");
			// PrefsPath is set after the changes and before quit, so the prefs written on quit go
			// to the temporary file that Game.Start then loads.
			Host.Commands.PrefsPath = file;
			Game.Run ("quit");
			Game.Start (file: file);
			Save_score.Instance.AddMoney (10);
			Game.Run ("wait 0.1");
			Assert.Equal (new[] { 0, 1, 1 }, new[] { Game.Pref ("HighQualityCars"), Game.Pref ("MuteSound"), Game.Pref ("MuteMusic") });
			// The muted music is expected to reach the menu song's audio source after the restart.
			Assert.Equal (0f, GameObject.Find ("MenuSong").GetComponent<MenuSongScript> ().MenuSongSoundSource.volume);
			Game.NoExceptions ();
		}

		[Fact]
		public void SkippingTheNewestLevelUnlocksTheNextOneAndAnOlderOneNothing ()
		{
			// These prefs make level 2 the newest unlocked level of area 1 and give two skips.
			Game.Play (1, 2, new Dictionary<string, object> { { "currentdayofyear", 1 }, { "Area_0LevelsUnlocked", 2 }, { "Bought_SkipLevel", 2 } });
			Crash ();
			Game.Run ("click Skip_btn", "click AYS_Yes", "wait 7");
			// Skipping the newest level raises area 1's unlocked count, at index 0, to 3; the
			// level select hides the lock on LevelButton_3 only.
			Assert.Equal (3, Save_score.Instance.LevelsUnlocked [0]);
			Game.Run ("load 2", "click Window_1");
			Assert.False (GameObject.Find ("LevelButton_3").transform.Find ("Lock").gameObject.activeSelf);
			Assert.True (GameObject.Find ("LevelButton_4").transform.Find ("Lock").gameObject.activeSelf);
			// Skipping the older level 1 must leave the count at 3, in memory and in PlayerPrefs.
			Game.Run ("click LevelButton_1", "wait 7", "click SkipTutorial");
			Crash ();
			Game.Run ("click Skip_btn", "click AYS_Yes", "wait 7");
			Assert.Equal (3, Save_score.Instance.LevelsUnlocked [0]);
			Assert.Equal (3, Game.Pref ("Area_0LevelsUnlocked"));
			Game.NoExceptions ();
		}

		[Fact]
		public void PauseMenuSkipsOrOffersAPurchase ()
		{
			Game.Play (1, 2);
			// From the pause menu with no skips, the unpaid purchase changes neither the level nor
			// the count of levels played.
			Save_score.Instance.Bought_SkipLevel = 0;
			Game.Run ("click Pause_btn", "click Skip_btn");
			Assert.Equal ("You cannot skip the level", Game.Get ("Label1", "UILabel", "text"));
			Assert.Equal ("Would you like to buy 5?", Game.Get ("Label2", "UILabel", "text"));
			Game.Run ("click AYS_Yes", "wait 3");
			Assert.Contains ("Unibiller: purchase of pack_8 not paid", Engine.Lines);
			Assert.Equal (2, Save_score.Instance.current_lvl);
			Assert.Equal (1, Save_score.Instance.TotalLevelsPlayed);
			Game.Run ("click AYS_No");
			Assert.False (Active ("AYS"));

			// Three skips check the plural wording; confirming loads level 3 and saves 2.
			Save_score.Instance.Bought_SkipLevel = 3;
			Game.Run ("click Skip_btn");
			Assert.Equal ("You can skip 3 more times.", Game.Get ("Label2", "UILabel", "text"));
			Game.Run ("click AYS_Yes", "wait 7");
			Assert.Equal ("03", Game.Get ("LevelLabel", "UILabel", "text"));
			Assert.Equal (2, Game.Pref ("Bought_SkipLevel"));
			Assert.Equal (3, Game.Pref ("current_lvl"));
			Game.NoExceptions ();
		}

		[Fact]
		public void PauseMenuSceneButtons ()
		{
			Game.Play (1, 2);
			// replay_btn reloads the level, counted as a second level played.
			Game.Run ("click Pause_btn", "click replay_btn", "wait 3");
			Assert.Equal (2, Save_score.Instance.TotalLevelsPlayed);
			Assert.Equal ("02", Game.Get ("LevelLabel", "UILabel", "text"));
			// The 4 seconds bring the time since the reload to the 7 Game.Play also waits;
			// more_btn is checked through the host's log of Application.OpenURL.
			Game.Run ("wait 4", "click Pause_btn", "click more_btn");
			Assert.Contains (Engine.Lines, l => l.StartsWith ("Application.OpenURL: "));
			Game.Run ("click select_btn", "wait 3");
			Assert.Equal ("LevelSelect", Application.loadedLevelName);

			Game.Play (1, 2);
			// customize_btn sets NextScene to -1 at once; the menu scene is loaded after 3
			// seconds.
			Game.Run ("click Pause_btn", "click customize_btn");
			Assert.Equal (-1, Save_score.Instance.NextScene);
			Game.Run ("wait 3");
			Assert.Equal ("menu", Application.loadedLevelName);
			Game.NoExceptions ();
		}

		[Fact]
		public void InterstitialAfterTheLastParkingAndEverySecondCrash ()
		{
			Game.Play (1, 2);
			// The first crash is expected to raise showadgameovern to 1 and show the house ad with
			// no interstitial; the second, after a flashback, requests one and resets the count,
			// so every second crash gets an interstitial.
			Crash ();
			Assert.Equal (1, Game.Pref ("showadgameovern"));
			Assert.Equal (0, Count (Ad));
			Assert.Equal (1, Count ("houseadnew: house ad shown"));
			Game.Run ("click FlashBack_btn", "click AYS_Yes", "wait 0.1", "click SelectFlashBack", "wait 0.1");
			Crash ();
			Assert.Equal (0, Game.Pref ("showadgameovern"));
			Assert.Equal (1, Count (Ad));

			// On a fresh play, only the second parking, the level's last, requests an
			// interstitial, and the finished screen then shows the house ad once.
			Game.Play (1, 2);
			Park (1);
			Game.Run ("anim HydraulicExcavator_anim ToIdle");
			Assert.Equal (0, Count (Ad));
			Park (2);
			Assert.Equal (1, Count (Ad));
			Game.Run ("anim HydraulicExcavator_anim ToIdle", "wait 2.5");
			Assert.True (Active ("NGUI_LevelFinishedScreen"));
			Assert.Equal (1, Count ("houseadnew: house ad shown"));
			Game.NoExceptions ();
		}

		[Fact]
		public void NoInterstitialWithAdsDisabled ()
		{
			// Three flashbacks are seeded so that both crashes can be rewound and the level still
			// finished with ads disabled.
			Game.Play (1, 2, new Dictionary<string, object> { { "currentdayofyear", 1 }, { "DisableAds", 1 }, { "Bought_FlashBack", 3 } });
			Crash ();
			Game.Run ("click FlashBack_btn", "click AYS_Yes", "wait 0.1", "click SelectFlashBack", "wait 0.1");
			Crash ();
			Game.Run ("click FlashBack_btn", "click AYS_Yes", "wait 0.1", "click SelectFlashBack", "wait 0.1");
			Park (1);
			Game.Run ("anim HydraulicExcavator_anim ToIdle");
			Park (2);
			// TimesParked 2 shows both parkings counted, so the zero ad count is not from an
			// unfinished level.
			Assert.Equal ("2", Game.Get ("Car", "MainCarScript", "TimesParked"));
			Assert.Equal (0, Count (Ad));
			Assert.Equal (0, Game.Pref ("showadgameovern"));
			Game.NoExceptions ();
		}
	}
}
