/*
 * Drives the level selection menu. Clicks are detected by casting a ray from "UICamera" through
 * the mouse and matching the name of the object hit. Choosing an area window stores it in
 * Save_score.Instance.PlayArea and refreshes the sixteen level buttons from the saved scores and
 * unlock counts. Choosing an unlocked level, the shop, back or Escape writes
 * Save_score.Instance.NextScene and asks the "NGUI_LoadingUP" LoadingScreen to close, which then
 * loads that scene.
 */
using UnityEngine;
using System.Collections;

public class Level_selection : MonoBehaviour {
    private GameObject UI_target;
    // The sprite you want to be cropped
    public UISprite yourSprite;
    public MenuSettings MS;
    public GameObject W1;
    public GameObject W2;
    public GameObject W3;
    public GameObject W4;
    public GameObject BackgroundPicture;
    public Texture2D Picture_1, Picture_2, Picture_3, Picture_4;
    public Camera cc;
    public AudioClip ClickSound;
    public AudioClip TransitionSound;

    public AudioSource ClickSoundSource;
    int AreaNum = 1;
    /// <summary>
    /// Each call adds a new AudioSource to the camera's GameObject, non-looping and with Doppler
    /// turned off.
    /// </summary>
    private AudioSource SetUpEngineAudioSource(AudioClip clip,float vol = 0.5f)
    {
        AudioSource newAudio = cc.gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.volume = vol;
        newAudio.loop = false;
        newAudio.minDistance = 5;
        newAudio.dopplerLevel = 0;
        return newAudio;
    }

