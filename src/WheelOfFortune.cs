/*
 * Runs a daily wheel-of-fortune prize spin. Start shrinks the wheel into the bottom-right corner
 * and allows a spin when the stored day of year differs from today or at least 10 stars were
 * collected. FixedUpdate works in three phases on shared timers. While a spin is allowed, it
 * blinks the stars and waits for a tap on the WheelOfFortune object. While spinning, it centres
 * and enlarges the wheel and steps the lit piece ever more slowly. Once finished, it blinks faster
 * and after six seconds puts the wheel back; the piece lit when the speed ran out decides the
 * prize in CheckPrice.
 */
using UnityEngine;
using System;

public class WheelOfFortune : MonoBehaviour {

	public GameObject Stars_1;
	public GameObject Stars_2;
	public GameObject Stars_3;
	
	[HideInInspector]
	public GameObject WheelPiece_1;
	[HideInInspector]
	public GameObject WheelPiece_2;
	[HideInInspector]
	public GameObject WheelPiece_3;
	[HideInInspector]
	public GameObject WheelPiece_4;
	[HideInInspector]
	public GameObject WheelPiece_5;
	[HideInInspector]
	public GameObject WheelPiece_6;
	[HideInInspector]
	public GameObject WheelPiece_7;
	[HideInInspector]
	public GameObject WheelPiece_8;
	[HideInInspector]
	public GameObject WheelPiece_9;
	[HideInInspector]
	public GameObject WheelPiece_10;
	
	/// <summary>
	/// Must not exceed 10: pieces and holding times are read by reflection from fields named
	/// WheelPiece_N and Piece_N_HoldingTime, so a higher value finds no field and throws. Each
	/// holding time is the base delay before the light leaves that piece.
	/// </summary>
	public int TotalPieces = 10;
	public float Piece_1_HoldingTime = 0.2f;
	public float Piece_2_HoldingTime = 0.2f;
	public float Piece_3_HoldingTime = 0.2f;
	public float Piece_4_HoldingTime = 0.2f;
	public float Piece_5_HoldingTime = 0.2f;
	public float Piece_6_HoldingTime = 0.2f;
	public float Piece_7_HoldingTime = 0.2f;
	public float Piece_8_HoldingTime = 0.2f;
	public float Piece_9_HoldingTime = 0.2f;
	public float Piece_10_HoldingTime = 0.2f;
	
	public float RotatingSpeed = 1;
	/// <summary>
	/// Amount taken off RotatingSpeed on every fixed step; StartSpin replaces both values with
	/// random ones.
	/// </summary>
	private float RotatingSpeedDecrease = 1;

	private float RotatingTimer;
	private bool Spinning;
	private int ActivatedPiece = 1;
	public bool AllowSpin;
	private float StarTimer;
	private bool Finished;
	private float BackTim;

	public AudioClip WheelOfFortuneSound;
	public AudioClip WheelOfFortuneFinishSound;
	
	public AudioSource WheelOfFortuneSource;

	private AudioSource SetUpEngineAudioSource(AudioClip clip) {
		AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = 0.5f;
		source.loop = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
		return source;
	}
	
	// Use this for initialization
	void Start () {
		WheelOfFortuneSource = SetUpEngineAudioSource(WheelOfFortuneSound);
		ReturnToPos();
		AllowSpin = false;
		// PlayerPrefs returns 0 for a missing key, and that never equals a day of year, so the
		// first run allows a spin. Today is stored at once, so reopening on the same day allows a
		// spin only when 10 stars are reached.
		if (PlayerPrefs.GetInt("LastDayOfSpin") != DateTime.Now.DayOfYear || Save_score.Instance.StarsCollectedForFreeSpin >= 10) {
			PlayerPrefs.SetInt("LastDayOfSpin", DateTime.Now.DayOfYear);
			AllowSpin = true;
			Stars_1.SetActive(true);
		}
		
		// Children must be named Piece_1 to Piece_10 exactly, or Find returns null and .gameObject
		// throws.
		WheelPiece_1 = transform.Find("Piece_1").gameObject;
		WheelPiece_2 = transform.Find("Piece_2").gameObject;
		WheelPiece_3 = transform.Find("Piece_3").gameObject;
		WheelPiece_4 = transform.Find("Piece_4").gameObject;
		WheelPiece_5 = transform.Find("Piece_5").gameObject;
		WheelPiece_6 = transform.Find("Piece_6").gameObject;
		WheelPiece_7 = transform.Find("Piece_7").gameObject;
		WheelPiece_8 = transform.Find("Piece_8").gameObject;
		WheelPiece_9 = transform.Find("Piece_9").gameObject;
		WheelPiece_10 = transform.Find("Piece_10").gameObject;
	}

