/*
 * Runs the in-level pause panel while this component is enabled: on each left click it casts a ray
 * from the UICamera, and the name of the hit collider decides the action. With the settings panel
 * closed it handles resume, level skip, level select, replay, customize and more games; with the
 * panel open it toggles the three PlayerPrefs settings and redraws their indicators. Skipping goes
 * through an are-you-sure dialog, which either spends an owned skip or starts a purchase. Shared
 * game state lives in Save_score.Instance, and scene changes go through the NGUI_LoadingUP loading
 * screen after NextScene is set. Resume disables this component, so pausing again has to enable
 * it.
 */
using UnityEngine;
using System.Collections;


public class PauseMenuScript : MonoBehaviour {

    /// <summary>
    /// Car whose velocity and customization Resume restores; it is fetched from MainCarScript on
    /// the object named Car at that moment.
    /// </summary>
    private GameObject TempCar;

    public GameObject PauseMenu; //The parent game object for the pause panel
    public GameObject SettingsMenu; //The parent game object for the settings panel
    public GameObject AYS; //Are you sure yes or no for skiping the level
    //Settings Panel Buttons
    public GameObject S1; //Quality of the cars
    public GameObject S2; //Mute Sound
    public GameObject S3; //Mute Music
    /// <summary>
    /// Set when Skip_btn opens the dialog; AYS_Yes does nothing unless it is true, and AYS_No
    /// clears it.
    /// </summary>
    bool SkipButtonPressed;
    /// <summary>
    /// True while the dialog offers a purchase because no skips are owned, which sends AYS_Yes to
    /// the purchase instead of the skip.
    /// </summary>
    bool NotOwned; // skip level
	// Update is called once per frame
	void Update () {
        // Written every frame while enabled; Resume writes 0 and then disables this component, so
        // that 0 is not overwritten.
        PlayerPrefs.SetInt("PopOpen", 1);
        // The ray comes from the UI camera, so the colliders it hits are the panel's buttons; the
        // camera is found by name every frame.
        Camera cam = GameObject.Find("UICamera").camera;

        RaycastHit hit;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);

        // Acts only on the frame the left button goes down and only when the ray hits a collider;
        // that collider's name is then compared with every button name.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {

            //PopUp Menu
            if (!SettingsMenu.activeSelf)
            {
                // Resume clears the pause flag, hides the panel and stops this Update, then gives
                // the car back the velocity held in Save_score.CarVel and reapplies its
                // customization.
                if (hit.transform.name == "Resume_btn") // Set the time back to regular
                {
					Save_score.Instance.Pause = false;
                    PlayerPrefs.SetInt("PopOpen", 0);
                    PauseMenu.SetActive(false);
                    this.enabled = false;
                    TempCar = GameObject.Find("Car").GetComponent<MainCarScript>().TempCar;
                    TempCar.rigidbody.velocity = Save_score.Instance.CarVel;
                    TempCar.GetComponent<CarUserControl>().SetCarCustomization();
                    
                }

			
                if (hit.transform.name == "Skip_btn")
                {
                    AYS.SetActive(true);
                    // With skips owned the dialog asks for confirmation, and the count picks the
                    // wording: 1 gives "more time", 3 gives "more times".
                    if (Save_score.Instance.Bought_SkipLevel >= 1)
                    {
                        //Change text
                        AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "Are you sure you want to skip the level?";
                        if (Save_score.Instance.Bought_SkipLevel == 1)
                            AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip " + Save_score.Instance.Bought_SkipLevel + " more time.";
                        else
                            AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "You can skip " + Save_score.Instance.Bought_SkipLevel + " more times.";

                    }
                    else
                    {
                        // With none owned, NotOwned makes the Yes button a buy offer.
                        NotOwned = true;
                        //Change text
                        AYS.transform.Find("aysbg").transform.Find("Label1").GetComponent<UILabel>().text = "You cannot skip the level";
                        AYS.transform.Find("aysbg").transform.Find("Label2").GetComponent<UILabel>().text = "Would you like to buy 5?";

                    }
		SkipButtonPressed = true;
        
    	}


		// Yes with skips owned counts the skip, lets GoogleScript check achievements and hands the
		// skip itself to level_complete.SkipLevel on this object.
		if(hit.transform.name == "AYS_Yes" && SkipButtonPressed){
			if(!NotOwned){
                    SkipButtonPressed = false;
                    AYS.SetActive(false);
                    Save_score.Instance.TotalUsedLevelSkip += 1;
                    GameObject Goog = GameObject.Find("GoogleGamesManager");
                    Goog.GetComponent<GoogleScript>().CheckAchievements();
			        this.GetComponent<level_complete>().SkipLevel();
			}else {
					// Yes with none owned plays the buy sound and starts the Unibill purchase of
					// pack_8; the dialog stays open.
					NotOwned = false;
					GetComponent<HUD_CameraScript>().BuySoundSource.PlayOneShot(GetComponent<HUD_CameraScript>().BuySound);
					Unibiller.initiatePurchase("pack_8", string.Empty);
			}
		}
		// No closes the dialog and clears both flags, so the next Skip_btn starts fresh.
		if(hit.transform.name == "AYS_No")
							{
								AYS.SetActive(false);SkipButtonPressed = false; NotOwned = false;
							}

			// The three scene buttons make the same OpenClose(2) call and differ only in the
			// NextScene they write first: 2 for select, -1 for customize, CurrentScene for replay.
			if (hit.transform.name == "select_btn")
                {
                    Save_score.Instance.NextScene = 2;
                    GameObject L = GameObject.Find("NGUI_LoadingUP");
                    L.GetComponent<LoadingScreen>().OpenClose(2);

                }

                if (hit.transform.name == "more_btn")
                {
                    Save_score.Instance.more_games_fun();
                }

                if (hit.transform.name == "customize_btn")
                {
                    Save_score.Instance.NextScene = -1;
                    GameObject L = GameObject.Find("NGUI_LoadingUP");
                    L.GetComponent<LoadingScreen>().OpenClose(2);
                }

                if (hit.transform.name == "replay_btn")
                {
                    Save_score.Instance.NextScene = Save_score.Instance.CurrentScene;
                    GameObject L = GameObject.Find("NGUI_LoadingUP");
                    L.GetComponent<LoadingScreen>().OpenClose(2);
                }

                if (hit.transform.name == "Settings_btn")
                {
                    Debug.Log("2" + SettingsMenu.activeSelf);
                    // Opening the panel redraws all three indicators from PlayerPrefs, so they
                    // show values that were written elsewhere.
                    if (!SettingsMenu.activeSelf)
                    {
                        SettingsMenu.SetActive(true);

                        SetSettingsButtons(1); //High Quality
                        SetSettingsButtons(2); //Mute Sound
                        SetSettingsButtons(3); //Mute Music

                    }
                    else
                    {
                        SettingsMenu.SetActive(false);
                    }
                }

                
	        }
            // Checked after the pause block, so the click that just opened the panel also reaches
            // this block; its name matches no settings button, so nothing more happens.
            if (SettingsMenu.activeSelf)
            {
                if (hit.transform.name == "DoneButton")
                {
                    SettingsMenu.SetActive(false);
                }



                //Settings Menu
                if (hit.transform.name == "QualityButton")
                {
                    // Toggles between 1 and 0; any stored value other than 1, including an unset
                    // key, becomes 1.
                    if (PlayerPrefs.GetInt("HighQualityCars") == 1)
                    {
                        PlayerPrefs.SetInt("HighQualityCars", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("HighQualityCars", 1);
                    }
                    SetSettingsButtons(1);
                }
                if (hit.transform.name == "MuteSound")
                {
				// The sound toggle also sets AudioListener.volume, which silences or restores all
				// audio at once.
				if (PlayerPrefs.GetInt("MuteSound") == 1)
                    {
                        PlayerPrefs.SetInt("MuteSound", 0);
                        AudioListener.volume = 1f;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("MuteSound", 1);
                        AudioListener.volume = 0f;
                    }
                    SetSettingsButtons(2);
                }
                if (hit.transform.name == "MuteMusic")
                {
                    // The music toggle only writes the key; this method changes no audio source.
                    if (PlayerPrefs.GetInt("MuteMusic") == 1)
                    {
                        PlayerPrefs.SetInt("MuteMusic", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("MuteMusic", 1);
                    }
                    SetSettingsButtons(3);
                }
            }
            


            
        }
	}


