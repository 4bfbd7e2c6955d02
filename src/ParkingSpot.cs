/*
 * Runs the parking goal on the player vehicle: counting parks, a 3-2-1 countdown, level completion
 * or failure, coins and trailer camera views. Entering HIT1, HIT2 and the spot named
 * parking_spot_<level>_<TimesParked+1> sets TempParked. Update then counts down while the vehicle
 * is nearly stopped, or while ParkingObjectScript sets ObjectParked, and calls CarParked once at
 * zero. CarParked raises MCS.TimesParked, snaps this object onto a spot and starts level
 * animations. CheckFinalParking then either completes the level or CheckNextParkingSpot shows the
 * next spot. A collision with anything but Trailer_1 starts a one-second timer that ends in Crash.
 */
using UnityEngine;

public class ParkingSpot : MonoBehaviour 
{
	
	private MainCarScript MCS;
	
	/// <summary>
	/// Seconds left in the parking countdown. It returns to 3 whenever the vehicle is neither
	/// temporarily parked nor object-parked.
	/// </summary>
	public float targetTime = 3.0f;
	public int StarsFound = 1;
	public int CoinsCollected;
	[HideInInspector] public bool Crashed = false;
	public bool OnTrailer = false;
	[HideInInspector] public GameObject[] CoinArray;

	private bool TempParked;
	
	private GameObject TempParkingSpot;
	
	public GameObject wheel_obj;
	private GameObject PickupShowObject;
	
	
	private GameObject UI_target;
	private UISprite yourSprite;
	
	private bool CarParkedFinal;
	
	/// <summary>
	/// Guards CarParked so it runs once per countdown reaching zero. It is re-armed only when both
	/// parking flags are false.
	/// </summary>
	private bool AddParkedSwitch;
	
	private bool hit1;
	private bool hit2;
	private bool hitspot;

	private GameObject GameSettings;

	private bool CrashTimerBool;
	private float CrashTimer;
	private GameObject CountG;
	
	/// <summary>
	/// Written from outside by ParkingObjectScript while a carried object sits on the first spot.
	/// </summary>
	[HideInInspector] public bool ObjectParked;
	[HideInInspector] public bool ForkLiftCarryingPackage;
	
	void Awake()
	{
		// Disabling here keeps Start and Update from running in the menu and loading scenes.
		if(Application.loadedLevelName == "CustomizeMenu" || 
			Application.loadedLevelName == "LoadingScene" || 
				Application.loadedLevelName == "LoadingSceneUp" || 
				Application.loadedLevelName == "menu")
			enabled =false;
	}
	
	void Start () 
	{
		
        if(Analytics.gua != null)
		{
			// The event label joins play area and level; for example, PlayArea 2 and level 5 give
			// "2_5".
			if(Application.loadedLevelName != "CustomizeMenu")
				 Analytics.gua.sendEventHit("Levels", ""+Save_score.Instance.PlayArea+"_"+Save_score.Instance.current_lvl, "Start", 0);
		}
		
		CountG = GameObject.Find("TimeLabel");
		
			GameSettings = GameObject.Find("GAME_SETTINGS");
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		
		PlayerPrefs.SetInt("TimesParked", MCS.TimesParked);
		PlayerPrefs.SetInt("EnableRadar",1);
		// This flag is set back to 1 only in OnTriggerEnter, once CoinsCollected reaches
		// CoinArray.Length.
		PlayerPrefs.SetInt("AllCoinsCollected",0);
		PlayerPrefs.SetInt("current_lvl", Save_score.Instance.current_lvl);
		if(GameSettings.GetComponent<GameSettings>().ChangeItemWhenParked)
		{
			Save_score.Instance.PickupShowObject_on = false;
		}
		
		CountG.GetComponent<UILabel>().text = string.Empty;

	}
	
	void Update () 
	{
		
		// A running flashback drops any temporary park. With ObjectParked also false, the
		// countdown below returns to 3 seconds.
		if(MCS != null && MCS.ActivateFlashBack)
		{
			TempParked = false;
		}
		
		
		
		
		// OnCollisionEnter arms this timer. After more than one second Crash runs once, and the
		// timer and MCS.FlashBackCrash are cleared.
		if(CrashTimerBool)
		{
			CrashTimer += Time.deltaTime;
			
			if(CrashTimer > 1f)
			{
				CrashTimer = 0;
				CrashTimerBool = false;
				
				Crash();
				
				MCS.FlashBackCrash = false;
			}
		}
		
		
		// Parking only counts while the level is neither completed nor failed.
		if(!Save_score.Instance.level_comp && !Save_score.Instance.level_failed)
		{
			
			if(ObjectParked && !ForkLiftCarryingPackage)
			{
				if(!Save_score.Instance.Pause)ParkingCountDownFunction();
			}

			if(TempParked)
			{
				// Countdown runs only while speed is under 1; moving pauses it without resetting
				// targetTime, which resets only on leaving the spot.
				if(rigidbody.velocity.magnitude < 1f && !Save_score.Instance.Pause )ParkingCountDownFunction();
				
			}
			
			if(!TempParked && !ObjectParked)
			{
				 targetTime = 3.0f;
				 AddParkedSwitch = false;
			}
		}
		
	}
	
