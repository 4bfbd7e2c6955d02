/*
 * Keeps the game's persistent state in one object that survives scene loads and mirrors that state
 * in PlayerPrefs. Awake makes the first instance the shared Instance and destroys later copies.
 * Start then either writes a fresh save from default values or loads the stored one, depending on
 * whether the currentdayofyear key is set. Gameplay code changes the public fields and calls
 * save_on_android, which rewrites every key from the fields; the Add methods first write their own
 * key and read it back. Level progress is held per play area, two areas of sixteen levels each,
 * and PlayArea 1 maps to index 0.
 */
using UnityEngine;

public class Save_score : MonoBehaviour
{
	
	public string AdmobAdCode = string.Empty;
	public string HouseAdsCode = string.Empty;

	/// <summary>
	/// Null until an Awake runs, so code that reads Instance earlier gets null.
	/// </summary>
	private static Save_score instance = null;
	// Shared instance property
	public static Save_score Instance {
		get {
			return instance;
		}
	}
	public int Money;
	public int DisableAds;
	public int lvl_num = 1;
	public int Selected_CarPaint = 1;
	public int current_lvl = 1;
	public bool level_comp;
	public bool level_failed;
	public string game_mode = "relax";
	public bool mute = false;
	public bool PickupShowObject_on;
	public bool UnlockSwitch = false, Pause = false;
	public bool LoginSwitch;
	public int GoldMoney;
	public int current_score;
	public bool FlashBackUsed;
	public int CarDamage;
	public int StarsCollected;
	public int StarsCollectedForFreeSpin;
	public int TotalStars;
	public int Difficulty = 1;
	public bool Tutorial = false;
	/// <summary>
	/// Car velocity held while the game is paused; the pause menu's Resume copies it back onto the
	/// car.
	/// </summary>
	public Vector3 CarVel;
	public int TotalStarsCollected = 0;
	public bool TutorialFinished = false;
	public bool FirstSpend = false;
	public int TotalLevelsPlayed = 0;
	public int TotalUsedFlashback = 0;
	public int TotalUsedLevelSkip = 0;
	public int TotalCarCrash = 0;
	public int PlayArea = 1;
	public int PreviousScene = 0;
	public int CurrentScene = 0;
	public int NextScene = 0;
	GameObject Google;
	/// <summary>
	/// Scores indexed [area, level], both zero-based, and saved under
	/// Area_{area}_LevelScore{level}.
	/// </summary>
	private int[,] levelScores = new int[2, 16];
	//SAVE GAME
	[SerializeField]
	private int[] levelsUnlocked = new int[2];
	/// <summary>
	/// These three values feed the MuteMusic, MuteSound and HighQualityCars keys of a new save; in
	/// this class only reset_variables sets them, and later the pause menu writes those keys.
	/// </summary>
	private int musicVolume;
	private int soundEffectsVolume;
	private int qualityCar = 1;

	/// <summary>
	/// Returns the live array, not a copy, so changes made by callers are what the next save
	/// writes.
	/// </summary>
	public int[,] LevelScores {
		get {
			return levelScores;
		}
	}

	/// <summary>
	/// Unlocked count per area, saved under Area_{area}LevelsUnlocked; this is also the live array,
	/// and Start replaces any Inspector value by loading or resetting.
	/// </summary>
	public int[] LevelsUnlocked {
		get {
			return levelsUnlocked;
		}
	}

	/// <summary>
	/// Sums both areas; a fresh save gives 1 + 1 = 2.
	/// </summary>
	public int TotalAmountOfLevelsUnlocked {
		get {
			int sum = 0;
			foreach (int i in levelsUnlocked) {
				sum += i;
			}
			return sum;
		}
	}

	//---------------------------------------------------------
	//			CARS
	//---------------------------------------------------------
	public int SelectedCar = 1;
	public int SelectedWheels = 1;
	public int SelectedPaint = 1;
	public int SelectedPaint2 = 1;
	public int SelectedPaint3 = 1;
	public int SelectedPaint4 = 1;
	public int SelectedPaint5 = 1;
	public int SelectedDecals = 1;
	public int SelectedGlass = 1;
	public int SelectedWheelColor = 1;
	public string LicensePlate = "Driver";
	public bool CustomLicensePlate = false;
	private bool[] cars_Bought = new bool[40];
	public int Bought_FlashBack = 3;
	public int Bought_SkipLevel = 1;
	public bool FirstTimePlaying = false;

