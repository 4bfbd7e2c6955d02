/*
 * Plays scripted sessions of the construction levels and checks the game's state after each step.
 * Each test starts a session through Game.Play or Game.Start and sends text commands through
 * Game.Run, such as "enter", "wait", "anim" and "click". It then reads component fields back as
 * strings with Game.Get, or reads them from Save_score.Instance. The private helpers turn a level
 * number into its vehicle and animated model names and chain the triggers and waits that one
 * parking needs, so Park and Drive only work after a Play or Start has loaded that level. Every
 * test ends with Game.NoExceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class LevelTests {
		/// <summary>
		/// Maps a level to the name of its spawned vehicle clone by range: 1 to 7 gives the
		/// excavator, 8 to 10 the roller, 11 to 13 the paver and anything higher the painter. For
		/// example, level 9 fails the first test and passes the second, so it gives
		/// "Roller(Clone)".
		/// </summary>
		static string Vehicle (int level)
		{
			return level <= 7 ? "Excavator(Clone)" : level <= 10 ? "Roller(Clone)" : level <= 13 ? "Paver(Clone)" : "Painter(Clone)";
		}

		/// <summary>
		/// Uses the same level ranges as Vehicle, but returns the model that carries the Animator,
		/// so the two helpers must change together when a range moves.
		/// </summary>
		static string Animated (int level)
		{
			return level <= 7 ? "HydraulicExcavator_anim" : level <= 10 ? "steam_roller" : level <= 13 ? "bulldozer" : "RoadMarkingTruck";
		}

		static bool Active (string name)
		{
			// Game.Get returns every value as a string, so the active flag is compared with the
			// text "True" rather than a bool.
			return Game.Get (name, "GameObject", "activeSelf") == "True";
		}

		static bool Anim (int level, string flag)
		{
			// Reads a bool parameter straight from the Animator of the level's animated model; the
			// tests use it to see which construction animation is running.
			return GameObject.Find (Animated (level)).GetComponent<Animator> ().GetBool (flag);
		}

		static void Enter (int level, string other)
		{
			// Sends an "enter" command with the level's vehicle and the named trigger or spot, so
			// callers only pass the other object's name.
			Game.Run ("enter " + Vehicle (level) + " " + other);
		}

		// HIT1, HIT2 and the spot, then the countdown.
		static void Park (int level, int spot)
		{
			Enter (level, "HIT1");
			Enter (level, "HIT2");
			Enter (level, "parking_spot_" + level + "_" + spot);
			// Both hits must come before the spot, or no countdown starts. The countdown shows 3,
			// 2 and 1 a second apart, and 3.5 seconds lets it finish with some margin.
			Game.Run ("wait 3.5");
		}

		// Parks twice, each time ending the animation, and waits for the finish tally.
		static void Drive (int level)
		{
			for (int spot = 1; spot <= 2; spot++) {
				Park (level, spot);
				// Ending the animation with ToIdle unpauses the game; after the second parking,
				// this is also what opens the finish screen.
				Game.Run ("anim " + Animated (level) + " ToIdle");
			}
			Game.Run ("wait 2.5");
		}

		static string Position (string name)
		{
			return Game.Get (name, "Transform", "position");
		}

		[Fact]
		public void LevelStartsWithItsVehicleOnTheStartSpotAndDrivesAfterTheStartView ()
		{
			// One level from each vehicle range: 2, 9, 12 and 16.
			foreach (int level in new[] { 2, 9, 12, 16 }) {
				Game.Start ();
				Game.Run ("load 2", "click Window_1");
				// Unlocks all 16 levels of the first area so that any of the chosen level buttons
				// can be clicked.
				Save_score.Instance.LevelsUnlocked [0] = 16;
				Game.Run ("click LevelButton_" + level, "wait 2.5");
				// During the start view, the game is paused and going back is not yet allowed.
				Assert.True (Save_score.Instance.Pause);
				Assert.Equal ("False", Game.Get ("UI Root", "HUD_CameraScript", "GotoBack"));
				Game.Run ("wait 2");
				Assert.Equal (Position ("parking_spot_" + level + "_0"), Position (Vehicle (level)));
				Assert.Equal ("0/3", Game.Get ("CollectedStarsLabel", "UILabel", "text"));
				Assert.NotNull (GameObject.Find ("LevelObjects_" + level + "(Clone)/PickUpCoin"));
				// The level label is padded to two digits: level 2 shows "02", and level 12 shows
				// "12".
				Assert.Equal (level < 10 ? "0" + level : "" + level, Game.Get ("LevelLabel", "UILabel", "text"));
				// Spot 0 is where the vehicle starts and is hidden, spot 1 is the first target,
				// and spot 2 stays hidden until spot 1 has been used.
				Assert.True (Active ("parking_spot_" + level + "_1"));
				Assert.False (Active ("parking_spot_" + level + "_0"));
				Assert.False (Active ("parking_spot_" + level + "_2"));
				Assert.False (Save_score.Instance.Pause);
				Assert.Equal ("True", Game.Get (Vehicle (level), "CarController", "enabled"));
				Assert.Equal ("True", Game.Get ("UI Root", "HUD_CameraScript", "GotoBack"));
			}
			Game.NoExceptions ();
		}

		[Fact]
		public void StreetSetsFollowTheLevelAndArea ()
		{
			// Each case lists the area, the level, the expected StreetConstruction value, and then
			// one "object axis value" triple for each street set to check.
			string[][] cases = {
				new[] { "1", "1", "0", "Road_6/Set_0 z -0.2", "Road_1/Set_1 z -100" },
				new[] { "1", "3", "1", "Road_1/Set_1 z -0.2", "Road_1/Set_0 z -100", "Road_2/Set_0 z -0.2" },
				new[] { "1", "9", "8", "Road_2/Set_2 z -0.2", "Road_3/Set_1 z -0.2", "Road_4/Set_2 z -100" },
				new[] { "1", "16", "22", "Road_4/Set_4 z 0", "Road_5/Set_3 z 0" },
				new[] { "2", "3", "1", "Road_1/Set_1 y -1", "Road_1/Set_0 y -100", "Road_2/Set_0 y -1" }
			};
			foreach (string[] c in cases) {
				Game.Start ();
				Save_score.Instance.PlayArea = int.Parse (c [0]);
				Save_score.Instance.current_lvl = int.Parse (c [1]);
				// Area 1 is checked in scene 4 and area 2 in scene 5.
				Game.Run ("load " + (c [0] == "1" ? 4 : 5));
				Assert.Equal (c [2], Game.Get ("GAME_SETTINGS", "ConstructionLevelScript", "StreetConstruction"));
				foreach (string[] set in c.Skip (3).Select (t => t.Split (' '))) {
					// The axis taken from the triple picks one field of localPosition, so the area
					// 1 cases check z and the area 2 case checks y.
					Assert.Equal (set [2], Game.Get (set [0], "Transform", "localPosition." + set [1]));
				}
			}
			Game.NoExceptions ();
		}

		[Fact]
		public void ParkingTwiceCountsDownSavesProgressAndTheAnimationOpensTheFinish ()
		{
			Game.Play (1, 1);
			Game.Run ("click SkipTutorial");
			Enter (1, "HIT1");
			Enter (1, "HIT2");
			Enter (1, "parking_spot_1_1");
			// Each value is read 0.1 seconds into its second and then the test waits out the rest
			// of that second, so the label is checked once per step: 3, then 2, then 1.
			foreach (string count in new[] { "3", "2", "1" }) {
				Game.Run ("wait 0.1");
				Assert.Equal (count, Game.Get ("TimeLabel", "UILabel", "text"));
				Game.Run ("wait 0.9");
			}
			Game.Run ("wait 0.5");
			Assert.Equal ("1", Game.Get ("Car", "MainCarScript", "TimesParked"));
			Assert.False (Active ("parking_spot_1_1"));
			Assert.True (Active ("parking_spot_1_2"));
			Assert.Equal ("parking_spot_1_2", Game.Get ("Arrow", "DirectionalArrow", "Target"));
			// Finishing the first parking of level 1 already sets the saved unlock count of area 0
			// to 1; the second parking raises it to 2.
			Assert.Equal (1, Game.Pref ("Area_0LevelsUnlocked"));

			Park (1, 2);
			Assert.Equal ("2", Game.Get ("Car", "MainCarScript", "TimesParked"));
			Assert.Equal (Position ("parking_spot_1_2"), Position ("Excavator(Clone)"));
			Assert.Equal (2, Game.Pref ("Area_0LevelsUnlocked"));
			Assert.True (Anim (1, "pickup"));
			Assert.True (Save_score.Instance.Pause);
			Assert.Equal ("True", Game.Get ("UI Root", "HUD_CameraScript", "ConstructionAnimation"));
			// Animation events are fired one by one with "anim" commands, so every stage of the
			// excavator's sand pickup can be checked in between.
			Game.Run ("anim HydraulicExcavator_anim StartParticles", "anim HydraulicExcavator_anim SandIn");
			Assert.Equal ("(-10.0, 1.0, -42.0)", Position ("SandPickupPrefab(Clone)"));
			Assert.Equal ("True", Game.Get ("HasSand", "MeshRenderer", "enabled"));
			Assert.Equal (1, Game.Pref ("HasSand"));
			Game.Run ("anim HydraulicExcavator_anim SandOut");
			Assert.Equal ("False", Game.Get ("HasSand", "MeshRenderer", "enabled"));
			Assert.Equal (0, Game.Pref ("HasSand"));
			Assert.Equal ("1", Game.Get ("GAME_SETTINGS", "ConstructionLevelScript", "StreetConstruction"));
			Game.Run ("anim HydraulicExcavator_anim UpdateStreet");
			Assert.Equal ("2", Game.Get ("GAME_SETTINGS", "ConstructionLevelScript", "StreetConstruction"));
			// The finish screen stays hidden until the animation returns to idle.
			Assert.False (Active ("NGUI_LevelFinishedScreen"));
			Game.Run ("anim HydraulicExcavator_anim ToIdle", "wait 0.1");
			Assert.False (Save_score.Instance.Pause);
			Assert.False (Anim (1, "pickup"));
			Assert.True (Active ("NGUI_LevelFinishedScreen"));
			Game.NoExceptions ();
		}

		[Fact]
		public void CountdownNeedsBothHitsAndHoldsWhileMovingOrPaused ()
		{
			Game.Play (1, 2);
			Enter (2, "HIT1");
			// Only HIT1 is entered, so reaching the spot must not start a countdown.
			Enter (2, "parking_spot_2_1");
			Game.Run ("wait 3.5");
			Assert.Equal ("", Game.Get ("TimeLabel", "UILabel", "text"));
			Enter (2, "HIT2");
			Enter (2, "parking_spot_2_1");
			// After 1.5 seconds the countdown has moved from 3 to 2.
			Game.Run ("wait 1.5");
			Assert.Equal ("2", Game.Get ("TimeLabel", "UILabel", "text"));
			Rigidbody body = GameObject.Find ("Excavator(Clone)").rigidbody;
			// A moving vehicle holds the countdown where it is, and so does pausing the game.
			body.velocity = new Vector3 (0, 0, 1);
			Game.Run ("wait 3");
			Assert.Equal ("2", Game.Get ("TimeLabel", "UILabel", "text"));
			body.velocity = Vector3.zero;
			Game.Run ("click Pause_btn", "wait 3");
			Assert.Equal ("2", Game.Get ("TimeLabel", "UILabel", "text"));
			Assert.Equal ("0", Game.Get ("Car", "MainCarScript", "TimesParked"));
			Game.Run ("click Resume_btn", "wait 0.1");
			Assert.Equal ("2", Game.Get ("TimeLabel", "UILabel", "text"));
			// Leaving the spot clears the label and throws away the partial count, so parking is
			// still not counted.
			Game.Run ("exit Excavator(Clone) parking_spot_2_1", "wait 3");
			Assert.Equal ("", Game.Get ("TimeLabel", "UILabel", "text"));
			Assert.Equal ("0", Game.Get ("Car", "MainCarScript", "TimesParked"));
			Enter (2, "parking_spot_2_1");
			Game.Run ("wait 0.1");
			// Entering the spot again starts from 3, not from the value it was held at.
			Assert.Equal ("3", Game.Get ("TimeLabel", "UILabel", "text"));
			Game.Run ("wait 3");
			Assert.Equal ("1", Game.Get ("Car", "MainCarScript", "TimesParked"));
			Game.NoExceptions ();
		}

		[Fact]
		public void FirstParkingAnimatesByLevelAndLevel7FinishesWithoutAnimation ()
		{
			// Each case gives the level, the Animator flag expected after the first parking, and
			// the object and position expected after the StartParticles event.
			string[][] cases = {
				new[] { "2", "drop", "SandDropPrefab(Clone)", "(-26.8, 1.0, -64.7)" },
				new[] { "9", "move", "SandPickupPrefab(Clone)", "(-82.5, 0.0, -94.4)" },
				new[] { "14", "move", "PaintingPrefab(Clone)", "(-25.0, 0.0, -67.0)" }
			};
			foreach (string[] c in cases) {
				int level = int.Parse (c [0]);
				Game.Play (1, level);
				Park (level, 1);
				Assert.Equal (Position ("parking_spot_" + level + "_1"), Position (Vehicle (level)));
				Assert.True (Anim (level, c [1]));
				Assert.True (Save_score.Instance.Pause);
				Assert.Equal ("True", Game.Get ("UI Root", "HUD_CameraScript", "ConstructionAnimation"));
				Game.Run ("anim " + Animated (level) + " StartParticles");
				Assert.Equal (c [3], Position (c [2]));
				Game.Run ("anim " + Animated (level) + " ToIdle", "wait 0.1");
				Assert.False (Anim (level, c [1]));
				Assert.True (Anim (level, "idle"));
				Assert.False (Save_score.Instance.Pause);
				Assert.Equal ("False", Game.Get ("UI Root", "HUD_CameraScript", "ConstructionAnimation"));
				// After the first parking, the level is not finished, so the finish screen must
				// stay hidden.
				Assert.False (Active ("NGUI_LevelFinishedScreen"));
			}
			Game.Play (1, 7);
			Park (7, 1);
			Game.Run ("anim HydraulicExcavator_anim ToIdle");
			Park (7, 2);
			// On level 7 the second parking finishes the level without any construction animation,
			// and it unlocks level 8.
			Assert.False (Anim (7, "pickup"));
			Assert.Equal ("False", Game.Get ("UI Root", "HUD_CameraScript", "ConstructionAnimation"));
			Assert.True (Active ("NGUI_LevelFinishedScreen"));
			Assert.Equal (8, Game.Pref ("Area_0LevelsUnlocked"));
			Game.NoExceptions ();
		}

		[Fact]
		public void FinishScreenTalliesSavesTheScoreAndNextStartsTheNextLevel ()
		{
			Game.Play (1, 2);
			// Picks up one star before driving, so the tally below shows one star.
			Enter (2, "PickUpCoin");
			Drive (2);
			Assert.Equal ("100", Game.Get ("SC_GameScore", "UILabel", "text"));
			// One of three stars adds a 10% bonus: a score of 100 becomes a total of 110.
			Assert.Equal ("1/3 +10%", Game.Get ("SC_Star", "UILabel", "text"));
			Assert.Equal ("110", Game.Get ("SC_Total", "UILabel", "text"));
			// The total is stored under area index 0 and level index 1, which is level 2, both in
			// memory and in the saved key "Area_0_LevelScore1"; it is also added to Money.
			Assert.Equal (110, Save_score.Instance.LevelScores [0, 1]);
			Assert.Equal (110, Game.Pref ("Area_0_LevelScore1"));
			Assert.Equal (110, Save_score.Instance.Money);
			// The two waits cover the scene change and the start view, after which level 3 is
			// running.
			Game.Run ("click next_btn", "wait 3", "wait 7");
			Assert.Equal ("GameLevel", Application.loadedLevelName);
			Assert.Equal ("03", Game.Get ("LevelLabel", "UILabel", "text"));
			Assert.NotNull (GameObject.Find ("Excavator(Clone)"));
			Game.NoExceptions ();
		}

		[Fact]
		public void StarBonusAddsTenPercentAStar ()
		{
			Game.Play (1, 2);
			// Marks the level as complete and opens the game-over screen directly, so the tally
			// can be run again for each case without playing.
			Save_score.Instance.level_comp = true;
			Game.Run ("call \"UI Root\" level_complete ShowGameOverScreen");
			// Each case gives the score, the number of stars, and the expected total.
			int[][] cases = { new[] { 200, 2, 241 }, new[] { 150, 0, 150 }, new[] { 333, 3, 433 } };
			foreach (int[] c in cases) {
				Save_score.Instance.current_score = c [0];
				Save_score.Instance.StarsCollected = c [1];
				Game.Run ("call \"UI Root\" level_complete ResetText", "wait 2.5");
				Assert.Equal (c [0].ToString (), Game.Get ("SC_GameScore", "UILabel", "text"));
				// The star label shows a bonus only when at least one star was collected: 2 gives
				// "2/3 +20%", and 0 gives "0/3".
				Assert.Equal (c [1] + "/3" + (c [1] > 0 ? " +" + c [1] + "0%" : ""), Game.Get ("SC_Star", "UILabel", "text"));
				Assert.Equal (c [2].ToString (), Game.Get ("SC_Total", "UILabel", "text"));
				// Each tally overwrites the stored level score with the latest total, even when it
				// is lower than before, as with 150 after 241.
				Assert.Equal (c [2], Save_score.Instance.LevelScores [0, 1]);
			}
			// Money grows by every total shown: 241 + 150 + 433.
			Assert.Equal (241 + 150 + 433, Save_score.Instance.Money);
			Game.NoExceptions ();
		}

		[Fact]
		public void FinishScreenButtonsReplaySelectCustomizeAndMore ()
		{
			Game.Play (1, 2);
			Drive (2);
			// With the more-games button turned off, the first click must open nothing; the test
			// expects a URL to open only after a further 3.1 seconds have passed.
			Game.Run ("set \"UI Root\" level_complete AllowMoreGamesButton False", "set \"UI Root\" level_complete MG_Timer 0", "click more_btn");
			Assert.DoesNotContain (Engine.Lines, l => l.StartsWith ("Application.OpenURL"));
			Game.Run ("wait 3.1", "click more_btn");
			Assert.Contains (Engine.Lines, l => l.StartsWith ("Application.OpenURL: http"));
			Game.Run ("click replay_btn", "wait 3", "wait 7");
			Assert.Equal ("02", Game.Get ("LevelLabel", "UILabel", "text"));
			// Replaying reloads level 2 with its parking count reset to zero.
			Assert.Equal ("0", Game.Get ("Car", "MainCarScript", "TimesParked"));
			Drive (2);
			Game.Run ("click select_btn", "wait 3");
			Assert.Equal ("LevelSelect", Application.loadedLevelName);
			Game.Run ("click LevelButton_3", "wait 7");
			Drive (3);
			Game.Run ("click customize_btn", "wait 3");
			Assert.Equal ("menu", Application.loadedLevelName);
			Game.NoExceptions ();
		}

		[Fact]
		public void Level16ShowsTheGameCompleteScreenAndSendsTheScore ()
		{
			Game.Start ();
			// Signs in first, so finishing the last level can submit the score.
			Game.Run ("click LoginYes", "load 2", "click Window_1");
			Save_score.Instance.LevelsUnlocked [0] = 16;
			Game.Run ("click LevelButton_16", "wait 7");
			Drive (16);
			// Level 16 shows the game-complete screen in place of the usual finish screen.
			Assert.True (Active ("NGUI_GameCompleteScreen"));
			Assert.False (Active ("NGUI_LevelFinishedScreen"));
			Assert.Contains (Engine.Lines, l => l.StartsWith ("PlayGameServices: score ") && l.Contains (" submitted "));
			Game.NoExceptions ();
		}

		[Fact]
		public void EachStarAddsScoreAndTheLastSetsAllCoinsCollected ()
		{
			Game.Play (1, 2);
			for (int star = 1; star <= 3; star++) {
				Assert.Equal (0, Game.Pref ("AllCoinsCollected"));
				// The short wait lets a frame pass so the score and star labels can update.
				Game.Run ("enter Excavator(Clone) PickUpCoin", "wait 0.02");
				// Each star adds 100 points and removes one object tagged Coin.
				Assert.Equal (100 * star, Save_score.Instance.current_score);
				Assert.Equal ((100 * star).ToString (), Game.Get ("ScoreCounterScript", "UILabel", "text"));
				Assert.Equal (star, Save_score.Instance.StarsCollected);
				Assert.Equal (star + "/3", Game.Get ("CollectedStarsLabel", "UILabel", "text"));
				Assert.Equal (3 - star, GameObject.FindGameObjectsWithTag ("Coin").Length);
			}
			// The AllCoinsCollected preference is set only after the third star.
			Assert.Equal (1, Game.Pref ("AllCoinsCollected"));
			Game.NoExceptions ();
		}

		[Fact]
		public void StarsAddToTheLifetimeTotal ()
		{
			Game.Play (1, 2);
			// The lifetime total starts at 48, so two pickups must give 50 in memory and in the
			// saved preference.
			Save_score.Instance.TotalStarsCollected = 48;
			Game.Run ("enter Excavator(Clone) PickUpCoin", "wait 0.02", "enter Excavator(Clone) PickUpCoin", "wait 0.02");
			Assert.Equal (50, Save_score.Instance.TotalStarsCollected);
			Assert.Equal (50, Game.Pref ("TotalStarsCollected"));
			Game.NoExceptions ();
		}

		[Fact]
		public void TutorialStepsFollowParkingCameraStarAndFlashback ()
		{
			Game.Play (1, 1);
			Assert.True (Active ("Tut_2"));
			Enter (1, "HIT1");
			Enter (1, "HIT2");
			Enter (1, "parking_spot_1_1");
			// Tutorial step 2 closes as soon as the vehicle reaches the spot.
			Assert.False (Active ("Tut_2"));
			Game.Run ("wait 2.1");
			// About 2 seconds later, step 3 pauses the game and waits for the camera button.
			Assert.True (Active ("Tut_3"));
			Assert.True (Save_score.Instance.Pause);
			Game.Run ("click Cam_btn");
			Assert.Equal ("True", Game.Get ("NGUI_Tutorial", "TutorialScript", "Tut_DidChangeCam"));
			Assert.Equal ("4", Game.Get ("NGUI_Tutorial", "TutorialScript", "tuttim"));
			Assert.False (Active ("Tut_3"));
			// The countdown resumes after step 3, and the parking is counted.
			Game.Run ("wait 3.5");
			Assert.Equal ("1", Game.Get ("Car", "MainCarScript", "TimesParked"));

			Enter (1, "PickUpCoin");
			Game.Run ("wait 1");
			// Picking up a star leads to step 4, which pauses the game until it is clicked.
			Assert.True (Active ("Tut_4"));
			Assert.True (Save_score.Instance.Pause);
			Game.Run ("click Tut_4");
			Assert.False (Active ("Tut_4"));
			Assert.False (Save_score.Instance.Pause);
			Game.Run ("wait 2.1");
			Assert.True (Active ("Tut_5"));
			Assert.True (Active ("NGUI_FlashBack"));
			Assert.True (Save_score.Instance.Pause);
			// The test activates the skip button by hand before clicking it.
			GameObject.Find ("NGUI_Tutorial").GetComponent<TutorialScript> ().SKIP.SetActive (true);
			Game.Run ("click SkipTutorial");
			// Skipping at step 5 does not end the tutorial; step 5 stays open until a flashback is
			// selected.
			Assert.True (Save_score.Instance.Tutorial);
			Assert.True (Active ("Tut_5"));
			Game.Run ("click SelectFlashBack");
			Assert.Equal ("6", Game.Get ("NGUI_Tutorial", "TutorialScript", "tuttim"));
			Assert.False (Active ("NGUI_FlashBack"));
			Assert.False (Save_score.Instance.Pause);
			Enter (1, "PickUpCoin");
			// The next star pickup after the flashback ends the tutorial and marks it as finished.
			Assert.False (Save_score.Instance.Tutorial);
			Assert.True (Save_score.Instance.TutorialFinished);
			Game.NoExceptions ();
		}

		[Fact]
		public void SkipTutorialEndsItAtOnce ()
		{
			Game.Play (1, 1);
			// Unlike skipping at step 5, skipping at the very start ends the tutorial at once and
			// hides its whole UI.
			Assert.True (Save_score.Instance.Tutorial);
			Game.Run ("click SkipTutorial");
			Assert.False (Save_score.Instance.Tutorial);
			Assert.False (Active ("NGUI_Tutorial"));
			Game.NoExceptions ();
		}
	}
}
