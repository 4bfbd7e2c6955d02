/*
 * Every third frame, casts a 0.02-unit ray straight down from this object and updates
 * ForkLiftPrevention on the HUD_CameraScript under UI Root. The flag becomes true when the ray
 * hits anything other than HIT1, HIT2 or PickUpCoin, and false when it hits nothing. A hit on one
 * of those three names leaves the flag unchanged.
 */
using UnityEngine;

public class ForkLiftDownPrevention : MonoBehaviour {
	
	bool HitSomething;
	
	GameObject HUD;
	
	int tim;
	
	Transform RC2;

	// Use this for initialization
	void Start () 
	{
		HUD = GameObject.Find("UI Root");
		RC2 = GameObject.Find ("RayCaster2").transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		tim++;
		if(tim > 2)
		{
			tim = 0;
			RaycastHit hit;
			if (Physics.Raycast(this.transform.position, -Vector3.up, out hit, 0.02f))
			{
				if (hit.transform.gameObject.name != "HIT1" && hit.transform.gameObject.name != "HIT2" && hit.transform.gameObject.name != "PickUpCoin")
					{
					HUD.GetComponent<HUD_CameraScript>().ForkLiftPrevention = true;
				}
			}
			else 
			{
				HUD.GetComponent<HUD_CameraScript>().ForkLiftPrevention = false;
			}
		}
	}
}
