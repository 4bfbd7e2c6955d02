/*
 * Reverses the idle animation on GO each time Car1Prefab collides here.
 */
using UnityEngine;

public class GateBarrierScript : MonoBehaviour {
	public GameObject GO;
	
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision Other){
		if ( Other.gameObject.name == "Car1Prefab" )
		{
			GO.animation["idle"].speed *= -1;
		}
	}
}