	public bool[] Cars_Bought {
		get {
			return cars_Bought;
		}
	}

	/// <summary>
	/// If another active object with this name is found first, this one is destroyed. A second
	/// instance then removes itself at once and returns before it can take over instance or be kept
	/// across loads.
	/// </summary>
	void Awake ()
	{
		//destory this gameobject is there is a clone of this object
		if (GameObject.Find (this.transform.gameObject.name) != this.gameObject) {
			Destroy (this.gameObject);
		}
		if (instance != null && instance != this) {
			DestroyImmediate (this.gameObject);
			return;
		} else {
			instance = this;
		}
		// Keeps the whole root hierarchy alive across scene loads, not only this object.
		DontDestroyOnLoad (this.transform.root.gameObject);
	}

	void Start ()
	{
		Google = GameObject.Find ("GoogleGamesManager");

		//see if there is a save
		int loadednum = PlayerPrefs.GetInt ("currentdayofyear");
		// save_game always stamps this key with the day of the year, 1 to 366, so 0 means no save
		// has been written yet.
		if (loadednum == 0) {
			Debug.Log ("Creating Save");
			Reset_Save ();
		} else {
			Load_Game ();
			Debug.Log ("Save Exist");
		}
		
	}

	public void AddStar (int Ammount)
	{
		// Writes the new total to PlayerPrefs and reads it back into the field; for example,
		// StarsCollected 4 plus 3 stores and reloads 7, and then the full save runs.
		PlayerPrefs.SetInt ("StarsCollected", StarsCollected + Ammount);
		StarsCollected = PlayerPrefs.GetInt ("StarsCollected");

		PlayerPrefs.SetInt ("StarsCollectedForFreeSpin", StarsCollectedForFreeSpin + Ammount);
		StarsCollectedForFreeSpin = PlayerPrefs.GetInt ("StarsCollectedForFreeSpin");
		TotalStarsCollected += Ammount;
		save_on_android ();
	}

	public void AddMoney (int Ammount)
	{
		PlayerPrefs.SetInt ("Money", Money + Ammount);
		Money = PlayerPrefs.GetInt ("Money");
		save_on_android ();
		// On the customize screen the money label is updated at once; it is looked up by name and
		// must exist in that scene.
		if (Application.loadedLevelName == "CustomizeMenu") {
			GameObject MoneyLabel = GameObject.Find ("MoneyLabel");
			MoneyLabel.GetComponent<UILabel> ().text = "" + Money;
		}
	}
	
	public void DecreaseMoney (int Ammount)
	{
		// Writes only the Money key, with no full save and no lower bound: 10 minus 15 stores -5.
		PlayerPrefs.SetInt ("Money", Money - Ammount);
		Money = PlayerPrefs.GetInt ("Money");
	}

	public void AddFlashBack (int Ammount)
	{
		// Adds to the stored count, not the field, so the saved value is the base: a stored 2 plus
		// 5 gives 7 in both.
		PlayerPrefs.SetInt ("Bought_FlashBack", PlayerPrefs.GetInt ("Bought_FlashBack") + Ammount);
		Bought_FlashBack = PlayerPrefs.GetInt ("Bought_FlashBack");
		save_on_android ();
	}

	public void AddSkip (int Ammount)
	{
		PlayerPrefs.SetInt ("Bought_SkipLevel", PlayerPrefs.GetInt ("Bought_SkipLevel") + Ammount);
		Bought_SkipLevel = PlayerPrefs.GetInt ("Bought_SkipLevel");
		save_on_android ();
	}

	public void SkippingLevel ()
	{
		// Unlocks the next level of the area as finishing does; lvl_num moves on only when the
		// skipped level is the furthest one reached. The keys are written directly, with no full save.
		save_progress ();
		if (current_lvl == lvl_num) {
			lvl_num += 1;
		}
		PlayerPrefs.SetInt ("current_lvl", current_lvl);
		PlayerPrefs.SetInt ("lvl_num", lvl_num);
	} 

