/*
 * The level's score label on "ScoreCounterScript". The score starts at 0 with the level;
 * ParkingSpot and FlashBackScript set tim1, and the label shows it each frame.
 */
using UnityEngine;

public class score_counter : MonoBehaviour {
	public int tim1;
	public int current_score;

	void Start () {
		Save_score.Instance.current_score = 0;
		current_score = 0;
		tim1 = 0;
	}

	void Update () {
		GetComponent<UILabel>().text = tim1.ToString();
	}
}
