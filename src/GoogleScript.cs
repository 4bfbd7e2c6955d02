/*
 * Connects the game to Play Games services. It keeps one persistent instance across scenes and
 * copies leaderboard and achievement IDs from the inspector into numbered LB_n and ACH_n fields,
 * which it later looks up by building the field name at runtime. Update handles login and logout
 * requests raised through public flags, maps clicks on UI buttons to actions by object name using
 * a raycast from the UI camera, and submits the score when SendScore is set. CheckAchievements
 * reads progress from Save_score and unlocks each achievement whose condition is met. Service
 * calls run only when UseGoogleServices, read from MenuSettings, is true.
 */
using UnityEngine;

public class GoogleScript : MonoBehaviour {
	public MenuSettings MS;
	
	/// <summary>
	/// IDs entered in the inspector. SetAllCodes copies them into the LB_n and ACH_n fields, and
	/// SendScoresNow and UnlockAchievementNow find them there by number.
	/// </summary>
	[SerializeField] private GoogleServicesSet GoogleServiceSettings;
	[HideInInspector] public bool UseGoogleServices;
		
	public AudioClip AchievementUnlocked;
		
	private GameObject TempCar;
	public AudioSource AchievementUnlockedSource;
	
	/// <summary>
	/// Update reads and clears SendScore and submits the score later in that same frame once a
	/// login has been recorded.
	/// </summary>
	public bool SendScore = false;
	public bool UnlockAchievement = false;
	public int ACH_Unlock_ID = 0;
	
	/// <summary>
	/// Other scripts set these to request a login or logout. Update clears each flag before acting
	/// on it, so each request runs once.
	/// </summary>
	public bool TryLoginNow = false;
	public bool TryLogoutNow = false;
	private Camera UICam;
	
	private GameObject GameSettings;
	
	/// <summary>
	/// SetAllCodes fills only LB_1 to LB_4; the other leaderboard fields keep their empty default.
	/// </summary>
	[HideInInspector] public string LB_1 = string.Empty;
	[HideInInspector] public string LB_2 = string.Empty;
	[HideInInspector] public string LB_3 = string.Empty;
	[HideInInspector] public string LB_4 = string.Empty;
	[HideInInspector] public string LB_5 = string.Empty;
	[HideInInspector] public string LB_6 = string.Empty;
	[HideInInspector] public string LB_7 = string.Empty;
	[HideInInspector] public string LB_8 = string.Empty;
	[HideInInspector] public string LB_9 = string.Empty;
	[HideInInspector] public string LB_10 = string.Empty;
	[HideInInspector] public string LB_11 = string.Empty;
	[HideInInspector] public string LB_12 = string.Empty;
	[HideInInspector] public string LB_13 = string.Empty;
	[HideInInspector] public string LB_14 = string.Empty;
	[HideInInspector] public string LB_15 = string.Empty;
	[HideInInspector] public string LB_16 = string.Empty;
	[HideInInspector] public string LB_17 = string.Empty;
	[HideInInspector] public string LB_18 = string.Empty;
	[HideInInspector] public string LB_19 = string.Empty;
	[HideInInspector] public string LB_20 = string.Empty;
	