	public void save_progress ()
	{
		level_comp = true;
		// Google is looked up again only in high mode; the rest of the method runs the same in either
		// mode.
		if (game_mode == "high") {
			Google = GameObject.Find ("GoogleGamesManager");
		}
		PlayerPrefs.SetInt ("current_lvl", current_lvl);
		// PlayArea is 1-based, and only areas 1 and 2 are kept. A level unlocks the next one only
		// when it is the newest: with 3 unlocked, finishing level 3 gives 4, while replaying level
		// 2 leaves 3.
		int area = PlayArea - 1;
		if (area >= 0 && area < 2 && current_lvl == levelsUnlocked [area]) {
			levelsUnlocked [area]++;
			PlayerPrefs.SetInt ("Area_" + area + "LevelsUnlocked", levelsUnlocked [area]);
		}
	}

	public void Load_Game ()
	{
		// Missing keys read as 0; save_game writes every key read here, so the save that
		// Reset_Save makes on the first run provides them all.
		Money = PlayerPrefs.GetInt ("Money");
		DisableAds = PlayerPrefs.GetInt ("DisableAds");
		lvl_num = PlayerPrefs.GetInt ("lvl_num");
		GoldMoney = PlayerPrefs.GetInt ("GoldMoney");
		TotalStarsCollected = PlayerPrefs.GetInt ("TotalStarsCollected");
		StarsCollectedForFreeSpin = PlayerPrefs.GetInt ("StarsCollectedForFreeSpin");
		for(int area =0; area < 2; area++){
			levelsUnlocked[area] = PlayerPrefs.GetInt("Area_"+area+"LevelsUnlocked");
			for(int level = 0; level < 16; level++){
				levelScores[area,level] = PlayerPrefs.GetInt ("Area_"+area+"_LevelScore"+level);
			}
		}

		for(int i = 0; i < cars_Bought.Length; i++){
			if(PlayerPrefs.GetInt("Bought_Car_"+i) == 2){ cars_Bought[i] = true; }
			else {cars_Bought[i] = false;}
		}
		SelectedCar = PlayerPrefs.GetInt ("SelectedCar");
		SelectedWheels = PlayerPrefs.GetInt ("SelectedWheels"); 
		SelectedPaint = PlayerPrefs.GetInt ("SelectedPaint"); 
		SelectedPaint2 = PlayerPrefs.GetInt ("SelectedPaint2"); 
		SelectedPaint3 = PlayerPrefs.GetInt ("SelectedPaint3"); 
		SelectedPaint4 = PlayerPrefs.GetInt ("SelectedPaint4"); 
		SelectedPaint5 = PlayerPrefs.GetInt ("SelectedPaint5"); 
		SelectedDecals = PlayerPrefs.GetInt ("SelectedDecals");
		SelectedGlass = PlayerPrefs.GetInt ("SelectedGlass"); 
		SelectedWheelColor = PlayerPrefs.GetInt ("SelectedWheelColor");
		LicensePlate = PlayerPrefs.GetString("LicensePlate");

		// Flags are stored as 2 for true and 1 for false, so a missing key (0) also reads as
		// false.
		TutorialFinished = PlayerPrefs.GetInt("TutorialFinished") == 2;
		FirstSpend = PlayerPrefs.GetInt("FirstSpend") == 2;
		TotalLevelsPlayed = PlayerPrefs.GetInt ("TotalLevelsPlayed");
		TotalUsedFlashback = PlayerPrefs.GetInt ("TotalUsedFlashback");
		TotalUsedLevelSkip = PlayerPrefs.GetInt ("TotalUsedLevelSkip");
		TotalCarCrash = PlayerPrefs.GetInt ("TotalCarCrash");
		CustomLicensePlate  = PlayerPrefs.GetInt ("CustomLicensePlate") == 2;
		Bought_FlashBack  = PlayerPrefs.GetInt ("Bought_FlashBack");
		Bought_SkipLevel  = PlayerPrefs.GetInt ("Bought_SkipLevel");
	}

