/*
 * Spins the object about Y at 15 degrees per second, whatever the frame rate.
 */
using UnityEngine;

public class Rotate_platform : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.up * Time.deltaTime*15);
	}
}