	public void CarParked()
	{
		// The count is raised first, so every TimesParked check below refers to the park just
		// finished.
		MCS.TimesParked++;	
		// Clearing these flags ends the countdown. On the next Update, targetTime returns to 3 and
		// AddParkedSwitch is re-armed.
		TempParked = false;
		hit1 = false;
		hit2 = false;
		ObjectParked = false;
		ForkLiftCarryingPackage = false;
		
		if(GameObject.Find("PlayerCrate") != null)
			GameObject.Find("PlayerCrate").GetComponent<ParkingObjectScript>().RESET();
				
		PlayerPrefs.SetInt("TimesParked", MCS.TimesParked);
		PlayerPrefs.SetInt("EnableRadar",1);
		
		GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Target = null;
		
		GameObject HUD = GameObject.Find("UI Root");
		
		// On level 1 only the second park moves the vehicle to spot _2, starts the excavator
		// pickup animation and pauses play.
		if(Save_score.Instance.current_lvl ==1 && MCS.TimesParked == 2)
		{
			transform.position = GameObject.Find("parking_spot_"+Save_score.Instance.current_lvl+"_2").transform.position;
			Vector3 Ro = transform.rotation.eulerAngles;
			Ro.y= GameObject.Find("parking_spot_"+Save_score.Instance.current_lvl+"_2").transform.rotation.eulerAngles.y;
			transform.eulerAngles = Ro;
			
			Animator A = transform.Find("HydraulicExcavator_anim").GetComponent<Animator>();				

			HUD.GetComponent<HUD_CameraScript>().ConstructionAnimation = true;
			
			A.SetBool("pickup", true);
			A.SetBool("idle", false);
			A.SetBool("drop", false);
			
			Save_score.Instance.Pause = true;
			
		}
		
		
		
		else if(Save_score.Instance.current_lvl >1)
		{
			
			
			Animator ANIM = null;
			
			// Picks the animated machine by level range: 2 to 7 excavator, 8 to 10 steam roller,
			// 11 to 13 bulldozer, 14 to 16 road marking truck.
			if(Save_score.Instance.current_lvl <= 7)
			{
			ANIM = transform.Find("HydraulicExcavator_anim").GetComponent<Animator>();
			}
			else if(Save_score.Instance.current_lvl <= 10)
			{
			ANIM = transform.Find("steam_roller").GetComponent<Animator>();
			}
			else if(Save_score.Instance.current_lvl <= 13)
			{
			ANIM = transform.Find("bulldozer").GetComponent<Animator>();
			}
			else if(Save_score.Instance.current_lvl <= 16)
			{
			ANIM = transform.Find("RoadMarkingTruck").GetComponent<Animator>();
			}
			
			
			// The construction camera animation starts except on level 7 and except after a second
			// park. For example, level 9 gets it after its first park but not after its second.
			if(Save_score.Instance.current_lvl != 7)
			{
			if(MCS.TimesParked != 2)
				HUD.GetComponent<HUD_CameraScript>().ConstructionAnimation = true;
			}			
			
			
			if(MCS.TimesParked == 1)
			{
				transform.position = GameObject.Find("parking_spot_"+Save_score.Instance.current_lvl+"_1").transform.position;
				// Only the yaw is copied from the spot, so the vehicle keeps its current pitch and
				// roll.
				Vector3 Ro = transform.rotation.eulerAngles;
				Ro.y= GameObject.Find("parking_spot_"+Save_score.Instance.current_lvl+"_1").transform.rotation.eulerAngles.y;
				transform.eulerAngles = Ro;
				
				if(Save_score.Instance.current_lvl <= 7)
				{
					ANIM.SetBool("pickup", false);
					ANIM.SetBool("idle", false);
					ANIM.SetBool("drop", true);
				}
				else
				{
					ANIM.SetBool("idle", false);
					ANIM.SetBool("move", true);
				}
				
				
				
				Save_score.Instance.Pause = true;

			}
			else if(MCS.TimesParked == 2)
			{
				transform.position = GameObject.Find("parking_spot_"+Save_score.Instance.current_lvl+"_2").transform.position;
				Vector3 Ro = transform.rotation.eulerAngles;
				Ro.y= GameObject.Find("parking_spot_"+Save_score.Instance.current_lvl+"_2").transform.rotation.eulerAngles.y;
				transform.eulerAngles = Ro;
				
				// On level 7 the second park sends the camera to the finish instead of playing the
				// machine animation.
				if(MCS.TimesParked == 2 && Save_score.Instance.current_lvl == 7)
				{
					HUD.GetComponent<HUD_CameraScript>().GotoFinish = true;
				}
				else
				{
					if(Save_score.Instance.current_lvl <= 7)
					{
						ANIM.SetBool("pickup", true);
						ANIM.SetBool("idle", false);
						ANIM.SetBool("drop", false);
					}
					else
					{
						ANIM.SetBool("idle", false);
						ANIM.SetBool("move", true);
					}
				}
				
				
				Save_score.Instance.Pause = true;
			}
			
			
		}
		
		
		
		
		MCS.HideParkingSpots();
		
		// The next spot is shown only when this park did not finish the level.
		if(!CheckFinalParking())
			CheckNextParkingSpot();
	}
	
	
	public void CheckNextParkingSpot()
	{
		
		MCS.ShowParkingSpot();
		
		// Levels are 1-based, so the level's entry is at index current_lvl-1 and the park count
		// picks the vehicle. For example, level 3 after one park reads StartAsVehicle[2].v[1] and
		// switches car mode if it differs.
		if(GameSettings.GetComponent<GameSettings>().StartAsVehicle[Save_score.Instance.current_lvl-1].v[MCS.TimesParked] != MCS.CarMode)
		{
			MCS.SwitchCarMode(GameSettings.GetComponent<GameSettings>().StartAsVehicle[Save_score.Instance.current_lvl-1].v[MCS.TimesParked]);
		}
		
		
	}
	
	
	bool CheckFinalParking()
	{
		
		bool FullPark= false;
	
		GameObject HUD = GameObject.Find("UI Root");
		
		// Integer Random.Range excludes 4, so tr is 0 to 3 and the first finish sound gets two of
		// the four chances. A sound plays on every park, final or not.
		int tr = Random.Range(0, 4);
		
		if(tr == 0)
		HUD.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(HUD.GetComponent<HUD_CameraScript>().FinishSound1);
		else if(tr == 1)
		HUD.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(HUD.GetComponent<HUD_CameraScript>().FinishSound2);
		else if(tr == 2)
		HUD.GetComponent<HUD_CameraScript>().FinishSoundSource3.PlayOneShot(HUD.GetComponent<HUD_CameraScript>().FinishSound3);
		else if(tr == 3)
		HUD.GetComponent<HUD_CameraScript>().FinishSoundSource1.PlayOneShot(HUD.GetComponent<HUD_CameraScript>().FinishSound1);
		else
		HUD.GetComponent<HUD_CameraScript>().FinishSoundSource2.PlayOneShot(HUD.GetComponent<HUD_CameraScript>().FinishSound2);

		
			// The level is complete once the count reaches its TimesToPark entry. For example, if
			// level 5 has TimesToPark[4] of 2, the second park finishes it.
			if(MCS.TimesParked >= GameSettings.GetComponent<GameSettings>().TimesToPark[Save_score.Instance.current_lvl-1])
				FullPark = true;	
		
			if(FullPark)
			{
				Save_score.Instance.save_progress();
		
		if(PlayerPrefs.GetInt("DisableAds")!= 1) 
	{	
		AdmobAd.Instance().Init(Save_score.Instance.AdmobAdCode);
		AdmobAd.Instance().LoadInterstitialAd();
	}
		
		CarParkedFinal = true;
		
		// Counts completed levels. When it passes 9 it resets to 0 and sets saletime to 600
		// seconds after sale.GetUnixTime().
		PlayerPrefs.SetInt("nextspecialofftime", PlayerPrefs.GetInt("nextspecialofftime") + 1);
		
		if(PlayerPrefs.GetInt("nextspecialofftime") > 9)
		{
			PlayerPrefs.SetInt("nextspecialofftime", 0);
			PlayerPrefs.SetInt("saletime", sale.GetUnixTime() + 600);
		}
		
		if(GameObject.Find("FlareCamera") != null)
			GameObject.Find("FlareCamera").camera.enabled = false;
			
		
		
		
        if(Analytics.gua != null)Analytics.gua.sendEventHit("Levels", ""+Save_score.Instance.PlayArea+"_"+Save_score.Instance.current_lvl, "Completed", 20);
		
			}
		
		return FullPark;
		
	}
	
	
	 void OnTriggerEnter (Collider other)
	{
		if(other.name == "HIT1")
		{
			hit1 = true;
		}
		if(other.name == "HIT2")
		{
			hit2 = true;
		}
		
		
		
		
		// Also looked up here because Start may not have run, for instance in scenes where Awake
		// disabled the component.
		if(MCS == null)MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
		
		
		if(GameSettings == null)
			GameSettings = GameObject.Find("GAME_SETTINGS");
		
			
		
		// Only the next spot in order counts. For example, on level 4 with one park done, only
		// parking_spot_4_2 sets hitspot.
		if(MCS.TimesParked >= 0 && other.name == "parking_spot_"+Save_score.Instance.current_lvl+"_"+(MCS.TimesParked+1) )
		{
			
			hitspot = true;
		}
		
		
		
		
		
		
		// All three contacts are needed. The check runs on each trigger entry, so whichever of
		// them arrives last starts the temporary park.
		if(hit1 && hit2 && hitspot)
		{
			hitspot = true;	
			TempParked = true;
			TempParkingSpot = other.gameObject;
			
			
		
		// The radar is off while in the spot. OnTriggerExit or CarParked turns it back on.
		PlayerPrefs.SetInt("EnableRadar", 0);

			if(Save_score.Instance.Tutorial)
			{
				GameObject NGUI = GameObject.Find("NGUI_Tutorial");
				
				// The Once flag makes parking advance the tutorial a single time.
				if(!NGUI.GetComponent<TutorialScript>().Once)
				{
					NGUI.GetComponent<TutorialScript>().Once =true;
					NGUI.GetComponent<TutorialScript>().NextTutorial();
				}
			}
		}
		
		// Each coin adds 100 score and a star, checks achievements, plays the star sound and
		// updates the label, for example "3/5". The coin is then destroyed so it cannot be counted
		// again.
		if(other.name == "PickUpCoin")
		{
			CoinsCollected++;			
			
			GameObject Score = GameObject.Find("ScoreCounterScript");
			
			Save_score.Instance.current_score = Save_score.Instance.current_score+100;			
			Score.GetComponent<score_counter>().display_score = Save_score.Instance.current_score;
			Score.GetComponent<score_counter>().current_score = Save_score.Instance.current_score;
			
			Save_score.Instance.AddStar(1);
			
					GameObject GG1 =GameObject.Find("GoogleGamesManager");
		
			if(GG1 != null)
			{
				GG1.GetComponent<GoogleScript>().CheckAchievements();	
			}
			
			if(CoinsCollected >= CoinArray.Length)
				PlayerPrefs.SetInt("AllCoinsCollected", 1);
			
			GameObject HUD = GameObject.Find("UI Root");
			
			HUD.GetComponent<HUD_CameraScript>().StarSoundSource.PlayOneShot(HUD.GetComponent<HUD_CameraScript>().StarSound);
			
			
			
			GameObject CoinCounter = GameObject.Find("CollectedStarsLabel");
			CoinCounter.GetComponent<UILabel>().text = Save_score.Instance.StarsCollected.ToString()+"/"+CoinArray.Length;
			
			
			if(Save_score.Instance.Tutorial)
			{
				GameObject NGUI = GameObject.Find("NGUI_Tutorial");
				NGUI.GetComponent<TutorialScript>().NextTutorial();
			}
			
			
			
			
			Destroy(other.gameObject);
		}
	}
	
