/*
 * Runs the shop screen. Start puts click and buy audio sources on the main camera and fills the
 * money label from Save_score. Each frame, Update refreshes the flashback and skip counters and
 * checks input. A left click is raycast from the UI camera, and the name of the object hit picks
 * the action: back (button or Escape) sets NextScene to 1 and calls OpenClose(2) on the loading
 * screen, more_btn defers to Save_score, and each of eight item buttons starts an in-app purchase
 * with its Inspector-set product ID.
 */
using UnityEngine;
using System.Collections;

public class ShopScript : MonoBehaviour {
	/// <summary>
	/// Product IDs passed to Unibiller.initiatePurchase, one for each Item_N button.
	/// </summary>
	public string Item_1_IapID;
	public string Item_2_IapID;
	public string Item_3_IapID;
	public string Item_4_IapID;
	public string Item_5_IapID;
	public string Item_6_IapID;
	public string Item_7_IapID;
	public string Item_8_IapID;
	/// <summary>
	/// Labels for the bought flashback and skip-level counts; Update rewrites their text every
	/// frame.
	/// </summary>
	public GameObject FBA;
	public GameObject SLA;
	private GameObject MoneyLabel;

	public AudioClip ClickSound;
	public AudioClip BuySound;
	public AudioClip TransitionSound;
	
	public AudioSource ClickSoundSource;
	public AudioSource BuySoundSource;

	/// <summary>
	/// Adds a new AudioSource to the main camera on each call, so every caller gets its own source;
	/// zero doppler stops camera motion from shifting the pitch.
	/// </summary>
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
		// Both sources must exist before Update plays on them, and both start at volume 0.5.
		ClickSoundSource = SetUpEngineAudioSource(ClickSound, 0.5f);
		BuySoundSource = SetUpEngineAudioSource(BuySound, 0.5f);
		// Found by name, so the scene needs an object called MoneyLabel with a UILabel or this
		// line throws.
		MoneyLabel = GameObject.Find("MoneyLabel");
		MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
	}

	void Update () {
		// Escape does the same as the BackButton branch below, so the two must be changed
		// together.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ClickSoundSource.PlayOneShot(ClickSound);
			Save_score.Instance.NextScene = 1;
			
			GameObject LoadingScreen_Instance = GameObject.Find("NGUI_LoadingUP");
			LoadingScreen_Instance.GetComponent<LoadingScreen>().OpenClose(2);
			MoneyLabel = GameObject.Find("MoneyLabel");
			MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();

		}
		
		// The UI camera is looked up by name every frame, and the ray goes through the current
		// mouse position.
		Camera MenuCamera = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = MenuCamera.ScreenPointToRay(Input.mousePosition);

		FBA.GetComponent<UILabel>().text = Save_score.Instance.Bought_FlashBack.ToString();
		SLA.GetComponent<UILabel>().text = Save_score.Instance.Bought_SkipLevel.ToString();

		if (Input.GetMouseButtonDown(0))
		{
			// Only the first collider hit is tested; the separate ifs compare its single name, so
			// at most one branch runs per click.
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.transform.name == "more_btn") {
					ClickSoundSource.PlayOneShot(ClickSound);
					Save_score.Instance.more_games_fun();
				}
				if (hit.transform.name == "BackButton") {
					ClickSoundSource.PlayOneShot(ClickSound);
					Save_score.Instance.NextScene = 1;
					
					GameObject LoadingScreen_Instance = GameObject.Find("NGUI_LoadingUP");
					LoadingScreen_Instance.GetComponent<LoadingScreen>().OpenClose(2);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_1") {
					BuySoundSource.PlayOneShot(BuySound);
					// The coin amount for this pack is written under PlayerPrefs key salecoins, so
					// it is already stored when the purchase is started.
					PlayerPrefs.SetInt("salecoins", 20000);
					Unibiller.initiatePurchase(Item_1_IapID, string.Empty);
					// The label shows Money as it stands right after the purchase request.
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_2") {
					BuySoundSource.PlayOneShot(BuySound);
					PlayerPrefs.SetInt("salecoins", 40000);
					Unibiller.initiatePurchase(Item_2_IapID, string.Empty);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_3") {
					BuySoundSource.PlayOneShot(BuySound);
					PlayerPrefs.SetInt("salecoins", 100000);
					Unibiller.initiatePurchase(Item_3_IapID, string.Empty);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_4") {
					BuySoundSource.PlayOneShot(BuySound);
					PlayerPrefs.SetInt("salecoins", 260000);
					Unibiller.initiatePurchase(Item_4_IapID, string.Empty);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_5") {
					BuySoundSource.PlayOneShot(BuySound);
					PlayerPrefs.SetInt("salecoins", 1060000);
					Unibiller.initiatePurchase(Item_5_IapID, string.Empty);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_6") {
					BuySoundSource.PlayOneShot(BuySound);
					PlayerPrefs.SetInt("salecoins", 650000);
					Unibiller.initiatePurchase(Item_6_IapID, string.Empty);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_7") {
					BuySoundSource.PlayOneShot(BuySound);
					Unibiller.initiatePurchase(Item_7_IapID, string.Empty);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				if (hit.transform.name == "Item_8") {
					BuySoundSource.PlayOneShot(BuySound);
					Unibiller.initiatePurchase(Item_8_IapID, string.Empty);
					MoneyLabel = GameObject.Find("MoneyLabel");
					MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
				}
				
			}
		}
	}

	/// <summary>
	/// Coroutine that loads a scene additively by name, yields until the async operation completes,
	/// then logs; it has to be run through StartCoroutine.
	/// </summary>
	IEnumerator LoadingLevel(string Name) {
		AsyncOperation async = Application.LoadLevelAdditiveAsync(Name);
		yield return async;
		Debug.Log ("Loading complete");

	}
	
}