	/// <summary>
	/// ACH_n holds the ID for achievement number n as used by UnlockAchievementNow. SetAllCodes
	/// shows which inspector field maps to each number; for example, ACH_5 is Stars50 and ACH_37 is
	/// Crash1.
	/// </summary>
	[HideInInspector] public string ACH_1 = string.Empty;
	[HideInInspector] public string ACH_2 = string.Empty;
	[HideInInspector] public string ACH_3 = string.Empty;
	[HideInInspector] public string ACH_4 = string.Empty;
	[HideInInspector] public string ACH_5 = string.Empty;
	[HideInInspector] public string ACH_6 = string.Empty;
	[HideInInspector] public string ACH_7 = string.Empty;
	[HideInInspector] public string ACH_8 = string.Empty;
	[HideInInspector] public string ACH_9 = string.Empty;
	[HideInInspector] public string ACH_10 = string.Empty;
	[HideInInspector] public string ACH_11 = string.Empty;
	[HideInInspector] public string ACH_12 = string.Empty;
	[HideInInspector] public string ACH_13 = string.Empty;
	[HideInInspector] public string ACH_14 = string.Empty;
	[HideInInspector] public string ACH_15 = string.Empty;
	[HideInInspector] public string ACH_16 = string.Empty;
	[HideInInspector] public string ACH_17 = string.Empty;
	[HideInInspector] public string ACH_18 = string.Empty;
	[HideInInspector] public string ACH_19 = string.Empty;
	[HideInInspector] public string ACH_20 = string.Empty;
	[HideInInspector] public string ACH_21 = string.Empty;
	[HideInInspector] public string ACH_22 = string.Empty;
	[HideInInspector] public string ACH_23 = string.Empty;
	[HideInInspector] public string ACH_24 = string.Empty;
	[HideInInspector] public string ACH_25 = string.Empty;
	[HideInInspector] public string ACH_26 = string.Empty;
	[HideInInspector] public string ACH_27 = string.Empty;
	[HideInInspector] public string ACH_28 = string.Empty;
	[HideInInspector] public string ACH_29 = string.Empty;
	[HideInInspector] public string ACH_30 = string.Empty;
	[HideInInspector] public string ACH_31 = string.Empty;
	[HideInInspector] public string ACH_32 = string.Empty;
	[HideInInspector] public string ACH_33 = string.Empty;
	[HideInInspector] public string ACH_34 = string.Empty;
	[HideInInspector] public string ACH_35 = string.Empty;
	[HideInInspector] public string ACH_36 = string.Empty;
	[HideInInspector] public string ACH_37 = string.Empty;
	[HideInInspector] public string ACH_38 = string.Empty;
	[HideInInspector] public string ACH_39 = string.Empty;
	[HideInInspector] public string ACH_40 = string.Empty;
	[HideInInspector] public string ACH_41 = string.Empty;
	[HideInInspector] public string ACH_42 = string.Empty;
	[HideInInspector] public string ACH_43 = string.Empty;
	[HideInInspector] public string ACH_44 = string.Empty;
	[HideInInspector] public string ACH_45 = string.Empty;
	[HideInInspector] public string ACH_46 = string.Empty;
	
	[System.Serializable]
	public class GoogleServicesSet {
		public string _1 = "Leaderboard/Achievement Codes";
		public string Leaderboard_1 = string.Empty;
		public string Leaderboard_2 = string.Empty;
		public string Leaderboard_3 = string.Empty;
		public string Leaderboard_4 = string.Empty;
		
		public string FinArea1 = string.Empty;
		public string FinArea2 = string.Empty;
		public string FinArea3 = string.Empty;
		public string FinArea4 = string.Empty;
		
		public string Stars50 = string.Empty;
		public string Stars100 = string.Empty;
		public string Stars150 = string.Empty;
		public string Stars200 = string.Empty;
		public string StarsAll = string.Empty;
		
		public string Earn10k = string.Empty;
		public string Earn20k = string.Empty;
		public string Earn40k = string.Empty;
		public string Earn60k = string.Empty;
		public string Earn80k = string.Empty;
		public string Earn100k = string.Empty;
		
		public string FinAllAreas = string.Empty;
		
		public string BuyAllCars = string.Empty;
		public string BuyAllPaint = string.Empty;
		public string BuyAllDecals = string.Empty;
		public string BuyAllGlass = string.Empty;
		public string BuyLicensePlate = string.Empty;
		
		public string FinTutorial = string.Empty;
		
		public string FirstPlay = string.Empty;
		public string SpendFirstMoney = string.Empty;
		public string Play10LVL = string.Empty;
		public string Play20LVL = string.Empty;
		public string Play40LVL = string.Empty;
		public string Play80LVL = string.Empty;
		
		public string FlashBack3 = string.Empty;
		public string FlashBack6 = string.Empty;
		public string FlashBack9 = string.Empty;
		public string FlashBack12 = string.Empty;
		
		public string SkipLevel3 = string.Empty;
		public string SkipLevel6 = string.Empty;
		public string SkipLevel9 = string.Empty;
		public string SkipLevel12 = string.Empty;
		
