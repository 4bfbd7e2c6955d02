/*
 * The main menu's buttons. Play starts level 1 of area 1 for a first-time player when
 * MENU_SETTINGS' StartLevelFirst is on (with the text tutorial when UseTextTutorial is on), and
 * otherwise opens the level select; Shop_btn opens the shop and more_btn the store page.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	void Update () {
		Camera cam = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);

		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)) {
			if (hit.transform.name == "Play_btn") {
				MenuSettings MS = GameObject.Find("MENU_SETTINGS").GetComponent<MenuSettings>();
				if (MS.StartLevelFirst && Save_score.Instance.TotalLevelsPlayed == 0) {
					Save_score.Instance.FirstTimePlaying = true;
					Save_score.Instance.PlayArea = 1;
					Save_score.Instance.current_lvl = 1;
					PlayerPrefs.SetInt("current_lvl", 1);
					Save_score.Instance.Tutorial = MS.UseTextTutorial;
					Save_score.Instance.NextScene = 4;
				} else {
					Save_score.Instance.NextScene = 2;
				}
				GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
				temp_go.GetComponent<LoadingScreen>().OpenClose(2);
			}
			if (hit.transform.name == "Shop_btn") {
				Save_score.Instance.NextScene = 3;
				GameObject temp_go = GameObject.Find("NGUI_LoadingUP");
				temp_go.GetComponent<LoadingScreen>().OpenClose(2);
			}
			if (hit.transform.name == "more_btn") {
				Save_score.Instance.more_games_fun();
			}
		}
	}
}
