/*
 * Spins about Z by 2 degrees per frame, so the speed follows the frame rate.
 */
using UnityEngine;

public class RotatingScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        this.transform.Rotate(0, 0, 2);
	}
}
