/*
 * Keeps ForkLiftCarryingPackage on the ParkingSpot of MainCarScript.TempCar in step with whether
 * PlayerCrate is inside this trigger, setting it while the crate stays and clearing it when the
 * crate leaves.
 */
using UnityEngine;

public class ForkLiftItemOnFork : MonoBehaviour {
	
	private MainCarScript MCS;

	// Use this for initialization
	void Start () 
	{
		MCS = GameObject.Find ("Car").GetComponent<MainCarScript>();
	}
	
	void OnTriggerStay( Collider other )
	{
		if (other.gameObject.name == "PlayerCrate")
		{
			// Choose runs only on the change from false to true, so the arrow picks a new target
			// once per pickup.
			if (!MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage)
			{
				MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage = true;
				GameObject.Find("Arrow").GetComponent<DirectionalArrow>().Choose();
			}
			MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name == "PlayerCrate")
		{
			MCS.TempCar.GetComponent<ParkingSpot>().ForkLiftCarryingPackage = false;
		}
	}
}