	/// <summary>
	/// Sets every field to its starting value and clears both level arrays in memory;
	/// Bought_FlashBack and Bought_SkipLevel are left as they are, so the first-run save stores
	/// their initial values, 3 and 1.
	/// </summary>
	void reset_variables () //VARIABLES
	{
		Debug.Log ("RESETTING VARS");
		for (int area = 0; area < 2; area++){
			// Each area starts with one level unlocked and every score at zero.
			levelsUnlocked[area] = 1;
			for (int level = 0; level < 16; level++) {
				levelScores[area,level] = 0;
			}
		}
		// save_game does not write these keys, so they are set directly here.
		PlayerPrefs.SetInt ("AskForRating", 0);
		PlayerPrefs.SetInt ("LikedOnFacebook", 0);
		PlayerPrefs.SetInt ("FirstPlay", 1);
		PlayerPrefs.SetInt ("StarsCollectedForFreeSpin", 0);
		Money = 0;
		DisableAds = 0;
		lvl_num = 1;
		Selected_CarPaint = 1;
		current_lvl = 1;
		level_comp = false;
		level_failed = false;
		game_mode = "relax";
		mute = false;
		PickupShowObject_on = false;
		UnlockSwitch = false;
		Pause = false;
		LoginSwitch = false;
		GoldMoney = 0;
		current_score = 0;
		FlashBackUsed = false;
		CarDamage = 0;
		StarsCollected = 0;
		StarsCollectedForFreeSpin = 0;
		TotalStars = 0;
		Difficulty = 1;
		Tutorial = false;
		TotalStarsCollected = 0;
		TutorialFinished = false;
		FirstSpend = false;
		TotalLevelsPlayed = 0;
		TotalUsedFlashback = 0;
		TotalUsedLevelSkip = 0;
		TotalCarCrash = 0;
		PlayArea = 1;
		musicVolume = 0;
		soundEffectsVolume = 0;
		qualityCar = 1;
		SelectedCar = 1;
		SelectedWheels = 1;
		SelectedPaint = 1;
		SelectedPaint2 = 1;
		SelectedPaint3 = 1;
		SelectedPaint4 = 1;
		SelectedPaint5 = 1;
		SelectedDecals = 1;
		SelectedGlass = 1;
		SelectedWheelColor = 1;
		LicensePlate = "Driver";
		CustomLicensePlate = false;
		FirstTimePlaying = false;
		// The first car is owned from the start, as the first item of each kind is.
		cars_Bought[0] = true;
	}