		public string Crash1 = string.Empty;
		public string Crash5 = string.Empty;
		public string Crash10 = string.Empty;
		public string Crash20 = string.Empty;
		public string Crash50 = string.Empty;
		public string Crash100 = string.Empty;
		public string Crash200 = string.Empty;
		public string Crash400 = string.Empty;
		public string Crash800 = string.Empty;
		public string Crash1000 = string.Empty;
	}
	
	/// <summary>
	/// Adds a new non-looping AudioSource to the main camera's object with a default volume of 0.5.
	/// Setting the Doppler level to 0 stops movement from shifting its pitch.
	/// </summary>
	AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f)
    {
        // create the new audio source component on the game object and set up its properties
        AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = vol;
        source.loop = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
        return source;
    }
	
	/// <summary>
	/// Reads the services switch again from MENU_SETTINGS, creates the achievement sound source and
	/// caches the UI camera. With services on, it fills the ID fields and signs out any session
	/// still signed in, so a new login only starts from a later authenticate call. With services
	/// off, it hides the FirstLogin prompt.
	/// </summary>
	void Start () {
		MS = GameObject.Find("MENU_SETTINGS").GetComponent <MenuSettings>();
		UseGoogleServices = MS.UseGoogleServices;
		
		AchievementUnlockedSource = SetUpEngineAudioSource(AchievementUnlocked);
		GameSettings = GameObject.Find("GAME_SETTINGS");
		
		UICam = GameObject.Find("UICamera").camera;
		
		if (UseGoogleServices == true)
		{
			SetAllCodes();
			if (PlayGameServices.isSignedIn() == true)
			{
				PlayGameServices.signOut();
			}
		}
		else
		{
			GameObject FirstLogin = GameObject.Find ("FirstLogin");
			FirstLogin.SetActive(false);
		}
	}
	
	/// <summary>
	/// Keeps a single manager: an instance whose object is not the one found by the name
	/// GoogleGamesManager is destroyed, and the object is marked to persist across scene loads.
	/// With services on, the plugin is initialised here with debug logging enabled, before any
	/// Start runs.
	/// </summary>
	void Awake(){
		if (GameObject.Find("GoogleGamesManager") != this.gameObject)
		{
			Destroy(this.gameObject);
		}
		
		DontDestroyOnLoad(this.transform.gameObject);
		UseGoogleServices = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>().UseGoogleServices;
		
		if (UseGoogleServices == true)
		{
			PlayGameServices.enableDebugLog(true);
			PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
		}
	}
	
	/// <summary>
	/// Handles requests in a fixed order each frame: the login flag, the logout flag, a click on a
	/// UI button, then a pending score submit. A click on Send_btn therefore sets SendScore, and
	/// the submit is handled later in the same frame.
	/// </summary>
	void Update(){
		if (TryLoginNow == true)
		{
			TryLoginNow = false;
			if (UseGoogleServices == true && PlayGameServices.isSignedIn() == false)
			{
				// Every path that calls authenticate also stores LoginGooglePlus = 1.
				// CheckAchievements and the score submit below do nothing unless this value is 1.
				PlayGameServices.authenticate();
				PlayerPrefs.SetInt("LoginGooglePlus", 1);
				CheckAchievements();
			}
		}
		
		if (TryLogoutNow == true)
		{
			TryLogoutNow = false;
			if (UseGoogleServices == true && PlayGameServices.isSignedIn() == true)
			{
				PlayGameServices.signOut();
			}
		}
		
		// This object persists across scenes, so the cached camera can be destroyed when a scene
		// unloads; when that happens it is looked up again by name.
		if(UICam == null)
		{
			UICam = GameObject.Find("UICamera").camera;
		}
		
        Ray ray = UICam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        hit = new RaycastHit();
        // Only a left-button press that hits a collider within 1000 units of the UI camera is
        // handled. The name of the hit object picks the action, and when the player is signed out
        // each branch starts authentication instead of opening the service UI.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 1000)) {
			Debug.Log(hit.transform.name);
			if(hit.transform.name == "ach_btn" && UseGoogleServices == true)
			{
				if (PlayGameServices.isSignedIn() == true)
				{
					PlayGameServices.showAchievements();
				}
				else
				{
					PlayGameServices.authenticate();
					PlayerPrefs.SetInt("LoginGooglePlus", 1);
					CheckAchievements();
				}
			}
			
			// Score sending is offered only when the game mode is "high".
			if(hit.transform.name == "Send_btn" && Save_score.Instance.game_mode == "high" && UseGoogleServices == true)
			{
				if (PlayGameServices.isSignedIn() == true)
				{
					SendScore = true;
				}
				else
				{
					PlayGameServices.authenticate();
					PlayerPrefs.SetInt("LoginGooglePlus", 1);
					CheckAchievements();
				}
			}
			
			if(hit.transform.name == "Menu_Highscore_Button" && UseGoogleServices == true)
			{
				if (PlayGameServices.isSignedIn() == true)
				{
					PlayGameServices.showLeaderboards();
				}
				else
				{
					PlayGameServices.authenticate();
					PlayerPrefs.SetInt("LoginGooglePlus", 1);
					CheckAchievements();
				}
			}
			
			// LoginYes and LoginNo both close the FirstLogin prompt; only LoginYes records the
			// login choice and authenticates.
			if(hit.transform.name == "LoginYes" && UseGoogleServices == true)
			{
				GameObject FirstLogin = GameObject.Find ("FirstLogin");
				FirstLogin.SetActive(false);
				PlayerPrefs.SetInt("LoginGooglePlus", 1);
				PlayGameServices.authenticate();
				CheckAchievements();
			}
			
			if(hit.transform.name == "LoginNo" && UseGoogleServices == true)
			{
				GameObject FirstLogin = GameObject.Find ("FirstLogin");
				FirstLogin.SetActive(false);
			}
		}	
		
		// If LoginGooglePlus is not 1, this whole block is skipped and SendScore stays set, so the
		// submit waits for a later frame. Once the block is entered, the flag is cleared even when
		// services are off.
		if (SendScore == true && PlayerPrefs.GetInt("LoginGooglePlus") == 1)
		{
			if (UseGoogleServices == true)
			{
				if (PlayGameServices.isSignedIn() == true)
				{
					SendScoresNow();
				}
				else
				{
					PlayGameServices.authenticate();
					PlayerPrefs.SetInt("LoginGooglePlus", 1);
					
					if (PlayGameServices.isSignedIn() == true)
					{
						SendScoresNow();
					}
					else
					{
						PlayGameServices.authenticate();
						PlayerPrefs.SetInt("LoginGooglePlus", 1);
						SendScoresNow();
					}
					
					CheckAchievements();
				}
			}
			
			SendScore = false;
		}
	}
	
	/// <summary>
	/// Builds the leaderboard field name from the play area, so PlayArea 3 reads LB_3, and submits
	/// current_score to that board. If an area has no matching field, GetField returns null and the
	/// call throws.
	/// </summary>
	public void SendScoresNow()
	{
		if (UseGoogleServices == true)
		{
			PlayGameServices.submitScore(((string)GetType().GetField("LB_" + Save_score.Instance.PlayArea).GetValue(this)), Save_score.Instance.current_score);
		}
	}
	
	/// <summary>
	/// Uses the same lookup for achievements: ID 18 reads ACH_18, which SetAllCodes set from
	/// BuyAllPaint. IDs with a field run from 1 to 46.
	/// </summary>
	public void UnlockAchievementNow(int ID)
	{
		if (UseGoogleServices == true)
		{
			PlayGameServices.unlockAchievement(((string)GetType().GetField("ACH_" + ID).GetValue(this)), true);
		}
	}
	
	/// <summary>
	/// Plays through the source created in Start, so Start must have run first.
	/// </summary>
	public void UnlockAchievementSound() {
		AchievementUnlockedSource.PlayOneShot(AchievementUnlocked);
	}
	
	/// <summary>
	/// Checks every achievement rule against saved progress and unlocks those that are met, but
	/// only when services are on and a login has been recorded. Threshold rules have no memory of
	/// earlier unlocks, so a threshold that has been met is sent again on every call. One-off
	/// events such as first play, first spend and tutorial clear their flag before unlocking.
	/// </summary>
	public void CheckAchievements()
	{
		if (UseGoogleServices == true && PlayerPrefs.GetInt("LoginGooglePlus") == 1)
		{
			Debug.Log("Check Achievements!");
			// FirstPlay is a saved preference. Setting it to 0 before unlocking means achievement
			// 23 fires only once per time the preference is set to 1; save_on_android is called
			// afterwards.
			if (PlayerPrefs.GetInt("FirstPlay") == 1)
			{
				PlayerPrefs.SetInt("FirstPlay", 0);
				UnlockAchievementNow(23);
				Save_score.Instance.save_on_android();
			}
			
			// Customisation achievements are checked only in the CustomizeMenu scene.
			if(Application.loadedLevelName == "CustomizeMenu")
			{
				if (Save_score.Instance.FirstSpend == true) 
				{
					UnlockAchievementNow(24);
					Save_score.Instance.FirstSpend = false;
					Save_score.Instance.save_on_android();
				}
				
				// The selected car is found by the name Unity gives an instantiated copy: "Car_"
				// plus SelectedCar plus "(Clone)", for example Car_3(Clone).
				TempCar = GameObject.Find("Car_" + Save_score.Instance.SelectedCar + "(Clone)");
				
				// Cars 1 to 10, which are Cars_Bought[0] to Cars_Bought[9], must all be bought.
				if (bought_Cars(1, 10) == true)
				{
					UnlockAchievementNow(17);
				}
				
				// Each paint purchase is a field read by reflection, from Bought_Paint_1 to
				// Bought_Paint_10. A single false value clears AllBought, so achievement 18 needs
				// all ten on the selected car.
				bool AllBought = true;
				for (int I = 1; I <= 10; I++)
				{
					if(((bool) TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_" + I).GetValue(TempCar.GetComponent<CarUserControl>())) == false)
					{
						AllBought = false;
					}
				}
				
				if(AllBought == true)
				{
					UnlockAchievementNow(18);
				}
				
				
				// Uses the same pattern for the seven decal flags and then the ten glass flags,
				// with AllBought reset to true before each group.
				AllBought = true;
				for (int I = 1; I <= 7; I++)
				{
					if(((bool) TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_" + I).GetValue(TempCar.GetComponent<CarUserControl>())) == false)
					{
						AllBought = false;
					}
				}
				
				if(AllBought == true)
				{
					UnlockAchievementNow(19);
				}
				
				AllBought = true;
				for (int I = 1; I <= 10; I++)
				{
					if(((bool) TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_" + I).GetValue(TempCar.GetComponent<CarUserControl>())) == false)
					{
						AllBought = false;
					}
				}
				
				if(AllBought == true)
				{
					UnlockAchievementNow(20);
				}
				
				if (Save_score.Instance.CustomLicensePlate == true)
				{
					UnlockAchievementNow(21);
				}
			}
			
			//Only if LevelComplete!
			
			if(Save_score.Instance.level_comp == true)
			{
				// Every check in this block runs only when level_comp is true. Area completion
				// uses PlayArea as the achievement number, so areas 1 to 4 map to ACH_1 to ACH_4
				// (FinArea1 to FinArea4).
				if (finished_Current_Area() == true)
				{
					UnlockAchievementNow(Save_score.Instance.PlayArea);
				}
				
				if (finished_Game() == true)
				{
					UnlockAchievementNow(16);
				}
				
				// Thresholds are cumulative: 160 stars passes the 50, 100 and 150 checks and
				// unlocks 5, 6 and 7 in the same call. ACH_9 (StarsAll) is tested against 300.
				if (Save_score.Instance.TotalStarsCollected >= 50)
				{
					UnlockAchievementNow(5);
				}
				
				if (Save_score.Instance.TotalStarsCollected >= 100)
				{
					UnlockAchievementNow(6);
				}
				
				if (Save_score.Instance.TotalStarsCollected >= 150)
				{
					UnlockAchievementNow(7);
				}
				
				if (Save_score.Instance.TotalStarsCollected >= 200)
				{
					UnlockAchievementNow(8);
				}
				
				if (Save_score.Instance.TotalStarsCollected >= 300)
				{
					UnlockAchievementNow(9);
				}
				
				// Money uses the same cumulative pattern for IDs 10 to 15; for example, 45000
				// unlocks 10, 11 and 12.
				if (Save_score.Instance.Money >= 10000)
				{
					UnlockAchievementNow(10);
				}
				if (Save_score.Instance.Money >= 20000)
				{
					UnlockAchievementNow(11);
				}
				if (Save_score.Instance.Money >= 40000)
				{
					UnlockAchievementNow(12);
				}
				if (Save_score.Instance.Money >= 60000)
				{
					UnlockAchievementNow(13);
				}
				if (Save_score.Instance.Money >= 80000)
				{
					UnlockAchievementNow(14);
				}
				if (Save_score.Instance.Money >= 100000)
				{
					UnlockAchievementNow(15);
				}
				
				// Level milestones require every area to have reached the count; see
				// finished_Levels.
				if (finished_Levels(10) == true)
				{
					UnlockAchievementNow(25);
				}
				
				if (finished_Levels(20) == true)
				{
					UnlockAchievementNow(26);
				}
				
				if (finished_Levels(40) == true)
				{
					UnlockAchievementNow(27);
				}
			}
			
			// The flag is cleared before unlocking, so achievement 22 is sent once each time
			// TutorialFinished is set.
			if(Save_score.Instance.TutorialFinished == true)
			{
				Save_score.Instance.TutorialFinished = false;
				UnlockAchievementNow(22);
			}
			
			// Flashback, level-skip and crash counts are checked on every call, not only after a
			// completed level. Each unlocks every tier it has reached; for example, 25 crashes
			// unlocks 37 to 40.
			if (Save_score.Instance.TotalUsedFlashback >= 3)
			{
				UnlockAchievementNow(29);
			}
			
			if (Save_score.Instance.TotalUsedFlashback >= 6)
			{
				UnlockAchievementNow(30);
			}
			
			if (Save_score.Instance.TotalUsedFlashback >= 9)
			{
				UnlockAchievementNow(31);
			}
			
			if (Save_score.Instance.TotalUsedFlashback >= 12)
			{
				UnlockAchievementNow(32);
			}
			
			if (Save_score.Instance.TotalUsedLevelSkip >= 3)
			{
				UnlockAchievementNow(33);
			}
			
			if (Save_score.Instance.TotalUsedLevelSkip >= 6)
			{
				UnlockAchievementNow(34);
			}
			
			if (Save_score.Instance.TotalUsedLevelSkip >= 9)
			{
				UnlockAchievementNow(35);
			}
			
			if (Save_score.Instance.TotalUsedLevelSkip >= 12)
			{
				UnlockAchievementNow(36);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 1)
			{
				UnlockAchievementNow(37);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 5)
			{
				UnlockAchievementNow(38);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 10)
			{
				UnlockAchievementNow(39);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 20)
			{
				UnlockAchievementNow(40);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 50)
			{
				UnlockAchievementNow(41);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 100)
			{
				UnlockAchievementNow(42);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 200)
			{
				UnlockAchievementNow(43);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 400)
			{
				UnlockAchievementNow(44);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 800)
			{
				UnlockAchievementNow(45);
			}
			
			if (Save_score.Instance.TotalCarCrash >= 1000)
			{
				UnlockAchievementNow(46);
			}
		}
	}
	
	/// <summary>
	/// Returns false at the first unbought car between positions first and last inclusive.
	/// Positions are 1-based, so indices first-1 to last-1 are checked. Arguments that fail the
	/// guard, such as first equal to last, skip the loop and return true.
	/// </summary>
	bool bought_Cars(int first, int last){
		   if(first > 0 && last > 0 && first < last)
		   {
			for (int I = (first - 1); I < last; I++)
			{
				if(Save_score.Instance.Cars_Bought[I] == false)
				{
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// The game counts as finished when every entry in LevelsUnlocked has reached 16.
	/// </summary>
	private bool finished_Game() {         
		return finished_Levels(16); 
	}
	/// <summary>
	/// Returns true only when every entry in LevelsUnlocked is at least levels; for example, {16,
	/// 12, 16, 16} passes 10 but fails 20. An empty collection returns true.
	/// </summary>
	private bool finished_Levels(int levels) {
		foreach (int currentlevel in Save_score.Instance.LevelsUnlocked) { 
			if(currentlevel < levels) { 
				return false; 
			} 
		}
		return true;
	}
	
	/// <summary>
	/// Compares only current_lvl with 16; the area is not checked.
	/// </summary>
	private bool finished_Current_Area() {  
		   if(Save_score.Instance.current_lvl == 16) { 
			   return true; 
		   }
		return false;
	}
	
	/// <summary>
	/// Maps inspector IDs to numbered fields. These numbers are the ones CheckAchievements passes
	/// to UnlockAchievementNow, so changing a mapping here changes which achievement a rule
	/// unlocks. Leaderboard numbers correspond to PlayArea values.
	/// </summary>
	public void SetAllCodes()
	{
		if (UseGoogleServices == true)
		{
			LB_1 = GoogleServiceSettings.Leaderboard_1;
			LB_2 = GoogleServiceSettings.Leaderboard_2;
			LB_3 = GoogleServiceSettings.Leaderboard_3;
			LB_4 = GoogleServiceSettings.Leaderboard_4;
			
			ACH_1 = GoogleServiceSettings.FinArea1;
			ACH_2 = GoogleServiceSettings.FinArea2;
			ACH_3 = GoogleServiceSettings.FinArea3;
			ACH_4 = GoogleServiceSettings.FinArea4;
			ACH_5 = GoogleServiceSettings.Stars50;
			ACH_6 = GoogleServiceSettings.Stars100;
			ACH_7 = GoogleServiceSettings.Stars150;
			ACH_8 = GoogleServiceSettings.Stars200;
			ACH_9 = GoogleServiceSettings.StarsAll;
			ACH_10 = GoogleServiceSettings.Earn10k;
			ACH_11 = GoogleServiceSettings.Earn20k;
			ACH_12 = GoogleServiceSettings.Earn40k;
			ACH_13 = GoogleServiceSettings.Earn60k;
			ACH_14 = GoogleServiceSettings.Earn80k;
			ACH_15 = GoogleServiceSettings.Earn100k;
			ACH_16 = GoogleServiceSettings.FinAllAreas;
			ACH_17 = GoogleServiceSettings.BuyAllCars;
			ACH_18 = GoogleServiceSettings.BuyAllPaint;
			ACH_19 = GoogleServiceSettings.BuyAllDecals;
			ACH_20 = GoogleServiceSettings.BuyAllGlass;
			ACH_21 = GoogleServiceSettings.BuyLicensePlate;
			ACH_22 = GoogleServiceSettings.FinTutorial;
			ACH_23 = GoogleServiceSettings.FirstPlay;
			ACH_24 = GoogleServiceSettings.SpendFirstMoney;
			ACH_25 = GoogleServiceSettings.Play10LVL;
			ACH_26 = GoogleServiceSettings.Play20LVL;
			ACH_27 = GoogleServiceSettings.Play40LVL;
			ACH_28 = GoogleServiceSettings.Play80LVL;
			ACH_29 = GoogleServiceSettings.FlashBack3;
			ACH_30 = GoogleServiceSettings.FlashBack6;
			ACH_31 = GoogleServiceSettings.FlashBack9;
			ACH_32 = GoogleServiceSettings.FlashBack12;
			ACH_33 = GoogleServiceSettings.SkipLevel3;
			ACH_34 = GoogleServiceSettings.SkipLevel6;
			ACH_35 = GoogleServiceSettings.SkipLevel9;
			ACH_36 = GoogleServiceSettings.SkipLevel12;
			ACH_37 = GoogleServiceSettings.Crash1;
			ACH_38 = GoogleServiceSettings.Crash5;
			ACH_39 = GoogleServiceSettings.Crash10;
			ACH_40 = GoogleServiceSettings.Crash20;
			ACH_41 = GoogleServiceSettings.Crash50;
			ACH_42 = GoogleServiceSettings.Crash100;
			ACH_43 = GoogleServiceSettings.Crash200;
			ACH_44 = GoogleServiceSettings.Crash400;
			ACH_45 = GoogleServiceSettings.Crash800;
			ACH_46 = GoogleServiceSettings.Crash1000;
		}
	}

}