	 void OnTriggerExit (Collider other)
	{	
		if(other.name == "HIT1")
		{
			hit1 = false;
		}
		if(other.name == "HIT2")
		{
			hit2 = false;
		}
		
		
		// Leaving the stored spot clears the countdown label and the temporary park. Update then
		// restores the full 3 seconds if ObjectParked is false.
		if(TempParkingSpot != null && other.name ==  TempParkingSpot.name )
		{
			UI_target = GameObject.Find("TimeLabel");
			UI_target.GetComponent<UILabel>().text = string.Empty;
		
			TempParked = false;
			
			PlayerPrefs.SetInt("EnableRadar",1);
		}
	}
	
	
	
	void OnCollisionEnter(Collision other)
	{
	
		// Collisions do nothing while paused or before GameSettings has been found.
		if(GameSettings != null && !Save_score.Instance.Pause)
		{
			
					
						
			// Touching the trailer clears every other camera direction before turning on the
			// trailer view, so only one view flag is set.
			if(other.gameObject.name == "Trailer_1" && !MCS.StartSwitch)
			{
				OnTrailer = true;
				
			GameObject HUD = GameObject.Find("UI Root");
			
				HUD.GetComponent<HUD_CameraScript>().GotoBack = false;
				HUD.GetComponent<HUD_CameraScript>().GotoFront = false;
				HUD.GetComponent<HUD_CameraScript>().GotoLeft = false;
				HUD.GetComponent<HUD_CameraScript>().GotoRight = false;
				HUD.GetComponent<HUD_CameraScript>().GotoTop = false;
					
				HUD.GetComponent<HUD_CameraScript>().GotoTrailerView = true;
			}
			
			
			
				
			if(other.gameObject.name == "AI_Car")
			{
			
			other.gameObject.GetComponent<CarAI_Basic>().Crashed = true;
				
			}
			
			// Any other contact, including AI cars, starts the crash timer that Update turns into
			// Crash after one second.
			if(other.gameObject.name != "Trailer_1")
			{
				CrashTimerBool = true;
				MCS.FlashBackCrash = true;
			}
			
				
				
			}
	}

