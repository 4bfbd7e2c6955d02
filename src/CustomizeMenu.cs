/*
 * Runs the garage screen where the player picks a car and tries on, then buys, its paint, decals,
 * wheels, wheel colors, glass, neon and license plate. Start spawns the saved car as a prefab.
 * Update then turns each mouse click on the UI camera into an action chosen by the hit object's
 * name, and eases the customize camera toward the view of the open panel. Six icon slots show a
 * page of textures, and the number of each slot is read back from the end of its texture name, so
 * paging, locking and selection all depend on names ending in a number. The Change methods set a
 * choice on the car's CarUserControl, and CheckCorrect then decides whether every current choice
 * is owned; that result gates leaving the screen and opening other panels. Many fields are found
 * by reflection from built strings, so their names are part of how the code works.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CustomizeMenu : MonoBehaviour {

    /// <summary>
    /// Upper bounds for each category. The Change methods wrap selections into 1..total, and
    /// SetIcons stops forward paging so that the last page ends on the total. The paint total also
    /// bounds wheel colors, which reuse the btnpaint icons.
    /// </summary>
    public int TotalCarAmmount = 1;
    public int TotalWheelAmmount = 1;
    public int TotalPaintAmmount = 1;
    public int TotalDecalAmmount = 1;
    public int TotalNeonAmmount = 1;
    public int TotalGlassAmmount = 1;

    /// <summary>
    /// Number of the car being shown, counted from 1. Cars_Bought is indexed with SelectedCar - 1,
    /// and the prefab is loaded as Cars/Car_ followed by this number.
    /// </summary>
    public int SelectedCar = 1;
    /// <summary>
    /// Last car that CheckCorrect found bought. Back and Escape switch to it when the shown car is
    /// not owned.
    /// </summary>
    [HideInInspector]
    public int OriginalSelectedCar = 1;
    public int SelectedWheels = 1;
    public int SelectedPaint = 1;
    public int SelectedDecals = 1;
    public int SelectedGlass = 1;
    public int SelectedWheelColor = 1;
    /// <summary>
    /// Only the value 1 is ever set here. UnlockPaint records and charges only while it is 1.
    /// </summary>
    public int SelectedBody = 1;

    /// <summary>
    /// Read by reflection as "Car_Cost_" + SelectedCar, so every car number up to TotalCarAmmount
    /// needs a field with that exact name, or GetField returns null and the cast fails.
    /// </summary>
    public int Car_Cost_1 = 100;
    public int Car_Cost_2 = 100;
    public int Car_Cost_3 = 100;
    public int Car_Cost_4 = 100;
    public int Car_Cost_5 = 100;
    public int Car_Cost_6 = 100;
    public int Car_Cost_7 = 100;
    public int Car_Cost_8 = 100;
    public int Car_Cost_9 = 100;
    public int Car_Cost_10 = 100;
    public int Car_Cost_11 = 100;
    public int Car_Cost_12 = 100;
    public int Car_Cost_13 = 100;
    public int Car_Cost_14 = 100;
    public int Car_Cost_15 = 100;
    public int Car_Cost_16 = 100;
    public int Car_Cost_17 = 100;
    /// <summary>
    /// Flat prices per item type. The Change methods write them into the buy button's CostLabel,
    /// and the matching Unlock methods subtract them from the saved money.
    /// </summary>
    public int PaintCost = 100;
    public int WheelCost = 100;
    public int GlassCost = 100;
    public int NeonCost = 100;
    public int WheelColorCost = 100;
    public int DecalsCost = 100;
    public int LicensePlateCost = 100;

    /// <summary>
    /// Written only by CheckCorrect. It is true when the car and every currently selected part are
    /// owned. Back, Escape, Done, Play and all panel buttons test it before acting.
    /// </summary>
    public bool CarCorrect;

    public GameObject Lock;
    public GameObject Unlock;
    /// <summary>
    /// Done button. ChangeMenu shows it for every panel and hides it only on the select panel.
    /// </summary>
    public GameObject DoneB;

    /// <summary>
    /// NMM opens whenever an Unlock method finds too little money. RGO holds the Rate_ buttons.
    /// Back and Escape close either one first, before any other step.
    /// </summary>
    public GameObject NMM;
    public GameObject RGO;
    /// <summary>
    /// UnlockCar opens SpecialOffer after a successful car purchase. Clicks on both offer panels
    /// are handled only while they are active.
    /// </summary>
    public GameObject SpecialOffer;
    public GameObject LimitedOffer;

    /// <summary>
    /// Rig that Update rotates. Its child named Main Camera is moved along local z to zoom in or
    /// out.
    /// </summary>
    public GameObject CustomCam;
    public Texture2D APzero;

    GameObject Cars;
    /// <summary>
    /// Spawned instance of the current car prefab. Almost every method reads its CarUserControl, so
    /// SearchCarParts must have run before any of them.
    /// </summary>
    GameObject TempCar;

    public string cps1 = "Car Order in Garage";
    public int Car_1_Position = 1;

    /// <summary>
    /// TXT children of the spawned car's two plates. They are found again on every respawn, and
    /// Update copies the input text into their TextMesh.
    /// </summary>
    GameObject LicensePlateFront;
    GameObject LicensePlateBack;
    public GameObject LicensePlateInput;

    /// <summary>
    /// Buy button shared by all panels. Its CostLabel child shows whichever price the last Change
    /// call or CheckCorrect wrote.
    /// </summary>
    public GameObject Icon_Unlock;
    public GameObject PlateUnlock;
    public GameObject PlateLock;

    public GameObject Icon_Left;
    public GameObject Icon_Right;

    /// <summary>
    /// Six icon slots read by reflection as "Icon_" + i. Each slot needs a Background child with a
    /// UITexture and a Locked child.
    /// </summary>
    public GameObject Icon_1;
    public GameObject Icon_2;
    public GameObject Icon_3;
    public GameObject Icon_4;
    public GameObject Icon_5;
    public GameObject Icon_6;

    /// <summary>
    /// Icon textures found by reflection as prefix plus number. The asset name of each texture must
    /// end in that same number, because clicks, paging and locks read the number back from its last
    /// one or two characters.
    /// </summary>
    public Texture2D btncar1;
    public Texture2D btncar2;
    public Texture2D btncar3;
    public Texture2D btncar4;
    public Texture2D btncar5;
    public Texture2D btncar6;
    public Texture2D btncar7;
    public Texture2D btncar8;
    public Texture2D btncar9;
    public Texture2D btncar10;
    public Texture2D btncar11;
    public Texture2D btncar12;
    public Texture2D btncar13;
    public Texture2D btncar14;
    public Texture2D btncar15;
    public Texture2D btncar16;
    public Texture2D btncar17;
    public Texture2D btncar18;

    /// <summary>
    /// The prefix is built as btndecail wherever decal icons are paged, so these field names must
    /// keep that spelling.
    /// </summary>
    public Texture2D btndecail1;
    public Texture2D btndecail2;
    public Texture2D btndecail3;
    public Texture2D btndecail4;
    public Texture2D btndecail5;
    public Texture2D btndecail6;
    public Texture2D btndecail7;
    public Texture2D btndecail8;
    public Texture2D btndecail9;
    public Texture2D btndecail10;
    public Texture2D btndecail11;
    public Texture2D btndecail12;
    public Texture2D btndecail13;

    public Texture2D btnglass1;
    public Texture2D btnglass2;
    public Texture2D btnglass3;
    public Texture2D btnglass4;
    public Texture2D btnglass5;
    public Texture2D btnglass6;
    public Texture2D btnglass7;
    public Texture2D btnglass8;
    public Texture2D btnglass9;
    public Texture2D btnglass10;

    public Texture2D btnneon1;
    public Texture2D btnneon2;
    public Texture2D btnneon3;
    public Texture2D btnneon4;
    public Texture2D btnneon5;
    public Texture2D btnneon6;
    public Texture2D btnneon7;
    public Texture2D btnneon8;
    public Texture2D btnneon9;
    public Texture2D btnneon10;

    public Texture2D btnpaint1;
    public Texture2D btnpaint2;
    public Texture2D btnpaint3;
    public Texture2D btnpaint4;
    public Texture2D btnpaint5;
    public Texture2D btnpaint6;
    public Texture2D btnpaint7;
    public Texture2D btnpaint8;
    public Texture2D btnpaint9;
    public Texture2D btnpaint10;

    public Texture2D btnwheel1;
    public Texture2D btnwheel2;
    public Texture2D btnwheel3;
    public Texture2D btnwheel4;
    public Texture2D btnwheel5;
    public Texture2D btnwheel6;
    public Texture2D btnwheel7;
    public Texture2D btnwheel8;
    public Texture2D btnwheel9;
    public Texture2D btnwheel10;
    public Texture2D btnwheel11;
    public Texture2D btnwheel12;
    public Texture2D btnwheel13;
    public Texture2D btnwheel14;

    [HideInInspector]
    public bool EditWheels;

    [HideInInspector]
    public bool EditPaint;
    [HideInInspector]
    public bool EditGlass;
    [HideInInspector]
    public bool EditLicensePlate;

    /// <summary>
    /// Panel roots. SetupMenus hides all of them, and ChangeMenu shows the one or two that a panel
    /// name needs.
    /// </summary>
    public GameObject PaintMenu;
    public GameObject WheelMenu;
    public GameObject NeonMenu;
    public GameObject CarMenu;
    public GameObject LicensePlateMenu;
    public GameObject GlassMenu;
    public GameObject SelectMenu;

    public GameObject IconHolder;

    GameObject CamChild;

    /// <summary>
    /// x, y and z are the rig's target local Euler angles in degrees, and w is the child camera's
    /// target local z.
    /// </summary>
    Vector4 PosEditWheels   = new Vector4(56f, 192f, 7f, -4f);
    Vector4 PosEditPaint    = new Vector4(68f, 169f, 352f, -6f);
    Vector4 PosEditLicensePlate    = new Vector4(15f, -94f, 34f, -4.5f);
    Vector4 PosEditGlass    = new Vector4(66f, 221f, 26f, -4f);
    Vector4 PosEditCar      = new Vector4(61f, 219f, 25f, -6f);

    [HideInInspector]
    public bool EditCar = true;

    /// <summary>
    /// Share of the remaining gap covered each frame. Going from z -4 to -6, the child moves to
    /// -4.3, then about -4.56, -4.77, -4.96 and -5.11, where it is within 1 of the target. The step
    /// is per frame, so the speed follows the frame rate.
    /// </summary>
    float CamSpeed = 0.15f;

    [HideInInspector]
    public bool GlassMenuActive;
    [HideInInspector]
    public bool NeonMenuActive;
    [HideInInspector]
    public bool PaintMenuActive;
    [HideInInspector]
    public bool DecalMenuActive;
    [HideInInspector]
    public bool WheelMenuActive;
    [HideInInspector]
    public bool WheelColorMenuActive;

    [HideInInspector]
    public GameObject SelectedBody_1;

    public AudioClip ClickSound;
    public AudioClip BuySound;
    public AudioClip EditSound;
    public AudioClip PaintSound;
    public AudioClip TransitionSound;
    [HideInInspector]
    public AudioSource ClickSoundSource;
    [HideInInspector]
    public AudioSource EditSoundSource;
    [HideInInspector]
    public AudioSource PaintSoundSource;
    [HideInInspector]
    public AudioSource BuySoundSource;

    /// <summary>
    /// Adds one more AudioSource to the main camera for a single clip, not looping and with doppler
    /// off. Every call adds a component, so Start leaves four on the camera.
    /// </summary>
    AudioSource SetUpEngineAudioSource (AudioClip clip, float vol = 0.5f) {
        AudioSource newSource = Camera.main.gameObject.AddComponent<AudioSource>();
        newSource.clip = clip;
        newSource.volume = vol;
        newSource.loop = false;
        newSource.minDistance = 5;
        newSource.dopplerLevel = 0;
            return newSource;
    }

    /// <summary>
    /// Hides the buy button. ChangeCar calls it after a respawn, and the caller's CheckCorrect
    /// shows the button again if anything is unowned.
    /// </summary>
    public void ResetVars() {
        Icon_Unlock.SetActive(false);
    }

	/// <summary>
	/// Order matters here. The sources are created before Update can play a click, and SetCar
	/// spawns the car before ChangeMenu or any CheckCorrect reads its CarUserControl.
	/// </summary>
	void Start () {

        ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
        EditSoundSource = SetUpEngineAudioSource(EditSound, 0.5f);
        PaintSoundSource = SetUpEngineAudioSource(PaintSound, 0.5f);
        BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);

        // Take the car from the save. SetCar below spawns its prefab.
        SelectedCar = Save_score.Instance.SelectedCar;

        // The input text is written to the save and then back to the input, so both hold the same
        // text before the car spawns.
        Save_score.Instance.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;

        // Both PlayerPrefs values are cleared each time this screen starts.
        PlayerPrefs.SetInt("PopOpen", 0);
        PlayerPrefs.SetInt("ActivateFlashBack", 0);

        LicensePlateInput.GetComponent<UIInput>().value = Save_score.Instance.LicensePlate;

        SetCar();
        // Hide every panel, then open the select panel, which also points the camera at the car
        // view.
        SetupMenus();
        ChangeMenu("SelectMenu");


        // Found by name. The scene needs an object called MoneyLabel with a UILabel, or this line
        // throws.
        GameObject MLabel = GameObject.Find("MoneyLabel");
        MLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();


	}

    /// <summary>
    /// Each frame has three stages: the Escape key, one raycast for a left click, then license
    /// plate sync and camera easing.
    /// </summary>
    void Update() {

        // Escape steps back one level. It closes the rating prompt, else the money panel. If
        // everything is owned it leaves from the select panel or returns to it from a sub-panel.
        // Otherwise it undoes the unowned choices.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ClickSoundSource.PlayOneShot(ClickSound);
            CheckCorrect();

            if (RGO.activeSelf) {
                RGO.SetActive(false);
                // Setting AskForRating to 0 here matches the Rate_Later button.
                PlayerPrefs.SetInt("AskForRating", 0);
            }  else if (NMM.activeSelf) {
                NMM.SetActive(false);
            } else if (CarCorrect) {
                // NextScene is stored before the loading screen is asked to open, so the value is
                // in place when loading starts.
                if (SelectMenu.activeSelf) {
                    Save_score.Instance.NextScene = 1;
                    GameObject LoadingUpObject = GameObject.Find("NGUI_LoadingUP");
                    LoadingUpObject.GetComponent<LoadingScreen>().OpenClose(2);
                } else {
                    // ChangeMenu does not touch these three flags, so they are cleared here;
                    // otherwise the paging and icon click checks below could still act in an old
                    // sub-mode.
                    DecalMenuActive = false;
                    WheelColorMenuActive = false;
                    NeonMenuActive = false;
                    ChangeMenu("SelectMenu");
                }
            } else {
                // When the car itself is unowned, the whole car is switched back to
                // OriginalSelectedCar and respawned. Otherwise only its parts are reset through
                // BackToOriginal. Both paths recompute CarCorrect and the slot locks.
                if (!Save_score.Instance.Cars_Bought[SelectedCar - 1]) {
                    SelectedCar = OriginalSelectedCar;
                    Save_score.Instance.SelectedCar = SelectedCar;
                    Save_score.Instance.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
                    ChangeCar();
                    CheckCorrect();
                    CheckIcons();
                } else {
                    TempCar.GetComponent<CarUserControl>().BackToOriginal();
                    CheckCorrect();
                    CheckIcons();
                }
            }
        }
            
        // The UI camera is looked up by name every frame. A click counts only if the ray from the
        // mouse hits a collider, and buttons are told apart by the hit object's name.
        Camera TheCam = GameObject.Find("UICamera").camera;
        RaycastHit hit = new RaycastHit();
        Ray RayCast = TheCam.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0)) {

            if (Physics.Raycast(RayCast, out hit)) {

                Debug.Log(hit.transform.name);
                // Shop_btn leaves for NextScene 3 in both cases. When some choice is unowned, the
                // car is first reset with BackToOriginal.
                if (hit.transform.name == "Shop_btn") {
                    ClickSoundSource.PlayOneShot(ClickSound);

                    CheckCorrect();
                    if (CarCorrect) {
                        Save_score.Instance.NextScene = 3;
                        GameObject LoadingUpObject = GameObject.Find("NGUI_LoadingUP");
                        LoadingUpObject.GetComponent<LoadingScreen>().OpenClose(2);
                    } else {
                        TempCar.GetComponent<CarUserControl>().BackToOriginal();
                        Save_score.Instance.NextScene = 3;
                        GameObject LoadingUpObject = GameObject.Find("NGUI_LoadingUP");
                        LoadingUpObject.GetComponent<LoadingScreen>().OpenClose(2);
                    }
                }

                if (hit.transform.name == "more_btn") {
                    ClickSoundSource.PlayOneShot(ClickSound);


                    Save_score.Instance.more_games_fun();

                }

                //MENUS BETWEEN MENUS

                if (hit.transform.name == "PreviousCar") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Arrow buttons pass the current number plus or minus one, and the Change
                    // methods wrap it. With 17 cars, PreviousCar on car 1 asks for 0, and
                    // StartChangingCar turns that into 17.
                    StartChangingCar(SelectedCar - 1);
                }
                if (hit.transform.name == "NextCar") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    StartChangingCar(SelectedCar + 1);
                }
                if (hit.transform.name == "PreviousWheel") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Part arrows read the current number from the car's CarUserControl, not from
                    // this class's Selected fields.
                    ChangeWheel(TempCar.GetComponent<CarUserControl>().SelectedWheels - 1);
                }
                if (hit.transform.name == "NextWheel") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeWheel(TempCar.GetComponent<CarUserControl>().SelectedWheels + 1);
                }
                if (hit.transform.name == "NextPaint") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangePaint(TempCar.GetComponent<CarUserControl>().SelectedPaint + 1);
                }
                if (hit.transform.name == "PreviousPaint") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangePaint(TempCar.GetComponent<CarUserControl>().SelectedPaint - 1);
                }
                if (hit.transform.name == "NextDecal") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeDecal(TempCar.GetComponent<CarUserControl>().SelectedDecals + 1);
                }
                if (hit.transform.name == "PreviousDecal") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeDecal(TempCar.GetComponent<CarUserControl>().SelectedDecals - 1);
                }
                if (hit.transform.name == "NextWheelColor") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    // Wheel color arrows step SelectedWheelsColor, which is bounded by
                    // TotalPaintAmmount in ChangeWheelColor.
                    ChangeWheelColor(TempCar.GetComponent<CarUserControl>().SelectedWheelsColor + 1);
                }
                if (hit.transform.name == "PreviousWheelColor") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeWheelColor(TempCar.GetComponent<CarUserControl>().SelectedWheelsColor - 1);
                }
                if (hit.transform.name == "PreviousGlass") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeGlass(TempCar.GetComponent<CarUserControl>().SelectedGlass - 1);
                }
                if (hit.transform.name == "NextGlass") {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeGlass(TempCar.GetComponent<CarUserControl>().SelectedGlass + 1);
                }

                //MENUS CLICK

                if (hit.transform.name == "SelectPlay") {
                    // Play goes ahead only from the select panel with every choice owned. In any
                    // other state the click only plays its sound.
                    ClickSoundSource.PlayOneShot(ClickSound);

                    CheckCorrect();

                    if (CarCorrect) {

                        if (SelectMenu.activeSelf) {
                            Save_score.Instance.NextScene = 2;
                            GameObject LoadingUpObject = GameObject.Find("NGUI_LoadingUP");
                            LoadingUpObject.GetComponent<LoadingScreen>().OpenClose(2);
                        }

                    }
                }

                if (hit.transform.name == "BackButton") {
                    // Takes the same steps in the same order as the Escape key handler.
                    ClickSoundSource.PlayOneShot(ClickSound);


                    CheckCorrect();
                    if (RGO.activeSelf) {
                        RGO.SetActive(false);
                        PlayerPrefs.SetInt("AskForRating", 0);
                    } else if (NMM.activeSelf) {
                        NMM.SetActive(false);
                    } else if (CarCorrect) {
                        if (SelectMenu.activeSelf) {
                            Save_score.Instance.NextScene = 1;
                            GameObject LoadingUpObject = GameObject.Find("NGUI_LoadingUP");
                            LoadingUpObject.GetComponent<LoadingScreen>().OpenClose(2);
                        } else {
                            DecalMenuActive = false;
                            WheelColorMenuActive = false;
                            NeonMenuActive = false;
                            ChangeMenu("SelectMenu");
                        }
                    } else {
                        if (!Save_score.Instance.Cars_Bought[SelectedCar - 1]) {
                            SelectedCar = OriginalSelectedCar;
                            Save_score.Instance.SelectedCar = SelectedCar;
                            Save_score.Instance.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
                            ChangeCar();
                            CheckCorrect();
                            CheckIcons();
                        } else {
                            TempCar.GetComponent<CarUserControl>().BackToOriginal();
                            CheckCorrect();
                            CheckIcons();
                        }
                    }
                }

                if (hit.transform.name == "DoneButton") {
                    // Done returns to the select panel only when everything shown is owned. It
                    // also clears the sub-mode flags that ChangeMenu leaves alone.
                    ClickSoundSource.PlayOneShot(ClickSound);


                    CheckCorrect();
                    if (CarCorrect) {
                        DecalMenuActive = false;
                        WheelColorMenuActive = false;
                        NeonMenuActive = false;
                        ChangeMenu("SelectMenu");
                    }
                }

                if (hit.transform.name == "Icon_Unlock") {
                    // The buy button is routed by the open panel and its sub-mode flag. On the car
                    // panel the car is bought. Outside these panels the click does nothing.
                    if (PaintMenu.activeSelf) {
                        if (PaintMenuActive == true) {
                            UnlockPaint();
                        }
                    }
                    if (PaintMenu.activeSelf) {
                        if (DecalMenuActive == true) {
                            UnlockDecal();
                        }
                    }
                    if (CarMenu.activeSelf) {
                        UnlockCar();
                    }
                    if (WheelMenu.activeSelf) {
                        if (WheelMenuActive == true) {
                            UnlockWheel();
                        }
                    }
                    if (WheelMenu.activeSelf) {
                        if (WheelColorMenuActive == true) {
                            UnlockWheelColor();
                        }
                    }
                    if (GlassMenu.activeSelf) {
                        if (GlassMenuActive == true) {
                            UnlockGlass();
                        }
                    }
                    if (GlassMenu.activeSelf) {
                        if (NeonMenuActive == true) {
                            UnlockNeon();
                        }
                    }
                }

                // Plate purchase is offered only while the car and its parts are all owned.
                if (hit.transform.name == "LicensePlateUnlock" && CarCorrect == true) {
                    UnlockLicensePlate();
                }
                 
                // Panel buttons open only while everything shown is owned, so an unowned choice
                // cannot be carried into another panel.
                if (hit.transform.name == "SelectCarMenu" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("CarMenu");
                }

                if (hit.transform.name == "SelectLicensePlateMenu" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("LicensePlateMenu");
                }

                if (hit.transform.name == "SelectGlassMenu" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("GlassMenu");
                }

                if (hit.transform.name == "SelectPaintMenu" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("PaintMenu");
                }
                if (hit.transform.name == "SelectWheelMenu" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("WheelMenu");
                }

                if (hit.transform.name == "SelectDecalsMenu" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("DecalMenu");
                }

                // Picks body 1 and reopens the paint panel, which also sets SelectedBody to 1.
                if (hit.transform.name == "SelectedBody_1" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    SelectedBody = 1;
                    ChangeMenu("PaintMenu");
                }

                // ChangeMenu has already set these two flags for this name; they are set again
                // after it.
                if (hit.transform.name == "SelectWheelB" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("WheelMenu");
                    WheelMenuActive = true;
                    WheelColorMenuActive = false;
                }
                if (hit.transform.name == "SelectWheelColorB" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("WheelColorMenu");
                    WheelColorMenuActive = true;
                    WheelMenuActive = false;
                }

                if (hit.transform.name == "SelectGlassB" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("GlassMenu");
                }
                if (hit.transform.name == "SelectNeonB" && CarCorrect == true) {
                    ClickSoundSource.PlayOneShot(ClickSound);
                    ChangeMenu("NeonMenu");
                }

                //CHECKING THE ICONS

                if (DecalMenuActive) {
                    // Left and right arrows move the six icons by one step. Decal mode pages
                    // btndecail; paint mode and wheel color mode both page btnpaint. Several of
                    // these blocks are tested on the same click.
                    if (hit.transform.name == "Icon_Left") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btndecail", -1, "btndecail");
                    } if (hit.transform.name == "Icon_Right") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btndecail", 1, "btndecail");
                    }
                }

                if ((!DecalMenuActive && PaintMenu.activeSelf) ||  WheelColorMenuActive) {
                    if (hit.transform.name == "Icon_Left") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnpaint", -1, "btnpaint");
                    } if (hit.transform.name == "Icon_Right") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnpaint", 1, "btnpaint");
                    }
                }
                // Wheel paging applies only while wheel color mode is off, because that mode pages
                // the paint icons above.
                if (WheelMenu.activeSelf && !WheelColorMenuActive) {
                    if (hit.transform.name == "Icon_Left") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnwheel", -1, "btnwheel");
                    } if (hit.transform.name == "Icon_Right") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnwheel", 1, "btnwheel");
                    }
                }

                // GlassMenu hosts both glass and neon, so the flag decides which texture family is
                // paged.
                if (GlassMenu.activeSelf && GlassMenuActive) {
                    if (hit.transform.name == "Icon_Left") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnglass", -1, "btnglass");
                    } if (hit.transform.name == "Icon_Right") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnglass", 1, "btnglass");
                    }
                }
                if (GlassMenu.activeSelf && NeonMenuActive) {
                    if (hit.transform.name == "Icon_Left") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnneon", -1, "btnneon");
                    } if (hit.transform.name == "Icon_Right") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btnneon", 1, "btnneon");
                    }
                }
                if (CarMenu.activeSelf) {
                    if (hit.transform.name == "Icon_Left") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btncar", -1, "btncar");
                    } if (hit.transform.name == "Icon_Right") {
                        ClickSoundSource.PlayOneShot(ClickSound);

                        SetIcons("btncar", 1, "btncar");
                    }
                }

                // The clicked slot's number comes from its texture name: the last two characters
                // if they parse, else the last one. A name ending btnwheel12 gives 12. For
                // btnwheel7 the pair l7 fails to parse, so 7 is used. A one-character name goes
                // straight to the last-character parse.
                if (hit.transform.name == "Icon_1" || hit.transform.name == "Icon_2" || hit.transform.name == "Icon_3" || hit.transform.name == "Icon_4" || hit.transform.name == "Icon_5" || hit.transform.name == "Icon_6") {
                    int Num = 0;
                    if (hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1) {
                        int PotenialInt;
                        if (int.TryParse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2), out PotenialInt)) {
                            Num = PotenialInt;
                        } else {
                            Num = int.Parse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                        }
                    } else {
                        Num = int.Parse(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(hit.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                    }
                    // The number is applied to whichever mode is open. The checks run in this
                    // order, so the first matching panel and flag wins. Paint-like choices play
                    // PaintSound and the others play EditSound.
                    if (PaintMenu.activeSelf && PaintMenuActive == true) {
                        PaintSoundSource.PlayOneShot(PaintSound);
                        ChangePaint(Num);
                    } else if (PaintMenu.activeSelf && DecalMenuActive == true) {
                        PaintSoundSource.PlayOneShot(PaintSound);
                        ChangeDecal(Num);
                    } else if (CarMenu.activeSelf) {
                        EditSoundSource.PlayOneShot(EditSound);
                        StartChangingCar(Num);
                    } else if (WheelMenu.activeSelf && WheelMenuActive == true) {
                        EditSoundSource.PlayOneShot(EditSound);
                        ChangeWheel(Num);
                    } else if (WheelMenu.activeSelf && WheelColorMenuActive == true) {
                        PaintSoundSource.PlayOneShot(PaintSound);
                        ChangeWheelColor(Num);
                    } else if (GlassMenu.activeSelf && GlassMenuActive == true) {
                        EditSoundSource.PlayOneShot(EditSound);
                        ChangeGlass(Num);
                    } else if (GlassMenu.activeSelf && NeonMenuActive == true) {
                        EditSoundSource.PlayOneShot(EditSound);
                        ChangeNeon(Num);
                    }
                }
               

                // Buying the offer stores a PlayerPrefs value and sends the purchase request. It
                // then redraws the money label from the current balance and closes the panel.
                // OfferQuit only closes it.
                if (SpecialOffer.activeSelf) {
                    if (hit.transform.name == "OfferBG") {
                        BuySoundSource.PlayOneShot(BuySound);
                        
                        PlayerPrefs.SetInt("salecoins", 100000);
                        Unibiller.initiatePurchase("pack_9", string.Empty);

                        GameObject MLabel = GameObject.Find("MoneyLabel");
                        MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());

                        SpecialOffer.SetActive(false);
                    }
                    if (hit.transform.name == "OfferQuit") {
                        SpecialOffer.SetActive(false);
                    }

                }
                if (LimitedOffer.activeSelf) {
                    // Same as the special offer, but with its own pack, and it also sets saletime
                    // to 0.
                    if (hit.transform.name == "LimitedBG") {
                        BuySoundSource.PlayOneShot(BuySound);

                        PlayerPrefs.SetInt("salecoins", 100000);
                        Unibiller.initiatePurchase("pack_10", string.Empty);
                        PlayerPrefs.SetInt("saletime", 0);

                        GameObject MLabel = GameObject.Find("MoneyLabel");
                        MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
                        
                        LimitedOffer.SetActive(false);
                    }
                    if (hit.transform.name == "LimitedQuit") {
                        LimitedOffer.SetActive(false);
                    }

                }

                if (RGO.activeSelf) {
                    // Yes and Never both store AskForRating as 2, and Later stores 0. Yes also
                    // opens the store page; every answer closes the prompt.
                    if (hit.transform.name == "Rate_Yes") {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        PlayerPrefs.SetInt("AskForRating", 2);
                        Application.OpenURL("market://details?id=com.example.cardriveapp");
                        RGO.SetActive(false);
                    }
                    if (hit.transform.name == "Rate_Later") {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        PlayerPrefs.SetInt("AskForRating", 0);
                        RGO.SetActive(false);
                    }
                    if (hit.transform.name == "Rate_Never") {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        PlayerPrefs.SetInt("AskForRating", 2);
                        RGO.SetActive(false);
                    }
                }

                if (NMM.activeSelf) {
                    if (hit.transform.name == "Money_No") {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        NMM.SetActive(false);
                    }
                    // Takes the same way out as Shop_btn when choices are unowned: the car is
                    // reset, then NextScene 3 is loaded.
                    if (hit.transform.name == "Money_Yes") {
                        ClickSoundSource.PlayOneShot(ClickSound);
                        TempCar.GetComponent<CarUserControl>().BackToOriginal();
                        Save_score.Instance.NextScene = 3;
                        GameObject LoadingUpObject = GameObject.Find("NGUI_LoadingUP");
                        LoadingUpObject.GetComponent<LoadingScreen>().OpenClose(2);
                    }
                }
            }
           
        }

        // While the plate panel is open, the input text is copied every frame to both plate meshes
        // and to the save.
        if (LicensePlateMenu.activeSelf) {
            LicensePlateFront.GetComponent<TextMesh>().text = LicensePlateInput.GetComponent<UIInput>().value;
            LicensePlateBack.GetComponent<TextMesh>().text = LicensePlateInput.GetComponent<UIInput>().value;
            Save_score.Instance.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
        }

        // Each Edit block eases the rig's angles with LerpAngle, which takes the short way around
        // 360. It eases the child's z with Lerp, then clears its own flag once all four values are
        // within 1 of the target.
        if (EditCar) {
            // The blocks run in the order car, paint, wheels, glass, plate, and each one clears
            // the other flags. A flag from an earlier block that is still true therefore cancels a
            // later one in the same frame.
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;
            EditWheels = false;
            EditPaint = false;
            EditLicensePlate = false;
            EditGlass = false;

            // The rig is rotated from its current angles toward the car view by CamSpeed of the
            // gap each frame.
            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditCar.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditCar.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditCar.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditCar.w, CamSpeed));
            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditCar.x)) {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditCar.y)) {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditCar.z)) {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditCar.w)) {
                            EditCar = false;
                        }
                    }
                }
            }

        }

        // Paint view; ChangeMenu sets it for the paint panel.
        if (EditPaint) {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;

            EditWheels = false;
            EditLicensePlate = false;
            EditGlass = false;
            EditCar = false;

            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditPaint.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditPaint.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditPaint.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditPaint.w, CamSpeed));
            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditPaint.x)) {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditPaint.y)) {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditPaint.z)) {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditPaint.w)) {
                            EditPaint = false;
                        }
                    }
                }
            }
        }

        // Wheel view, used by both wheel and wheel color modes.
        if (EditWheels) {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;

            EditPaint = false;
            EditLicensePlate = false;
            EditGlass = false;
            EditCar = false;

            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditWheels.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditWheels.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditWheels.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditWheels.w, CamSpeed));
            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditWheels.x)) {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditWheels.y)) {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditWheels.z)) {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditWheels.w)) {
                            EditWheels = false;

                        }
                    }
                }
            }
        }

        // Glass view, used by both glass and neon modes.
        if (EditGlass) {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;

            EditWheels = false;
            EditPaint = false;
            EditLicensePlate = false;
            EditCar = false;

            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditGlass.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditGlass.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditGlass.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditGlass.w, CamSpeed));
            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditGlass.x)) {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditGlass.y)) {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditGlass.z)) {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditGlass.w)) {
                            EditGlass = false;
                        }
                    }
                }
            }
        }



        // License plate view.
        if (EditLicensePlate) {
            CamChild = CustomCam.transform.Find("Main Camera").gameObject;

            EditWheels = false;
            EditPaint = false;
            EditGlass = false;
            EditCar = false;

            CustomCam.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(CustomCam.transform.localEulerAngles.x, PosEditLicensePlate.x, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.y, PosEditLicensePlate.y, CamSpeed), Mathf.LerpAngle(CustomCam.transform.localEulerAngles.z, PosEditLicensePlate.z, CamSpeed));
            CamChild.transform.localPosition = new Vector3(0, 0, Mathf.Lerp(CamChild.transform.localPosition.z, PosEditLicensePlate.w, CamSpeed));
            if (RoughlyEqual(CustomCam.transform.localEulerAngles.x, PosEditLicensePlate.x)) {
                if (RoughlyEqual(CustomCam.transform.localEulerAngles.y, PosEditLicensePlate.y)) {
                    if (RoughlyEqual(CustomCam.transform.localEulerAngles.z, PosEditLicensePlate.z)) {
                        if (RoughlyEqual(CamChild.transform.localPosition.z, PosEditLicensePlate.w)) {
                            EditLicensePlate = false;

                        }
                    }
                }
            }
        }
    
    }

    /// <summary>
    /// Hides every panel and the icon strip, then puts btncar1 to btncar6 back on the six slots.
    /// ChangeMenu relies on this baseline: with the slots at numbers 1 to 6, its SetIcons(prefix,
    /// 0, prefix) call swaps in prefix1 to prefix6.
    /// </summary>
    public void SetupMenus() {
        IconHolder.SetActive(false);
        PaintMenu.SetActive(false);
        WheelMenu.SetActive(false);
        NeonMenu.SetActive(false);
        LicensePlateMenu.SetActive(false);
        GlassMenu.SetActive(false);
        CarMenu.SetActive(false);
        SelectMenu.SetActive(false);
        SetIcons("", 0, "", true);
        // Slots are reset directly to car textures so that every slot name ends in a number from 1
        // to 6 before a panel picks its prefix.
        for (int i = 1; i <= 6; i++) { 
            GameObject Icon = (GameObject)GetType().GetField("Icon_" + i).GetValue(this);
            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btncar" + i).GetValue(this);
        }
    }

    /// <summary>
    /// Switches to one named panel. SetupMenus hides everything and resets the slots, IconHolder
    /// and DoneB come back, and the matching branch sets the sub-mode flags, the camera target and
    /// the icon prefix. An unknown name leaves all panels hidden with the icon strip and Done
    /// showing.
    /// </summary>
    public void ChangeMenu(string Name) {

        SetupMenus();
        IconHolder.SetActive(true);
        DoneB.SetActive(true);
        if (Name == "PaintMenu") {
            PaintMenuActive = true;
            DecalMenuActive = false;
            PaintMenu.SetActive(true);
            PaintMenuActive = true;
            DecalMenuActive = false;
            EditPaint = true;

            // The body marker is shown and body 1 is chosen, so UnlockPaint can record a purchase.
            SelectedBody_1.SetActive(true);
            SelectedBody = 1;
            SetIcons("btnpaint", 0, "btnpaint");
                Icon_Left.SetActive(true);
                Icon_Right.SetActive(true);
        } if (Name == "DecalMenu") {
            PaintMenuActive = false;
            DecalMenuActive = true;
            PaintMenu.SetActive(true);
            SetIcons("btndecail", 0, "btndecail");
                Icon_Left.SetActive(true);
                Icon_Right.SetActive(true);
        } else if (Name == "WheelMenu") {
            WheelMenuActive = true;
            WheelColorMenuActive = false;
            WheelMenu.SetActive(true);
            EditWheels = true;
            SetIcons("btnwheel", 0, "btnwheel");

            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);

        } else if (Name == "WheelColorMenu") {
            // Wheel colors reuse the wheel panel and the btnpaint icons.
            WheelMenuActive = false;
            WheelColorMenuActive = true;
            WheelMenu.SetActive(true);
            EditWheels = true;
            SetIcons("btnpaint", 0, "btnpaint");

            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);

        } else if (Name == "LicensePlateMenu") {
            // The lock objects and whether the input can be edited follow CustomLicensePlate. The
            // plate panel has no icons, so the strip and arrows are hidden.
            LicensePlateMenu.SetActive(true);
            EditLicensePlate = true;
            if (Save_score.Instance.CustomLicensePlate) {
                PlateUnlock.SetActive(true);
                PlateLock.SetActive(false);
                LicensePlateInput.GetComponent<UIInput>().enabled = true;
            } else {

                PlateUnlock.SetActive(false);
                PlateLock.SetActive(true);
                LicensePlateInput.GetComponent<UIInput>().enabled = false;
            }
            Icon_Left.SetActive(false);
            Icon_Right.SetActive(false);
            IconHolder.SetActive(false);
        } else if (Name == "GlassMenu") {
            // Glass and neon share both panel objects; only the flags and the prefix differ.
            NeonMenu.SetActive(true);
            GlassMenu.SetActive(true);
            GlassMenuActive = true;
            NeonMenuActive = false;
            EditGlass = true;
            SetIcons("btnglass", 0, "btnglass");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);

        } else if (Name == "NeonMenu") {
            NeonMenu.SetActive(true);
            GlassMenu.SetActive(true);
            GlassMenuActive = false;
            NeonMenuActive = true;
            EditGlass = true;
            SetIcons("btnneon", 0, "btnneon");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        } else if (Name == "CarMenu") {
            CarMenu.SetActive(true);
            EditCar = true;
            SetIcons("btncar", 0, "btncar");
            Icon_Left.SetActive(true);
            Icon_Right.SetActive(true);
        } else if (Name == "SelectMenu") {
            // The select panel hides Done and the icon strip and sends the camera back to the car
            // view.
            DoneB.SetActive(false);
            IconHolder.SetActive(false);
            SelectMenu.SetActive(true);
            EditCar = true;
        }
    }

    /// <summary>
    /// Pages the six icon slots. The current number of each slot is parsed from its texture name. A
    /// dir of 1 or -1 then loads prefix plus number plus dir, and a dir of 0 reloads Menu plus
    /// number, which swaps the prefix while keeping the numbers. Slot sizes are set by prefix on
    /// every call.
    /// </summary>
    public void SetIcons(string Menu, int dir, string Prefix, bool Reset = false) {
        var Num = 0; //Starting Number
        // Runs only for the six known prefixes, or on a reset with a non-blank prefix.
        if (Menu == "btnpaint" || Menu == "btndecail" || Menu == "btnneon" || Menu == "btnwheel" || Menu == "btnglass" || Menu == "btncar" || (Reset == true && Prefix != string.Empty && Prefix != " ")) {
            for (int i = 1; i <= 6; i++) {
                GameObject Icon = (GameObject)GetType().GetField("Icon_" + i).GetValue(this);
                // btnwheel and btnneon slots are 90 by 90, btnpaint slots 110 by 85, btndecail
                // slots 148 by 108, and any other prefix, such as glass or car, 137 by 137.
                if (Menu != "btnwheel" && Menu != "btnneon") {
                    if(Menu == "btnpaint") {
                        Icon.transform.Find("Background").GetComponent<UITexture>().width = 110;
                        Icon.transform.Find("Background").GetComponent<UITexture>().height = 85;
                    } else if (Menu == "btndecail") {
                        Icon.transform.Find("Background").GetComponent<UITexture>().width = 148;
                        Icon.transform.Find("Background").GetComponent<UITexture>().height = 108;
                    } else {
                        Icon.transform.Find("Background").GetComponent<UITexture>().width = 137;
                        Icon.transform.Find("Background").GetComponent<UITexture>().height = 137;
                    }
                } else {
                    Icon.transform.Find("Background").GetComponent<UITexture>().width = 90;
                    Icon.transform.Find("Background").GetComponent<UITexture>().height = 90;
                }
                if (Reset == true) {
                    // A reset puts the car texture with the slot's own index back on, so slot i
                    // shows number i.
                    Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField("btncar" + i).GetValue(this);
                } else {

                    // Same name parsing as the icon click: the last two characters if numeric,
                    // else the last one.
                    if (Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1) {
                        int PotenialInt;

                        if (int.TryParse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2), out PotenialInt)) {
                            Num = PotenialInt;
                        } else {
                            Num = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                        }
                    } else {
                        Num = int.Parse(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                    }

                    // Forward paging stops when the first slot already shows total minus 5, so the
                    // last page ends on the total. With 14 wheels and the first slot at 9 the
                    // slots show 9..14 and nothing moves; from 8 they move to 9..14. Only the
                    // first slot is checked, and the rest shift with it.
                    if (dir == 1) {

                        if (CarMenu.activeSelf) {
                            if (i == 1 && Num >= TotalCarAmmount - 5) {
                                break;
                            }
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(Prefix + "" + (Num + dir)).GetValue(this);
                        } else if (WheelMenu.activeSelf) {
                            if (WheelMenuActive == true) {
                                if (i == 1 && Num >= TotalWheelAmmount - 5) {
                                    break;
                                }
                                Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(Prefix + "" + (Num + dir)).GetValue(this);
                            } else if (WheelColorMenuActive == true) {
                                // Wheel colors are bounded by the paint total, matching
                                // ChangeWheelColor.
                                if (i == 1 && Num >= TotalPaintAmmount - 5) {
                                    break;
                                }
                                Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(Prefix + "" + (Num + dir)).GetValue(this);
                            }
                        } else if (PaintMenu.activeSelf) {
                            if (DecalMenuActive == false) {
                                if (i == 1 && Num >= TotalPaintAmmount - 5) {
                                    break;
                                }
                            } else if (DecalMenuActive == true) {
                                // With six or fewer decals the limit is total minus 4, one step
                                // further, so the last page can reach total + 1. With 6 decals the
                                // first slot stops at 2, showing 2..7.
                                if (TotalDecalAmmount <= 6) {
                                    if (i == 1 && Num >= TotalDecalAmmount - 4) {
                                        break;
                                    }
                                } else {
                                    if (i == 1 && Num >= TotalDecalAmmount - 5) {
                                        break;
                                    }
                                }
                            }
                            // If the open panel matches none of these branches, the slot keeps its
                            // texture.
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(Prefix + "" + (Num + dir)).GetValue(this);
                        } else if (GlassMenu.activeSelf) {
                            if (NeonMenuActive == false) {
                                if (i == 1 && Num >= TotalGlassAmmount - 5) {
                                    break;
                                }
                            } else if (NeonMenuActive == true) {
                                if (i == 1 && Num >= TotalNeonAmmount - 5) {
                                    break;
                                }
                            }
                            Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(Prefix + "" + (Num + dir)).GetValue(this);
                        }
                    } else if (dir == -1) {
                        // Backward paging stops when the first slot is at 1 or below; otherwise
                        // each slot drops by one, so 2..7 becomes 1..6.
                        if (i == 1 && Num <= 1) {
                            break;
                        }
                        Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(Prefix + "" + (Num + dir)).GetValue(this);
                    } else {
                        // A dir of 0 keeps each slot's number and builds the name from Menu, so
                        // slots showing 1..6 become Menu1..Menu6.
                        Icon.transform.Find("Background").GetComponent<UITexture>().mainTexture = (Texture2D)GetType().GetField(Menu + "" + Num).GetValue(this);
                    }
                }
                // Runs once per slot; the pass after the sixth slot sees the finished page. A
                // break on the first slot skips it entirely.
                CheckIcons();
            }
        }
    }

    /// <summary>
    /// Buys custom plate text for the current car. Like the other Unlock methods it records the
    /// unlock, charges, saves, then refreshes the UI.
    /// </summary>
    public void UnlockLicensePlate() {

        // Money is compared before anything changes. Short of money, only the NMM panel opens.
        if (Save_score.Instance.Money >= LicensePlateCost) {
            // The first purchase of any kind sets FirstSpend.
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }

            BuySoundSource.PlayOneShot(BuySound);
            // The unlock is recorded before the money is taken and the save written.
            Save_score.Instance.UnlockItem("LicensePlate", 1, SelectedCar);
            Save_score.Instance.DecreaseMoney(LicensePlateCost);
            Save_score.Instance.save_on_android();
            PlateUnlock.SetActive(false);
            LicensePlateInput.GetComponent<UIInput>().enabled = true;
            // CheckCorrect runs after the purchase so CarCorrect and the input state reflect it.
            CheckCorrect();
            GameObject MLabel = GameObject.Find("MoneyLabel");
            MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
            PlateUnlock.SetActive(false);
            // The plate panel is reopened so the lock objects and the input are set again from
            // CustomLicensePlate.
            ChangeMenu("LicensePlateMenu");
            GameObject Games = GameObject.Find("GoogleGamesManager");
            // Achievements are checked after every successful purchase.
            Games.GetComponent<GoogleScript>().CheckAchievements();
        } else {
            NMM.SetActive(true);
        }
    }

    public void UnlockCar() {
        // The price is read by reflection from the Car_Cost_ field matching SelectedCar, both for
        // the check and for the charge.
        if (Save_score.Instance.Money >= (int)GetType().GetField("Car_Cost_" + SelectedCar).GetValue(this)) {
            // A successful car purchase opens the special offer panel.
            SpecialOffer.SetActive(true);
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }


            BuySoundSource.PlayOneShot(BuySound);
            // The car is recorded as bought by number; CheckIcons and CheckCorrect below then read
            // Cars_Bought for the lock marks and CarCorrect.
            Save_score.Instance.UnlockItem("Car", SelectedCar, SelectedCar);
            Save_score.Instance.DecreaseMoney((int)GetType().GetField("Car_Cost_" + SelectedCar).GetValue(this));
            Save_score.Instance.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject MLabel = GameObject.Find("MoneyLabel");
            MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());

            // An analytics event carries the name of the bought car's Body object.
            Analytics.gua.sendEventHit("Boughtcar", TempCar.GetComponent<CarUserControl>().Body.name, null);

            GameObject Games = GameObject.Find("GoogleGamesManager");
            Games.GetComponent<GoogleScript>().CheckAchievements();
        } else {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Buys the paint currently on the car. Only body 1 is handled: with any other SelectedBody the
    /// sound plays but nothing is recorded or charged.
    /// </summary>
    public void UnlockPaint() {
        if (Save_score.Instance.Money >= PaintCost) {
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }


            BuySoundSource.PlayOneShot(BuySound);
            if (SelectedBody == 1) {
                TempCar.GetComponent<CarUserControl>().UnlockItem("Paint", TempCar.GetComponent<CarUserControl>().SelectedPaint);
                Save_score.Instance.DecreaseMoney(PaintCost);
                Save_score.Instance.save_on_android();
                Icon_Unlock.SetActive(false);
                CheckIcons();
                CheckCorrect();
                GameObject MLabel = GameObject.Find("MoneyLabel");
                MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
            }
            GameObject Games = GameObject.Find("GoogleGamesManager");
            Games.GetComponent<GoogleScript>().CheckAchievements();
        } else {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Buys the glass currently on the car and refreshes the lock marks, CarCorrect and the money
    /// label.
    /// </summary>
    public void UnlockGlass() {
        if (Save_score.Instance.Money >= GlassCost) {
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }


            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Glass", TempCar.GetComponent<CarUserControl>().SelectedGlass);
            Save_score.Instance.DecreaseMoney(GlassCost);
            Save_score.Instance.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject MLabel = GameObject.Find("MoneyLabel");
            MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
            GameObject Games = GameObject.Find("GoogleGamesManager");
            Games.GetComponent<GoogleScript>().CheckAchievements();
        } else {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Buys the neon currently on the car, in the same steps as the glass purchase.
    /// </summary>
    public void UnlockNeon() {
        if (Save_score.Instance.Money >= NeonCost) {
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }

            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Neon", TempCar.GetComponent<CarUserControl>().SelectedNeon);
            Save_score.Instance.DecreaseMoney(NeonCost);
            Save_score.Instance.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject MLabel = GameObject.Find("MoneyLabel");
            MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
            GameObject Games = GameObject.Find("GoogleGamesManager");
            Games.GetComponent<GoogleScript>().CheckAchievements();
        } else {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Buys the decal currently on the car.
    /// </summary>
    public void UnlockDecal() {
        if (Save_score.Instance.Money >= DecalsCost) {
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }


            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Decal", TempCar.GetComponent<CarUserControl>().SelectedDecals);
            Save_score.Instance.DecreaseMoney(DecalsCost);
            Save_score.Instance.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject MLabel = GameObject.Find("MoneyLabel");
            MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
            GameObject Games = GameObject.Find("GoogleGamesManager");
            // The achievements object is checked for null before use here.
            if (Games != null) {
                Games.GetComponent<GoogleScript>().CheckAchievements();
            }
        } else {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Buys the wheels currently on the car.
    /// </summary>
    public void UnlockWheel() {
        if (Save_score.Instance.Money >= WheelCost) {
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }


            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("Wheel", TempCar.GetComponent<CarUserControl>().SelectedWheels);
            Save_score.Instance.DecreaseMoney(WheelCost);
            Save_score.Instance.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject MLabel = GameObject.Find("MoneyLabel");
            MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
            GameObject Games = GameObject.Find("GoogleGamesManager");
            Games.GetComponent<GoogleScript>().CheckAchievements();
        } else {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Buys the wheel color currently on the car and charges WheelColorCost.
    /// </summary>
    public void UnlockWheelColor() {
        if (Save_score.Instance.Money >= WheelColorCost) {
            if (Save_score.Instance.FirstSpend == false) {
                Save_score.Instance.FirstSpend = true;
            }


            BuySoundSource.PlayOneShot(BuySound);
            TempCar.GetComponent<CarUserControl>().UnlockItem("WheelsColor", TempCar.GetComponent<CarUserControl>().SelectedWheelsColor);
            Save_score.Instance.DecreaseMoney(WheelColorCost);
            Save_score.Instance.save_on_android();
            Icon_Unlock.SetActive(false);
            CheckIcons();
            CheckCorrect();
            GameObject MLabel = GameObject.Find("MoneyLabel");
            MLabel.GetComponent<UILabel>().text = (Save_score.Instance.Money.ToString());
            GameObject Games = GameObject.Find("GoogleGamesManager");
            Games.GetComponent<GoogleScript>().CheckAchievements();
        } else {
            NMM.SetActive(true);
        }
    }

    /// <summary>
    /// Spawns the car for SelectedCar with the buy button hidden; CheckCorrect then sets CarCorrect
    /// and may show the button again.
    /// </summary>
    public void SetCar() {

        Icon_Unlock.SetActive(false);
        SearchCarParts();
        CheckCorrect();

    }

    /// <summary>
    /// Replaces the shown car. Destroy takes effect at the end of the frame, so the old instance
    /// still exists until then.
    /// </summary>
    public void SearchCarParts() {
        if (TempCar != null) {
            Destroy(TempCar);
        }
        // Loads the Resources prefab Cars/Car_ plus the car number, so car 3 loads Cars/Car_3. The
        // prefab needs a CarUserControl and plate children LicensePlateFront/TXT and
        // LicensePlateBack/TXT.
        TempCar = (GameObject)Instantiate(Resources.Load("Cars/" + "Car_" + SelectedCar, typeof(GameObject)));
        TempCar.transform.position = new Vector3(0, 0, 0);
        LicensePlateFront = TempCar.transform.FindChild("LicensePlateFront").transform.FindChild("TXT").gameObject;
        LicensePlateBack = TempCar.transform.FindChild("LicensePlateBack").transform.FindChild("TXT").gameObject;
        TempCar.SetActive(true);
        // If the plate panel is open during a respawn, the input is enabled or disabled again from
        // CustomLicensePlate.
        if (LicensePlateMenu.activeSelf) {
            if(Save_score.Instance.CustomLicensePlate) {
                PlateUnlock.SetActive(false);
                LicensePlateInput.GetComponent<UIInput>().enabled = true;
            } else {
                LicensePlateInput.GetComponent<UIInput>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Wraps the requested number into 1..TotalCarAmmount, so 18 becomes 1 and 0 becomes 17 with 17
    /// cars. It then stores the car and plate in the save, respawns, and recomputes CarCorrect and
    /// the slot locks.
    /// </summary>
    public void StartChangingCar(int num) {
        SelectedCar = num;
        if (SelectedCar > TotalCarAmmount) {
            SelectedCar = 1;
        }
        if (SelectedCar < 1) {
            SelectedCar = TotalCarAmmount; //This is the wrap around
        }
        Save_score.Instance.SelectedCar = SelectedCar;
        Save_score.Instance.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
        ChangeCar();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Sets the wheel on the car and wraps it into 1..TotalWheelAmmount. The buy button shows
    /// WheelCost when the matching Bought_Wheels_ field is false. SetCarCustomization then applies
    /// the look, and CheckCorrect and CheckIcons follow.
    /// </summary>
    public void ChangeWheel(int num) {
        TempCar.GetComponent<CarUserControl>().SelectedWheels = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedWheels > TotalWheelAmmount) {
            TempCar.GetComponent<CarUserControl>().SelectedWheels = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedWheels < 1) {
            TempCar.GetComponent<CarUserControl>().SelectedWheels = TotalWheelAmmount; //This is the wrap around
        }
        // GetField returns null when no field has the built name, so a Bought_Wheels_ field must
        // exist for every number in range.
        if (!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_" + TempCar.GetComponent<CarUserControl>().SelectedWheels).GetValue(TempCar.GetComponent<CarUserControl>())) {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = WheelCost.ToString();
        } else {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        // CheckCorrect runs last and decides the final state of the buy button: an owned wheel
        // still leaves it shown if another part is unowned.
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Same steps as ChangeWheel for paint, bounded by TotalPaintAmmount and checked against the
    /// Bought_Paint_ fields.
    /// </summary>
    public void ChangePaint(int num) {
        int TempNum = TotalPaintAmmount;

        TempCar.GetComponent<CarUserControl>().SelectedPaint = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedPaint > TempNum) {
            TempCar.GetComponent<CarUserControl>().SelectedPaint = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedPaint < 1) {
            TempCar.GetComponent<CarUserControl>().SelectedPaint = TempNum; //This is the wrap around
        }
        if (!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_" + TempCar.GetComponent<CarUserControl>().SelectedPaint).GetValue(TempCar.GetComponent<CarUserControl>())) {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = PaintCost.ToString();
        } else {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Wheel colors share the paint total, so with 10 paints a request for 11 wraps to 1 and 0
    /// wraps to 10. Ownership comes from the Bought_WheelsColor_ fields.
    /// </summary>
    public void ChangeWheelColor(int num) {
        int TempNum = TotalPaintAmmount;

        TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedWheelsColor > TempNum) {
            TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedWheelsColor < 1) {
            TempCar.GetComponent<CarUserControl>().SelectedWheelsColor = TempNum; //This is the wrap around
        }
        if (!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_" + TempCar.GetComponent<CarUserControl>().SelectedWheelsColor).GetValue(TempCar.GetComponent<CarUserControl>())) {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = PaintCost.ToString();
        } else {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Same steps for glass, bounded by TotalGlassAmmount.
    /// </summary>
    public void ChangeGlass(int num) {
        int TempNum = TotalGlassAmmount;
        TempCar.GetComponent<CarUserControl>().SelectedGlass = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedGlass > TempNum) {
            TempCar.GetComponent<CarUserControl>().SelectedGlass = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedGlass < 1) {
            TempCar.GetComponent<CarUserControl>().SelectedGlass = TempNum; //This is the wrap around
        }
        if (!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_" + TempCar.GetComponent<CarUserControl>().SelectedGlass).GetValue(TempCar.GetComponent<CarUserControl>())) {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = GlassCost.ToString();
        } else {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Same steps for neon, bounded by TotalNeonAmmount.
    /// </summary>
    public void ChangeNeon(int num) {
        int TempNum = TotalNeonAmmount;
        TempCar.GetComponent<CarUserControl>().SelectedNeon = num;
        if (TempCar.GetComponent<CarUserControl>().SelectedNeon > TempNum) {
            TempCar.GetComponent<CarUserControl>().SelectedNeon = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedNeon < 1) {
            TempCar.GetComponent<CarUserControl>().SelectedNeon = TempNum; //This is the wrap around
        }
        if (!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Neon_" + TempCar.GetComponent<CarUserControl>().SelectedNeon).GetValue(TempCar.GetComponent<CarUserControl>())) {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = NeonCost.ToString();
        } else {
            Icon_Unlock.SetActive(false);
        }

        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// TempNum is one above TotalDecalAmmount, so decals range over 1..total + 1. With 13 decals,
    /// 15 wraps to 1 and 0 wraps to 14, and a Bought_Decals_14 field must exist.
    /// </summary>
    public void ChangeDecal(int num) {
        int TempNum = TotalDecalAmmount;
        TempNum++;
        TempCar.GetComponent<CarUserControl>().SelectedDecals = num;
        Debug.Log(num);
        Debug.Log(TempNum);
        if (TempCar.GetComponent<CarUserControl>().SelectedDecals > TempNum) {
            TempCar.GetComponent<CarUserControl>().SelectedDecals = 1;
        }
        if (TempCar.GetComponent<CarUserControl>().SelectedDecals < 1) {
            TempCar.GetComponent<CarUserControl>().SelectedDecals = TempNum; //This is the wrap around
        }
        if (!(bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_" + TempCar.GetComponent<CarUserControl>().SelectedDecals).GetValue(TempCar.GetComponent<CarUserControl>())) {
            Icon_Unlock.SetActive(true);
            Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = DecalsCost.ToString();
        } else {
            Icon_Unlock.SetActive(false);
        }
        Debug.Log(TempCar.GetComponent<CarUserControl>().SelectedDecals);
        TempCar.GetComponent<CarUserControl>().SetCarCustomization();
        CheckCorrect();
        CheckIcons();
    }

    /// <summary>
    /// Respawns the car for SelectedCar, hides the buy button and stores the car and plate text in
    /// the save. Callers run CheckCorrect afterwards.
    /// </summary>
    public void ChangeCar() {
       SearchCarParts();
       ResetVars();

        Save_score.Instance.SelectedCar = SelectedCar;
        Save_score.Instance.LicensePlate = LicensePlateInput.GetComponent<UIInput>().value;
    }

    //Locking
    public void CheckIcons() {
        // For each slot, the number from its texture name picks a Bought_ field for the open mode,
        // and the slot's Locked child shows when that field is false. Car mode uses
        // Cars_Bought[number - 1] instead. When no mode matches, as on the select or plate panel,
        // the slots are left as they are.
        int PotenialInt;
        var Num = 0; //Starting Number 
        for (int i = 1; i <= 6; i++) {
            GameObject LockObject = (GameObject)GetType().GetField("Icon_" + i).GetValue(this);
            if (LockObject.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length > 1) {
                
                if (int.TryParse(LockObject.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(LockObject.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 2), out PotenialInt)) {
                    Num = PotenialInt;
                } else {
                    Num = int.Parse(LockObject.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(LockObject.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
                }
            } else {
                Num = int.Parse(LockObject.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Substring(LockObject.transform.Find("Background").GetComponent<UITexture>().mainTexture.name.Length - 1));
            }

            if (PaintMenu.activeSelf && PaintMenuActive == true) {

                if ((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_" + Num).GetValue(TempCar.GetComponent<CarUserControl>())) {
                    LockObject.transform.Find("Locked").gameObject.SetActive(false);
                } else {
                    LockObject.transform.Find("Locked").gameObject.SetActive(true);
                }

            } else if (PaintMenu.activeSelf && DecalMenuActive == true) {

                if ((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_" + Num).GetValue(TempCar.GetComponent<CarUserControl>())) {
                    LockObject.transform.Find("Locked").gameObject.SetActive(false);
                } else {
                    LockObject.transform.Find("Locked").gameObject.SetActive(true);
                }

            } else if (CarMenu.activeSelf) {
                if (Save_score.Instance.Cars_Bought[Num - 1]) {
                    LockObject.transform.Find("Locked").gameObject.SetActive(false);
                } else {
                    LockObject.transform.Find("Locked").gameObject.SetActive(true);
                }
            } else if (WheelMenu.activeSelf && WheelMenuActive == true) {
                if ((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_" + Num).GetValue(TempCar.GetComponent<CarUserControl>())) {
                    LockObject.transform.Find("Locked").gameObject.SetActive(false);
                } else {
                    LockObject.transform.Find("Locked").gameObject.SetActive(true);
                }
            } else if (WheelMenu.activeSelf && WheelColorMenuActive == true) {
                if ((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_" + Num).GetValue(TempCar.GetComponent<CarUserControl>())) {
                    LockObject.transform.Find("Locked").gameObject.SetActive(false);
                } else {
                    LockObject.transform.Find("Locked").gameObject.SetActive(true);
                }
            } else if (GlassMenu.activeSelf && GlassMenuActive == true) {
                if ((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_" + Num).GetValue(TempCar.GetComponent<CarUserControl>())) {
                    LockObject.transform.Find("Locked").gameObject.SetActive(false);
                } else {
                    LockObject.transform.Find("Locked").gameObject.SetActive(true);
                }
            } else if (GlassMenu.activeSelf && NeonMenuActive == true) {
                if ((bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Neon_" + Num).GetValue(TempCar.GetComponent<CarUserControl>())) {
                    LockObject.transform.Find("Locked").gameObject.SetActive(false);
                } else {
                    LockObject.transform.Find("Locked").gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Reads ownership of the car and of each current part. Every owned choice is stored as its
    /// Original value, which Back and BackToOriginal return to. CarCorrect is true only if all are
    /// owned.
    /// </summary>
    public void CheckCorrect() {

        // Cars_Bought is indexed from 0 while car numbers start at 1.
        bool Bought_Car = Save_score.Instance.Cars_Bought[SelectedCar - 1];
        bool Bought_Wheels = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Wheels_" + TempCar.GetComponent<CarUserControl>().SelectedWheels).GetValue(TempCar.GetComponent<CarUserControl>());
        bool Bought_Paint = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Paint_" + TempCar.GetComponent<CarUserControl>().SelectedPaint).GetValue(TempCar.GetComponent<CarUserControl>());
        bool Bought_Wheelscolor = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_WheelsColor_" + TempCar.GetComponent<CarUserControl>().SelectedWheelsColor).GetValue(TempCar.GetComponent<CarUserControl>());
        bool Bought_Glass = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Glass_" + TempCar.GetComponent<CarUserControl>().SelectedGlass).GetValue(TempCar.GetComponent<CarUserControl>());
        bool Bought_Decals = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Decals_" + TempCar.GetComponent<CarUserControl>().SelectedDecals).GetValue(TempCar.GetComponent<CarUserControl>());
        bool Bought_Neon = (bool)TempCar.GetComponent<CarUserControl>().GetType().GetField("Bought_Neon_" + TempCar.GetComponent<CarUserControl>().SelectedNeon).GetValue(TempCar.GetComponent<CarUserControl>());
        // This entry is always true, so it never changes the result.
        bool Bought_Utilities = true;

        Debug.Log(Bought_Car + " | " + Bought_Wheels + " | " + Bought_Paint + " | " + Bought_Wheelscolor + " | " + Bought_Glass + " | " + Bought_Decals + " | " + Bought_Neon + " | " + Bought_Utilities);

        // Only owned choices update the Original values, so reverting always lands on the last
        // owned selection seen here.
        if (Bought_Car) {
            OriginalSelectedCar = SelectedCar;
        }
        if (Bought_Wheels) {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedWheels = TempCar.GetComponent<CarUserControl>().SelectedWheels;
        }
        if (Bought_Paint) {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedPaint = TempCar.GetComponent<CarUserControl>().SelectedPaint;
        }
        if (Bought_Wheelscolor) {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedWheelsColor = TempCar.GetComponent<CarUserControl>().SelectedWheelsColor;
        }
        if (Bought_Glass) {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedGlass = TempCar.GetComponent<CarUserControl>().SelectedGlass;
        }
        if (Bought_Decals) {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedDecals = TempCar.GetComponent<CarUserControl>().SelectedDecals;
        }
        if (Bought_Neon) {
            TempCar.GetComponent<CarUserControl>().OriginalSelectedNeon = TempCar.GetComponent<CarUserControl>().SelectedNeon;
        }

        if (Bought_Car == true && Bought_Wheels == true && Bought_Paint == true && Bought_Wheelscolor == true && Bought_Glass == true && Bought_Decals == true && Bought_Neon == true && Bought_Utilities == true) {
            CarCorrect = true;
        } else {
            CarCorrect = false;
            
        }

        // When something is unowned the buy button shows. Its label is set to the car price only
        // when the car itself is unowned; otherwise it keeps the price written by the last Change
        // call.
        if (CarCorrect == false) {
            Icon_Unlock.SetActive(true);
            if (Bought_Car == false) {
                Icon_Unlock.transform.Find("CostLabel").GetComponent<UILabel>().text = ((int)GetType().GetField("Car_Cost_" + SelectedCar).GetValue(this)).ToString();
            }
        } else {
            Icon_Unlock.SetActive(false);
        }

        // Keeps the plate input's enabled state in line with CustomLicensePlate whenever the plate
        // panel is open.
        if (LicensePlateMenu.activeSelf) {
            if (!Save_score.Instance.CustomLicensePlate) {
                LicensePlateInput.GetComponent<UIInput>().enabled = false;
            } else {
                LicensePlateInput.GetComponent<UIInput>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Absolute difference below 1, used for both degrees and distances: 60.2 and 61 match, 59.9
    /// and 61 do not.
    /// </summary>
    bool RoughlyEqual(float a, float b)
    {
        var epsilon = 1;
        return Mathf.Abs(a - b) < epsilon;
    }

    /// <summary>
    /// Coroutine that loads a scene additively without blocking and logs once the operation
    /// finishes; it runs only when started with StartCoroutine.
    /// </summary>
    IEnumerator LoadingLevel(string Name)
    {
        AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
        yield return async;
        Debug.Log("Loading complete");
    }
}
