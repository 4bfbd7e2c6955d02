/*
 * The level scenes GameLevel (area 1) and GameLevel2 (area 2), and the prefabs the levels load:
 * the four vehicles, the level objects with their stars, the effects of the construction
 * animations and the level editor's spot, coin and truck prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host {
	public static partial class Scenes {
		/// <summary>
		/// The four hub names that each drivable vehicle and the trailer get as children.
		/// </summary>
		static readonly string[] Hubs = { "Wheel Hub Back Left", "Wheel Hub Back Right", "Wheel Hub Front Left", "Wheel Hub Front Right" };

		static void Hubbed (GameObject vehicle)
		{
			foreach (string hub in Hubs) {
				// Each hub has both a WheelCollider and a Wheel script.
				Make (hub, vehicle, typeof(WheelCollider), typeof(Wheel));
			}
		}

		// A drivable vehicle: what MainCarScript switches on and off.
		static GameObject Vehicle (string name, Vector3 position, params Type[] more)
		{
			// A vehicle always gets these seven components in this order, then any extra ones.
			GameObject vehicle = Make (name, null, position, typeof(Rigidbody), typeof(BoxCollider), typeof(CarController), typeof(CarUserControl), typeof(CarAudio), typeof(ParkingSpot));
			foreach (Type type in more) {
				vehicle.AddComponent (type);
			}
			Hubbed (vehicle);
			return vehicle;
		}

		static void LevelPrefabs ()
		{
			// Each pair holds the prefab name and the name of its animated child.
			string[][] vehicles = {
				new[] { "Excavator", "HydraulicExcavator_anim" },
				new[] { "Roller", "steam_roller" },
				new[] { "Paver", "bulldozer" },
				new[] { "Painter", "RoadMarkingTruck" }
			};
			foreach (string[] v in vehicles) {
				// These locals are declared per iteration, so each factory captures its own pair.
				string name = v [0], animated = v [1];
				Engine.Prefabs ["Cars/" + name] = () => {
					GameObject vehicle = Vehicle (name, Vector3.zero, typeof(FlashBackScript));
					Make (animated, vehicle, typeof(Animator), typeof(ExcavatorAnimationSwitch));
					return vehicle;
				};
			}
			// Registers 32 factories, from Levels/Level_1/LevelObjects_1 to
			// Levels/Level_2/LevelObjects_16; only name is captured, so both areas build the same
			// objects.
			for (int area = 1; area <= 2; area++) {
				for (int level = 1; level <= 16; level++) {
					string name = "LevelObjects_" + level;
					Engine.Prefabs ["Levels/Level_" + area + "/" + name] = () => {
						GameObject objects = Make (name, null);
						for (int i = 0; i < 3; i++) {
							// Three coins tagged "Coin" at x -30, -40 and -50, height 1, z -15.
							Make ("PickUpCoin", objects, new Vector3 (-30 - 10 * i, 1, -15), typeof(BoxCollider), typeof(RotatingScript)).tag = "Coin";
						}
						return objects;
					};
				}
			}
			foreach (string effect in new[] { "SandDropPrefab", "SandPickupPrefab", "PavingPrefab", "PaintingPrefab", "Cars/TruckTrailerPrefab" }) {
				// The object name is the text after the last slash: "Cars/TruckTrailerPrefab"
				// builds "TruckTrailerPrefab".
				string name = effect.Substring (effect.LastIndexOf ('/') + 1);
				Engine.Prefabs [effect] = () => Make (name, null);
			}
			Engine.Prefabs ["CoinPrefab"] = () => {
				GameObject coin = Make ("PickUpCoin", null, typeof(BoxCollider));
				coin.tag = "Coin";
				return coin;
			};
			Engine.Prefabs ["ParkingSpotPrefab"] = () => {
				GameObject spot = ParkingSpot ("ParkingSpotPrefab", null, Vector3.zero);
				Make ("Size", spot, typeof(MeshRenderer));
				return spot;
			};
		}

		static GameObject ParkingSpot (string name, GameObject parent, Vector3 position)
		{
			GameObject spot = Make (name, parent, position, typeof(BoxCollider));
			spot.tag = "ParkingSpot";
			// HIT1 and HIT2 sit 2 units ahead of and behind the spot in world space, because Make
			// sets the world position after parenting.
			Make ("HIT1", spot, position + new Vector3 (0, 0, 2), typeof(BoxCollider));
			Make ("HIT2", spot, position - new Vector3 (0, 0, 2), typeof(BoxCollider));
			return spot;
		}

		static void Level (bool area2)
		{
			// A single object carries both GameSettings and ConstructionLevelScript.
			GameSettings settings = Make ("GAME_SETTINGS", null, typeof(GameSettings), typeof(ConstructionLevelScript)).GetComponent<GameSettings> ();
			// The bool is passed as an object, and Convert lets it through unchanged.
			Inspector.Set (settings, "AdditionalSettings.Traffic", area2);
			// Get returns the same array and list objects the settings hold, so the writes below
			// change the settings themselves; TimesToPark must already hold at least 16 entries.
			int[] timesToPark = (int[])Inspector.Get (settings, "AdditionalSettings.TimesToPark");
			List<GameSettings.StartingVehicle> startAs = (List<GameSettings.StartingVehicle>)Inspector.Get (settings, "AdditionalSettings.StartAsVehicle");
			for (int level = 0; level < 16; level++) {
				timesToPark [level] = 2;
				GameSettings.StartingVehicle vehicle = new GameSettings.StartingVehicle ();
				vehicle.v = new[] { 1, 1, 1 };
				// Appends 16 entries to whatever the list already holds, one for each level, each
				// with v = {1, 1, 1}.
				startAs.Add (vehicle);
			}
			ConstructionLevelScript streets = settings.GetComponent<ConstructionLevelScript> ();
			for (int road = 1; road <= 6; road++) {
				// Six roads at x -100 and z 20 to 120, each with children Set_0 to Set_4.
				GameObject street = Make ("Road_" + road, null, new Vector3 (-100, 0, 20 * road));
				for (int set = 0; set <= 4; set++) {
					Make ("Set_" + set, street);
				}
				Inspector.Set (streets, "Road_" + road, street);
			}

			GameObject car = Make ("Car", null, typeof(MainCarScript));
			GameObject rig = Make ("Car Camera Rig1", car, typeof(ProtectCameraFromWallClip), typeof(AutoCam));
			// The chain runs Car, Car Camera Rig1, Pivot, Pivot; Common then puts Main Camera
			// under the inner Pivot and adds GrayscaleEffect to it.
			GameObject pivot = Make ("Pivot", Make ("Pivot", rig));
			Camera ui = Common (pivot, typeof(GrayscaleEffect));
			// Common has just made Main Camera, so it is found here and placed 25 units behind its
			// parent.
			GameObject.Find ("Main Camera").transform.localPosition = new Vector3 (0, 0, -25);

			Make ("LevelObjects", null);
			Make ("Arrow", null, typeof(MeshRenderer), typeof(DirectionalArrow));
			Label ("LevelLabel", null);
			Label ("TimeLabel", null);
			Label ("CollectedStarsLabel", null);
			Make ("ScoreCounterScript", null, typeof(UILabel), typeof(score_counter));
			Make ("HasSand", null, typeof(MeshRenderer));
			Make ("HouseAds", null, typeof(houseadnew));
			for (int level = 1; level <= 16; level++) {
				for (int spot = 0; spot <= 2; spot++) {
					// 48 spots, three per level; level 2 spot 1 sits at (-45, 0, -60).
					ParkingSpot ("parking_spot_" + level + "_" + spot, null, new Vector3 (-20 - 25 * spot, 0, -30 * level));
				}
			}
			Make ("Wall", null, new Vector3 (40, 0, 40), typeof(BoxCollider));

			UIRoot ();
			// x 1500 lies right of the button grid, which ends at 910.
			NGUI_Steering steering = Make ("SteeringWheel", null, new Vector3 (1500, 150, 0), typeof(UIWidget), typeof(NGUI_Steering)).GetComponent<NGUI_Steering> ();
			// The wheel is given the UI camera that Common returned.
			steering.camera = ui;
			Tutorial ();
			GameObject offer = Make ("NGUI_LimitedOffer", null, typeof(sale));
			Button ("LimitedBG", offer);
			Button ("LimitedQuit", offer);

			Scenery ();
			if (area2) {
				VehicleModes ();
			}
		}

		static void UIRoot ()
		{
			// UI Root carries the HUD camera, level-complete and pause scripts together.
			GameObject root = Make ("UI Root", null, typeof(HUD_CameraScript), typeof(level_complete), typeof(PauseMenuScript));
			root.GetComponent<HUD_CameraScript> ().StartCamPosition = new Vector3 (15, 0, 0);
			Button ("Pause_btn", root);
			Button ("Cam_btn", root);

			// In each row the first name is the screen and the rest are its buttons.
			string[][] screens = {
				new[] { "NGUI_GameCompleteScreen", "replay_btn", "select_btn", "customize_btn", "more_btn" },
				new[] { "NGUI_LevelFinishedScreen", "next_btn", "replay_btn", "select_btn", "customize_btn", "more_btn" },
				new[] { "NGUI_LevelFailedScreen", "FlashBack_btn", "Skip_btn", "quit_btn", "replay_btn", "select_btn", "customize_btn", "more_btn" }
			};
			foreach (string[] names in screens) {
				GameObject screen = Make (names [0], root);
				// Each of the three screens gets the same six labels.
				foreach (string label in new[] { "SC_Damage", "SC_Flashback", "SC_GameScore", "SC_Star", "SC_Total", "SC_Crash" }) {
					Label (label, screen);
				}
				for (int i = 1; i < names.Length; i++) {
					Button (names [i], screen);
				}
			}
			GameObject flashBack = Make ("NGUI_FlashBack", root);
			Make ("NGUISlider", flashBack, typeof(UISlider));
			Button ("SelectFlashBack", flashBack);

			PauseMenuScript pause = root.GetComponent<PauseMenuScript> ();
			// The pause script starts disabled.
			pause.enabled = false;
			pause.PauseMenu = Make ("NGUI_PauseScreen", root);
			foreach (string name in new[] { "Resume_btn", "Skip_btn", "select_btn", "replay_btn", "customize_btn", "more_btn", "Settings_btn" }) {
				Button (name, pause.PauseMenu);
			}
			pause.SettingsMenu = Make ("SettingsMenu", pause.PauseMenu);
			foreach (string name in new[] { "DoneButton", "QualityButton", "MuteSound", "MuteMusic" }) {
				Button (name, pause.SettingsMenu);
			}
			pause.S1 = Make ("S1", pause.SettingsMenu, typeof(UITexture));
			pause.S2 = Make ("S2", pause.SettingsMenu, typeof(UITexture));
			pause.S3 = Make ("S3", pause.SettingsMenu, typeof(UITexture));
			// Hidden only after the buttons and textures are built, so they exist but are inactive
			// with their parent.
			Hidden (pause.SettingsMenu);

			pause.AYS = Make ("AYS", root);
			GameObject dialog = Make ("aysbg", pause.AYS);
			Label ("Label1", dialog);
			Label ("Label2", dialog);
			Button ("AYS_Yes", pause.AYS);
			Button ("AYS_No", pause.AYS);
			Hidden (pause.AYS);
			// The level-complete script is given the same confirmation dialog as the pause script.
			root.GetComponent<level_complete> ().AYS = pause.AYS;
		}

		static void Tutorial ()
		{
			TutorialScript tutorial = Make ("NGUI_Tutorial", null, typeof(TutorialScript)).GetComponent<TutorialScript> ();
			foreach (string name in new[] { "Tut_1", "Tut_2", "Tut_3", "Tut_4", "Tut_5", "Tut_6", "Tut_bg" }) {
				// Each Tut_ object is built hidden and stored in the tutorial field of the same
				// name.
				Inspector.Set (tutorial, name, Hidden (Make (name, tutorial.gameObject)));
			}
			foreach (string name in new[] { "SteerLIT", "GasLIT", "BrakeLIT", "GearLIT", "CamLIT" }) {
				// The LIT textures stay active.
				Inspector.Set (tutorial, name, Make (name, tutorial.gameObject, typeof(UITexture)));
			}
			// SkipTutorial takes a grid point like any other button.
			tutorial.SKIP = Button ("SkipTutorial", tutorial.gameObject);
		}

		// The scenery scripts: a spinning star and signs, a turning platform, random turns and
		// textures, the pulsing finish spot and a gate barrier with its animation.
		static void Scenery ()
		{
			// The scenery runs from x -10 to -26 at z 10, below the height of 10 that the button
			// grid keeps clear of.
			Make ("SpinningStar", null, new Vector3 (-10, 5, 10), typeof(RotatingScript));
			Make ("Sign", null, new Vector3 (-12, 5, 10), typeof(RotatingScript2));
			Make ("Windmill", null, new Vector3 (-14, 5, 10), typeof(RotationArroundY));
			Make ("Platform", null, new Vector3 (-16, 0, 10), typeof(Rotate_platform));
			Make ("Tree", null, new Vector3 (-18, 0, 10), typeof(RandomYRotation));
			RandomCarTexture parked = Make ("ParkedCar", null, new Vector3 (-20, 0, 10), typeof(MeshRenderer), typeof(RandomYRotationCar), typeof(RandomCarTexture)).GetComponent<RandomCarTexture> ();
			for (int i = 1; i <= 5; i++) {
				// Fills Tex1 to Tex5 with textures named CarTexture1 to CarTexture5.
				Inspector.Set (parked, "Tex" + i, Texture ("CarTexture" + i));
			}
			Make ("FinishSpot", null, new Vector3 (-22, 0, 10), typeof(MeshRenderer), typeof(FinishSpotFader));
			GateBarrierScript gate = Make ("GateBarrier", null, new Vector3 (-24, 0, 10), typeof(BoxCollider), typeof(GateBarrierScript)).GetComponent<GateBarrierScript> ();
			// GO is the barrier child that holds the Animation.
			gate.GO = Make ("Barrier", gate.gameObject, typeof(Animation));
			Make ("Car1Prefab", null, new Vector3 (-26, 0, 10), typeof(BoxCollider));
		}

		// Area 2 also holds what the other vehicle modes need: the truck and trailer, the forklift
		// kit, and traffic on two waypoint chains.
		static void VehicleModes ()
		{
			GameObject truck = Vehicle ("Truck_1", new Vector3 (-60, 0, 20));
			Make ("Arrow", truck, typeof(MeshRenderer));
			GameObject trailer = Make ("Trailer_1", null, new Vector3 (-60, 0, 10), typeof(Rigidbody), typeof(BoxCollider));
			Make ("Ramp", trailer, typeof(MeshRenderer), typeof(BoxCollider));
			Hubbed (trailer);

			// The name includes "(Clone)", and lookups must use it exactly.
			GameObject forkLift = Vehicle ("ForkLift_1(Clone)", new Vector3 (-70, 0, 20));
			Make ("Arrow", forkLift, typeof(MeshRenderer));
			Make ("Fork", forkLift, typeof(BoxCollider), typeof(ForkLiftItemOnFork));
			Make ("ForkDown", forkLift, typeof(ForkLiftDownPrevention));
			Make ("RayCaster2", null, new Vector3 (-70, 0, 22));
			Make ("PlayerCrate", null, new Vector3 (-75, 0, 25), typeof(BoxCollider), typeof(ParkingObjectScript));
			GameObject packages = Make ("PackageHolder", null, new Vector3 (-80, 0, 25), typeof(ForkLiftRandomPackage));
			// Five BoxHolder_ children under PackageHolder.
			for (int i = 1; i <= 5; i++) {
				Make ("BoxHolder_" + i, packages);
			}

			for (int chain = 1; chain <= 2; chain++) {
				GameObject points = Make ("Waypoints_" + chain, null);
				for (int i = 1; i <= 4; i++) {
					// For chain 1 the points form a rectangle: WP_1 (-110, 0, 40), WP_2 (-150, 0,
					// 40), WP_3 (-150, 0, 80), WP_4 (-110, 0, 80); chain 2 is 60 further along z.
					Make ("WP_" + i, points, new Vector3 (i == 2 || i == 3 ? -150 : -110, 0, 60 * chain - 20 + (i >= 3 ? 40 : 0)), typeof(MeshRenderer), typeof(Waypoint)).tag = "Waypoint";
				}
				// Each AI_Car starts at its chain's WP_1 position.
				Make ("AI_Car", null, new Vector3 (-110, 0, 60 * chain - 20), typeof(MeshRenderer), typeof(BoxCollider), typeof(CarAI_Basic)).tag = "AI";
			}
		}
	}
}
