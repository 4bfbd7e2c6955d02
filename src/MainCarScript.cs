/*
 * Sets up and runs one level of a vehicle parking game. Start reads the per-level vehicle table
 * and launches the StartGame coroutine. That coroutine spawns a level-specific vehicle from
 * Resources, frozen, at the level's spot _0, loads the level objects and counts the coins. It then
 * shows only the next parking spot, sets StartSwitch and calls StartAFTERCOROUTINE, which pauses
 * the game and enables the car. While StartSwitch is set, FixedUpdate eases the camera in;
 * StartCarFunction, called from the HUD, clears it and unpauses. TempCar always names the vehicle
 * being driven and is the camera target, and SwitchCarMode, Space presses and a ten-second traffic
 * respawn act on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainCarScript : MonoBehaviour {
	
	#region STUFF TO EDIT
	
	//SET THIS AMMOUNT TO SEE HOW MANY TIMES THE PLAYER CAN PARK
	public int TimesParked = 0;
	public bool ActivateFlashBack;
	
	[HideInInspector]
	public bool FlashBackCrash;
	[HideInInspector]
	public bool FlashBackDrive;
	[HideInInspector]
	public bool FBD;

	[HideInInspector]
	public bool HasCar;
	[HideInInspector]
	public bool HasTrailer;
	[HideInInspector]
	public bool HasTruck;
	[HideInInspector]
	public bool HasForkLift;
	
	public Texture2D APzero;
	
	[HideInInspector]
	public GameObject[] ParkingSpotArray;
	[HideInInspector]
	public GameObject LevelObjects;
	
	GameObject GameSettings;
	
	//VEHICLE VARIABLES
	[HideInInspector]
	public GameObject TempCar;
	/// <summary>
	/// Keeps the vehicle spawned at start, even after TempCar moves to the truck or forklift, so
	/// TruckFunction can parent it to the trailer.
	/// </summary>
	GameObject TempCarMCS;
	[HideInInspector]
	public GameObject TempTruck;
	[HideInInspector]
	public GameObject TempTrailer;
	[HideInInspector]
	public GameObject TempForkLift;
	[HideInInspector]
	public GameObject TempLevel;
	
	#endregion
	
	//UI VARIABLES
	public int CarMode = 1; // **** 3 IS FOR FORKLIFT
	
	
	/// <summary>
	/// Starts at 8 rather than 0, so the first traffic check happens after only about 2 more
	/// seconds of accumulated time instead of 10.
	/// </summary>
	float TrafficCheckTimer = 8f;
	
	bool GameHasTraffic;
	GameObject[] AI_Car_List;
	GameObject[] WaypointList;
	
	/// <summary>
	/// Camera frustum planes, recomputed at the start of every CheckTraffic run.
	/// </summary>
	Plane[] planes;
	
	/// <summary>
	/// Counts time since StartSwitch was set; once past 2 seconds, FixedUpdate drives the start
	/// camera until StartCarFunction resets both.
	/// </summary>
	float SecToStart = 0;
	public bool StartSwitch;
	
	/// <summary>
	/// Set from the GameSettings table by CheckToStartAsVehicle and never cleared there, so a flag
	/// that becomes true stays true.
	/// </summary>
	bool StartAsCar;
	bool StartAsTruck;
	bool StartAsForkLift;

	#region START STUFF
	
	void FixedUpdate () 
	{
		// Space swaps car (1) and truck (2); in forklift mode (3) it just reapplies mode 3, so the
		// forklift stays selected.
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Debug.Log("SWITCHING CAR MODE");	
			
			if(CarMode == 1)
			{
				SwitchCarMode(2);
			}
			else if(CarMode == 2)
			{
				SwitchCarMode(1);
			}
			else if(CarMode == 3)
			{
				SwitchCarMode(3);
			}
		}
		
		if(GameHasTraffic)
		{
			TrafficCheckTimer += Time.deltaTime;
			
			// Time.deltaTime inside FixedUpdate is the fixed step, so this fires every 10 seconds
			// of physics time while traffic is on.
			if(TrafficCheckTimer > 10)
			{
				TrafficCheckTimer = 0;
				StartCoroutine(CheckTraffic());
			}
		}
		
		if(StartSwitch)
		{
			SecToStart += Time.deltaTime;
			
			if(SecToStart > 2)
			{
				// This runs on every fixed step after the 2 seconds, so the HUD flag is set
				// repeatedly until StartCarFunction clears StartSwitch.
				GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoStartBack = true;
			
				
				
				//WE ARE STARTING WITH THE CAR
				if(CarMode == 1 || (StartAsForkLift == true) && StartAsTruck == false)
				{
					
					//TOP DOWNVIEW
					transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist -= 0.5f;
				
					
					// Zoom walks down 0.5 per step, e.g. 30 reaches 25 after 10 steps; once it
					// dips below 25 it is clamped back to 25, or to 15 while a Roller, Paver or
					// Painter exists, so it settles there.
					if(transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist < 25)
					{
						transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
						
						if(GameObject.Find("Roller(Clone)") || GameObject.Find("Paver(Clone)") || GameObject.Find("Painter(Clone)"))
						{
							transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 15;
						}
					}
					
					
					
					
				}
			}
			
		}
	}
	void Start () 
	{
		// Runs before GameSettings is assigned below, which is why CheckToStartAsVehicle looks the
		// settings object up itself when the field is null.
		CheckToStartAsVehicle();
		
		Save_score.Instance.FlashBackUsed = false;
		// Resetting here makes the stars label built in StartGame read 0/N at level start.
		Save_score.Instance.StarsCollected = 0;
		PlayerPrefs.SetInt("ActivateFlashBack", 0);
		
		
		GameSettings = GameObject.Find("GAME_SETTINGS");
		
		LevelObjects = GameObject.Find("LevelObjects");
		
		// FindGameObjectsWithTag only returns active objects, so the spots must be gathered here
		// before HideParkingSpots deactivates them; the kept references let ShowParkingSpot
		// reactivate one later.
		ParkingSpotArray = GameObject.FindGameObjectsWithTag("ParkingSpot");
		
		// Read once; a later change to the settings' Traffic flag does not start or stop the
		// checks.
		GameHasTraffic = GameSettings.GetComponent<GameSettings>().Traffic;
		
		HasCar = true;
		
		CarMode = 1; 
		StartAsCar = true;
		
		StartCoroutine(StartGame());
		
	}
	
	/// <summary>
	/// Called at the end of StartGame once the vehicle and level exist. It pauses play, fills the
	/// HUD labels, saves the session count, records which vehicles are present and hands control to
	/// the car.
	/// </summary>
	void StartAFTERCOROUTINE()
	{
		Save_score.Instance.Pause = true;
				
		GameObject TempMoneyLabel = GameObject.Find("MoneyLabel");
		TempMoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				
		GameObject TempLevelLabel = GameObject.Find("LevelLabel");
		
		// Pads to two digits, e.g. level 7 shows "07" and level 12 shows "12".
		if(Save_score.Instance.current_lvl < 10)
		{
			TempLevelLabel.GetComponent<UILabel>().text = "0" + Save_score.Instance.current_lvl.ToString();
		}
		else
		{
			TempLevelLabel.GetComponent<UILabel>().text = Save_score.Instance.current_lvl.ToString();
		}
		
		//SAVE STUFF
		Save_score.Instance.TotalLevelsPlayed++;
		
		Save_score.Instance.save_on_android();
		
		
			//START AS CAR
			HasCar = true;
			TempCarMCS = TempCar;
			TempTrailer = GameObject.Find("Trailer_1");
			// Truck and forklift availability comes only from whether objects with these names
			// exist now; SwitchCarMode skips a vehicle whose flag is false.
			HasTruck = GameObject.Find("Truck_1") != null;
			HasForkLift = GameObject.Find("ForkLift_1(Clone)") != null;
			
			CarMode = 1;
			
			StartAsCar = true;
		
		
		WaypointList = GameObject.FindGameObjectsWithTag("Waypoint");
		
		// The car is enabled while Pause is still true; StartCarFunction later clears Pause.
		CarFunction(true);
		CameraFunction("Start");
		
		
	}
	
	
	#endregion
	
	//SHOW WORKING PARKING SPOT
	public void ShowParkingSpot()
	{
		// The target is named by level and next park count, e.g. level 3 with TimesParked 0
		// activates "parking_spot_3_1"; if no name matches, nothing is shown.
		for(int i = 0; i < (ParkingSpotArray.Length); i++)
		{
			if(ParkingSpotArray[i].name == "parking_spot_" + Save_score.Instance.current_lvl + "_" + (TimesParked+1))
			{
				ParkingSpotArray[i].transform.Find("HIT1").GetComponent<BoxCollider>().enabled = true;
				ParkingSpotArray[i].transform.Find("HIT2").GetComponent<BoxCollider>().enabled = true;
				ParkingSpotArray[i].gameObject.SetActive(true);
			}
		}
	}
	
	//HIDE STALE SPOTS
	public void HideParkingSpots()
	{
		if(GameSettings != null)
		{
			// When the settings ask for visible spots, nothing is hidden, so every spot keeps its
			// state.
			if(!GameSettings.GetComponent<GameSettings>().MakeSpotsVisible) 
			{
				for(int i = 0; i < (ParkingSpotArray.Length); i++)
				{
					ParkingSpotArray[i].transform.Find("HIT1").GetComponent<BoxCollider>().enabled = false;
					ParkingSpotArray[i].transform.Find("HIT2").GetComponent<BoxCollider>().enabled = false;
					ParkingSpotArray[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void AddLevelObjects()
	{
		Debug.Log ("Levels/Level_" + Save_score.Instance.PlayArea + "/LevelObjects_" + Save_score.Instance.current_lvl);
		
		// The path combines area and level, e.g. PlayArea 2 and level 5 load
		// "Levels/Level_2/LevelObjects_5".
		TempLevel = Instantiate(Resources.Load("Levels/Level_" + Save_score.Instance.PlayArea + "/LevelObjects_" + Save_score.Instance.current_lvl, typeof(GameObject))) as GameObject;
		
		TempLevel.transform.position = new Vector3(0,0,0);
		
	}
	
	void SetCarPosition()
	{
		// Spot _0 of each level marks the start position rather than a parking target.
		TempCar.transform.position = GameObject.Find("parking_spot_" + Save_score.Instance.current_lvl + "_0").transform.position;
		
		Vector3 TempRot = Vector3.zero;
			
		//GET Y ONLY SINCE Y IS THE ONLY AXIS THAT MATTERS
		TempRot.y = GameObject.Find("parking_spot_" + Save_score.Instance.current_lvl + "_0").transform.rotation.eulerAngles.y;
			
		// Only the spot's Y angle is copied, so the vehicle starts upright even if the spot marker
		// is tilted.
		TempCar.transform.eulerAngles = TempRot;
	}
	
	#region UI MANAGEMENT
	
	/// <summary>
	/// CarMode is stored before any check, so asking for mode 2 or 3 without that vehicle changes
	/// CarMode but toggles nothing. Other vehicles are always disabled before the chosen one is
	/// enabled.
	/// </summary>
	public void SwitchCarMode(int num)
	{
		CarMode = num;
		
		if(CarMode == 1)
		{
			if(HasTruck)
			{
				TruckFunction(false);
			}
			
			if(HasForkLift)
			{
				ForkLiftFunction(false);
			}
			
			if(HasCar)
			{
				CarFunction(true);
			}
		}
		else if(CarMode == 2)
		{
			if(HasTruck)
			{
				if(HasCar)
				{
					CarFunction(false);
				}
				if(HasForkLift)
				{
					ForkLiftFunction(false);
				}
				if(HasTruck)
				{
					TruckFunction(true);
				}
			}
		}
		else if(CarMode == 3)
		{
			if(HasForkLift)
			{
				if(HasCar)
				{
					CarFunction(false);
				}
				if(HasTruck)
				{
					TruckFunction(false);
				}
				if(HasForkLift)
				{
					ForkLiftFunction(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Re-resolves TempCar from the level with the same ranges StartGame spawns by: 1–7 Excavator,
	/// 8–10 Roller, 11–13 Paver, 14–16 Painter. Instantiate adds the "(Clone)" suffix. Above 16,
	/// TempCar keeps whatever it held.
	/// </summary>
	public void CarFunction(bool SET)
	{
		if(Save_score.Instance.current_lvl <= 7)
		{
			TempCar = GameObject.Find("Excavator(Clone)");
		}
		else if(Save_score.Instance.current_lvl <= 10)
		{
			TempCar = GameObject.Find("Roller(Clone)");
		}
		else if(Save_score.Instance.current_lvl <= 13)
		{
			TempCar = GameObject.Find("Paver(Clone)");
		}
		else if(Save_score.Instance.current_lvl <= 16)
		{
			TempCar = GameObject.Find("Painter(Clone)");
		}
		
		
		//CHOOSE THE CORRECT BACK PLATE
		GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Choose();
		
		//TRIGGER COLLIDERS
		TempCar.transform.FindChild("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET; //OFF
		TempCar.transform.FindChild("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.FindChild("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET;
		TempCar.transform.FindChild("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET;
		 
		//DISABLE VISUAL WHEELS
		TempCar.transform.FindChild("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.FindChild("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.FindChild("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET;
		TempCar.transform.FindChild("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET;
		
		//DIRECTION INDICATOR	
		GameObject.Find("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		
		//ENABLE - DISABLE FOR SCRIPTS	
		TempCar.GetComponent<CarController>().enabled = SET;
		TempCar.GetComponent<CarUserControl>().enabled = SET;
		TempCar.GetComponent<CarAudio>().enabled = SET;
		TempCar.GetComponent<ParkingSpot>().enabled = SET;
		
		
		//TURN RIGIDBODY FOR TRAILER BACK ON
		TempCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		TempCar.GetComponent<Rigidbody>().useGravity = true;

	}
	
	/// <summary>
	/// Enabling makes the forklift the driven vehicle, unparents it and gives it a Rigidbody if it
	/// has none. Disabling destroys that Rigidbody, and Destroy only takes effect at the end of the
	/// frame.
	/// </summary>
	public void ForkLiftFunction(bool SET)
	{
		TempForkLift = GameObject.Find("ForkLift_1(Clone)");
		
		if(SET)
		{
			TempCar = TempForkLift;
			TempForkLift.transform.parent = null;
			
			if(TempForkLift.GetComponent<Rigidbody>() == null)
			{
				TempForkLift.AddComponent<Rigidbody>();
			}
			
			//CAMERA BACK
			CameraFunction("Back");
		}
		else
		{
			// Removing the body rather than freezing it means the next enable adds a fresh
			// Rigidbody with default settings.
			Destroy(TempForkLift.GetComponent<Rigidbody>());
		}
		
		//TRIGGER COLLIDERS
		TempForkLift.transform.FindChild("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET; //OFF
		TempForkLift.transform.FindChild("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
		TempForkLift.transform.FindChild("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET;
		TempForkLift.transform.FindChild("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET;
		
		//DISABLE VISUAL WHEELS
		TempForkLift.transform.FindChild("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
		TempForkLift.transform.FindChild("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
		TempForkLift.transform.FindChild("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET;
		TempForkLift.transform.FindChild("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET;
		
		//DIRECTION INDICATOR	
		TempForkLift.transform.FindChild("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		
		//ENABLE - DISABLE FOR SCRIPTS	
		TempForkLift.GetComponent<CarController>().enabled = SET;
		TempForkLift.GetComponent<CarUserControl>().enabled = SET;
		TempForkLift.GetComponent<CarAudio>().enabled = SET;
		TempForkLift.GetComponent<ParkingSpot>().enabled = SET;
	}
	
	
	/// <summary>
	/// Refreshes the truck and trailer references, then sets the truck's controls, wheels, physics
	/// and arrow to SET. The trailer's rear wheels follow SET, while its front wheels and ramp do
	/// not.
	/// </summary>
	public void TruckFunction(bool SET)
	{
		if(GameObject.Find("Trailer_1") != null)
		{
			HasTrailer = true;
			TempTrailer = GameObject.Find("Trailer_1");
		}
		
		if(GameObject.Find("Truck_1") != null)
		{
			HasTruck = true;
			TempTruck = GameObject.Find("Truck_1");
		}

		if(SET)
		{
			TempCar = TempTruck;
			// Parenting the spawned car to the trailer makes it move with the trailer while the
			// truck drives.
			TempCarMCS.transform.parent = TempTrailer.transform;
			
			//CAMERA BACK
			CameraFunction("Back");
		}
		
		TempTruck.GetComponent<CarController>().enabled = SET;
		TempTruck.GetComponent<CarUserControl>().enabled = SET;
		TempTruck.GetComponent<CarAudio>().enabled = SET;
		TempTruck.GetComponent<ParkingSpot>().enabled = SET;
		
		
		//TRIGGER COLLIDERS
		TempTruck.transform.FindChild("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET; //OFF
		TempTruck.transform.FindChild("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
		TempTruck.transform.FindChild("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = SET;
		TempTruck.transform.FindChild("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = SET;
 
		//DISABLE VISUAL WHEELS
		TempTruck.transform.FindChild("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
		TempTruck.transform.FindChild("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
		TempTruck.transform.FindChild("Wheel Hub Front Left").GetComponent<Wheel>().enabled = SET;
		TempTruck.transform.FindChild("Wheel Hub Front Right").GetComponent<Wheel>().enabled = SET;

		// When not driven, the truck is kinematic and, further down, fully frozen, so it cannot be
		// pushed.
		TempTruck.GetComponent<Rigidbody>().isKinematic = !SET;
		
		//DIRECTION INDICATOR	
		TempTruck.transform.FindChild("Arrow").GetComponent<MeshRenderer>().enabled = SET;
		
		
		if(SET)
		{
			// Called after the truck's physics are re-enabled, so the hinge connects to a live
			// body.
			AttachTrailer();
		}
		
		
		if(HasTrailer)
		{
			//ENABLE - DISABLE FOR SCRIPTS
			
			TempTrailer.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			
			TempTrailer.GetComponent<Rigidbody>().isKinematic = !SET;
			

			// The ramp is shown and solid only while the truck is not being driven, the inverse of
			// SET.
			TempTrailer.transform.FindChild("Ramp").GetComponent<MeshRenderer>().enabled = !SET;
			TempTrailer.transform.FindChild("Ramp").GetComponent<BoxCollider>().enabled = !SET;
			
			
			//TRIGGER COLLIDERS
			TempTrailer.transform.FindChild("Wheel Hub Back Left").GetComponent<WheelCollider>().enabled = SET; //OFF
			TempTrailer.transform.FindChild("Wheel Hub Back Right").GetComponent<WheelCollider>().enabled = SET;
			// Front trailer wheels stay off in both states; only the rear pair follows SET.
			TempTrailer.transform.FindChild("Wheel Hub Front Left").GetComponent<WheelCollider>().enabled = false;
			TempTrailer.transform.FindChild("Wheel Hub Front Right").GetComponent<WheelCollider>().enabled = false;
	 
			//DISABLE VISUAL WHEELS
			TempTrailer.transform.FindChild("Wheel Hub Back Left").GetComponent<Wheel>().enabled = SET;
			TempTrailer.transform.FindChild("Wheel Hub Back Right").GetComponent<Wheel>().enabled = SET;
			TempTrailer.transform.FindChild("Wheel Hub Front Left").GetComponent<Wheel>().enabled = false;
			TempTrailer.transform.FindChild("Wheel Hub Front Right").GetComponent<Wheel>().enabled = false;
		}
		
		if(SET)
		{
			TempTruck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
		else
		{
			TempTruck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}
	}
	
	/// <summary>
	/// Every mode sets zoom 25, then targets TempCar. With FirstSet, a truck or forklift start
	/// retargets that vehicle instead. dir sets one HUD camera flag: "Back", "Front", "None", or
	/// "Start". Any other string only changes zoom and target.
	/// </summary>
	public void CameraFunction(string dir, bool FirstSet = false)
	{
		//SET ZOOM TO NORMAL
		if(CarMode == 1)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
		}
		if(CarMode == 2)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
		}
		if(CarMode == 3)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
		}
		
		
		//SET TARGET
		transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempCar.transform);
		
		
		//FRONT AND CORNER
		if(FirstSet && StartAsTruck)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
			transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempTruck.transform);
		}
		
		//FORKLIFT
		if(FirstSet && StartAsForkLift)
		{
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
			transform.Find("Car Camera Rig1").GetComponent<AutoCam>().SetTarget(TempForkLift.transform);
		}
		
			
		// Each view choice clears the other HUD view flags so only one camera goal is active.
		if(dir == "Back")
		{
			GameObject TempUIRoot = GameObject.Find("UI Root");
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoBack = true;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoFront = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoLeft = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoRight = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoTop = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		if(dir == "Front")
		{
			GameObject TempUIRoot = GameObject.Find("UI Root");
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoBack = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoFront = true;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoLeft = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoRight = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoTop = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		if(dir == "None")
		{
			GameObject TempUIRoot = GameObject.Find("UI Root");
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoBack = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoFront = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoLeft = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoRight = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoTop = false;
			TempUIRoot.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
		}
		
		if(dir == "Start")
		{
			// Recursing with FirstSet true applies the truck or forklift start target; the outer
			// call then resets zoom to 25 and aims the start pivot.
			CameraFunction("None", true);
			
			//SET ZOOM TO NORMAL
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 25;
			transform.Find("Car Camera Rig1").transform.FindChild("Pivot").transform.FindChild("Pivot").transform.localEulerAngles = GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().StartCamPosition;
		}
		
		
		//TRYING TO RESTART GAME FIX
		if(GameObject.Find("Roller(Clone)") || GameObject.Find("Paver(Clone)") || GameObject.Find("Painter(Clone)"))
		{
			// Checked last, so it overrides every zoom set above, including the outer reset after
			// a "Start" recursion. Levels with a Roller, Paver or Painter always end at 15.
			transform.Find("Car Camera Rig1").GetComponent<ProtectCameraFromWallClip>().originalDist = 15;
		}
	}
	#endregion
	
	/// <summary>
	/// Links the trailer to the truck with a hinge on the trailer about the vertical axis, limited
	/// to -90..90 degrees, with a very weak spring. An existing HingeJoint is reused, so repeated
	/// calls never stack joints.
	/// </summary>
	public void AttachTrailer()
	{
		//FIND TRUCK
		if(TempTruck == null)
		{
			TempTruck = GameObject.Find("Truck_1");
		}
		
		//IF TRAILER FOUND
		if(GameObject.Find("Trailer_1") != null)
		{
			HasTrailer = true;
		}
		
		// HasTrailer is only ever set true here, so it stays true once a trailer has been seen.
		if(HasTrailer)
		{
			//CONNECT FORCE
			JointSpring TempSpring;
			TempSpring = new JointSpring();
			TempSpring.spring = 0.0001f;
			TempSpring.damper = 0.0001f;
			
			
			//CONNECT ANGLE RESTRICTIONS
			JointLimits TempMinMax;
			TempMinMax = new JointLimits();
			TempMinMax.min = -90;
			TempMinMax.max = 90;
			
			
			//CREATE THE JOINT
			if(TempTrailer.GetComponent<HingeJoint>() == null)
			{
				TempTrailer.AddComponent<HingeJoint>();
			}
			TempTrailer.GetComponent<HingeJoint>().connectedBody = TempTruck.rigidbody;
			
			TempTrailer.GetComponent<HingeJoint>().axis = new Vector3(0.0f, 1.0f, 0.0f);
			TempTrailer.GetComponent<HingeJoint>().useSpring = true;
			TempTrailer.GetComponent<HingeJoint>().spring = TempSpring;
			TempTrailer.GetComponent<HingeJoint>().useLimits = true;
			TempTrailer.GetComponent<HingeJoint>().limits = TempMinMax;
		}
	}
	
	
	//CHECK TO START AS VEHICLE
	public void CheckToStartAsVehicle()
	{ 
		//FIND GAME SETTINGS
		if(GameSettings == null)
		{
			GameSettings = GameObject.Find("GAME_SETTINGS");
		}

		
		//START AS CAR
		if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[(Save_score.Instance.current_lvl - 1)].v[TimesParked] == 1)
		{
			StartAsCar = true;
		}
		
		//START AS TRUCK
		if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[(Save_score.Instance.current_lvl - 1)].v[TimesParked] == 2)
		{
			StartAsTruck = true;
		}
		
		//START AS FORK LIFT
		if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[(Save_score.Instance.current_lvl - 1)].v[TimesParked] == 3)
		{
			StartAsForkLift = true;
		}

	}
	
	
	//TO TRIGGER FROM GAME HUD
	public void StartCarFunction()
	{
		// Clearing StartSwitch stops the start zoom in FixedUpdate, and resetting the timer
		// restarts the 2-second delay if StartSwitch is set again.
		SecToStart = 0;
		StartSwitch = false;
		GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().GotoStartBack = false;
		
		// Truck takes precedence over forklift, and car is the fallback when neither flag is set.
		if(StartAsTruck == true)
		{
			SwitchCarMode(2);
		}
		else if(StartAsForkLift == true)
		{
			SwitchCarMode(3);
		}
		else
		{
			SwitchCarMode(1);
		}
		
		Save_score.Instance.Pause = false;
	}
	
	
	
	
	
	#region CHECK TRAFFIC
	//CHECK TRAFFIC
	IEnumerator CheckTraffic()
	{
		List<GameObject> InRangeList = new List<GameObject>() ;
		
		planes = GeometryUtility.CalculateFrustumPlanes(GameObject.Find("Main Camera").GetComponent<Camera>());
		
		
		foreach (GameObject wp in WaypointList)
		{
			Vector3 diff = (wp.transform.position - TempCar.transform.position);
			// With no trailer this is zero, but the null check in the condition short-circuits
			// before it matters.
			Vector3 diff2 = (TempTrailer == null) ? Vector3.zero : (wp.transform.position - TempTrailer.transform.position);
			
			float curDistance = diff.sqrMagnitude; 
			float curDistance2 = diff2.sqrMagnitude; 
			
			if(curDistance < 15000 && (TempTrailer == null || curDistance2 > 700))
			{
				//CHECK IF VISIBLE
				if(GeometryUtility.TestPlanesAABB(planes, wp.renderer.bounds))
				{
					//VISIBLE
					//DONT ADD TO ARRAY
				}
				else
				{
					//NOT VISIBLE - ADD TO ARRAY
					InRangeList.Add(wp);
				}
			}
		}
		
		if(InRangeList.Count > 0)
		{
			// AI_Car_List is captured once in StartGame, so AI cars created later are never
			// repositioned.
			foreach (GameObject ai in AI_Car_List)
			{
				// Yields one frame per AI car while candidates remain, spreading the work over
				// frames. Once the list is empty, the loop runs on without yielding or moving
				// anything.
				if(InRangeList.Count > 0)
				{
					//CHECK IF VISIBLE
					if(GeometryUtility.TestPlanesAABB(planes, ai.renderer.bounds))
					{
						//VISIBLE
						//DON'T GIVE NEW POSITION
					}
					else
					{
						//NOT VISIBLE
						
						//GIVE NEW POSITIONS 
						int ran = Random.Range (0, InRangeList.Count);
						
						//ENABLE AI CARS
						ai.GetComponent<CarAI_Basic>().enabled = true;
			
						// Clearing crash, turn and waypoint state makes the teleported AI start
						// fresh from its new waypoint.
						ai.GetComponent<CarAI_Basic>().Crashed = false;
						
						ai.GetComponent<CarAI_Basic>().Turning = false;
						ai.GetComponent<CarAI_Basic>().TurnedAmmount = 0;
						ai.GetComponent<CarAI_Basic>().dirNum = 0;
				
	
						ai.GetComponent<CarAI_Basic>().TakeWP = false;
			
		
						ai.GetComponent<CarAI_Basic>().WaypointRotation = InRangeList[ran].transform.rotation.eulerAngles;
			
						
						//POSITION AI - ON WAYPOINT
						ai.transform.position = InRangeList[ran].transform.position;
			
						// The car faces opposite the waypoint's Y angle, with +180 degrees added.
						ai.transform.rotation = Quaternion.Euler(0, InRangeList[ran].transform.eulerAngles.y + 180, 0);
						
			
						// Removing the used waypoint keeps two AI cars from landing on the same
						// spot in one check.
						InRangeList.RemoveAt(ran);
					}
					yield return null;
				}
				
			}
		}
	}
	#endregion

	IEnumerator StartGame()
	{
		// Resumes on the next frame, after the other scene objects' Start calls have run.
		yield return null;
		 
			// Forcing these flags means the condition below always holds, so a vehicle is spawned
			// whatever the table says.
			StartAsCar = true;
			CarMode = 1; 
			HasCar = true;
		
		if(StartAsCar == true || StartAsTruck == true)
		{
			if(Save_score.Instance.current_lvl <= 7)
			{
				//WE NEED A CAR
				TempCar = Instantiate(Resources.Load("Cars/Excavator", typeof(GameObject))) as GameObject;
				
			}
			else if(Save_score.Instance.current_lvl <= 10)
			{
				//WE NEED A CAR
				TempCar = Instantiate(Resources.Load("Cars/Roller", typeof(GameObject))) as GameObject;
			}
			else if(Save_score.Instance.current_lvl <= 13)
			{
				//WE NEED A CAR
				TempCar = Instantiate(Resources.Load("Cars/Paver", typeof(GameObject))) as GameObject;
				
			}
			else if(Save_score.Instance.current_lvl <= 16)
			{
				//WE NEED A CAR
				TempCar = Instantiate(Resources.Load("Cars/Painter", typeof(GameObject))) as GameObject;
				
			}
		
			//INITIAL SETTINGS - DONT WANT IT TO MOVE WHEN NOT NEEDED
			TempCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
													
			TempCar.GetComponent<Rigidbody>().useGravity = false;
		}
		
			SetCarPosition();
			
		// TempCarMCS is only assigned after this second has passed.
		yield return new WaitForSeconds(1.0f);
		
		TempCarMCS = TempCar;
		
		yield return null;
		
		//FIND ALL AI CARS
		AI_Car_List = GameObject.FindGameObjectsWithTag("AI");
		
		yield return null;
	
		AddLevelObjects();

		// The level objects are instantiated just above, and coins are searched for only after
		// this short wait.
		yield return new WaitForSeconds(0.25f);
		
		//COIN STUFF TEMP CAR
		TempCar.GetComponent<ParkingSpot>().CoinArray = GameObject.FindGameObjectsWithTag("Coin");
		// Every coin found counts toward the total, e.g. 5 coins show "0/5" at start.
		Save_score.Instance.TotalStars = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		TempCar.GetComponent<ParkingSpot>().StarsFound = TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		
		
		GameObject TempCollectedStarsLabel = GameObject.Find("CollectedStarsLabel");
		TempCollectedStarsLabel.GetComponent<UILabel>().text = Save_score.Instance.StarsCollected.ToString() + "/" + TempCar.GetComponent<ParkingSpot>().CoinArray.Length;
		
		yield return null;
		
		// Hides every spot, waits a frame, then reactivates only the next target, so stale spots
		// stay off.
		HideParkingSpots();
		yield return null;
		ShowParkingSpot();

		// Arms the start timer in FixedUpdate; StartAFTERCOROUTINE then pauses the game until the
		// HUD calls StartCarFunction.
		StartSwitch = true;
		StartAFTERCOROUTINE();
		
		GameObject.Find("NGUI_LoadingUP").GetComponent<LoadingScreen>().OpenClose(1);
	}
	
}
