/*
 * Grants a once-a-day login reward over a seven-day run counted from the stored FirstDay. Start
 * checks offsets of 1 to 7 days, pays at most one reward, and hides the panel when none is due.
 * Any click afterwards reports the reward count to analytics and destroys the panel.
 */
using UnityEngine;

public class dailybonus : MonoBehaviour {
	private bool SetThisActive;
	public AudioClip BuySound;
	
	public AudioSource BuySoundSource;
	public Texture2D[] dailyBonuses = new Texture2D[7];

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
		BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);
		SetThisActive = false;
		for (int dayTest = 1; dayTest <= 7; dayTest ++) {
			// Example: FirstDay is the day of year three days ago and DailyReward is 2, so dayTest
			// 3 matches. DailyReward becomes 3, the texture at index 2 is shown and 1000 money is
			// added; the increment keeps the same day from paying twice.
			if (PlayerPrefs.GetInt("FirstDay") == System.DateTime.Now.AddDays(-dayTest).DayOfYear) {
				if (PlayerPrefs.GetInt("DailyReward") == dayTest - 1) {
					PlayerPrefs.SetInt("DailyReward", PlayerPrefs.GetInt("DailyReward") + 1);
					
					transform.Find("background").GetComponent<UITexture>().mainTexture = dailyBonuses[dayTest - 1];
					SetThisActive = true;
					BuySoundSource.PlayOneShot(BuySound);
					if (dayTest == 1) { Save_score.Instance.AddMoney(200); }
					if (dayTest == 2) { Save_score.Instance.AddMoney(600); }
					if (dayTest == 3) { Save_score.Instance.AddMoney(1000); }
					if (dayTest == 4) { Save_score.Instance.AddMoney(1600); }
					if (dayTest == 5) { Save_score.Instance.AddMoney(2000); }
					if (dayTest == 6) { Save_score.Instance.AddMoney(3000); }
					if (dayTest == 7) { Save_score.Instance.AddFlashBack(10); }
					GameObject MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
					break;
				}
			}
		}
		if (!SetThisActive) {
			gameObject.SetActive(false);
		}
	}
	
	void CloseNow() {
		// Sends the reward count reached so far, then removes the panel for good.
		Analytics.gua.sendEventHit("DailyBonus", PlayerPrefs.GetInt("DailyReward").ToString(), null, -1);
		Destroy(gameObject);
	}
	
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			CloseNow();
		}
	}

}