	void OnCollisionExit(Collision other)
	{
		if(other.gameObject.name == "Trailer_1")
		{
			OnTrailer = false;
			
			GameObject HUD = GameObject.Find("UI Root");
			
				HUD.GetComponent<HUD_CameraScript>().GotoBack = false;
				HUD.GetComponent<HUD_CameraScript>().GotoFront = false;
				HUD.GetComponent<HUD_CameraScript>().GotoLeft = false;
				HUD.GetComponent<HUD_CameraScript>().GotoRight = false;
				HUD.GetComponent<HUD_CameraScript>().GotoTop = false;
					
				HUD.GetComponent<HUD_CameraScript>().GotoTrailerView = false;
				
				// On leaving the trailer the camera follows the gear: GearMode 2 looks front, 1
				// looks back, and other modes set no view.
				if(GetComponent<CarController>().GearMode == 2)
				{
					HUD.GetComponent<HUD_CameraScript>().GotoFront = true;
				}
				else if(GetComponent<CarController>().GearMode == 1)
				{
					HUD.GetComponent<HUD_CameraScript>().GotoBack = true;
				}
		}
		
		
	}
	
	
	private void Crash()
	{	
		Debug.Log("Crashed");
		
		Save_score.Instance.TotalCarCrash++;
		
		GameObject GG =GameObject.Find("GoogleGamesManager");
		
		if(GG != null)
		{
			GG.GetComponent<GoogleScript>().CheckAchievements();	
		}
		
		
		if(PlayerPrefs.GetInt("DisableAds")!= 1){
		
		// An ad loads on every second crash: the counter goes 0 to 1 with no ad, then 1 to 2,
		// which loads one and resets it to 0.
		PlayerPrefs.SetInt("showadgameovern",  PlayerPrefs.GetInt("showadgameovern")+1);
		if(PlayerPrefs.GetInt("showadgameovern") >= 2) 
		{
			PlayerPrefs.SetInt("showadgameovern",0);
			AdmobAd.Instance().Init(Save_score.Instance.AdmobAdCode);
			AdmobAd.Instance().LoadInterstitialAd();
		}
			
		}
		if(GameObject.Find("FlareCamera") != null)
			GameObject.Find("FlareCamera").camera.enabled = false;
		
		
		
        if(Analytics.gua != null)Analytics.gua.sendEventHit("Levels", ""+Save_score.Instance.PlayArea+"_"+Save_score.Instance.current_lvl, "Failed", 0);
		Crashed =  true;
		// Setting level_failed stops Update's parking branch, so no countdown can complete after a
		// crash.
		Save_score.Instance.Pause = true;
		Save_score.Instance.level_failed = true;
	}
	
	private void GameOver()
	{
	
	}
	
	private void ParkingCountDownFunction()
	{
		targetTime -= Time.deltaTime;
		
		if(CountG == null)
		{
			CountG = GameObject.Find("TimeLabel");
		}
		
			
		// The label shows the whole seconds left. For example, targetTime 1.5 shows "2", 0.4 shows
		// "1", and zero or below clears the label and calls CarParked once.
		if(targetTime > 2)
		{
			
			CountG.GetComponent<UILabel>().text = ("3");
		}
		else if(targetTime > 1 && targetTime <= 2)
		{
			
			CountG.GetComponent<UILabel>().text = ("2");
		}
		else if(targetTime <= 1 && targetTime > 0)
		{
			CountG.GetComponent<UILabel>().text = ("1");
		}
		else
		{	CountG.GetComponent<UILabel>().text = string.Empty;
			if(!AddParkedSwitch)
			{
				AddParkedSwitch= true;
			 	CarParked();
			}
		}	
	}
	
	
	
	
}
