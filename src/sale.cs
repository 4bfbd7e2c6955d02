/*
 * The limited offer panel ("NGUI_LimitedOffer"). ParkingSpot starts a sale by writing its end
 * time, in Unix seconds, to PlayerPrefs saletime; the panel shows while that time is later than
 * now.
 */
using UnityEngine;

public class sale : MonoBehaviour {

	public static int GetUnixTime () {
		return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
	}

	void Start () {
		gameObject.SetActive(PlayerPrefs.GetInt("saletime") > GetUnixTime());
	}
}
