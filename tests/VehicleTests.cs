/*
 * Tests gameplay in levels started with Game.Play(area, level). The checks cover the
 * DirectionalArrow's target, camera pivot views, switching among the level's vehicle, truck with
 * trailer and forklift (CarMode 1, 2 and 3), forklift crate handling and parking, AI traffic on
 * waypoints, the NGUI steering wheel, the level generator, and scenery animation. Harness commands
 * such as "enter", "stay", "exit" and "hit" raise trigger and collision callbacks, and "wait"
 * advances simulated time. Many assertions therefore depend on the waits given. The static helpers
 * find components by object name and compare vectors and angles within tolerances.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class VehicleTests {
		/// <summary>
		/// GameObject.Find returns only active objects, so an inactive or missing name ends in a
		/// NullReferenceException here.
		/// </summary>
		static T Part<T> (string name) where T : Component
		{
			return GameObject.Find (name).GetComponent<T> ();
		}

		static MainCarScript Car {
			get { return Part<MainCarScript> ("Car"); }
		}

		static void Near (Vector3 expected, Vector3 actual, float within = 0.05f)
		{
			Assert.True (Vector3.Distance (expected, actual) < within, "expected " + expected + ", got " + actual);
		}

		/// <summary>
		/// DeltaAngle wraps the difference into −180 to 180, so for example 359 and −1 compare as
		/// equal.
		/// </summary>
		static void Angle (float expected, float actual, float within = 0.5f)
		{
			Assert.True (Mathf.Abs (Mathf.DeltaAngle (expected, actual)) < within, "expected " + expected + ", got " + actual);
		}

		// The arrow's back (LookAt turned 180 about Y) faces its target.
		static void Faces (DirectionalArrow arrow, string target)
		{
			Assert.Equal (target, arrow.Target.name);
			Near ((arrow.Target.position - arrow.transform.position).normalized, -arrow.transform.forward, 0.01f);
		}

		static void Drives (string vehicle, bool on)
		{
			// A vehicle counts as driven only when all six parts share the flag: controller,
			// input, audio, parking spot, the front-left WheelCollider and the back-right Wheel.
			GameObject go = GameObject.Find (vehicle);
			Assert.Equal (on, go.GetComponent<CarController> ().enabled);
			Assert.Equal (on, go.GetComponent<CarUserControl> ().enabled);
			Assert.Equal (on, go.GetComponent<CarAudio> ().enabled);
			Assert.Equal (on, go.GetComponent<ParkingSpot> ().enabled);
			Assert.Equal (on, go.transform.Find ("Wheel Hub Front Left").GetComponent<WheelCollider> ().enabled);
			Assert.Equal (on, go.transform.Find ("Wheel Hub Back Right").GetComponent<Wheel> ().enabled);
		}

		static void Park (string vehicle, int spot)
		{
			// This enters both HIT markers and then the numbered spot's trigger. It waits 3.5 s so
			// the park registers before callers read TimesParked.
			Game.Run ("enter " + vehicle + " HIT1", "enter " + vehicle + " HIT2", "enter " + vehicle + " parking_spot_1_" + spot, "wait 3.5");
		}

		[Fact]
		public void ArrowPointsAtTheNextSpotAndReAimsAfterParking ()
		{
			Game.Play (2, 1);
			DirectionalArrow arrow = Part<DirectionalArrow> ("Arrow");
			// In area 2, level 1 the arrow starts on spot 1_1. One park raises TimesParked to 1,
			// and after 0.5 s the arrow aims at 1_2.
			Faces (arrow, "parking_spot_1_1");
			Park ("Excavator(Clone)", 1);
			Assert.Equal (1, Game.Pref ("TimesParked"));
			Game.Run ("wait 0.5");
			Faces (arrow, "parking_spot_1_2");
			Game.NoExceptions ();
		}

		[Fact]
		public void ArrowTargetsTheCrateInForkLiftModeUntilCarriedAndHoldsWhileAPopupIsOpen ()
		{
			Game.Play (2, 1);
			DirectionalArrow arrow = Part<DirectionalArrow> ("Arrow");
			Game.Run ("call Car MainCarScript SwitchCarMode 3", "wait 0.3");
			// In forklift mode the arrow aims at the crate until the Fork stays on it, then at the
			// spot.
			Faces (arrow, "PlayerCrate");
			Game.Run ("stay Fork PlayerCrate", "wait 0.3");
			Faces (arrow, "parking_spot_1_1");
			// While PopOpen is 1 the arrow holds both its target and its rotation, even though the
			// crate was dropped. Clearing it lets the arrow return to the crate.
			PlayerPrefs.SetInt ("PopOpen", 1);
			Quaternion held = arrow.transform.rotation;
			Game.Run ("exit Fork PlayerCrate", "wait 0.5");
			Assert.Equal ("parking_spot_1_1", arrow.Target.name);
			Assert.Equal (held, arrow.transform.rotation);
			PlayerPrefs.SetInt ("PopOpen", 0);
			Game.Run ("wait 0.3");
			Faces (arrow, "PlayerCrate");
			Game.Run ("call Car MainCarScript SwitchCarMode 1", "wait 0.3");
			Faces (arrow, "parking_spot_1_1");
			// After a park, switching to forklift mode aims at the next spot, 1_2, rather than the
			// crate.
			Park ("Excavator(Clone)", 1);
			Game.Run ("call Car MainCarScript SwitchCarMode 3", "wait 0.3");
			Faces (arrow, "parking_spot_1_2");
			Game.NoExceptions ();
		}

		[Fact]
		public void GotoFlagsAndCamButtonTurnTheCameraPivot ()
		{
			Game.Play (2, 1);
			Transform pivot = GameObject.Find ("Car").transform.Find ("Car Camera Rig1/Pivot/Pivot");
			// The pivot rests at (15, 0, 0). Each flag rotates it gradually: the view is not
			// reached after 0.02 s, but is within 0.5 degrees after 2 s.
			Near (new Vector3 (15, 0, 0), pivot.localEulerAngles);
			string[] flags = { "GotoFront", "GotoLeft", "GotoRight", "GotoTop", "GotoTrailerView" };
			Vector3[] views = { new Vector3 (15, 180, 0), new Vector3 (15, 270, 0), new Vector3 (15, 90, 0), new Vector3 (90, 0, 0), new Vector3 (15, 0, 0) };
			for (int i = 0; i < flags.Length; i++) {
				Game.Run ("call Car MainCarScript CameraFunction None", "set \"UI Root\" HUD_CameraScript " + flags [i] + " true", "wait 0.02");
				Assert.NotEqual (views [i], pivot.localEulerAngles);
				Game.Run ("wait 2");
				Angle (views [i].x, pivot.localEulerAngles.x);
				Angle (views [i].y, pivot.localEulerAngles.y);
			}
			// Starting from the back view, Cam_btn cycles to top (x 90), then front (x 15, y 180),
			// then back (y 0), where GotoBack is set.
			Game.Run ("call Car MainCarScript CameraFunction Back", "click Cam_btn", "wait 2");
			Angle (90, pivot.localEulerAngles.x);
			Game.Run ("click Cam_btn", "wait 2");
			Angle (15, pivot.localEulerAngles.x);
			Angle (180, pivot.localEulerAngles.y);
			Game.Run ("click Cam_btn", "wait 2");
			Angle (0, pivot.localEulerAngles.y);
			Assert.True (Part<HUD_CameraScript> ("UI Root").GotoBack);
			Game.NoExceptions ();
		}

		[Fact]
		public void SpaceSwitchesTheLevelsVehicleAndTruckWithOneTrailerJointAndModeThreeTheForkLift ()
		{
			// Area 2, level 8 has a roller, a truck and a trailer. Space switches to CarMode 2:
			// the truck drives and shows its own arrow, the roller stops and hides the main arrow,
			// and the roller is parented to the trailer.
			Game.Play (2, 8);
			GameObject trailer = GameObject.Find ("Trailer_1");
			Game.Run ("key Space");
			Assert.Equal (2, Car.CarMode);
			Drives ("Truck_1", true);
			Drives ("Roller(Clone)", false);
			Assert.True (GameObject.Find ("Truck_1/Arrow").renderer.enabled);
			Assert.False (Part<MeshRenderer> ("Arrow").enabled);
			Assert.Same (trailer.transform, GameObject.Find ("Roller(Clone)").transform.parent);
			HingeJoint hinge = trailer.GetComponent<HingeJoint> ();
			// The trailer's hinge connects to the truck's rigidbody with limits of −90 to 90, and
			// the ramp is hidden while towing.
			Assert.Same (GameObject.Find ("Truck_1").rigidbody, hinge.connectedBody);
			Assert.True (hinge.useLimits);
			Assert.Equal (-90, hinge.limits.min);
			Assert.Equal (90, hinge.limits.max);
			Assert.False (GameObject.Find ("Trailer_1/Ramp").renderer.enabled);

			Game.Run ("key Space");
			Assert.Equal (1, Car.CarMode);
			Drives ("Roller(Clone)", true);
			Drives ("Truck_1", false);
			Assert.False (GameObject.Find ("Truck_1/Arrow").renderer.enabled);
			Assert.True (GameObject.Find ("Trailer_1/Ramp").renderer.enabled);
			// After three more switches the trailer has the same component list and the same
			// hinge, so switching does not add joints.
			string parts = Game.Get ("Trailer_1", "GameObject", "components");
			Game.Run ("key Space", "key Space", "key Space");
			Assert.Equal (parts, Game.Get ("Trailer_1", "GameObject", "components"));
			Assert.Same (hinge, trailer.GetComponent<HingeJoint> ());

			// In mode 3, Space hands control to the forklift and turns off both the roller and the
			// truck.
			Game.Run ("call Car MainCarScript SwitchCarMode 3", "key Space");
			Assert.Equal (3, Car.CarMode);
			Drives ("ForkLift_1(Clone)", true);
			Drives ("Roller(Clone)", false);
			Drives ("Truck_1", false);
			Assert.True (GameObject.Find ("ForkLift_1(Clone)/Arrow").renderer.enabled);
			Game.NoExceptions ();
		}

		[Fact]
		public void WithoutTheTruckOrForkLiftTheCarKeepsDriving ()
		{
			// Area 1, level 2 has no truck or forklift, so neither Space nor mode 3 takes control
			// from the excavator, and the main arrow stays visible.
			Game.Play (1, 2);
			Game.Run ("key Space");
			Drives ("Excavator(Clone)", true);
			Game.Run ("call Car MainCarScript SwitchCarMode 3");
			Drives ("Excavator(Clone)", true);
			Assert.True (Part<MeshRenderer> ("Arrow").enabled);
			Game.NoExceptions ();
		}

		[Fact]
		public void ForkLiftShowsOnePackageCarriesTheCrateAndTheDroppedCrateParks ()
		{
			Game.Play (2, 1);
			Transform holder = GameObject.Find ("PackageHolder").transform;
			// Exactly one of BoxHolder_1 to BoxHolder_5 is active.
			Assert.Equal (1, Enumerable.Range (1, 5).Count (i => holder.Find ("BoxHolder_" + i).gameObject.activeSelf));
			Game.Run ("call Car MainCarScript SwitchCarMode 3", "wait 0.3", "stay Fork PlayerCrate");
			// Once the Fork stays on the crate, TempCar is the forklift, its spot reports
			// carrying, and the arrow aims at spot 1_1.
			ParkingSpot spot = Car.TempCar.GetComponent<ParkingSpot> ();
			Assert.Equal ("ForkLift_1(Clone)", spot.name);
			Assert.True (spot.ForkLiftCarryingPackage);
			Assert.Equal ("parking_spot_1_1", Part<DirectionalArrow> ("Arrow").Target.name);
			HUD_CameraScript hud = Part<HUD_CameraScript> ("UI Root");
			// Moving ForkDown to (−75, 0.51, 25) sets ForkLiftPrevention, and moving it to (0, 50,
			// 0) clears it.
			Game.Run ("move ForkDown -75 0.51 25", "wait 0.1");
			Assert.True (hud.ForkLiftPrevention);
			Game.Run ("move ForkDown 0 50 0", "wait 0.1");
			Assert.False (hud.ForkLiftPrevention);

			// A carried crate in the spot parks as an object but does not count. It counts only
			// after the Fork lets go and 3.5 s pass.
			Game.Run ("enter PlayerCrate parking_spot_1_1/HIT1", "wait 3.5");
			Assert.True (spot.ObjectParked);
			Assert.Equal (0, Car.TimesParked);
			Game.Run ("exit Fork PlayerCrate");
			Assert.False (spot.ForkLiftCarryingPackage);
			Game.Run ("wait 3.5");
			Assert.Equal (1, Car.TimesParked);
			Game.NoExceptions ();
		}

		[Fact]
		public void CrateCountsOnlyInTheFirstSpotAndTheRayIgnoresSpotMarkers ()
		{
			Game.Play (2, 1);
			ParkingSpot spot = Car.TempCar.GetComponent<ParkingSpot> ();
			// Engine.Objects is searched directly, which also covers objects GameObject.Find would
			// skip.
			GameObject crate = GameObject.Find ("PlayerCrate"), far = Engine.Objects.First (o => o.name == "parking_spot_1_2");
			// Touching HIT1 of spot 1_2 does not park the crate; touching HIT2 of spot 1_1 does.
			// Leaving clears ObjectParked without adding to TimesParked.
			Engine.Contact (crate, "OnTriggerEnter", far.transform.Find ("HIT1").gameObject);
			Game.Run ("wait 0.1");
			Assert.False (spot.ObjectParked);
			Game.Run ("enter PlayerCrate parking_spot_1_1/HIT2", "wait 0.1");
			Assert.True (spot.ObjectParked);
			Game.Run ("exit PlayerCrate parking_spot_1_1/HIT2", "wait 3.5");
			Assert.False (spot.ObjectParked);
			Assert.Equal (0, Car.TimesParked);

			HUD_CameraScript hud = Part<HUD_CameraScript> ("UI Root");
			// (−45, 0.51, −28) alone leaves prevention off. Reached after (−75, 0.51, 25), it
			// leaves the flag set, so only a position like (0, 50, 0) clears it.
			Game.Run ("move ForkDown -45 0.51 -28", "wait 0.1");
			Assert.False (hud.ForkLiftPrevention);
			Game.Run ("move ForkDown -75 0.51 25", "wait 0.1", "move ForkDown -45 0.51 -28", "wait 0.1");
			Assert.True (hud.ForkLiftPrevention);
			Game.NoExceptions ();
		}

		[Fact]
		public void WaypointsChainAndAICarsDriveUntilPausedOrCrashed ()
		{
			Game.Play (2, 1);
			Game.Run ("set Car MainCarScript GameHasTraffic false");
			Transform wp1 = GameObject.Find ("Waypoints_1/WP_1").transform, wp2 = GameObject.Find ("Waypoints_1/WP_2").transform;
			// WP_1 links to WP_2, and WP_4 links back to WP_1, closing the loop. WP_1 faces WP_2
			// within 0.01.
			Assert.Same (wp2, wp1.GetComponent<Waypoint> ().next);
			Assert.Same (wp1, GameObject.Find ("Waypoints_1/WP_4").GetComponent<Waypoint> ().next);
			Near ((wp2.position - wp1.position).normalized, wp1.forward, 0.01f);

			// Cars are indexed in the order FindGameObjectsWithTag returns them.
			CarAI_Basic[] ai = GameObject.FindGameObjectsWithTag ("AI").Select (a => a.GetComponent<CarAI_Basic> ()).ToArray ();
			int dir = ai [0].dirNum;
			Vector3 at = ai [0].transform.position;
			Game.Run ("wait 6");
			Assert.True (ai [0].dirNum > dir);
			Assert.NotEqual (at, ai [0].transform.position);

			// Pause freezes AI movement. After resuming, the hit marks exactly one car as crashed;
			// that car stays put while the other keeps moving.
			Game.Run ("click Pause_btn");
			at = ai [1].transform.position;
			Game.Run ("wait 0.5");
			Assert.Equal (at, ai [1].transform.position);
			Game.Run ("click Resume_btn", "hit Excavator(Clone) AI_Car");
			CarAI_Basic crashed = ai.Single (a => a.Crashed), other = ai.Single (a => !a.Crashed);
			Vector3 still = crashed.transform.position, moving = other.transform.position;
			Game.Run ("wait 0.5");
			Assert.Equal (still, crashed.transform.position);
			Assert.NotEqual (moving, other.transform.position);
			Game.NoExceptions ();
		}

		[Fact]
		public void TrafficCheckMovesHiddenAICarsToHiddenWaypointsInRangeEveryTenSeconds ()
		{
			Game.Play (2, 1);
			Transform wp1 = GameObject.Find ("Waypoints_1/WP_1").transform;
			GameObject[] ai = GameObject.FindGameObjectsWithTag ("AI");
			Game.Run ("click Pause_btn");
			// While paused, car 1 is crashed and far away, and car 0 sits near the origin. The
			// loop runs at most 510 steps of 0.02 s (10.2 s) until car 1 is moved.
			ai [1].transform.position = new Vector3 (-100, 0, -100);
			ai [1].GetComponent<CarAI_Basic> ().Crashed = true;
			ai [0].transform.position = new Vector3 (0, 0, 20);
			for (int frame = 0; frame < 510 && ai [1].transform.position.z < -99; frame++) {
				Game.Run ("wait 0.02");
			}
			// The moved car sits on WP_1 facing opposite to it, uncrashed and with dirNum 0. Car 0
			// was not moved.
			Near (wp1.position, ai [1].transform.position);
			Angle (wp1.eulerAngles.y + 180, ai [1].transform.eulerAngles.y);
			Assert.False (ai [1].GetComponent<CarAI_Basic> ().Crashed);
			Assert.Equal (0, ai [1].GetComponent<CarAI_Basic> ().dirNum);
			Near (new Vector3 (0, 0, 20), ai [0].transform.position);
			ai [1].transform.position = new Vector3 (-100, 0, -100);
			// Nothing moves at 9.5 s, but it has moved by 10.1 s, which matches a ten-second
			// check.
			Game.Run ("wait 9.5");
			Near (new Vector3 (-100, 0, -100), ai [1].transform.position);
			Game.Run ("wait 0.6");
			Near (wp1.position, ai [1].transform.position);

			// A traffic level without a trailer.
			Game.Run ("set Car MainCarScript TempTrailer none");
			ai [1].transform.position = new Vector3 (-100, 0, -100);
			Game.Run ("wait 10.1");
			Assert.NotEqual (new Vector3 (-100, 0, -100), ai [1].transform.position);
			Game.NoExceptions ();
		}

		[Fact]
		public void DraggingTurnsTheSteeringWheelAndReleasingTurnsItBack ()
		{
			Game.Play (2, 1);
			NGUI_Steering wheel = Part<NGUI_Steering> ("SteeringWheel");
			// The wheel centre is (1500, 150). Dragging from straight above to the right side is a
			// 90-degree clockwise turn: 90 / 500 = 0.18, with z at 270 (−90). Releasing returns it
			// to 0 within 1 s.
			Game.Run ("press SteeringWheel", "drag SteeringWheel 1500 250", "drag SteeringWheel 1600 150");
			Assert.Equal (0.18f, wheel.wheelAngleScaledToOne, 3);
			Angle (270, wheel.transform.eulerAngles.z);
			Game.Run ("release SteeringWheel", "wait 1");
			Assert.Equal (0f, wheel.wheelAngleScaledToOne);
			Angle (0, wheel.transform.eulerAngles.z);
			Game.NoExceptions ();
		}

		static void Turn (float from, float to)
		{
			// This sweeps drag points in 10-degree steps around a circle of radius 100 centred on
			// (1500, 150). Angle 0 is straight up, and positive angles move clockwise. Invariant
			// culture keeps the decimal point a dot in the command.
			for (double a = from; from < to ? a <= to : a >= to; a += from < to ? 10 : -10) {
				Game.Run (string.Format (System.Globalization.CultureInfo.InvariantCulture, "drag SteeringWheel {0} {1}", 1500 + 100 * System.Math.Sin (a * System.Math.PI / 180), 150 + 100 * System.Math.Cos (a * System.Math.PI / 180)));
			}
		}

		[Fact]
		public void SteeringWheelClampsAtWheelAngleMaxAndTurnsBackAtItsSpeed ()
		{
			Game.Play (2, 1);
			NGUI_Steering wheel = Part<NGUI_Steering> ("SteeringWheel");
			Game.Run ("press SteeringWheel");
			// Asking for 630 degrees stops at 500, so the scaled value is 1 and z is −500 under
			// DeltaAngle.
			Turn (0, 630);
			Assert.Equal (1f, wheel.wheelAngleScaledToOne);
			Angle (-500, wheel.transform.eulerAngles.z);
			Turn (630, -630);
			Assert.Equal (-1f, wheel.wheelAngleScaledToOne);
			Game.Run ("release SteeringWheel", "wait 0.2");
			// 0.2 s after release the wheel has recovered between 35% and 50% of the full −500,
			// and after 0.5 s more it is back at 0.
			Assert.InRange (wheel.wheelAngleScaledToOne, -0.65f, -0.5f);
			Game.Run ("wait 0.5");
			Assert.Equal (0f, wheel.wheelAngleScaledToOne);
			Game.NoExceptions ();
		}

		[Fact]
		public void LevelEditorMakesSpotsFromCandidatesAndObjectsWhenAsked ()
		{
			Game.Start ();
			// Scene 7 is the editor. One frame after CreateLevelsNOW is set, the flag is cleared
			// and four spots, parking_spot_1_0 to 1_3, exist.
			Game.Run ("load 7", "set LevelGenerator LevelGenerator CreateLevelsNOW true", "wait 0.02");
			LevelGenerator generator = Part<LevelGenerator> ("LevelGenerator");
			Assert.False (generator.CreateLevelsNOW);
			Transform spots = GameObject.Find ("ParkingSpots").transform;
			Assert.Equal (4, spots.childCount);
			Vector3[] at = Enumerable.Range (0, 4).Select (i => spots.Find ("parking_spot_1_" + i).position).ToArray ();
			Vector3[] candidates = GameObject.FindGameObjectsWithTag ("CarSpot").Select (c => c.transform.position).ToArray ();
			// Every spot sits on a CarSpot candidate. Within MinimumDistance each spot finds only
			// itself, so no two are closer than that.
			Assert.All (at, p => Assert.Contains (p, candidates));
			Assert.All (at, p => Assert.True (at.Count (q => Vector3.Distance (p, q) < generator.MinimumDistance) == 1));
			// Level objects are created only when CreateLevelObjectsAswell is set too. Then there
			// are four coins and a truck-trailer at height 0.8333 on a TruckSpot's x and z, while
			// the spot count stays 4.
			Assert.Null (GameObject.Find ("LevelObjects_1"));

			Game.Run ("load 7", "set LevelGenerator LevelGenerator CreateLevelObjectsAswell true", "set LevelGenerator LevelGenerator CreateLevelsNOW true", "wait 0.02");
			Transform objects = GameObject.Find ("LevelObjects_1").transform;
			Assert.Equal (4, Enumerable.Range (0, objects.childCount).Count (i => objects.GetChild (i).name == "Coin"));
			Transform truck = objects.Find ("TruckTrailerPrefab(Clone)");
			Assert.Equal (0.8333f, truck.position.y, 3);
			Assert.Contains (GameObject.FindGameObjectsWithTag ("TruckSpot"), s => s.transform.position.x == truck.position.x && s.transform.position.z == truck.position.z);
			Assert.Equal (4, GameObject.Find ("ParkingSpots").transform.childCount);
			Game.NoExceptions ();
		}

		[Fact]
		public void SceneryTurnsPulsesAndTheGateReversesOnlyForCar1Prefab ()
		{
			Game.Play (2, 1);
			Transform star = GameObject.Find ("SpinningStar").transform, sign = GameObject.Find ("Sign").transform, mill = GameObject.Find ("Windmill").transform, platform = GameObject.Find ("Platform").transform;
			float z1 = star.eulerAngles.z, z2 = sign.eulerAngles.z, y1 = mill.eulerAngles.y, y2 = platform.eulerAngles.y;
			Game.Run ("wait 1");
			// Over one second the star turns +100 and the sign −50 about z, and the windmill +50
			// and the platform +15 about y.
			Angle (z1 + 100, star.eulerAngles.z, 0.1f);
			Angle (z2 - 50, sign.eulerAngles.z, 0.1f);
			Angle (y1 + 50, mill.eulerAngles.y, 0.1f);
			Angle (y2 + 15, platform.eulerAngles.y, 0.1f);

			float tree = GameObject.Find ("Tree").transform.eulerAngles.y;
			// The tree's yaw is a whole number of degrees. The parked car uses one of CarTexture1
			// to CarTexture5 and faces 0 or 180.
			Assert.Equal (System.MathF.Round (tree), tree, 2);
			GameObject car = GameObject.Find ("ParkedCar");
			Assert.Matches ("^CarTexture[1-5]$", car.renderer.material.mainTexture.name);
			Assert.Contains (System.MathF.Round (car.transform.eulerAngles.y), new[] { 0f, 180f });

			Material spot = GameObject.Find ("FinishSpot").renderer.material;
			// After 3 s, the alpha is sampled for 3 s (150 × 0.02). It pulses between about 0.1
			// and 0.2.
			Game.Run ("wait 3");
			float low = 1, high = 0;
			for (int i = 0; i < 150; i++) {
				Game.Run ("wait 0.02");
				low = System.Math.Min (low, spot.color.a);
				high = System.Math.Max (high, spot.color.a);
			}
			Assert.InRange (low, 0.097f, 0.1f);
			Assert.InRange (high, 0.2f, 0.203f);

			AnimationState idle = GameObject.Find ("Barrier").animation ["idle"];
			// A hit from Wall leaves the idle speed at 1, and only Car1Prefab reverses it to −1.
			Game.Run ("hit GateBarrier Wall");
			Assert.Equal (1f, idle.speed);
			Game.Run ("hit GateBarrier Car1Prefab");
			Assert.Equal (-1f, idle.speed);
			Game.NoExceptions ();
		}
	}
}
