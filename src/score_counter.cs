/*
 * The level's score label on "ScoreCounterScript". The score starts at 0 with the level;
 * ParkingSpot and FlashBackScript set display_score, and the label shows it each frame.
 */
using UnityEngine;

public class score_counter : MonoBehaviour {
	public int display_score;
	public int current_score;

	void Start () {
		Save_score.Instance.current_score = 0;
		current_score = 0;
		display_score = 0;
	}

	void Update () {
		GetComponent<UILabel>().text = display_score.ToString();
	}
}