	private void StartSpin() {
		RotatingTimer = 0;
		ActivatedPiece = 1;
		// Example: speed 3 falling by 0.006 a step reaches zero after 500 fixed steps, about 10 s
		// at a 0.02 s fixed step. The star counter is reset and save_on_android is called before
		// the wheel moves.
		RotatingSpeed = UnityEngine.Random.Range(3.0f, 6.0f);
		RotatingSpeedDecrease = UnityEngine.Random.Range(0.005f, 0.009f);
		Save_score.Instance.StarsCollectedForFreeSpin = 0;
		Save_score.Instance.save_on_android();
		Spinning = true;	
	}

	private void StopSpin() {
		WheelOfFortuneSource.volume = 1;
		WheelOfFortuneSource.PlayOneShot(WheelOfFortuneFinishSound);
		Spinning = false;
		CheckPrice();
		Finished = true;
	}
	
	void FixedUpdate () {
		if (Finished) {
			// Time.deltaTime inside FixedUpdate is the fixed step, so these timers advance in
			// seconds per physics step.
			BackTim += Time.deltaTime;
			if (BackTim > 6f) {
				BackTim = 0;
				Finished = false;
				ReturnToPos();
			}
			StarTimer += Time.deltaTime;
			// Blink cycle goes 1, 2, 3 and back to 1; it does nothing if no star object is active.
			if (StarTimer > 0.25f) {
				StarTimer = 0;
				if (Stars_1.activeSelf) {
					Stars_1.SetActive(false);
					Stars_2.SetActive(true);
					Stars_3.SetActive(false);
				} else if (Stars_2.activeSelf) {
					Stars_1.SetActive(false);
					Stars_3.SetActive(true);
					Stars_2.SetActive(false);
				}	else if (Stars_3.activeSelf) {
					Stars_2.SetActive(false);
					Stars_1.SetActive(true);
					Stars_3.SetActive(false);
				}
			}

		}
		if (AllowSpin) {
			Camera MenuCamera = GameObject.Find("UICamera").camera;
			RaycastHit hit;
			Ray ray = MenuCamera.ScreenPointToRay(Input.mousePosition);
			
			if (Input.GetMouseButtonDown(0))
			{
				if (Physics.Raycast(ray, out hit))
				{
					if (hit.transform.name == "WheelOfFortune") {
						AllowSpin = false;
						StartSpin();
					}
				}
			}
			StarTimer += Time.deltaTime;
			if (StarTimer > 0.5f) {
				StarTimer = 0;
				if (Stars_1.activeSelf) {
					Stars_1.SetActive(false);
					Stars_2.SetActive(true);
					Stars_3.SetActive(false);
				} else if (Stars_2.activeSelf) {
					Stars_1.SetActive(false);
					Stars_3.SetActive(true);
					Stars_2.SetActive(false);
				}	else if (Stars_3.activeSelf) {
					Stars_2.SetActive(false);
					Stars_1.SetActive(true);
					Stars_3.SetActive(false);
				}
			}
		}
		if (Spinning) {
			// The layout is reapplied on every spinning step: centred with a small upward offset
			// at 1.5 times scale, which ReturnToPos reverses.
			transform.parent.GetComponent<UIAnchor>().side = UIAnchor.Side.Center;
			transform.parent.GetComponent<UIAnchor>().relativeOffset = new Vector2(0, 0.05f);
			transform.localPosition = new Vector3(0,0,0);
			transform.localScale = new Vector3(1,1,1) * 1.5f;
			RotatingTimer += Time.deltaTime;
			// The delay is the lit piece's holding time divided by the current speed. With 0.2 and
			// speed 4, the light moves every 0.05 s, and as speed nears zero the delay grows
			// without bound.
			if (RotatingTimer > (float) GetType().GetField("Piece_" + ActivatedPiece + "_HoldingTime").GetValue(this) / RotatingSpeed) {
				RotatingTimer = 0;
				RotateNow();
			}
			RotatingSpeed -= RotatingSpeedDecrease;
			// Clamped at zero and stopped only once, because StopSpin clears Spinning.
			if (RotatingSpeed < 0) {
				RotatingSpeed = 0;
				StopSpin();	
			}
			StarTimer += Time.deltaTime;
			if (StarTimer > 0.25f) {
				StarTimer = 0;
				if (Stars_1.activeSelf) {
					Stars_1.SetActive(false);
					Stars_2.SetActive(true);
					Stars_3.SetActive(false);
				} else if (Stars_2.activeSelf) {
					Stars_1.SetActive(false);
					Stars_3.SetActive(true);
					Stars_2.SetActive(false);
				}	else if (Stars_3.activeSelf) {
					Stars_2.SetActive(false);
					Stars_1.SetActive(true);
					Stars_3.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Restores the small corner layout and hides all stars; used by Start and at the end of a
	/// finished spin.
	/// </summary>
	private void ReturnToPos() {
		transform.parent.GetComponent<UIAnchor>().side = UIAnchor.Side.BottomRight;
		transform.localPosition = new Vector3(-141, 296, 0);
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Stars_1.SetActive(false);
		Stars_2.SetActive(false);
		Stars_3.SetActive(false);
	}

	/// <summary>
	/// Plays a quieter tick, advances the lit piece with wraparound from TotalPieces back to 1, and
	/// activates only that piece.
	/// </summary>
	private void RotateNow() {
		WheelOfFortuneSource.volume = 0.4f;
		WheelOfFortuneSource.PlayOneShot(WheelOfFortuneSound);
		ActivatedPiece ++;
		if (ActivatedPiece > TotalPieces) {
			ActivatedPiece = 1;
		}
		for (int x = 1; x <= TotalPieces; x++) {
			GameObject PieceToFind = (GameObject) GetType().GetField("WheelPiece_" + x).GetValue(this);

			if (x == ActivatedPiece) {
				PieceToFind.SetActive(true);
			} else {
				PieceToFind.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Maps the lit piece to a reward through Save_score, then refreshes the money label; for
	/// example, piece 7 adds 1000 money, and piece 5 adds one skip plus one flashback.
	/// </summary>
	public void CheckPrice() {
		if (ActivatedPiece == 1) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddMoney(200);
		}
		if (ActivatedPiece == 2) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddFlashBack(1);
		}
		if (ActivatedPiece == 3) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddMoney(150);
		}
		if (ActivatedPiece == 4) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddMoney(50);
		}
		if (ActivatedPiece == 5) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddSkip(1);
			Save_score.Instance.AddFlashBack(1);
		}
		if (ActivatedPiece == 6) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddMoney(500);
		}
		if (ActivatedPiece == 7) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddMoney(1000);
		}
		if (ActivatedPiece == 8) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddMoney(100);
		}
		if (ActivatedPiece == 9) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddMoney(10);
		}
		if (ActivatedPiece == 10) {
			Debug.Log("Price: " + ActivatedPiece);
			Save_score.Instance.AddSkip(1);
		}

		GameObject MoneyLabel = GameObject.Find("MoneyLabel");
		MoneyLabel.GetComponent<UILabel>().text = Save_score.Instance.Money.ToString();
	}
}