    /// <summary>
    /// Makes the chosen indicator texture fully opaque when its key is 1 and fully transparent when
    /// it is 0; any other stored value leaves its alpha unchanged.
    /// </summary>
    void SetSettingsButtons(int num) //1 = high quality Cars 2 = mute Sound 3 = mute Music
    {
        if (PlayerPrefs.GetInt("HighQualityCars") == 1 && num == 1) //On
        {

            Color hexColor = S1.GetComponent<UITexture>().color;
            hexColor.a = 1f;
            S1.GetComponent<UITexture>().color = hexColor;
        }
        else if (PlayerPrefs.GetInt("HighQualityCars") == 0 && num == 1) //off
        {

            Color hexColor = S1.GetComponent<UITexture>().color;
            hexColor.a = 0f;
            S1.GetComponent<UITexture>().color = hexColor;
        }

        if (PlayerPrefs.GetInt("MuteSound") == 1 && num == 2) //On
        {

            Color hexColor = S2.GetComponent<UITexture>().color;
            hexColor.a = 1f;
            S2.GetComponent<UITexture>().color = hexColor;
        }
        else if (PlayerPrefs.GetInt("MuteSound") == 0 && num == 2) //off
        {

            Color hexColor = S2.GetComponent<UITexture>().color;
            hexColor.a = 0f;
            S2.GetComponent<UITexture>().color = hexColor;
        }

        if (PlayerPrefs.GetInt("MuteMusic") == 1 && num == 3) //On
        {

            Color hexColor = S3.GetComponent<UITexture>().color;
            hexColor.a = 1f;
            S3.GetComponent<UITexture>().color = hexColor;
        }
        else if (PlayerPrefs.GetInt("MuteMusic") == 0 && num == 3) //off
        {

            Color hexColor = S3.GetComponent<UITexture>().color;
            hexColor.a = 0f;
            S3.GetComponent<UITexture>().color = hexColor;
        }


    }

    /// <summary>
    /// Coroutine that loads the named scene additively, keeping the open scenes, and logs once the
    /// async operation finishes.
    /// </summary>
    IEnumerator LoadingLevel(string Name)
    {
        
        AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
        yield return async;
        Debug.Log("Loading complete");
    }
}
