/*
 * At start, sets a random whole Y angle from 0 to 359 and keeps the current X and Z.
 */
using UnityEngine;

public class RandomYRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x,Random.Range(0,360),this.transform.rotation.eulerAngles.z);
	}
}
