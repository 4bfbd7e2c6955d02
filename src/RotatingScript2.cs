/*
 * Spins about Z by 1 degree per frame in the negative direction, so the speed follows the frame
 * rate.
 */
using UnityEngine;

public class RotatingScript2 : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        this.transform.Rotate(0, 0, -1);
	}
}
