/*
 * At start, turns the object 180 degrees about Y on two of three rolls (0 and 2) and leaves it as
 * it is on 1.
 */
using UnityEngine;

public class RandomYRotationCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
        int rand = Random.Range(0, 3);

        if (rand == 0)
            this.transform.Rotate(0, 180, 0);
        else if (rand == 1)
            this.transform.Rotate(0, 0, 0);
        else 
            this.transform.Rotate(0, 180, 0);
	}
}
