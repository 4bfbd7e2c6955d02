/*
 * Animates a two-panel transition screen. OpenClose(2) slides the upper and lower panels together
 * and, once they meet, loads the scene stored in Save_score.Instance.NextScene; OpenClose(1)
 * slides them apart and hides them. FixedUpdate moves the panels Speed units per physics step and
 * uses the Opening, Closing, FadeLine and LineDone flags as a small state machine, so only
 * OpenClose should start a transition. A camera named "FlareCamera", if present, is switched off
 * while the panels cover the screen and on again once they open.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
    public AudioClip TransitionSound;
    public AudioSource TransitionSoundSource;

    private bool set0 = false;
    private bool setlightout = false, setlighton = false;
    private GameObject flareshow;

    public GameObject UpperScreen;    
    public GameObject LowerScreen;

    private bool Closing = false;
    private bool Opening = false;
    private bool PlayOneSound = false;

    private float Speed = 16;
    /// <summary>
    /// Y positions where the closing panels stop; SetPositionAndSize overwrites both defaults.
    /// </summary>
    private int UpperScreenStoppingPosition = 225;
    private int LowerScreenStoppingPosition = 225;

    /// <summary>
    /// The source starts its clip at volume 0, so the transition sound is heard only through the
    /// PlayOneShot calls, which first raise the volume to 0.5.
    /// </summary>
    private AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f)
    {
        AudioSource newAudio = Camera.main.gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.volume = 0;
        newAudio.loop = false;
        newAudio.Play();
        newAudio.minDistance = 5;
        newAudio.dopplerLevel = 0;
        return newAudio;
    }



	void Start () {
        if (GameObject.Find("FlareCamera"))
        {
            flareshow = GameObject.Find("FlareCamera");
            flareshow.camera.enabled = false;
        }

        TransitionSoundSource = SetUpEngineAudioSource(TransitionSound, 0.5f);

        SetPositionAndSize();
        // Scenes other than "GameLevel" and "GameLevel2" open automatically on start, beginning
        // from the positions SetPositionAndSize just set.
        if (Application.loadedLevelName != "GameLevel" && Application.loadedLevelName != "GameLevel2")
        {
            OpenClose(1);
        }
	}

    public void SetPositionAndSize()
    {

            UpperScreen.transform.localPosition = new Vector3(0, 230, 0);
            UpperScreen.GetComponent<UITexture>().height = 443;

            LowerScreen.transform.localPosition = new Vector3(0, -251, 0);
            LowerScreen.GetComponent<UITexture>().height = 402;

            GameObject Line = transform.Find("Line").gameObject;
            Line.GetComponent<UITexture>().height = 100;

            UpperScreenStoppingPosition = 236;
            LowerScreenStoppingPosition = -251;        
    }

    bool FadeLine = false;
    bool LineDone = false;

    /// <summary>
    /// Resets every flag; num 1 then starts opening and num 2 starts closing, while any other value
    /// leaves the screen idle. PlayOneSound lets each transition play its sound once.
    /// </summary>
    public void OpenClose(int num)
    {
        Closing = false;
        Opening = false;
        FadeLine = false;
        LineDone = false;
        PlayOneSound = true;
        if (num == 1)
        {
            Opening = true;
            // Opening passes through the FadeLine branch first, which sets LineDone, so the panels
            // start moving on the following physics step.
            FadeLine = true;
        }

        if (num == 2)
        {
            Closing = true;
        }
    }

	void FixedUpdate () {
		
        if(LineDone && Opening)
        {
            if(PlayOneSound)
            {
                PlayOneSound = false;
                TransitionSoundSource.volume = 0.5f;
                TransitionSoundSource.PlayOneShot(TransitionSound);

            }
            LowerScreen.GetComponent<UITexture>().enabled = true;
            UpperScreen.GetComponent<UITexture>().enabled = true;
            if (GetComponent<UIPanel>() != null)
            {
                GetComponent<UIPanel>().enabled = true;
            }
            // From y 230 the upper panel passes 920 after 44 steps of 16 (230 + 16 × 44 = 934); it
            // is then pinned at 920 and both panels are hidden.
            UpperScreen.transform.localPosition = new Vector3(0, UpperScreen.transform.localPosition.y + Speed, -1);
            LowerScreen.transform.localPosition = new Vector3(0, LowerScreen.transform.localPosition.y - Speed, -1);
            if(UpperScreen.transform.localPosition.y > 920)
            {
                UpperScreen.transform.localPosition = new Vector3(0, 920, -1);
                LowerScreen.GetComponent<UITexture>().enabled = false;
                UpperScreen.GetComponent<UITexture>().enabled = false;
                if (GetComponent<UIPanel>() != null)
                {
                    GetComponent<UIPanel>().enabled = false;
                }
                if (!setlighton)
                {
                    if (flareshow != null)
                    {
                        flareshow.camera.enabled = true;
                    }
                    setlighton = true;

                }
                Opening = false;
            }
            
        }

        if (Closing && !FadeLine)
        {
            if (GetComponent<UIPanel>() != null)
            {
                GetComponent<UIPanel>().enabled = true;
            }
            LowerScreen.GetComponent<UITexture>().enabled = true;
            UpperScreen.GetComponent<UITexture>().enabled = true;
            // setlightout and setlighton are never reset, so the flare camera is switched off and
            // on at most once per LoadingScreen instance.
            if (!setlightout)
            {
                if (flareshow != null)
                {
                    flareshow.camera.enabled = false;
                }
                setlightout = true;
            }
            if(PlayOneSound)
            {
                PlayOneSound = false;
                TransitionSoundSource.volume = 0.5f;
                TransitionSoundSource.PlayOneShot(TransitionSound);

            }
            UpperScreen.transform.localPosition = new Vector3(0, UpperScreen.transform.localPosition.y - Speed, -1);
            LowerScreen.transform.localPosition = new Vector3(0, LowerScreen.transform.localPosition.y + Speed, -1);
            // Example: closing from y 920 with a stop of 236 takes 43 steps, since 920 - 16 × 43 =
            // 232 is the first value below 236; both panels then snap to their stop positions.
            if (UpperScreen.transform.localPosition.y < UpperScreenStoppingPosition)
            {
                UpperScreen.transform.localPosition = new Vector3(0, UpperScreenStoppingPosition, -1);
                LowerScreen.transform.localPosition = new Vector3(0, LowerScreenStoppingPosition, -1);
                FadeLine = true;
            }
        }

        // When closing reaches this branch, the scene load starts in the same step that the panels
        // meet.
        if(FadeLine)
        {
            GameObject Line = transform.Find("Line").gameObject;
            Line.GetComponent<UITexture>().enabled = false;
            Color tempColor = Line.GetComponent<UITexture>().color;
            if (Opening)
            {
                LineDone = true;
                FadeLine = false;
                Line.GetComponent<UITexture>().enabled = false;
                tempColor.a = 0;
            }
            else if (Closing)
            {
                tempColor.a = 0;
                LineDone = true;
                FadeLine = false;
                LoadSceneFunction();
                Line.GetComponent<UITexture>().enabled = false;
            }
        }
	}

    /// <summary>
    /// Out-of-range targets such as -1 fall back to scene 1, or to scene 2 when the current scene
    /// is 1, or else to 0. Example: NextScene -1 and CurrentScene 1 with six scenes in the build
    /// give 2. The previous scene is recorded before loading.
    /// </summary>
    public void LoadSceneFunction()
    {
        int num = Save_score.Instance.NextScene;
        if (num < 0 || num >= Application.levelCount)
        {
            if (1 < Application.levelCount && Save_score.Instance.CurrentScene != 1)
            {
                num = 1;
            }
            else if (2 < Application.levelCount && Save_score.Instance.CurrentScene != 2)
            {
                num = 2;
            }
            else
            {
                num = 0;
            }
        }

        Save_score.Instance.PreviousScene = Save_score.Instance.CurrentScene;
        Save_score.Instance.CurrentScene = num;
        Application.LoadLevel(num);
    }
}
