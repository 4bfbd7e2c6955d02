/*
 * Steps the player through a driving tutorial while Save_score.Instance.Tutorial is set. The step
 * number is tuttim, the showing panel is one of Tut_1 to Tut_6, and flags up1 to up4 mark waits
 * that Update resolves: up1 and up3 are two-second timers on the shared tuttim2, while up2 and up4
 * wait for a click. Public NextTutorial advances from the current panel or step, toggling
 * Save_score.Instance.Pause and the control highlights.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	
	public GameObject Tut_1;
	public GameObject Tut_2;
	public GameObject Tut_3;
	public GameObject Tut_4;
	public GameObject Tut_5;
	public GameObject Tut_6;
	public GameObject Tut_bg;
	public GameObject SteerLIT;
	public GameObject GasLIT;
	public GameObject BrakeLIT;
	public GameObject GearLIT;
	public GameObject CamLIT;
	public GameObject SKIP;
	public bool Tut_PutGasGear;
	public bool Tut_PutGas;
	public bool Tut_DidChangeCam;
	public bool Tut_DidFlashback;
	public bool Tut_DidStar;
	public bool Once;

	public int tuttim;
	private float tuttim2;
	private bool up1;
	private bool up2;
	private bool up3;
	private bool up4;
	
	// Use this for initialization
	void Start () {
		// Tut_1 is shown so that the NextTutorial call at once swaps it for Tut_2 with the
		// steering, gas and brake highlights; with the tutorial off, the component disables itself
		// and Update never runs.
		if (Save_score.Instance.Tutorial) {
			Tut_1.SetActive(true);
			Save_score.Instance.Pause = true;
			Tut_bg.SetActive(true);
			NextTutorial();
		} else {
			enabled = false;
		}
	}

	void Update() {

		Camera MenuCamera = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = MenuCamera.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown (0)) {
			if (Physics.Raycast(ray, out hit)) {
				if (hit.transform.name == "SkipTutorial") {
					// Skip is ignored while Tut_5 is showing; otherwise all flags, panels,
					// highlights and timers are cleared, the tutorial flag is turned off and this
					// object is deactivated.
					if (!Tut_5.activeSelf) {
						up1 = false;
						up2 = false;
						up3 = false;
						up4 = false;
						Save_score.Instance.Pause = false;
						Tut_1.SetActive(false);
						Tut_2.SetActive(false);
						Tut_3.SetActive(false);
						Tut_4.SetActive(false);
						Tut_5.SetActive(false);
						Tut_6.SetActive(false);
						Tut_bg.SetActive(false);
						GearLIT.GetComponent<UITexture>().enabled = false;
						SteerLIT.GetComponent<UITexture>().enabled = false;
						GasLIT.GetComponent<UITexture>().enabled = false;
						BrakeLIT.GetComponent<UITexture>().enabled = false;
						CamLIT.GetComponent<UITexture>().enabled = false;	
						tuttim = 0;
						tuttim2 = 0;
						Save_score.Instance.Tutorial = false;
						gameObject.SetActive(false);
					}
				}
			}
		}


		// Two seconds after Tut_2 closes, the game pauses on Tut_3 with the camera highlight;
		// tuttim2 is zeroed so the later up3 wait starts fresh.
		if (up1) {
			tuttim2 += Time.deltaTime;
			if (tuttim2 > 2) {
				up1 = false;
				Save_score.Instance.Pause = true;
				Tut_bg.SetActive(true);
				tuttim = 3;
				tuttim2 = 0;
				Tut_3.SetActive(true);
				CamLIT.GetComponent<UITexture>().enabled = true;			
			}
		}

		if (up2) {
			if (Input.GetMouseButtonDown(0)) {
				up2 = false;
				Save_score.Instance.Pause = false;
				Tut_bg.SetActive(false);
				tuttim2 = 0;
				Tut_4.SetActive(false);
				up3 = true;
			}	
		}

		// Two seconds after Tut_4 is dismissed, the skip button hides and the flashback is armed
		// in three places: on the object named Car, in PlayerPrefs, and on the UI Root flashback
		// screen.
		if (up3) {
			tuttim2 += Time.deltaTime;
			if (tuttim2 > 2) {
				SKIP.SetActive(false);
				up3 = false;
				Save_score.Instance.Pause = true;
				Tut_bg.SetActive(true);
				tuttim = 5;
				tuttim2 = 0;
				Tut_5.SetActive(true);
				GameObject Car = GameObject.Find("Car");
				Car.GetComponent<MainCarScript>().ActivateFlashBack = true;
				PlayerPrefs.SetInt("ActivateFlashBack", 1);
				Save_score.Instance.level_failed = false;
				GameObject UIRoot = GameObject.Find("UI Root");
				UIRoot.GetComponent<level_complete>().FlashBackScreen.SetActive(true);
				UIRoot.GetComponent<level_complete>().CanClick = true;
				Save_score.Instance.FlashBackUsed = true;
			}	
		}

		if (up4) {
			if (Input.GetMouseButtonDown(0)) {
				up4 = false;
				Save_score.Instance.Pause = false;
				Tut_6.SetActive(false);
				Tut_bg.SetActive(false);
				GearLIT.GetComponent<UITexture>().enabled = false;		
				tuttim = 0;
				tuttim2 = 0;
				Save_score.Instance.Tutorial = false;
				Save_score.Instance.TutorialFinished = true;

				GameObject ACH = GameObject.Find("GoogleGamesManager");
				ACH.GetComponent<GoogleScript>().CheckAchievements();

			}	
		}		
	}

	/// <summary>
	/// Panel checks run before tuttim checks. With Tut_3 active, a call closes it and sets tuttim
	/// 4, and only the next call, with no panel active, opens Tut_4. With tuttim 0, 2 or 3 and no
	/// panel showing, no branch matches and the call only unpauses.
	/// </summary>
	public void NextTutorial() {
		SKIP.SetActive(true);
		Save_score.Instance.Pause = false;
		if (Tut_1.activeSelf) {
			Save_score.Instance.Pause = true;
			Tut_1.SetActive(false);
			Tut_2.SetActive(true);
			Tut_bg.SetActive(true);
			tuttim = 1;
			GearLIT.GetComponent<UITexture>().enabled = false;
			SteerLIT.GetComponent<UITexture>().enabled = true;
			GasLIT.GetComponent<UITexture>().enabled = true;
			BrakeLIT.GetComponent<UITexture>().enabled = true;
		} else if (Tut_2.activeSelf) {
			Tut_2.SetActive(false);
			Tut_bg.SetActive(false);
			tuttim = 2;
			SteerLIT.GetComponent<UITexture>().enabled = false;
			GasLIT.GetComponent<UITexture>().enabled = false;
			BrakeLIT.GetComponent<UITexture>().enabled = false;
			up1 = true;

		} else if (Tut_3.activeSelf) {
			tuttim = 4;
			Tut_3.SetActive(false);
			Tut_bg.SetActive(false);
			CamLIT.GetComponent<UITexture>().enabled = false;	
		} else if (tuttim == 4) {
			Save_score.Instance.Pause = true;

			Tut_bg.SetActive(true);
			Tut_4.SetActive(true);
			up2 = true;
		} else if (tuttim == 5) {
			Tut_5.SetActive(false);
			Tut_bg.SetActive(false);
			tuttim = 6;
		} else if (tuttim == 6) {
			up4 = false;
			Save_score.Instance.Pause = false;
			Tut_6.SetActive(false);
			Tut_bg.SetActive(false);
			GearLIT.GetComponent<UITexture>().enabled = false;		
			tuttim = 0;
			tuttim2 = 0;
			Save_score.Instance.Tutorial = false;
			Save_score.Instance.TutorialFinished = true;
			GameObject ACH = GameObject.Find("GoogleGamesManager");
			ACH.GetComponent<GoogleScript>().CheckAchievements();
		}
	}
}
