/*
 * Spins about Y by 1 degree per frame, so the speed follows the frame rate.
 */
using UnityEngine;

public class RotationArroundY : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
        this.transform.Rotate(0, 1, 0);
	}
}
