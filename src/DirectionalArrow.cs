/*
 * Points this object at a target chosen from the car's state. In CarMode 3, with nothing parked
 * yet and no crate on the forks, the target is the object named PlayerCrate; otherwise it is the
 * parking spot whose name is built from the saved level and the next parking count. Update does
 * nothing until Choose has been called once; after that it re-aims regularly while no popup is
 * open.
 */
using UnityEngine;

public class DirectionalArrow : MonoBehaviour 
{
	public Transform Target;

	private int frameskip;
	private MainCarScript MCS;
	private bool CanUpdate = false;
	
	void Awake()
	{
		if (Application.loadedLevelName == "CustomizeMenu")
		{
			this.renderer.enabled = false;
			this.enabled = false;
		}
	}
	
	void Start () 
	{
		MCS = GameObject.Find ("Car").GetComponent<MainCarScript>();
	}

	/// <summary>
	/// Enables updating and picks the target. For example, with current_lvl 2 and TimesParked 0 the
	/// name looked up is parking_spot_2_1. If neither branch matches, Target keeps its previous
	/// value.
	/// </summary>
	public void Choose () 
	{
		CanUpdate = true;
		
		if (MCS.CarMode == 3 && MCS.TimesParked == 0 && !MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage)
		{
			Target = GameObject.Find("PlayerCrate").transform;
		}
		else if (GameObject.Find ("parking_spot_" + PlayerPrefs.GetInt ("current_lvl") + "_" + (PlayerPrefs.GetInt ("TimesParked") + 1)) != null)
		{
			Target = GameObject.Find ("parking_spot_" + PlayerPrefs.GetInt ("current_lvl") + "_" + (PlayerPrefs.GetInt ("TimesParked") + 1)).transform;
		}
		
	}

	// Update is called once per frame
	void Update () 
	{
		// The counter climbs on every frame that is not acted on, so the arrow is re-aimed about
		// once every 12 frames. While PopOpen is nonzero the counter stays above 10 and nothing
		// changes.
		if (frameskip > 10 && CanUpdate)
		{
			if (PlayerPrefs.GetInt ("PopOpen") == 0)
			{
				frameskip = 0;
				
				if (Target == null)
				{
					if (MCS.CarMode == 3 && MCS.TimesParked == 0 && !MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage)
					{
						Target = GameObject.Find("PlayerCrate").transform;
					}
					else if (GameObject.Find ("parking_spot_" + PlayerPrefs.GetInt ("current_lvl") + "_" + (PlayerPrefs.GetInt ("TimesParked") + 1)) != null)
					{
						Target = GameObject.Find ("parking_spot_" + PlayerPrefs.GetInt ("current_lvl") + "_" + (PlayerPrefs.GetInt ("TimesParked") + 1)).transform;
					}
				}
				else 
				{
					// In CarMode 3 without a carried crate, the target is re-chosen on every pass,
					// so the arrow switches to the crate again after it is dropped.
					if (MCS.CarMode == 3 && !MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage)
					{
						Choose();
					}
					this.transform.LookAt(new Vector3(Target.position.x,Target.position.y,Target.position.z));
					// LookAt aims the forward axis at the target; the half turn about Y leaves the
					// object's negative Z axis facing it.
					this.transform.Rotate(new Vector3(0f, -180f, 0f));
				}
			}
		}
		else 
		{
			frameskip++;
		}
	}
}
