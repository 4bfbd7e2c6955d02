/*
 * Runs the end-of-level UI in an NGUI scene. Start caches and hides five result and pause screens.
 * ShowGameOverScreen opens the failed, finished or game-complete screen according to the
 * level_comp and level_failed flags on the Save_score singleton. While CanClick is false and a
 * result screen is up, Update plays a score tally in half-second steps, saves the score and then
 * sets CanClick. Once CanClick is true, Update raycasts each mouse click from the UI camera and
 * acts on the name of the object it hits. Scene changes set Save_score.Instance.NextScene and then
 * call LoadingScreen.OpenClose(2).
 */
using UnityEngine;

public class level_complete : MonoBehaviour {
	
	
	private GameObject UI_target;
	
	public UISprite yourSprite;
	
	private GameObject LimitedOffer;
	
	/// <summary>
	/// Optional menu settings; null when no MENU_SETTINGS object exists, and every later use checks
	/// for null first.
	/// </summary>
	public MenuSettings MS;

	GameObject GameCompleteScreen;
	GameObject LevelFinishScreen;
	GameObject LevelFailedScreen;
	/// <summary>
	/// Assigned in Start from the scene rather than in the Inspector.
	/// </summary>
	[HideInInspector]
	public GameObject FlashBackScreen;
	GameObject PauseScreen;
	/// <summary>
	/// Upper bound on current_lvl for next_btn only: at the default 100, next_btn does nothing once
	/// current_lvl reaches 100.
	/// </summary>
	public int FinalLevel = 100;
	
	GameObject wheel_obj;

	GameObject HUD;
	GameObject UIROOT;
	GameObject SendBTN;
	GameObject TempCar;

	/// <summary>
	/// Switches Update between two modes: false runs the score tally, true handles clicks.
	/// ResetText clears it; the tally, ActivateFlashBack and the first-play routing decide when it
	/// becomes true.
	/// </summary>
	[HideInInspector]
	public bool CanClick;
	/// <summary>
	/// Step counter for the tally. 0 means not started, 1 to 4 are steps, and 5 marks it finished.
	/// No branch matches 5 or higher, so the steps are not repeated.
	/// </summary>
	private int SC_Count;
	/// <summary>
	/// Seconds gathered since the last tally step; a step fires once it passes 0.5.
	/// </summary>
	private float SC_Timer;
	/// <summary>
	/// Running total built up by the tally. It is multiplied in place, so each step that scales it
	/// must run only once.
	/// </summary>
	private float Tot;
	
	/// <summary>
	/// "Are you sure" dialog shared by the skip and flashback buttons. Its two labels are rewritten
	/// on each open, and the pressed flags below record which action Yes confirms.
	/// </summary>
	public GameObject AYS;

	/// <summary>
	/// GameObject.Find returns only active objects, so every screen is looked up while still active
	/// and cached before it is hidden. Later code uses the cached references instead of finding
	/// them again.
	/// </summary>
	void Start () {		
		if (GameObject.Find("MENU_SETTINGS") != null) {
			this.MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
		} else {
			this.MS = null;
		}
				
		wheel_obj=GameObject.Find("Wheely");
		
		HUD = GameObject.Find("HUD");
		
		UIROOT=GameObject.Find("UI Root");
		
		// Clears both result flags so a new run of the scene starts with no result screen logic
		// active.
		Save_score.Instance.level_comp = false;
		Save_score.Instance.level_failed = false;
		
		
		GameCompleteScreen = GameObject.Find("NGUI_GameCompleteScreen");
		LevelFinishScreen = GameObject.Find("NGUI_LevelFinishedScreen");
		LevelFailedScreen = GameObject.Find("NGUI_LevelFailedScreen");
		FlashBackScreen = GameObject.Find("NGUI_FlashBack");
		PauseScreen = GameObject.Find("NGUI_PauseScreen");
		
		GameCompleteScreen.SetActive(false);
		LevelFinishScreen.SetActive(false);
		LevelFailedScreen.SetActive(false);
		FlashBackScreen.SetActive(false);
		PauseScreen.SetActive(false);
		
		// PopOpen is 0 while no result popup is shown; the result flow sets it to 1, and choosing
		// a flashback sets it back to 0.
		PlayerPrefs.SetInt("PopOpen", 0);
	}
	
	/// <summary>
	/// Each time the component is enabled, the tally labels and counters are cleared so a later
	/// result screen replays the tally from step 0.
	/// </summary>
	void OnEnable () {
		ResetText();
	} 

