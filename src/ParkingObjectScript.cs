/*
 * Marks a carried object as parked while it touches the HIT1 or HIT2 trigger of the current
 * level's first spot, named parking_spot_<level>_1. Update sets ObjectParked on the car's TempCar
 * ParkingSpot while either flag holds.
 */
using UnityEngine;

public class ParkingObjectScript : MonoBehaviour 
{
	private MainCarScript MCS;
	private bool hit1;
	private bool hit2;
	
	void Start () 
	{
		MCS = GameObject.Find("Car").GetComponent<MainCarScript>();
	}
	
	void Update () 
	{
		if(hit1 || hit2)
			MCS.TempCar.GetComponent<ParkingSpot>().ObjectParked= true;
		
		
		
	}
	
	
	public void RESET()
	{
		hit1 = false;
		hit2 = false;
	}
	
	
	void OnTriggerEnter (Collider other)
	{
		if(other.name == "HIT1")
		{
			Debug.Log(other.transform.parent.name);
			
			if(other.transform.parent.name == "parking_spot_"+Save_score.Instance.current_lvl+"_1")
			hit1 = true;
		}
		if(other.name == "HIT2" && other.transform.parent.name == "parking_spot_"+Save_score.Instance.current_lvl+"_1")
			hit2 = true;
	}

	
	void OnTriggerExit (Collider other)
	{	
		// Leaving clears this flag and ObjectParked. Update sets ObjectParked again next frame if
		// the other flag still holds.
		if(other.name == "HIT1")
		{
			hit1 = false;
			MCS.TempCar.GetComponent<ParkingSpot>().ObjectParked = false;
		}
		if(other.name == "HIT2")
		{
			hit2 = false;
			MCS.TempCar.GetComponent<ParkingSpot>().ObjectParked = false;
		}
	}	
	
	
	
}