	void Start () {
        // "MENU_SETTINGS" must exist in the scene; its UseTextTutorial flag is read when a level
        // of area 1 is chosen.
        MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
        Save_score.Instance.PlayArea = 1;
        ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
        detect_level();
        GameObject tempGameObject = GameObject.Find("MoneyLabel");
        tempGameObject.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();

	}

    
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickSoundSource.PlayOneShot(ClickSound);
            Save_score.Instance.NextScene = 1;
            GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
            temp_go.GetComponent<LoadingScreen>().OpenClose(2);
        }
        // The ray is built every frame but cast only on a left-button press; a button needs a
        // collider for Physics.Raycast to hit it.
        Camera cam = GameObject.Find("UICamera").camera;
        RaycastHit hit;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {
            if (hit.transform.name == "more_btn")
            {
                ClickSoundSource.PlayOneShot(ClickSound);
                Save_score.Instance.more_games_fun();
            }
            if (hit.transform.name  == "Shop_btn")
            {
                 ClickSoundSource.PlayOneShot(ClickSound);
                 Save_score.Instance.NextScene = 3;
                 GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
                 temp_go.GetComponent<LoadingScreen>().OpenClose(2);
            }
            if (hit.transform.name == "BackButton")
            {
                ClickSoundSource.PlayOneShot(ClickSound);
                Save_score.Instance.NextScene = 1;
                GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
                temp_go.GetComponent<LoadingScreen>().OpenClose(2);
            }
            if (hit.transform.name == "Window_1")
            {
                ClickSoundSource.PlayOneShot(ClickSound);
                BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_1;
                AreaNum = 1;
                
                Save_score.Instance.PlayArea = 1;
                detect_level();
            }
            if (hit.transform.name == "Window_2")
            {
                ClickSoundSource.PlayOneShot(ClickSound);
                BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_2;
                AreaNum = 2;
                
                Save_score.Instance.PlayArea = 2;
                detect_level();
            }
            if (hit.transform.name  == "Window_3")
            {
                ClickSoundSource.PlayOneShot(ClickSound);
                BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_3;
                AreaNum = 3;
                
                Save_score.Instance.PlayArea = 3;
                detect_level();
            }
            if (hit.transform.name  == "Window_4")
            {
                ClickSoundSource.PlayOneShot(ClickSound);
                BackgroundPicture.GetComponent<UITexture>().mainTexture = Picture_4;
                AreaNum = 4;
                
                Save_score.Instance.PlayArea = 4;
                detect_level();
            }

            // A name such as "LevelButton_12" ends in two digits and parses as 12. For
            // "LevelButton_7" the last two characters "_7" fail TryParse, so only the final "7" is
            // parsed. The Length check keeps Substring(0, 11) in range.
            if (hit.transform.name.Length > 10 && hit.transform.name.Substring(0, 11) == "LevelButton")
            {
                ClickSoundSource.PlayOneShot(ClickSound);
                int num;
                int TwoDigits;
                if (int.TryParse(hit.transform.name.Substring(hit.transform.name.Length - 2), out TwoDigits))
                {
                    num = TwoDigits;
                }
                else
                {
                    num = int.Parse(hit.transform.name.Substring(hit.transform.name.Length - 1));
                }
                // LevelsUnlocked holds one count per area; with 3 unlocked, levels 1 to 3 start
                // and a click on level 4 is ignored.
                if (Save_score.Instance.LevelsUnlocked[Save_score.Instance.PlayArea-1] >= num)
                {
                    level_selected(num);
                }
            }


        }
	}

    /// <summary>
    /// Updates buttons "LevelButton_1" to "LevelButton_16" for the current area. Missing buttons
    /// are skipped, but l and k still advance together, so button l always shows array column l -
    /// 1.
    /// </summary>
    private void detect_level()
    {
        string ScoreFormat = "0000.##";

        int l = 1;
        
        for (int k = 0; k < 16; k++)
        {
            GameObject temp_go = GameObject.Find("LevelButton_" + l);
            if (temp_go != null)
            {
                temp_go.transform.Find("LVL").GetComponent<UILabel>().text = (l).ToString();
                int Score = Save_score.Instance.LevelScores[Save_score.Instance.PlayArea -1,k] ;
                // The format pads scores to four digits; for example, a score of 42 shows as
                // "0042".
                temp_go.transform.Find("SCORE").GetComponent<UILabel>().text = Score.ToString(ScoreFormat);
                // Same rule as the click check: button k + 1 is unlocked when the count exceeds k.
                if (Save_score.Instance.LevelsUnlocked[Save_score.Instance.PlayArea - 1] > k)
                {
                    temp_go.transform.Find("Lock").gameObject.SetActive(false);
                }
                else
                {
                    temp_go.transform.Find("Lock").gameObject.SetActive(true);
                }
            }
            l++;
           
            
        }
    }
    

    /// <summary>
    /// Stores the chosen level in both Save_score and PlayerPrefs, then picks the next scene by
    /// area. The tutorial flag is cleared first and set again only for level 1 of area 1 when the
    /// menu settings ask for it.
    /// </summary>
    void level_selected(int num)
    {
        Save_score.Instance.Tutorial = false;
        Save_score.Instance.current_lvl = num;
        PlayerPrefs.SetInt("current_lvl", num);

        if (Save_score.Instance.PlayArea == 1)
        {
            if (num == 1 && MS.UseTextTutorial)
            {
                Save_score.Instance.Tutorial = true;
            }
            Save_score.Instance.NextScene = 4;
            GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
            temp_go.GetComponent<LoadingScreen>().OpenClose(2);
           
                
             
        }

        if (Save_score.Instance.PlayArea == 2)
        {
            Save_score.Instance.NextScene = 5;
            GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
            temp_go.GetComponent<LoadingScreen>().OpenClose(2);
        }

        if (Save_score.Instance.PlayArea == 3)
        {
            // -1 is not a valid scene index, so LoadSceneFunction replaces it with a fallback
            // scene.
            Save_score.Instance.NextScene = -1;
            GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
            temp_go.GetComponent<LoadingScreen>().OpenClose(2);
        }

        if (Save_score.Instance.PlayArea == 4)
        {
            Save_score.Instance.NextScene = -1;
            GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
            temp_go.GetComponent<LoadingScreen>().OpenClose(2);
        }
    }

 

    // We start loading procedure
    IEnumerator LoadingLevel(string Name)
    {
        // Loads the named scene on top of the current one without unloading it; the yield waits
        // for the load to finish before logging.
        AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);

        //When done loading..
        yield return async;
        Debug.Log("Loading complete");
    }
}