	/// <summary>
	/// State of the AYS dialog. The two pressed flags record which button opened it, and NotOwned
	/// means the player has none left, so Yes starts a purchase instead of using one.
	/// </summary>
	bool SkipButtonPressed = false;
	bool FlashBackButtonPressed = false;
	bool NotOwned = false;
	
	/// <summary>
	/// AllowMoreGamesButton becomes true once MG_Timer passes 3 seconds of Update time. Nothing
	/// here resets it, so it stays true afterwards.
	/// </summary>
	float MG_Timer;
	bool AllowMoreGamesButton = false;
	void Update () {
		if (AllowMoreGamesButton == false) {
			MG_Timer += Time.deltaTime;
			if (MG_Timer > 3f) {
				MG_Timer = 0;
				AllowMoreGamesButton = true;
			}
		}
		
		// Click mode. The UI camera is looked up again every frame, and only the first collider
		// under the pointer on a left-button press is checked.
		if (CanClick) {
			Camera c = GameObject.Find("UICamera").camera;
			RaycastHit Hit;
			Ray ray = c.ScreenPointToRay(Input.mousePosition);
			if(Input.GetMouseButtonDown(0)) {
				
				if(Physics.Raycast(ray, out Hit)) {		
					Debug.Log(Hit.transform.name);
					// The stored coin value and the product ID are written before the purchase
					// starts; saletime is reset and the offer is hidden right away, whatever the
					// purchase result.
					if (Hit.transform.name == "LimitedBG") {
						UIROOT.GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().BuySound);
						PlayerPrefs.SetInt("salecoins", 100000);
						Unibiller.initiatePurchase("pack_10", string.Empty);
						PlayerPrefs.SetInt("saletime", 0);
						LimitedOffer = GameObject.Find("NGUI_LimitedOffer");
						if (LimitedOffer != null) { 
							LimitedOffer.SetActive(false);
						}
					}

					if (Hit.transform.name == "LimitedQuit") {
						LimitedOffer = GameObject.Find("NGUI_LimitedOffer");
						if (LimitedOffer != null) { 
							LimitedOffer.SetActive(false);
						}
					}	
									
					// Yes carries out whichever action opened AYS. FirstTimePlaying, Tutorial and
					// PreviousScene are updated before the pressed flags are checked, so this
					// happens even if no flag is set.
					if (Hit.transform.name == "AYS_Yes") {
						Save_score.Instance.FirstTimePlaying = false;
						Save_score.Instance.Tutorial = false;
						PlayerPrefs.SetString("PreviousScene",Application.loadedLevelName);
						// When the item is owned, the dialog closes and the usage counter rises
						// before SkipLevel runs. SkipLevel then checks the stock again and does
						// nothing if Bought_SkipLevel is below 1.
						if (SkipButtonPressed == true) {
							if (NotOwned == false) {
								UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
								SkipButtonPressed = false;
								FlashBackButtonPressed = false;
								AYS.SetActive(false);	
								Save_score.Instance.TotalUsedLevelSkip++;
								GameObject Google = GameObject.Find("GoogleGamesManager");
								Google.GetComponent<GoogleScript>().CheckAchievements();
								SkipLevel();
							} else {
								UIROOT.GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().BuySound);
								NotOwned = false;
								Unibiller.initiatePurchase("pack_8", string.Empty);
							}
						} 
						
						// Same pattern as skip, but for a flashback. The house ad's startadonce
						// flag is cleared before ActivateFlashBack runs; on the buy path the
						// product is pack_7 instead of pack_8.
						if (FlashBackButtonPressed == true) {
							if (NotOwned == false) {
								UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
								SkipButtonPressed = false;
								FlashBackButtonPressed = false;
								AYS.SetActive(false);
								Save_score.Instance.TotalUsedFlashback++;
								GameObject Google = GameObject.Find("GoogleGamesManager");
                                Google.GetComponent<GoogleScript>().CheckAchievements();
					
								GameObject ad = GameObject.Find("HouseAds");
								ad.GetComponent<houseadnew>().startadonce = false;
								ActivateFlashBack();	
							} else {
								UIROOT.GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().BuySound);
								NotOwned = false;
								Unibiller.initiatePurchase("pack_7", string.Empty);
							}
						}
					}	

					
					// No closes AYS and clears all three dialog flags, so the next Skip_btn or
					// FlashBack_btn press starts fresh.
					if (Hit.transform.name == "AYS_No") {
						UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
						AYS.SetActive(false);
						SkipButtonPressed = false;
						FlashBackButtonPressed = false;
						NotOwned = false;
					}
					
					// Clicked on the flashback screen that ActivateFlashBack opened. It clears the
					// car's pending flashback, turns on flashback driving and drops both
					// PlayerPrefs flags back to 0.
					if (Hit.transform.name == "SelectFlashBack") {
						Debug.Log("IN");
						UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
						FlashBackScreen.SetActive(false);
						
						TempCar = GameObject.Find("Car");
						TempCar.GetComponent<MainCarScript>().ActivateFlashBack = false;
						TempCar.GetComponent<MainCarScript>().FlashBackDrive = true;
						TempCar.GetComponent<MainCarScript>().FBD = true;
						
						PlayerPrefs.SetInt("ActivateFlashBack",0);
						PlayerPrefs.SetInt("PopOpen", 0);
						
						GameObject UI_R = GameObject.Find("UI Root");
						// TempCar is reused here. It first held the Car object and now holds the
						// car that MainCarScript keeps, whose CarController gear picks the camera.
						TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
						// GearMode 1 sends the HUD camera to the back view and GearMode 2 to the
						// front. Any other value leaves the HUD camera's Goto flags as they were.
						if(TempCar.GetComponent<CarController>().GearMode == 1)
						{
							UI_R.GetComponent<HUD_CameraScript>().GotoBack=true;
							UI_R.GetComponent<HUD_CameraScript>().GotoFront=false;
							UI_R.GetComponent<HUD_CameraScript>().GotoLeft=false;
							UI_R.GetComponent<HUD_CameraScript>().GotoRight=false;
							UI_R.GetComponent<HUD_CameraScript>().GotoTop=false;
						}
						
						else if(TempCar.GetComponent<CarController>().GearMode == 2)
						{
							UI_R.GetComponent<HUD_CameraScript>().GotoBack=false;
							UI_R.GetComponent<HUD_CameraScript>().GotoFront=true;
							UI_R.GetComponent<HUD_CameraScript>().GotoLeft=false;
							UI_R.GetComponent<HUD_CameraScript>().GotoRight=false;
							UI_R.GetComponent<HUD_CameraScript>().GotoTop=false;
						}
						
						// Clearing CanClick leaves click mode. The failed screen was hidden by
						// ActivateFlashBack, so the tally branch does not run either unless a
						// result screen is shown again.
						Save_score.Instance.Pause = false;
						CanClick = false;
						if (Save_score.Instance.Tutorial == true) {
							GameObject TutorialGame = GameObject.Find("NGUI_Tutorial");
							TutorialGame.GetComponent<TutorialScript>().NextTutorial();
						}
					}	
					
					// Quit works whatever the result flags say; it clears the tally and loads
					// NextScene 1.
					if(Hit.transform.name=="quit_btn")
					{
						Save_score.Instance.FirstTimePlaying = false;
						Save_score.Instance.Tutorial = false;
						UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
						ResetText();
						Save_score.Instance.NextScene = 1;
						GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
						loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
					}
	
					// Skip and flashback are offered only after a failed level. Each opens AYS
					// with wording that depends on the count owned: 1 gets the singular form, 2 or
					// more the plural.
					if (Save_score.Instance.level_failed == true) {
						if(Hit.transform.name=="FlashBack_btn")
						{
							UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
							AYS.SetActive(true);
							FlashBackButtonPressed = true;
							if (Save_score.Instance.Bought_FlashBack >= 1) {
								AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "Are you sure you want to use a flashback?";
								
								if(Save_score.Instance.Bought_FlashBack == 1)
								{
									AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You have "+ Save_score.Instance.Bought_FlashBack +" flashback left.";
								}
								else
								{
									AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You have "+ Save_score.Instance.Bought_FlashBack +" flashbacks left.";
								}
							}
							
							else {
								// With none owned, NotOwned makes the next AYS_Yes start a
								// purchase instead of using an item.
								NotOwned = true;
								AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "You do not have a flashback";
								AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "Would you like to buy 10?";
							}
						}
						
						if(Hit.transform.name=="Skip_btn")
						{
							UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
							AYS.SetActive(true);
							SkipButtonPressed = true;
							if (Save_score.Instance.Bought_SkipLevel >= 1) {
								AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "Are you sure you want to skip the level?";
								
								if(Save_score.Instance.Bought_SkipLevel == 1)
								{
									AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+ Save_score.Instance.Bought_SkipLevel +" more time.";
								}
								else
								{
									AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip "+ Save_score.Instance.Bought_SkipLevel +" more times.";
								}
							}
							
							else {
								NotOwned = true;
								AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "You cannot skip the level";
								AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "Would you like to buy 5?";
							}
						}
					}
					
					// These buttons belong to the result screens and respond only while a result
					// flag is set. Otherwise only reset_btn is handled.
					if (Save_score.Instance.level_comp == true || Save_score.Instance.level_failed == true) {
						if(Hit.transform.name=="more_btn")
						{
							// The more-games action is ignored during the first 3 seconds counted
							// by MG_Timer.
							if (AllowMoreGamesButton) {
								UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
								Save_score.Instance.more_games_fun();
							}
						}
			
						if(Hit.transform.name=="select_btn")
						{
							Save_score.Instance.FirstTimePlaying = false;
							Save_score.Instance.Tutorial = false;
							UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
							Save_score.Instance.level_comp = false;
							Save_score.Instance.NextScene = 2;
							GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
							loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
						}
				
						if(Hit.transform.name=="customize_btn")
						{
							Save_score.Instance.FirstTimePlaying = false;
							Save_score.Instance.Tutorial = false;
							UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
							Save_score.Instance.level_comp = false;
							Save_score.Instance.NextScene = -1;
							GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
							loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
						}
				
						// Next goes up one level and stores it in PlayerPrefs, then reloads
						// CurrentScene so the same scene runs the new level. For example,
						// current_lvl 7 becomes 8, but nothing happens at 100 with the default
						// FinalLevel.
						if(Hit.transform.name=="next_btn"&&Save_score.Instance.current_lvl<FinalLevel)
						{
							UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
							Save_score.Instance.FirstTimePlaying = false;
							Save_score.Instance.Tutorial = false;
							Save_score.Instance.level_comp = false;
							Save_score.Instance.current_lvl++;
							PlayerPrefs.SetString("PreviousScene",Application.loadedLevelName);
							PlayerPrefs.SetInt("current_lvl",Save_score.Instance.current_lvl);
							Save_score.Instance.NextScene = Save_score.Instance.CurrentScene;
							GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
							loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
						}
				
						if(Hit.transform.name=="replay_btn")
						{
							PlayerPrefs.SetString("PreviousScene",Application.loadedLevelName);
							UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
							Save_score.Instance.NextScene = Save_score.Instance.CurrentScene;
							GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
							loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
							// Replay turns the tutorial back on if the player is still on their
							// first play; the scene load has already been requested at this point.
							if (Save_score.Instance.FirstTimePlaying == true) {
								Save_score.Instance.Tutorial = true;
							}
						}
					} else {
						// With no result flag set, only reset_btn responds; it reloads
						// CurrentScene without changing current_lvl.
						if(Hit.transform.name=="reset_btn")
						{
							UIROOT.GetComponent<HUD_CameraScript>().ClickSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().ClickSound);
							Save_score.Instance.NextScene = Save_score.Instance.CurrentScene;
							GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
							loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
						}
					}
				}
			}
		} else if (LevelFailedScreen.activeSelf == true || LevelFinishScreen.activeSelf == true || GameCompleteScreen.activeSelf == true) {

			// Tally mode. It runs while any result screen is active and a result flag is set, and
			// it looks up the score labels again every frame.
			if (Save_score.Instance.level_comp == true || Save_score.Instance.level_failed == true) {
				PlayerPrefs.SetInt("PopOpen", 1);
				GameObject SC_Damage = GameObject.Find("SC_Damage");
				GameObject SC_Flashback = GameObject.Find("SC_Flashback");
				GameObject SC_GameScore = GameObject.Find("SC_GameScore");
				GameObject SC_Star = GameObject.Find("SC_Star");
				GameObject SC_Total = GameObject.Find("SC_Total");
				GameObject SC_Crash = GameObject.Find("SC_Crash");
					
				// Before the first step, the star label shows 0 out of TotalStars.
				if (SC_Count == 0) {
					SC_Star.GetComponent<UILabel>().text = "0/"+Save_score.Instance.TotalStars;
				}
					
				// Each step advances after more than 0.5 s of frames and plays a pop sound, so a
				// full tally takes about 1.5 s on completion and 2 s on failure.
				SC_Timer += Time.deltaTime;
				if (SC_Timer > 0.5f) {
					SC_Timer = 0;
					SC_Count++;
					UIROOT.GetComponent<HUD_CameraScript>().POPSoundSource.PlayOneShot(UIROOT.GetComponent<HUD_CameraScript>().POPSound);
					// Step 1 shows the raw score and starts Tot from it. Step 2 shows the stars,
					// each worth 10%: 3 stars out of 5 reads "3/5 +30%".
					if (SC_Count == 1) {
						SC_GameScore.GetComponent<UILabel>().text = Save_score.Instance.current_score.ToString();
						Tot = Save_score.Instance.current_score;
					} else if (SC_Count == 2) {
						if (Save_score.Instance.StarsCollected > 0)
							SC_Star.GetComponent<UILabel>().text = ""+Save_score.Instance.StarsCollected+"/"+Save_score.Instance.TotalStars + " +"+(Save_score.Instance.StarsCollected * 10)+"%";
						else
							SC_Star.GetComponent<UILabel>().text = ""+Save_score.Instance.StarsCollected+"/"+Save_score.Instance.TotalStars;
					} else if (SC_Count == 3) {
						if (Save_score.Instance.level_comp == true) {
							// Completion ends at step 3. The total is multiplied by 1 + stars/10:
							// a score of 1000 with 3 stars gives 1300. CeilToInt rounds any
							// fraction up, and the result replaces current_score before it is
							// saved and added as money.
							float StarBonus = 1 + (Save_score.Instance.StarsCollected / 10.0f);
							if (Save_score.Instance.StarsCollected > 0) {
								Tot *= StarBonus;
							}
							SC_Total.GetComponent<UILabel>().text = ""+Mathf.CeilToInt(Tot);
							Save_score.Instance.current_score = Mathf.CeilToInt(Tot);
							if (Save_score.Instance.level_comp == true) {
								Save_score.Instance.SaveScores();
								Save_score.Instance.AddMoney(Save_score.Instance.current_score);
								
								GameObject Google = GameObject.Find("GoogleGamesManager");
								if(Google != null)
								{
									Google.GetComponent<GoogleScript>().CheckAchievements();
								}
							}
							// Setting 5 skips step 4. First play without ContinueAfterFristLevel
							// leaves CanClick false and routes on at once: to NextScene -1 when MS
							// has a garage, or to 2 when MS is missing or has none.
							SC_Count = 5;
							if (Save_score.Instance.FirstTimePlaying == true && !(MS != null && MS.ContinueAfterFristLevel)) {
								if (MS != null && MS.HasGarage == true) {
									Save_score.Instance.FirstTimePlaying = false;
									Save_score.Instance.level_comp = false;
									Save_score.Instance.NextScene = -1;
									GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
									loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
								} else {
									Save_score.Instance.FirstTimePlaying = false;
									Save_score.Instance.level_comp = false;
									Save_score.Instance.NextScene = 2;
									GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
									loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
								}
							} else {
								CanClick = true;
							}
						} else if (Save_score.Instance.level_failed == true) {
							// On failure, step 3 only shows the crash penalty label, and the total
							// is worked out one step later.
							SC_Crash.GetComponent<UILabel>().text = "-90%";
						}
					} else if (SC_Count == 4) {
						// Failure total: the star bonus, then a 0.1 factor. A score of 1000 with 3
						// stars gives about 1300 × 0.1 = 130, rounded up by CeilToInt.
						float StarBonus = 1 + (Save_score.Instance.StarsCollected / 10.0f);
						if (Save_score.Instance.StarsCollected > 0) {
							Tot *= StarBonus;
						}
						if (Save_score.Instance.level_failed == true) {
							Tot *= 0.1f;
						}
						SC_Total.GetComponent<UILabel>().text = ""+Mathf.CeilToInt(Tot);
						Save_score.Instance.current_score = Mathf.CeilToInt(Tot);
						Save_score.Instance.SaveScores();
						Save_score.Instance.AddMoney(Save_score.Instance.current_score);
						
						GameObject Google = GameObject.Find("GoogleGamesManager");
						if(Google != null)
						{
							Google.GetComponent<GoogleScript>().CheckAchievements();
						}
						
						// After the failure total, the same first-play routing as on completion
						// applies; otherwise CanClick turns on.
						SC_Count = 5;
						if (Save_score.Instance.FirstTimePlaying == true && !(MS != null && MS.ContinueAfterFristLevel)) {
							if (MS != null && MS.HasGarage == true) {
								Save_score.Instance.FirstTimePlaying = false;
								Save_score.Instance.level_comp = false;
								Save_score.Instance.NextScene = -1;
								GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
								loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
							} else {
								Save_score.Instance.FirstTimePlaying = false;
								Save_score.Instance.level_comp = false;
								Save_score.Instance.NextScene = 2;
								GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
								loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
							}
						} else {
							CanClick = true;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Labels missing from the scene are skipped. Zeroing SC_Timer and SC_Count restarts the tally,
	/// and clearing CanClick puts Update back in tally mode.
	/// </summary>
	public void ResetText() {
		GameObject SC_Flashback = GameObject.Find("SC_Flashback");
		GameObject SC_GameScore = GameObject.Find("SC_GameScore");
		GameObject SC_Star = GameObject.Find("SC_Star");
		GameObject SC_Total = GameObject.Find("SC_Total");
		
		if (SC_Flashback != null) { SC_Flashback.GetComponent<UILabel>().text = "No";}
		if (SC_GameScore != null) { SC_GameScore.GetComponent<UILabel>().text = "0";}
		if (SC_Star != null) { SC_Star.GetComponent<UILabel>().text = "0/0";}
		if (SC_Total != null) { SC_Total.GetComponent<UILabel>().text = "0";}
		
		SC_Timer = 0;
		SC_Count = 0;
		CanClick = false;
	}
	
	/// <summary>
	/// Runs only when at least one skip is owned. One is spent and saved, both result flags are
	/// cleared, current_lvl goes up by one and is stored, and CurrentScene is reloaded like
	/// next_btn.
	/// </summary>
	public void SkipLevel() {
		if (Save_score.Instance.Bought_SkipLevel >= 1)
		{
			Save_score.Instance.Bought_SkipLevel--;
			Save_score.Instance.save_on_android ();
			Save_score.Instance.SkippingLevel();
			Save_score.Instance.level_comp = false;
			Save_score.Instance.level_failed = false;
			Save_score.Instance.current_lvl++;
			PlayerPrefs.SetInt("current_lvl",Save_score.Instance.current_lvl);
			Save_score.Instance.NextScene = Save_score.Instance.CurrentScene;
			GameObject loadingScreen = GameObject.Find("NGUI_LoadingUP");
			loadingScreen.GetComponent<LoadingScreen>().OpenClose(2);
		}
	}
	
	/// <summary>
	/// Runs only when at least one flashback is owned. One is spent and saved, and the car is told
	/// to start its flashback.
	/// </summary>
	public void ActivateFlashBack() {
		if (Save_score.Instance.Bought_FlashBack >= 1) {
			// This value is replaced a few lines later by the Car object itself.
			TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
			Save_score.Instance.Bought_FlashBack--;
			Save_score.Instance.save_on_android();
			TempCar = GameObject.Find("Car");
			TempCar.GetComponent<MainCarScript>().ActivateFlashBack = true;
			PlayerPrefs.SetInt("ActivateFlashBack",1);
			// Clearing level_failed and hiding the failed screen stops the tally branch from
			// matching. CanClick then stays true so SelectFlashBack can be clicked.
			Save_score.Instance.level_failed = false;
			FlashBackScreen.SetActive(true);
			LevelFailedScreen.SetActive(false);
			Save_score.Instance.FlashBackUsed = true;
			ResetText();
			CanClick = true;
		}
	}
	
	/// <summary>
	/// Called when a level ends, with level_comp or level_failed already set. It shows the matching
	/// screen, sets PopOpen to 1 and starts the house ads; the tally then starts in Update because
	/// CanClick is false.
	/// </summary>
	public void ShowGameOverScreen() {
		if (Save_score.Instance.level_failed == true) {
			LevelFailedScreen.SetActive(true);
			PlayerPrefs.SetInt("PopOpen", 1);
			GameObject ad = GameObject.Find("HouseAds");
			ad.GetComponent<houseadnew>().StartAds();
		}
		
		if (Save_score.Instance.level_comp == true) {
			PlayerPrefs.SetInt("PopOpen", 1);
			// Level 16 opens the game-complete screen and flags the score for sending to Google
			// games; any other level opens the level-finished screen. This check does not use
			// FinalLevel.
			if (Save_score.Instance.current_lvl == 16) {
				GameCompleteScreen.SetActive(true);	
				GameObject google = GameObject.Find("GoogleGamesManager");
				google.GetComponent<GoogleScript>().SendScore = true;
				
				google.GetComponent<GoogleScript>().CheckAchievements();
			} else {
				LevelFinishScreen.SetActive(true);
			}
			GameObject ad = GameObject.Find("HouseAds");
			ad.GetComponent<houseadnew>().StartAds();
		}
	}
}
