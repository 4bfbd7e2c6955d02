/*
 * The level's HUD on "UI Root". Starts play once MainCarScript raises GotoStartBack, eases the
 * camera pivot of the car's rig toward the view whose Goto flag is set (the top view while a
 * construction animation runs), handles the Pause_btn and Cam_btn buttons, and opens the finish
 * or failed screen through level_complete when the level ends and no popup is open. It also holds
 * the HUD sounds that the other level scripts play, the pointer position (Tend) that
 * NGUI_Steering reads and the ForkLiftPrevention flag.
 */
using UnityEngine;

public class HUD_CameraScript : MonoBehaviour {

	public bool GotoBack;
	public bool GotoFront;
	public bool GotoLeft;
	public bool GotoRight;
	public bool GotoTop;
	public bool GotoTrailerView;
	public bool GotoStartBack;
	public bool GotoFinish;
	public bool ConstructionAnimation;
	public bool ForkLiftPrevention;

	public Vector3 Tend;
	public Vector3 StartCamPosition;

	public AudioClip FinishSound1;
	public AudioClip FinishSound2;
	public AudioClip FinishSound3;
	public AudioClip StarSound;
	public AudioClip BuySound;
	public AudioClip ClickSound;
	public AudioClip POPSound;

	public AudioSource FinishSoundSource1;
	public AudioSource FinishSoundSource2;
	public AudioSource FinishSoundSource3;
	public AudioSource StarSoundSource;
	public AudioSource BuySoundSource;
	public AudioSource ClickSoundSource;
	public AudioSource POPSoundSource;

	private MainCarScript MCS;
	private float CamSpeed = 0.15f;

	private AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f) {
		AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = vol;
		source.loop = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
		return source;
	}

	void Start () {
		FinishSoundSource1 = SetUpEngineAudioSource(FinishSound1, 0.5f);
		FinishSoundSource2 = SetUpEngineAudioSource(FinishSound2, 0.5f);
		FinishSoundSource3 = SetUpEngineAudioSource(FinishSound3, 0.5f);
		StarSoundSource = SetUpEngineAudioSource(StarSound, 0.5f);
		BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);
		ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
		POPSoundSource = SetUpEngineAudioSource(POPSound, 0.5f);
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
	}

	void Update () {
		Tend = Input.mousePosition;

		if (GotoStartBack) {
			MCS.StartCarFunction();
			MCS.CameraFunction("Back");
		}

		if (ConstructionAnimation && !Save_score.Instance.Pause) {
			ConstructionAnimation = false;
		}

		if (GotoBack || GotoFront || GotoLeft || GotoRight || GotoTop || GotoTrailerView || ConstructionAnimation) {
			Vector3 View = StartCamPosition;
			if (ConstructionAnimation || GotoTop) {
				View = new Vector3(90, StartCamPosition.y, 0);
			} else if (GotoFront) {
				View.y += 180;
			} else if (GotoLeft) {
				View.y -= 90;
			} else if (GotoRight) {
				View.y += 90;
			}
			Transform Pivot = MCS.transform.Find("Car Camera Rig1/Pivot/Pivot");
			Pivot.localEulerAngles = new Vector3(Mathf.LerpAngle(Pivot.localEulerAngles.x, View.x, CamSpeed), Mathf.LerpAngle(Pivot.localEulerAngles.y, View.y, CamSpeed), Mathf.LerpAngle(Pivot.localEulerAngles.z, View.z, CamSpeed));
		}

		Camera cam = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);

		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)) {
			if (hit.transform.name == "Pause_btn" && !Save_score.Instance.Pause && PlayerPrefs.GetInt("PopOpen") == 0) {
				ClickSoundSource.PlayOneShot(ClickSound);
				Save_score.Instance.CarVel = MCS.TempCar.rigidbody.velocity;
				MCS.TempCar.rigidbody.velocity = Vector3.zero;
				Save_score.Instance.Pause = true;
				GetComponent<PauseMenuScript>().PauseMenu.SetActive(true);
				GetComponent<PauseMenuScript>().enabled = true;
			}

			if (hit.transform.name == "Cam_btn") {
				ClickSoundSource.PlayOneShot(ClickSound);
				if (GotoBack) {
					MCS.CameraFunction("None");
					GotoTop = true;
				} else if (GotoTop) {
					MCS.CameraFunction("Front");
				} else {
					MCS.CameraFunction("Back");
				}

				if (Save_score.Instance.Tutorial) {
					TutorialScript Tutorial = GameObject.Find("NGUI_Tutorial").GetComponent<TutorialScript>();
					if (Tutorial.Tut_3.activeSelf) {
						Tutorial.Tut_DidChangeCam = true;
						Tutorial.NextTutorial();
					}
				}
			}
		}

		if (PlayerPrefs.GetInt("PopOpen") == 0 && ((GotoFinish && Save_score.Instance.level_comp) || Save_score.Instance.level_failed)) {
			GotoFinish = false;
			GetComponent<level_complete>().ShowGameOverScreen();
		}
	}
}
