/*
 * Records the car's recent position, rotation and score at fixed time steps. While
 * MainCarScript.ActivateFlashBack is set, it moves the car and score back to the entry chosen by
 * the NGUISlider and enables a grayscale camera effect. With NoArrayLimit false the lists are
 * rolling windows of fixed length; otherwise they grow without bound. Flags on MainCarScript drive
 * the flow: FlashBackCrash pins the newest entry at the crash point, FlashBackDrive rebuilds the
 * history from the current pose, and FBD starts a countdown that clears FlashBackDrive.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashBackScript : MonoBehaviour 
{
	public bool ActivateFlashBack;
	
	public bool NoArrayLimit = false;
	
	private int Ammount;
	public int FlashBackAmmount;
	public int FlashBackScoreAmmount;
	
	public List<Vector3> FlashBackPositionList = new List<Vector3>(); 
	public List<int> FlashBackScoreList = new List<int>(); 
	public List<Vector3> FlashBackRotationList = new List<Vector3>(); 
	
	public bool UpdateWithoutSkip = true;
	
	public int ArrayLength = 30;
	public float IntervalSteps = 0.25f;
	
	float tim;
	private int ResetFlashBackDrive;
	private bool ResetBoolFlashBackDrive;
	
	private bool Switch1;
	
	private MainCarScript MCS;
	
	private bool PositionSet;
	
	private GameObject NGUISlider;
	
	private int FrameSkip;
	
	public bool DeletePoints;
	
	void Awake () 
	{
		if (Application.loadedLevelName == "CustomizeMenu" || Application.loadedLevelName == "LoadingScene" || Application.loadedLevelName == "LoadingSceneUp" || Application.loadedLevelName == "menu")
		{
			this.enabled = false;
			this.gameObject.SetActive(false);
		}
		
	}
	
	void Start ()
	{
		MCS = GameObject.Find ("Car").GetComponent<MainCarScript>();
		AddWP();
		tim = 0f;
		Ammount++;
	}
	
	/// <summary>
	/// With a limit, fills each list with ArrayLength copies of the current pose and score, so the
	/// window starts full and RemoveAt(0) always has an entry to drop. Without a limit it adds a
	/// single entry whose score is 1000.
	/// </summary>
	void AddWP()
	{
		if (NoArrayLimit == false)
		{
			for (int i = ArrayLength; i > 0; i--)
			{
				FlashBackPositionList.Add(this.transform.position);
				FlashBackRotationList.Add(this.transform.localEulerAngles);
				FlashBackScoreList.Add(Save_score.Instance.current_score);
			}
		}
		else 
		{
			FlashBackPositionList.Add(this.transform.position);
			FlashBackRotationList.Add(this.transform.localEulerAngles);
			FlashBackScoreList.Add(1000);
		}
	}
	/// <summary>
	/// Leaves exactly one entry holding the current state. Update calls AddWP right after, so with
	/// a limit the lists then hold ArrayLength plus one entries, for example 31.
	/// </summary>
	void RemoveWP()
	{
		FlashBackPositionList.Clear();
		FlashBackRotationList.Clear();
		FlashBackScoreList.Clear();
		FlashBackPositionList.Add(this.transform.position);
		FlashBackRotationList.Add(this.transform.localEulerAngles);
		FlashBackScoreList.Add(Save_score.Instance.current_score);
	}
	
	void Update () 
	{
		// On a crash the newest slot is overwritten once with the crash pose. PositionSet then
		// stops recording until FlashBackDrive resets the history.
		if (MCS.FlashBackCrash && !PositionSet)
		{
			FlashBackPositionList[FlashBackPositionList.Count-1] = this.transform.position;
			FlashBackRotationList[FlashBackRotationList.Count-1] = this.transform.localEulerAngles;
			FlashBackScoreList[FlashBackScoreList.Count-1] = Save_score.Instance.current_score;
			PositionSet = true;
		}
		
		if (MCS.FlashBackDrive && PositionSet)
		{
			RemoveWP();
			AddWP();
			PositionSet = false;
		}
		
		// Mirrors the flag into PlayerPrefs and toggles GrayscaleEffect on every frame, not only
		// when the flag changes.
		if (MCS.ActivateFlashBack)
		{
			ActivateFlashBack = true;
			PlayerPrefs.SetInt ("ActivateFlashBack",1);
			Camera.main.GetComponent<GrayscaleEffect>().enabled = true;
		}
		else 
		{
			ActivateFlashBack = false;
			PlayerPrefs.SetInt ("ActivateFlashBack",0);
			Camera.main.GetComponent<GrayscaleEffect>().enabled = false;
		}
		
		if (MCS.FBD)
		{
			MCS.FBD = false;
			ResetBoolFlashBackDrive = true;
		}
		
		// Once FBD has been seen, FlashBackDrive is cleared on the sixteenth update that finds it
		// still set.
		if (MCS.FlashBackDrive && ResetBoolFlashBackDrive == true)
		{
			ResetFlashBackDrive++;
			if (ResetFlashBackDrive > 15)
			{
				ResetFlashBackDrive = 0;
				ResetBoolFlashBackDrive = false;
				MCS.FlashBackDrive = false;
			}
		}
		
		// Freezes every position and rotation axis while paused and releases all of them
		// otherwise, on every frame.
		if (Save_score.Instance.Pause)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX |  RigidbodyConstraints.FreezePositionZ |  RigidbodyConstraints.FreezePositionY |  RigidbodyConstraints.FreezeRotationX |  RigidbodyConstraints.FreezeRotationY |  RigidbodyConstraints.FreezeRotationZ;
		}
		else 
		{
			rigidbody.constraints = RigidbodyConstraints.None;
		}
		// FrameSkip runs 0, then 1 at the end of this block, then 2, 3 and 4, then back to 0. So
		// this block runs once every four frames whatever UpdateWithoutSkip holds. Since tim adds
		// only those frames' deltaTime, an IntervalSteps of 0.25 takes about a second of steady
		// play.
		if (FrameSkip == 0)
		{
			if (!Save_score.Instance.Pause && ActivateFlashBack == false && PositionSet == false && UpdateWithoutSkip)
			{
				tim += Time.deltaTime;
				if (tim >= IntervalSteps)
				{
					tim = 0;
					
					// A point is added only when X or Z has moved at least 0.1 from the newest
					// entry; a height change alone is ignored. With a limit, the newest slot is
					// overwritten and the oldest is dropped before appending, which keeps the
					// count fixed.
					if(!RoughlyEqual(this.transform.position.x,FlashBackPositionList[FlashBackPositionList.Count-1].x) || !RoughlyEqual(this.transform.position.z,FlashBackPositionList[FlashBackPositionList.Count-1].z))
					{
						if (NoArrayLimit == false)
						{
							FlashBackPositionList[FlashBackPositionList.Count-1] = this.transform.position;
							FlashBackRotationList[FlashBackRotationList.Count-1] = this.transform.localEulerAngles;
							FlashBackPositionList.RemoveAt (0);
							FlashBackRotationList.RemoveAt (0);
						}
						FlashBackPositionList.Add(this.transform.position);
						FlashBackRotationList.Add(this.transform.localEulerAngles);
						
					}
					
					
					// The score is rolled on every step even when the car has not moved. Without a
					// limit, the score list can therefore outgrow the position list, which is why
					// the slider maps each list separately.
					FlashBackScoreList[FlashBackScoreList.Count-1] = Save_score.Instance.current_score;
					
					if (NoArrayLimit == false)
					{
						FlashBackScoreList.RemoveAt (0);
					}
					FlashBackScoreList.Add (Save_score.Instance.current_score);
					
				}
					
			}
			
			if (ActivateFlashBack)
			{
				// On the first rewind pass the slider is set to 1 and both indices start at the
				// last entry. Switch1 is re-armed whenever rewind is off.
				if (Switch1)
				{
					NGUISlider = GameObject.Find ("NGUISlider");
					NGUISlider.GetComponent<UISlider>().value = 1f;
					Switch1 = false;
					FlashBackScoreAmmount = FlashBackScoreList.Count-1;
					FlashBackAmmount = FlashBackPositionList.Count-1;
				}
				
				// Only indices below Count-1 are applied, so the newest entry is never restored.
				if (FlashBackAmmount >= 0 && FlashBackAmmount < FlashBackPositionList.Count-1)
				{
					this.transform.position = FlashBackPositionList[FlashBackAmmount];
					this.transform.localEulerAngles = FlashBackRotationList[FlashBackAmmount];
				}
				
				if (FlashBackScoreAmmount >= 0 && FlashBackScoreAmmount < FlashBackScoreList.Count-1)
				{
					GameObject ScoreCounters = GameObject.Find ("ScoreCounterScript");
					
					Save_score.Instance.current_score = FlashBackScoreList[FlashBackScoreAmmount];
					ScoreCounters.GetComponent<score_counter>().display_score = FlashBackScoreList[FlashBackScoreAmmount];
					ScoreCounters.GetComponent<score_counter>().current_score = FlashBackScoreList[FlashBackScoreAmmount];
				}
				NGUISlider = GameObject.Find ("NGUISlider");
				if (NGUISlider != null)
				{
					// Maps the slider's 0 to 1 value onto an index for the next pass. With 31
					// entries and value 0.5, CeilToInt(15)-1 gives 14. Value 1 gives 29; value 0
					// gives -1, which the checks above skip.
					FlashBackAmmount = Mathf.CeilToInt (NGUISlider.GetComponent<UISlider>().value * (FlashBackPositionList.Count-1))-1;
					FlashBackScoreAmmount = Mathf.CeilToInt (NGUISlider.GetComponent<UISlider>().value * (FlashBackScoreList.Count-1))-1;
				}
				
				
			}
			else{
				Switch1 = true;
			}
			
			if (FrameSkip == 0 || UpdateWithoutSkip == true)
			{
				FrameSkip++;
			}
		}
		else 
		{
			FrameSkip++;
			if (FrameSkip > 3)
			{
				FrameSkip = 0;
			}
		}
		
	}
	
	/// <summary>
	/// Values less than 0.1 apart count as equal.
	/// </summary>
	bool RoughlyEqual(float a, float b)
	{
		float threshold = 0.1f;
		return Mathf.Abs(a-b) < threshold;
	}
}