	private void save_game ()
	{
		// Writes the fields to PlayerPrefs; keys that only other methods write, such as
		// StarsCollected, keep their stored values.
		for (int area = 0; area < 2; area++){
			PlayerPrefs.SetInt ("Area_"+area+"LevelsUnlocked",levelsUnlocked[area]);
			for (int level = 0; level < 16; level++) {
				PlayerPrefs.SetInt("Area_"+area+"_LevelScore"+level, levelScores[area,level]);
			}
		}

		for(int i = 0; i < cars_Bought.Length; i++){
			PlayerPrefs.SetInt("Car_FirstSave_"+i , 1);
			if(cars_Bought[i]){PlayerPrefs.SetInt("Bought_Car_"+i, 2);}
			else {PlayerPrefs.SetInt("Bought_Car_"+i, 1);}
		}
		PlayerPrefs.SetInt("CustomLicensePlate", (CustomLicensePlate == true)?2:1);
		PlayerPrefs.SetString("LicensePlate",LicensePlate);
		PlayerPrefs.SetInt ("DisableAds", DisableAds);
		PlayerPrefs.SetInt ("Money", Money);
		PlayerPrefs.SetInt ("GoldMoney", GoldMoney);
		PlayerPrefs.SetInt ("current_lvl", current_lvl);
		PlayerPrefs.SetInt ("lvl_num", lvl_num);
		PlayerPrefs.SetInt ("TotalStarsCollected", TotalStarsCollected);
		PlayerPrefs.SetInt ("StarsCollectedForFreeSpin", StarsCollectedForFreeSpin);
		PlayerPrefs.SetInt ("TutorialFinished", (TutorialFinished == true)?2:1);
		PlayerPrefs.SetInt ("FirstSpend", (FirstSpend == true)?2:1);
		PlayerPrefs.SetInt ("SelectedCar", SelectedCar);
		PlayerPrefs.SetInt ("SelectedWheels", SelectedWheels); 
		PlayerPrefs.SetInt ("SelectedPaint", SelectedPaint); 
		PlayerPrefs.SetInt ("SelectedPaint2", SelectedPaint2); 
		PlayerPrefs.SetInt ("SelectedPaint3", SelectedPaint3); 
		PlayerPrefs.SetInt ("SelectedPaint4", SelectedPaint4); 
		PlayerPrefs.SetInt ("SelectedPaint5", SelectedPaint5); 
		PlayerPrefs.SetInt ("SelectedDecals", SelectedDecals); 
		PlayerPrefs.SetInt ("SelectedGlass", SelectedGlass); 
		PlayerPrefs.SetInt ("SelectedWheelColor", SelectedWheelColor);
		PlayerPrefs.SetInt ("TotalCarCrash", TotalCarCrash);
		PlayerPrefs.SetInt ("TotalUsedFlashback", TotalUsedFlashback);
		PlayerPrefs.SetInt ("TotalUsedLevelSkip", TotalUsedLevelSkip);
		PlayerPrefs.SetInt ("TotalLevelsPlayed", TotalLevelsPlayed);
		PlayerPrefs.SetString("LicensePlate",LicensePlate);
		
		// Every save stamps today's day of the year into these keys, which is what makes Start
		// load on the next launch instead of resetting.
		PlayerPrefs.SetInt ("LastDayOfSpin", System.DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt ("currentdayofyear", System.DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt ("TutorialFinished", (TutorialFinished == true)?2:1);
		PlayerPrefs.SetInt ("Bought_FlashBack", Bought_FlashBack);
		PlayerPrefs.SetInt ("Bought_SkipLevel", Bought_SkipLevel);
	}

	public void save_on_android ()
	{
		save_game ();
	}

	public void Reset_Save ()
	{
		// Resets first and saves second, so the default values are what gets stored.
		reset_variables (); //RESET

		//save all the vars that are currently
		save_game ();
		// Only a new save starts the daily bonus streak and stores the default settings.
		PlayerPrefs.SetInt ("DailyReward", 0);
		PlayerPrefs.SetInt ("FirstDay", System.DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt ("MuteSound", soundEffectsVolume);
		PlayerPrefs.SetInt ("MuteMusic", musicVolume);
		PlayerPrefs.SetInt ("HighQualityCars", qualityCar);
	}

	public void SaveScores ()
	{
		// Stores current_score for the 1-based PlayArea and current_lvl and replaces any earlier
		// score, even a higher one; for example, PlayArea 2 and level 5 write [1, 4]. Values out
		// of range skip the store but still save.
		int area = PlayArea - 1;
		if (area >= 0 && area < 2){
			int level = current_lvl - 1;
			if (level >= 0 && level < 16) {
				levelScores[area,level] = current_score;
			}
		}
		save_on_android();
	}

	public void UnlockItem (string Type, int ID, int Car)
	{
		if(Type == "Car"){
			// Car IDs are 1-based and map to index ID-1. Nothing is saved here, so the change is
			// kept only if a later save_game runs.
			if(ID > 0 && ID <= cars_Bought.Length){
				cars_Bought[ID-1] = true;
			}
		}
		if(Type == "LicensePlate"){
			if(ID == 1){
				CustomLicensePlate = true;
			}
		}
	}

	public void mode_switch ()
	{
		// Flips between high and relax; any other value becomes high.
		LoginSwitch = false;
		if (game_mode == "high") {
			game_mode = "relax";
		} else {
			game_mode = "high";
		}
		
	}

	public void mode_relax ()
	{
		game_mode = "relax";
	}

	public void mode_high ()
	{
		game_mode = "high";
	}

	public void more_games_fun ()
	{
		// Opens a fixed URL in the system browser; any exception is swallowed.
		try {
			Application.OpenURL ("http://www.amazon.com/gp/mas/dl/android?p=com.example.driving_game&showAll=1");
		} catch {
		}
	}

	public void sound_fun ()
	{
		
		// Toggles the mute field and this object's AudioSource together; nothing goes to
		// PlayerPrefs, so the change lasts only for the session.
		if (mute == false) {
			mute = true;
			this.audio.mute = true;
			
			
		} else {
			mute = false;
			this.audio.mute = false;
			
		}
	}
}
